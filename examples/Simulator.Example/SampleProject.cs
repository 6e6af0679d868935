/*
 * Builds a sample drilling project in a SimulatorContext and attaches calculations to it. Build
 * adds the project to the context, calls FillNew, then sets the rig, hole path, pore, fracture and
 * temperature profiles, a cased and an open drilled interval, a three-part drill string with jets,
 * and one mud, and saves. AddDrillingSimulation and AddCalculation read the last drilled interval,
 * the single drill string and the single mud. They therefore expect a project shaped as Build
 * leaves it: a second drill string or mud makes their Single calls throw.
 */
using System.Linq;
using SimulatorModel;

namespace Simulator.Example
{
	/// <summary>
	/// The caller's part: a small project built from given values, in stored units (m, mm, degrees):
	/// a 3000 m wellbore cased to 1000 m, an 8 1/2 in open hole below, a drill string with a bit and one mud.
	/// </summary>
	public static class SampleProject
	{
		/// <summary>
		/// Single throws unless exactly one pipe type in the store has this system id. The new pipe
		/// joins the context's pipes, so SaveChanges in Build stores it with the project.
		/// </summary>
		static Pipe AddPipe(SimulatorContext aContext, long aTypeId, string aDescription, double aOD, double aID)
		{
			var pipe = new Pipe { _Description = aDescription, _OD = aOD, _ID = aID, _PipeType = aContext._pipeTypes.Single(t => t._SystemId == aTypeId) };
			aContext._pipes.Add(pipe);
			return pipe;
		}

		/// <summary>
		/// Needs a seeded store: a unit system, a land rig type, one hole size each of exactly
		/// 311.15 and 215.9 mm, the 9.625" casing pipe and a fluid. Otherwise First or Single
		/// throws.
		/// </summary>
		public static Project Build(SimulatorContext aContext, string aName)
		{
			var project = new Project();
			aContext.Set<Project>().Add(project);
			project.FillNew();
			project.Name = aName;
			project.Well = "Well 1";
			project.UnitSystem = aContext._UnitSystems.First();
			project.Rig.RigType = aContext.Set<RigType>().First(t => t._Location == RigLocation.Land);
			project.Rig.MaxStandPipePressure = 35000;
			project.Rig.MaxPumpsFlowRate = 3;

			// Single requires exactly one wellbore to exist after FillNew.
			var wellbore = project.Wellbores.Single();
			wellbore.Bottom = 3000;
			// Each tuple is (MD, inclination, azimuth): vertical to 1000 m, then building to 20°
			// at azimuth 60 by 3000 m.
			foreach (var station in new[] { (0d, 0d, 0d), (1000d, 0d, 0d), (3000d, 20d, 60d) })
			{
				var survey = wellbore.HolePath.Add(true);
				survey._MD = station.Item1;
				survey._Angle = station.Item2;
				survey._Azimuth = station.Item3;
			}

			project.SurfaceTemperature = 15;
			// Each tuple is (TVD, pore density, fracture density), so both profiles span 0 to 3000
			// m. At bottom the window is 1080 to 1750 kg/m³.
			foreach (var point in new[] { (0d, 1030d, 1600d), (3000d, 1080d, 1750d) })
			{
				var pore = project.PorePressureProfile.Add(true);
				pore._TVD = point.Item1;
				pore._EqDensity = point.Item2;
				var fracture = project.FracturePressureProfile.Add(true);
				fracture._TVD = point.Item1;
				fracture._EqDensity = point.Item3;
			}
			var temperature = project.TemperatureProfile.Add(true);
			temperature._TVD = 3000;
			temperature._Gradient = 0.03;

			var cased = project.DrilledIntervals.Add(true);
			cased._Wellbore = wellbore;
			cased._BottomMD = 1000;
			// Exact double equality, so the stored diameter must be 311.15 to the last digit (12
			// 1/4 in).
			cased._HoleSize = aContext.Set<HoleSize>().Single(t => t._Diameter == 311.15);
			cased.CasingInstalled = true;
			var casing = cased.CasingString.Sections.Add(true);
			casing.PipeLink.Entity = aContext._pipes.Single(t => t._Description == "9.625\" 47 lb/ft");
			casing._Length = 1000;
			cased.CasingString._ShoeMD = 1000;
			var open = project.DrilledIntervals.Add(true);
			open._Wellbore = wellbore;
			open._BottomMD = 3000;
			open._HoleSize = aContext.Set<HoleSize>().Single(t => t._Diameter == 215.9);

			var drillString = project.DrillStrings.Add(true);
			drillString.Description = "Drill pipe, collars and bit";
			// Lengths 2700 + 299.7 + 0.3 = 3000 m, the wellbore bottom, so the bit sits on bottom.
			foreach (var part in new[] { (AddPipe(aContext, 3000, "5 in drill pipe", 127, 108.6), 2700d),
				(AddPipe(aContext, 2000, "6 1/2 in drill collar", 165.1, 71.4), 299.7d),
				(AddPipe(aContext, 9000, "8 1/2 in bit", 215.9, 50.8), 0.3d) })
			{
				var section = drillString.Sections.Add(true);
				section.PipeLink.Entity = part.Item1;
				section._Length = part.Item2;
			}

			var jets = drillString.BitJets.Add(true);
			jets._Size = 9.525;
			jets._Quantity = 3;

			var mud = project.MudInHole.Add(true);
			mud.FluidType = aContext._Fluids.First();
			mud.MudWeight = 1200;
			mud.RheologyModel = "Bingham";
			// Under Bingham these give PV = 60 − 40 = 20 and YP = 40 − 20 = 20.
			mud.rpm600 = 60;
			mud.rpm300 = 40;
			mud.rpm200 = 33;
			mud.rpm100 = 27;
			mud.rpm6 = 20;
			mud.rpm3 = 20;
			aContext.SaveChanges();
			return project;
		}

		/// <summary>A simulation of the project that drills 100 m from 2800 m at 20 m/h, 2 m³/min and 100 rpm.</summary>
		public static SimulationProcess AddDrillingSimulation(Project aProject, string aName = "Drilling")
		{
			var simulation = aProject.SimulationResults.Add(true);
			simulation.BeginUpdate();
			simulation.Name = aName;
			simulation._Interval = aProject.DrilledIntervals.Last();
			simulation._Column = aProject.DrillStrings.Single();
			simulation._InitialDepth = 2800;
			simulation._StepByDepth = 50;
			// Pressure losses count the tool joints, string rotation and the cuttings carried.
			simulation._UseInPLCToolJoint = simulation._UseInPLCRPM = simulation._UseInPLCCuttings = true;
			simulation.InitialFluids.Add(true).Fluid = aProject.MudInHole.Single();
			var drilling = simulation.Operations.Add<Drilling>();
			drilling.DrillingProgress = 100;
			drilling.ROP = 20;
			drilling.FlowRate = 2;
			drilling.RPM = 100;
			simulation.EndUpdate();
			return simulation;
		}

		/// <summary>A calculation of the open-hole interval with the drill string and the mud, as the program adds one to the project.</summary>
		public static T AddCalculation<T>(Project aProject, string aName, double aBottomHoleMD = 3000) where T : CustomOptimization
		{
			// The cast assumes AddChild returns an instance of the requested type.
			var calculation = (T)aProject.EngineeringCalculations.AddChild(typeof(T));
			calculation.Name = aName;
			calculation.Interval = aProject.DrilledIntervals.Last();
			calculation.DrillString = aProject.DrillStrings.Single();
			calculation.BottomHoleMD = aBottomHoleMD;
			calculation.FluidsInHole.Add(true).Fluid = aProject.MudInHole.Single();
			return calculation;
		}
	}
}
