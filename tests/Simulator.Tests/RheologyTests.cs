/*
 * Checks the rheology models. Each named model is fitted to six dial readings generated from a
 * known law and must give that law's readings, apparent viscosities, PV and YP back within 1%. The
 * model must be matched by exact name and follow the mud's current choice. A fluid's PVT test must
 * scale predicted readings by temperature and pressure. When the test cannot be used, the
 * prediction must report an error and pass the mud's own readings on.
 */
using System;
using System.Linq;
using SimulatorModel;
using Xunit;

namespace Simulator.Tests
{
	[Collection(nameof(Store))]
	public class RheologyTests
	{
		/// <summary>
		/// The six rotational speeds of the dial readings, in rpm, each checked against a row of
		/// CalcReadings.
		/// </summary>
		static readonly double[] Speeds = { 600, 300, 200, 100, 6, 3 };

		/// <summary>Bingham plastic of YP 10 lbf/100 ft² and PV 20 cP: reading = 10 + 20·rpm/300.</summary>
		static double Bingham(double aRPM) => 10 + 20 * aRPM / 300;

		/// <summary>A mud whose dial readings are <paramref name="aScale"/> times <paramref name="aLaw"/>.</summary>
		static ProjectInitialMud Mud(string aModel, Func<double, double> aLaw, double aScale = 1)
		{
			var mud = new ProjectInitialMud { RheologyModel = aModel };
			// With the Bingham law, 600 rpm gives 10 + 40 = 50 and 300 rpm gives 30, so PV = 50 −
			// 30 = 20 and YP = 60 − 50 = 10.
			mud.rpm600 = aScale * aLaw(600); mud.rpm300 = aScale * aLaw(300); mud.rpm200 = aScale * aLaw(200);
			mud.rpm100 = aScale * aLaw(100); mud.rpm6 = aScale * aLaw(6); mud.rpm3 = aScale * aLaw(3);
			return mud;
		}

		[Fact]
		public void EachModelByNameFitsReadingsOfItsLawAndGivesPVAndYP()
		{
			// The power law 2·rpm^0.6 should fit to N 0.6 and K 2. The Herschel–Bulkley law has a
			// yield term of 5.
			Func<double, double> power = r => 2 * Math.Pow(r, 0.6), hb = r => 5 + 1.5 * Math.Pow(r, 0.7);
			// API is fitted to the same power-law readings.
			var cases = new[] { Tuple.Create("Bingham", (Func<double, double>)Bingham, typeof(BinghamRheologyModel)),
				Tuple.Create("Power Law", power, typeof(PowerLawRheologyModel)), Tuple.Create("API", power, typeof(APIRheologyModel)),
				Tuple.Create("Hershel Bulkley", hb, typeof(HBRheologyModel)), Tuple.Create("HBWA", hb, typeof(HBWARheologyModel)) };
			foreach (var c in cases)
			{
				var model = Mud(c.Item1, c.Item2).Rheology;
				Assert.IsType(c.Item3, model);
				// Fann PV (cP) = θ600 − θ300, YP (lbf/100 ft²) = 2·θ300 − θ600.
				Assert.Equal(c.Item2(600) - c.Item2(300), model.PV, 6);
				Assert.Equal(2 * c.Item2(300) - c.Item2(600), model.YP, 6);
				foreach (var rpm in Speeds)
				{
					var row = model.CalcReadings.Single(t => t.RPM == rpm);
					// Each reading is allowed a 1% error plus 0.01, which gives some room at the
					// small low-speed readings.
					Assert.InRange(row.Reading, 0.99 * c.Item2(rpm) - 0.01, 1.01 * c.Item2(rpm) + 0.01);
					// Apparent viscosity (cP) = 300·θ/rpm.
					Assert.InRange(row.Viscosity, 0.99 * 300 * c.Item2(rpm) / rpm, 1.01 * 300 * c.Item2(rpm) / rpm);
				}
			}
			Assert.Equal(20, Mud("Bingham", Bingham).Rheology.PV, 6);
			Assert.Equal(10, Mud("Bingham", Bingham).Rheology.YP, 6);
			var powerModel = (PowerLawRheologyModel)Mud("Power Law", power).Rheology;
			Assert.Equal(0.6, powerModel.N, 3);
			Assert.Equal(2, powerModel.K, 3);
			// The fitted yield stress must be within 0.1 of the law's 5.
			Assert.InRange(((HBRheologyModel)Mud("Hershel Bulkley", hb).Rheology).TauY, 4.9, 5.1);
		}

		[Fact]
		public void ModelIsFoundByItsExactNameAndFollowsTheMudsChoice()
		{
			var mud = Mud("Casson", Bingham);
			// A name with no matching model gives no Rheology.
			Assert.Null(mud.Rheology);
			// Matching is case-sensitive: "bingham" finds nothing.
			Assert.Null(CustomRheologyModel.GetModel("bingham", mud));

			mud.RheologyModel = "Bingham";
			// Rheology is looked up again after RheologyModel changes, not kept from the first
			// lookup.
			Assert.IsType<BinghamRheologyModel>(mud.Rheology);
			mud.RheologyModel = "Power Law";
			Assert.IsType<PowerLawRheologyModel>(mud.Rheology);
		}

		/// <summary>A test of the fluid whose points are (°C, kPa, factor on the Bingham readings).</summary>
		static FluidPVTTest Test(Fluid aFluid, string aName, params Tuple<double, double, double>[] aPoints)
		{
			// Each call adds a new test to the fluid's PVTTests, so tests made in one context
			// accumulate on that fluid.
			var test = aFluid.PVTTests.Add(true);
			test.Name = aName;
			foreach (var p in aPoints)
			{
				var point = test.PVTData.Add(true);
				point._Temperature = p.Item1;
				point._Pressure = p.Item2;
				// Only the scaled readings are taken from this mud, so it needs no model name.
				var mud = Mud(null, Bingham, p.Item3);
				point.Readings.Rpm600 = mud.rpm600; point.Readings.Rpm300 = mud.rpm300; point.Readings.Rpm200 = mud.rpm200;
				point.Readings.Rpm100 = mud.rpm100; point.Readings.Rpm6 = mud.rpm6; point.Readings.Rpm3 = mud.rpm3;
			}
			return test;
		}

		[Fact]
		public void PredictionAtTemperatureAndPressureGivesMeasuredReadingsAtReferenceAndHeatThinsTheMud()
		{
			using (var context = new SimulatorContext())
			{
				var fluid = context._Fluids.First();
				var mud = Mud("Bingham", Bingham);
				mud.FluidType = fluid;
				// With no PVT test chosen, the prediction check fails.
				Assert.False(new RheologyPredictionController(mud).Check());

				// atm is 101.325 kPa, so mid is 25050.6625 kPa.
				const double atm = 101.325, high = 50000, mid = (atm + high) / 2;
				// The four corners are 50 °C and 150 °C at atmospheric pressure and at 50000 kPa,
				// with reading factors 1, 0.5, 1.2 and 0.6.
				mud.PVTTest = Test(fluid, "HTHP", Tuple.Create(50d, atm, 1d), Tuple.Create(150d, atm, 0.5),
					Tuple.Create(50d, high, 1.2), Tuple.Create(150d, high, 0.6));
				Assert.True(new RheologyPredictionController(mud).Check());
				// At the reference point the measured readings; at 100 °C halfway between 1 and 0.5;
				// at 100 °C and mid pressure the mean of the four corners, 0.825.
				foreach (var at in new[] { Tuple.Create(50d, atm, 1d), Tuple.Create(100d, atm, 0.75), Tuple.Create(100d, mid, 0.825) })
				{
					var section = new PipeSectionData();
					// Check writes the predicted readings into the section, and the model is then
					// built from the section.
					Assert.True(new RheologyPredictionCalcController(mud.PVTTest, at.Item1, at.Item2, section, mud).Check());
					var model = CustomRheologyModel.GetModel(mud.RheologyModel, section);
					// The readings are the Bingham readings times the factor, so PV and YP scale
					// with it; for example 0.75 gives PV 15 and YP 7.5.
					Assert.Equal(20 * at.Item3, model.PV, 6);
					Assert.Equal(10 * at.Item3, model.YP, 6);
				}

				// No points, and three points on one line in (T, P): the controller reports the test and
				// hands on the mud's own readings.
				foreach (var test in new[] { Test(fluid, "Empty"), Test(fluid, "Line", Tuple.Create(50d, 3000d, 1d),
					Tuple.Create(100d, 2000d, 0.8), Tuple.Create(150d, 1000d, 0.6)) })
				{
					var section = new PipeSectionData();
					// 120 °C and 2500 kPa, a point inside the range of the line test's points.
					var controller = new RheologyPredictionCalcController(test, 120, 2500, section, mud);
					Assert.False(controller.Check());
					Assert.StartsWith(fluid.Name + " - " + test.Name + ". Internal error in rheology prediction: ", controller.Description);
					// 50 is the unscaled Bingham 600 rpm reading, so the section carries the mud's
					// own readings.
					Assert.Equal(50, ((CalcLibrary.Hydraulic.IRPMData)section).R600);
					Assert.Equal(20, CustomRheologyModel.GetModel("Bingham", section).PV, 6);
				}
			}
		}
	}
}
