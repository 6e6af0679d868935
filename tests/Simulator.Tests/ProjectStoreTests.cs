using System.Linq;
using EFCore;
using SimulatorModel;
using Xunit;

namespace Simulator.Tests
{
	[Collection(nameof(Store))]
	public class ProjectStoreTests
	{
		/// <summary>What a project holds, in stored units, so two projects can be compared.</summary>
		static string Describe(Project aProject)
		{
			var wellbores = aProject.Wellbores.Select(w => $"{w._Name} {w._Bottom}: "
				+ string.Join("; ", w.HolePath.Select(s => $"{s._MD} {s._Angle} {s._Azimuth}")));
			var strings = aProject.DrillStrings.Select(d => $"{d._Description}: "
				+ string.Join("; ", d.Sections.Select(s => $"{s._PipeId} {s._Length}")));
			var muds = aProject.MudInHole.Select(m => $"{m._FluidTypeId} {m._MudWeight} {m._RheologyModel} {m._rpm600} {m._rpm300}");
			return string.Join("\n", new[] { aProject._Name, aProject._UnitSystemId.ToString() }
				.Concat(wellbores).Concat(strings).Concat(muds));
		}

		[Fact]
		public void ProjectIsSavedReadBackAndCopied()
		{
			long id;
			string saved;
			using (var context = new SimulatorContext())
			{
				var project = new Project();
				context.Set<Project>().Add(project);
				project.FillNew();
				project.Name = "Saved project";
				project.Well = "Well 1";
				project.UnitSystem = context._UnitSystems.First();
				project.Rig.RigType = context.Set<RigType>().First(t => t._Location == RigLocation.Land);

				var wellbore = project.Wellbores.Single();
				wellbore.Bottom = 3000;
				foreach (var station in new[] { (0d, 0d, 0d), (1000d, 10d, 45d), (3000d, 30d, 60d) })
				{
					var survey = wellbore.HolePath.Add(true);
					survey._MD = station.Item1;
					survey._Angle = station.Item2;
					survey._Azimuth = station.Item3;
				}

				var drillString = project.DrillStrings.Add(true);
				drillString.Description = "BHA and pipe";
				var pipes = context.Set<Pipe>().Take(2).ToList();
				foreach (var pipe in pipes)
				{
					var section = drillString.Sections.Add(true);
					section.PipeLink.Entity = pipe;
					section._Length = 1500;
				}

				var mud = project.MudInHole.Add(true);
				mud.FluidType = context._Fluids.First();
				mud.RheologyModel = "Bingham";
				mud.rpm600 = 60;
				mud.rpm300 = 40;

				context.SaveChanges();
				id = project.Id;
				saved = Describe(project);
			}
			Assert.Contains("30 60", saved);
			Assert.Equal(2, saved.Split('\n')[3].Split(';').Length);

			using (var context = new SimulatorContext())
			{
				var project = context.Set<Project>().Single(t => t.Id == id);
				Assert.Equal(saved, Describe(project));

				var copy = new Project();
				context.Set<Project>().Add(copy);
				copy.ReadFrom(project, new ReadContext(project, context));
				Assert.Equal(saved, Describe(copy));
			}
		}
	}
}
