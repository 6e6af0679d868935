/*
 * Builds the sample project in the shared seeded store, reads it back in a new context, copies it
 * with ReadFrom and reads the copy back. Each stage compares a text summary of the stored values,
 * so names, order and values must all survive the round trips. A further test checks where a newly
 * added drilled interval is placed.
 */
using System.Linq;
using EFCore;
using Simulator.Example;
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
			var intervals = aProject.DrilledIntervals.Select(i => $"{i._TopMD}-{i._BottomMD}");
			var muds = aProject.MudInHole.Select(m => $"{m._FluidTypeId} {m._MudWeight} {m._RheologyModel} {m._rpm600} {m._rpm300}");
			// The lines come in a fixed order: name, unit system, then one line per wellbore,
			// interval, drill string and mud. Two summaries therefore match only if every
			// collection keeps its order.
			return string.Join("\n", new[] { aProject._Name, aProject._UnitSystemId.ToString() }
				.Concat(wellbores).Concat(intervals).Concat(strings).Concat(muds));
		}

		[Fact]
		public void ProjectIsSavedReadBackAndCopied()
		{
			long id;
			string saved;
			using (var context = new SimulatorContext())
			{
				var project = SampleProject.Build(context, "Saved project");
				id = project.Id;
				saved = Describe(project);
			}
			// A hole path station is written as MD, angle and azimuth, so this is a station at
			// 3000 with angle 20 and azimuth 60.
			Assert.Contains("3000 20 60", saved);
			// The two intervals must appear on consecutive lines, the shallower first.
			Assert.Contains("0-1000\n1000-3000", saved);
			// The sixth line of the summary must hold three ';'-separated entries.
			Assert.Equal(3, saved.Split('\n')[5].Split(';').Length);

			using (var context = new SimulatorContext())
			{
				var project = context.Set<Project>().Single(t => t.Id == id);
				// Intervals met before their list is read (deepest first) still stand in their order.
				context.Set<DrillingInterval>().Where(t => t.ProjectId == id).OrderByDescending(t => t._Position).ToList();
				Assert.Equal(saved, Describe(project));

				var copy = new Project();
				context.Set<Project>().Add(copy);
				// The copy is added to the context before it reads from the source, and the
				// ReadContext is given the source project and the context.
				copy.ReadFrom(project, new ReadContext(project, context));
				copy.Name = "Saved project, copy";
				// Apart from the new name, the copy must describe exactly as the original.
				Assert.Equal(saved.Replace("Saved project", copy.Name), Describe(copy));
				context.SaveChanges();
				// id now points at the copy, so the third context reads the copy rather than the
				// original.
				id = copy.Id;
			}

			using (var context = new SimulatorContext())
				Assert.Equal(saved.Replace("Saved project", "Saved project, copy"), Describe(context.Set<Project>().Single(t => t.Id == id)));
		}

		[Fact]
		public void NewIntervalStartsAtTheBottomOfTheLastOneOnItsWellbore()
		{
			using (var context = new SimulatorContext())
			{
				// Add(true) on DrilledIntervals is expected to start at 3000, the bottom of the
				// last interval (1000-3000), and end 50 lower at 3050.
				var interval = SampleProject.Build(context, "New interval").DrilledIntervals.Add(true);
				Assert.Equal(3000, interval._TopMD);
				Assert.Equal(3050, interval._BottomMD);
			}
		}
	}
}
