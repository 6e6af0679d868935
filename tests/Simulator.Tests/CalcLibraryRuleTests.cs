using System;
using System.Linq;
using CalcLibrary.Hydraulic;
using CalcLibrary.PVT;
using SimulatorModel;
using Xunit;
using Hydraulic = CalcLibrary.Hydraulic.Calculator;
using Interpolation = CalcLibrary.Interpolation.Calculator;
using PVT = CalcLibrary.PVT.Calculator;
using RPMData = CalcLibrary.Hydraulic.RPMData;

namespace Simulator.Tests
{
	[Collection(nameof(Store))]
	public class CalcLibraryRuleTests
	{
		/// <summary>Viscometer readings (the model's own set) that follow reading = t0 + k·rpm^n exactly.</summary>
		static FannReadings Readings(double t0, double k, double n)
		{
			var readings = new FannReadings();
			foreach (var rpm in RPMData.RPMs)
				((IRPMData)readings).Set(rpm, t0 + k * Math.Pow(rpm, n));
			return readings;
		}

		static void Near(double expected, double actual, double relative) =>
			Assert.True(Math.Abs(expected - actual) <= relative * Math.Abs(expected), $"expected {expected}, got {actual}");

		[Fact]
		public void EachFitGivesBackTheLawOfItsReadings()
		{
			// Bingham YP 10, PV 20: reading = 10 + 20·rpm/300, so R600 = 50 and R300 = 30.
			var bingham = Readings(10, 20.0 / 300, 1);
			Assert.Equal(20, Hydraulic.Rheology.GetPV(bingham), 9);
			Assert.Equal(10, Hydraulic.Rheology.GetYP(bingham), 9);
			var f = (NKt0Factors)new BinghamMethod().GetRHFactors(bingham);
			Near(10, f.t0, 1e-9); Near(20.0 / 300, f.k, 1e-9); Assert.Equal(1, f.n);

			var power = Readings(0, 2, 0.6);
			f = (NKt0Factors)new PowerLaw().GetRHFactors(power);
			Near(0.6, f.n, 1e-9); Near(2, f.k, 1e-9); Assert.Equal(0, f.t0);

			// API: 3.32·log(R600/R300) and 0.657·log(R100/R3) are the rounded 1/log 2 and 1/log(100/3).
			var api = new API();
			var a = (API.APIFactors)api.GetRHFactors(power);
			Near(0.6, a.n, 1e-3); Near(0.6, a.nA, 1e-3);
			foreach (var rpm in RPMData.RPMs)
				Near(((IRPMData)power).Get(rpm), api.GetCalcRheology(a, rpm), 3e-3);

			// Herschel-Bulkley with the yield at half the 3 rpm reading (a point of the fit's search).
			var hb = Readings(2 * Math.Sqrt(3), 2, 0.5);
			foreach (var method in new CustomMethod[] { new HershelBulkley(), new HBWeightedAvg() })
			{
				f = (NKt0Factors)method.GetRHFactors(hb);
				Near(2 * Math.Sqrt(3), f.t0, 1e-6); Near(2, f.k, 1e-6); Near(0.5, f.n, 1e-6);
				Near(((IRPMData)hb).R600, method.GetCalcRheology(f, 600), 1e-6);
			}
		}

		[Fact]
		public void PipeLossFollowsFrictionFactorAndRegime()
		{
			// Newtonian mud, reading = rpm/10: μ = 0.511 Pa/deg · 0.1 deg/rpm / (1.703 1/s per rpm).
			var readings = Readings(0, 0.1, 1);
			double mu = 0.511 * 0.1 / 1.703, rho = 1200, d = 0.1;
			Func<double, double> re = v => rho * v * d / mu;

			var laminar = Hydraulic.PressureLoss("Bingham", 100, 0, rho, readings, 18);
			double v1 = 18 / 60.0;
			Assert.Equal(FlowType.Laminar, laminar.FlowType);
			Near(re(v1), laminar.ReinoldsNumber, 1e-6);
			Near(2 * (16 / re(v1)) * rho * v1 * v1 / d / 1000, laminar.PLGradient, 1e-6);
			Near(32 * mu * v1 / (d * d) / 1000, laminar.PLGradient, 1e-6);
			// Laminar ends at Re = 3470 - 1370·1 = 2100.
			Near(2100 * mu / (rho * d) * 60, laminar.CriticalVelocity, 1e-3);
			// With no fit of that name the readings themselves give the same straight flow curve.
			Near(laminar.PLGradient, Hydraulic.PressureLoss("", 100, 0, rho, readings, 18).PLGradient, 1e-6);

			Assert.Equal(FlowType.Laminar_Turbulent, Hydraulic.PressureLoss("Bingham", 100, 0, rho, readings, 37.5).FlowType);

			// Turbulent, n = 1: Dodge-Metzner f = 0.0786/Re^0.25.
			var turbulent = Hydraulic.PressureLoss("Bingham", 100, 0, rho, readings, 180);
			double v2 = 3;
			Assert.Equal(FlowType.Turbulent, turbulent.FlowType);
			Near(2 * (0.0786 / Math.Pow(re(v2), 0.25)) * rho * v2 * v2 / d / 1000, turbulent.PLGradient, 1e-6);

			// Bit: 2 m³/min through 300 mm² at 1200 kg/m³, Δp = ρv²/(2·0.95²).
			double jet = 2 / 60.0 / 300e-6;
			double loss = Hydraulic.Bit.PressureLoss(300, 2, rho);
			Near(rho * jet * jet / (2 * 0.95 * 0.95) / 1000, loss, 1e-9);
			Near(300, Hydraulic.Bit.GetOptimalTFA(2, rho, loss), 1e-9);
		}

		[Fact]
		public void MudDensityFollowsTemperatureAndPressure()
		{
			// Linear coefficients (sea water): 1025 at 15 °C and 1 bar, +2e-4/°C, -4.4e-7/kPa.
			var sea = new SeaWater();
			Assert.Equal(1025, PVT.CalculateDensity(sea, 1, 15), 9);
			Near(1025 / (1 + 2e-4 * 50), PVT.CalculateDensity(sea, 1, 65), 1e-9);
			Near(1025 / (1 - 4.4e-7 * 100 * 100), PVT.CalculateDensity(sea, 101, 15), 1e-9);
			Near(1e5 * 0.0289647 / (8.314462618 * 288.15), PVT.CalculateDensity(new Air(15), 1, 15), 1e-9);

			// Expansion factors: a 1200 kg/m³ mud of 90 % sodium chloride brine from the seeded store.
			using (var context = new SimulatorContext())
			{
				var mud = new ProjectInitialMud();
				mud.FluidType = context._Fluids.ToList().First(t => t.FluidGroup._SystemId == 1000);
				mud._MudWeight = 1200;
				var details = (MudDetails)mud.Details;
				details.Brine = context._Fluids.ToList().First(t => t._SystemId == 1000);
				details._BrineContent = 90;
				details._RheologyTemperature = 20;
				IMudData data = details;
				Assert.NotNull(data.BrineFactors);
				Assert.Equal(1200, PVT.CalculateDensity(data, 1, 20), 9);
				// Water loses about 2.6 % of its density from 20 to 80 °C, and gains some under 500 bar.
				Assert.InRange(PVT.CalculateDensity(data, 1, 80), 1200 * 0.965, 1200 * 0.985);
				Assert.InRange(PVT.CalculateDensity(data, 500, 20), 1200.5, 1200 * 1.03);

				// Column of incompressible mud from 1 bar at the surface: p = p0 + ρ·g·h.
				DepthData._PVTMode = DepthData.Location.InsidePipe;
				var column = new[] { 0d, 1000, 2000 }.Select(h => new DepthData { _TVD = h }).ToList();
				foreach (var item in column)
					item.InsidePipe._Temperature = 20;
				((IItem)column[0]).Pressure = 1;
				PVT.Execute(column, t => new NotSupportedPVTFluid(1200), 2.6, false);
				Near(1 + 1200 * 9.80665 * 2000 / 1e5, ((IItem)column[2]).Pressure, 1e-9);
				Assert.All(column, t => Assert.Equal(1200, ((IItem)t).ESD, 6));
				// The same mud compressed by its own weight weighs more at depth.
				PVT.Execute(column, t => data, 2.6, true);
				Assert.True(((IItem)column[2]).Density > 1200 && ((IItem)column[2]).Pressure > 1 + 1200 * 9.80665 * 2000 / 1e5);
			}
		}

		[Fact]
		public void LinearAndBilinearInterpolation()
		{
			Assert.Equal(12.5, Interpolation.Linear(0, 10, 10, 20, 2.5), 9);
			Assert.Equal(30, Interpolation.Linear(0, 10, 10, 20, 20), 9);
			Assert.Equal(7, Interpolation.Linear(5, 7, 5, 9, 6), 9);
			// f = 1 + (x - 10)/10 + 2·(y - 100)/200 on [10, 20] × [100, 300].
			Assert.Equal(2.75, Interpolation.Bilinear(10, 20, 100, 300, 1, 2, 3, 4, 12.5, 250), 9);
			Assert.Equal(2, Interpolation.Bilinear(10, 20, 100, 300, 1, 2, 3, 4, 20, 100), 9);
		}
	}
}
