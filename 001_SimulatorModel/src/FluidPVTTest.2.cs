/*
 * Represents a named HTHP rheology test of a fluid: a mud weight plus a list of PVTReadings, each
 * holding a temperature, a pressure and a set of rpm readings. GetReading estimates one rpm
 * reading at a requested temperature and pressure from the four bracketing grid corners, using no
 * interpolation, linear or bilinear interpolation. FillMudData fills a whole IRPMData by fitting
 * lines or a plane through up to four nearby points. Both methods read through PVTData, which
 * loads the list first. Name and OwnerId together form a unique index, so test names are unique
 * within one fluid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EFCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using SimulatorModel.Properties;
using System.ComponentModel;
using EFCore.ValidationExt;
using CalcLibrary.Hydraulic;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Resources), "HTHPTest")]
	public class FluidPVTTest : CustomEFObject
	{
		/// <summary>
		/// Points ResultsOfMeasurement at the backing collection. The setter lambda passed
		/// alongside it makes this test the Owner of each reading.
		/// </summary>
		static System.Linq.Expressions.Expression<Func<FluidPVTTest, ICollection<PVTReadings>>> dataProperty =
				t => t._PVTData;
		static System.Linq.Expressions.Expression<Func<FluidPVTTest, Fluid>> ownerProperty =
				t => t.Owner;
		#region CONSTUCTORS
		public FluidPVTTest()
		{
			//Dependents associations
			_PVTData = new ResultsOfMeasurement(this, dataProperty, (t, v) => { t.Owner = v; });
			//Owner associations
			_Owner = new EFCore.EFOwnership<Fluid, FluidPVTTest>(this, ownerProperty, t => t.PVTTests);
		} 
		#endregion
		#region PROPERTIES
		[Browsable(false)]
		[MaxLength(450)]
		[Index("IX_HTHPTest_Name", 1, IsUnique = true)]
		public string _Name { get; set; }
		[NotMapped]
		[EFCore.ValidationExt.Required]
		[DisplayNameRes(typeof(Resources), "Name")]
		public string Name
		{
			get { return _Name; }
			set
			{
				SetValue(Name, value,
					(v) =>
					{
						_Name = v;
					});
			}
		}
		/// <summary>
		/// owner entity
		/// </summary>
		[Browsable(false)]
		public EFOwnership<Fluid, FluidPVTTest> _Owner { get; private set; }
		[Browsable(false)]
		[Index("IX_HTHPTest_Name", 2, IsUnique = true)]
		public long? OwnerId
		{
			get { return this._Owner.OwnerId; }
			set { this._Owner.OwnerId = value; }
		}
		public Fluid Owner { get { return this._Owner.Owner; } set { this._Owner.Owner = value; } }

		[Browsable(false)]
		public double _MudWeight { get; set; }
		[DisplayNameRes(typeof(Resources), "MudWeight")]
		[GreaterThan(0.0)]
		[NotMapped]
		public double MudWeight
		{
			// Reads and writes go through GetMeasured and SetMeasured tagged with the Density
			// domain. The setter casts what it receives back to double before storing it.
			get { return GetMeasured(() => _MudWeight, SimulatorContext.DomainIds.Density); }
			set { SetMeasured(MudWeight, value, (v) => { _MudWeight = (double)v; }, SimulatorContext.DomainIds.Density); }
		}

		[Browsable(false)]
		[ImportReplace]
		public EFCore.EFList<FluidPVTTest, PVTReadings> _PVTData { get; private set; }
		[DisplayNameRes(typeof(Resources), "RheologyHTHPData")]
		[NotMapped]
		[ListIsEmpty]
		public EFCore.EFList<FluidPVTTest, PVTReadings> PVTData
		{
			// Every read calls LoadData before handing out the list. Code that uses _PVTData
			// directly skips that call.
			get
			{
				_PVTData.LoadData();
				return _PVTData;
			}
		}
		#endregion

		#region METHODS
		public double GetReading(Func<FannReadings, double> aAtRPM, double aTemperature, double aPressure)
		{
			// temperatures and pressures hold the lower and upper bounds. rIntereses holds the
			// reading at the corners (T0,P0), (T1,P0), (T0,P1) and (T1,P1), in that order.
			double?[] temperatures = new double?[] { null, null, },
				pressures = new double?[] { null, null, };
			double?[] rIntereses = new double?[] { null, null, null, null };
			// Bounds are seeded from the first and last items. With no readings, FirstOrDefault
			// yields null and dereferencing it throws before the loop starts.
			temperatures[0] = PVTData.FirstOrDefault()._Temperature;
			pressures[0] = PVTData.FirstOrDefault()._Pressure;
            temperatures[1] = PVTData.LastOrDefault()._Temperature;
            pressures[1] = PVTData.LastOrDefault()._Pressure;

			PVTReadings dt;
			for (int i = 0; i < PVTData.Count; i++)
			{
				dt = PVTData[i];
				// A tighter bound replaces the old one and clears every corner that used it. Those
				// corners are refilled only by matching points at or after the current index, so
				// the outcome can depend on list order.
				if (dt._Temperature <= aTemperature && (!temperatures[0].HasValue || dt._Temperature > temperatures[0].Value))
				{
					temperatures[0] = dt._Temperature;
					rIntereses[0] = null;
					rIntereses[2] = null;
				}
				if (dt._Pressure <= aPressure && (!pressures[0].HasValue || dt._Pressure > pressures[0].Value))
				{
					pressures[0] = dt._Pressure;
					rIntereses[0] = null;
					rIntereses[1] = null;
				}
				if (dt._Temperature > aTemperature && (!temperatures[1].HasValue || dt._Temperature < temperatures[1].Value))
				{
					temperatures[1] = dt._Temperature;
					rIntereses[1] = null;
					rIntereses[3] = null;
				}
				if (dt._Pressure > aPressure && (!pressures[1].HasValue || dt._Pressure < pressures[1].Value))
				{
					pressures[1] = dt._Pressure;
					rIntereses[2] = null;
					rIntereses[3] = null;
				}

				// The corner checks run after the bound updates, so the current point can fill a
				// corner it has just defined.
				if (dt._Temperature == temperatures[0] && dt._Pressure == pressures[0])
					rIntereses[0] = aAtRPM(dt.Readings);
				if (dt._Temperature == temperatures[1] && dt._Pressure == pressures[0])
					rIntereses[1] = aAtRPM(dt.Readings);
				if (dt._Temperature == temperatures[0] && dt._Pressure == pressures[1])
					rIntereses[2] = aAtRPM(dt.Readings);
				if (dt._Temperature == temperatures[1] && dt._Pressure == pressures[1])
					rIntereses[3] = aAtRPM(dt.Readings);
			}
			// All four corners must be found; otherwise the data set is rejected as wrongly
			// formatted.
			if (!rIntereses[0].HasValue || !rIntereses[1].HasValue || !rIntereses[2].HasValue || !rIntereses[3].HasValue)
				throw new ApplicationException(Resources.FormatOfRheologyDataSetIsWrong);
			double res = 0.0;
			// Example: the readings are all at temperature 100 and the target is 150. The upper
			// temperature keeps its seed of 100, so both bounds are equal, and the result is a
			// straight line in pressure between corners 0 and 2.
			if (temperatures[0] == temperatures[1] && pressures[0] == pressures[1])
				res = rIntereses[0].Value;
			else if (temperatures[0] == temperatures[1])
				res = CalcLibrary.Interpolation.Calculator.Linear(pressures[0].Value, rIntereses[0].Value, pressures[1].Value, rIntereses[2].Value, aPressure);
			else if (pressures[0] == pressures[1])
				res = CalcLibrary.Interpolation.Calculator.Linear(temperatures[0].Value, rIntereses[0].Value, temperatures[1].Value, rIntereses[1].Value, aTemperature);
			else
				res = CalcLibrary.Interpolation.Calculator.Bilinear(temperatures[0].Value,
										  temperatures[1].Value,
										  pressures[0].Value,
										  pressures[1].Value,
										  rIntereses[0].Value,
										  rIntereses[1].Value,
										  rIntereses[2].Value,
										  rIntereses[3].Value,
										 aTemperature, aPressure);
			// The result is rounded to two decimals.
			return Math.Round(res, 2);
		}

		public void FillMudData(double aTemperature, double aPressure, IRPMData aMudData)
		{
            PVTReadings[] points = new PVTReadings[4] { null, null, null, null};
			foreach (PVTReadings t in PVTData)
			{
				// points[0] is the last point at or below both targets. points[1] is the first
				// point at or above both. points[2] is the first of the hottest points at or below
				// the temperature and at or above the pressure. points[3] starts as the first
				// point at or above the temperature and at or below the pressure, and is then
				// replaced by later points sharing that point's temperature.
				if (aTemperature >= t._Temperature && aPressure >= t._Pressure)
					points[0] = t;
				if (aTemperature <= t._Temperature && aPressure <= t._Pressure && points[1] == null)
					points[1] = t;
				if (aTemperature >= t._Temperature && aPressure <= t._Pressure)
				{
					if (points[2] == null || points[2]._Temperature < t._Temperature)
						points[2] = t;
				}
				if (aTemperature <= t._Temperature && aPressure >= t._Pressure)
				{
					if (points[3] == null || points[3]._Temperature == t._Temperature)
						points[3] = t;
				}
			}

			// Distinct removes a point picked for several slots. The number of remaining points
			// then decides the method: copy the readings as they are, fit lines, or fit a plane.
			List<PVTReadings> usedpoints = points.Where(t => t != null).Distinct().ToList();
			if (usedpoints.Count == 0)
				throw new ApplicationException(Resources.InternalErrorInRheologyPrediction + ": " + Resources.NoDataToAnalyze);
			if (usedpoints.Count == 1)
				CalcLibrary.Hydraulic.RPMData.Write(usedpoints[0].Readings, aMudData);
			else if (usedpoints.Count == 2)
			{
				List<CalcLibrary.Hydraulic.RPMData> readings = new List<CalcLibrary.Hydraulic.RPMData>();
				// For each coordinate that differs and brackets the target, a line is fitted for
				// every rpm. Fit.Line returns the intercept and slope. Example: temperatures 100
				// and 200 with readings 80 and 60 at target 150 give 70. The fits are averaged; if
				// neither applies, prediction fails.
				if (usedpoints[0]._Temperature != usedpoints[1]._Temperature)
				{
					if (aTemperature >= usedpoints.Min(t => t._Temperature) && aTemperature <= usedpoints.Max(t => t._Temperature))
					{
						CalcLibrary.Hydraulic.RPMData rd = new CalcLibrary.Hydraulic.RPMData();
						double[] temperature = new double[] { usedpoints[0]._Temperature, usedpoints[1]._Temperature };
						foreach (var t in CalcLibrary.Hydraulic.RPMData.RPMs)
						{
							double[] actual = usedpoints.Select(p => p.Readings.Get(t)).ToArray();
							var line = MathNet.Numerics.Fit.Line(temperature, actual);
							rd.Set(t, line.Item1 + line.Item2 * aTemperature);
						}
						readings.Add(rd);
					}
				}
				if (usedpoints[0]._Pressure != usedpoints[1]._Pressure)
				{
					if (aPressure >= usedpoints.Min(t => t._Pressure) && aPressure <= usedpoints.Max(t => t._Pressure))
					{
						CalcLibrary.Hydraulic.RPMData rd = new CalcLibrary.Hydraulic.RPMData();
						double[] pressures = new double[] { usedpoints[0]._Pressure, usedpoints[1]._Pressure };
						foreach (var t in CalcLibrary.Hydraulic.RPMData.RPMs)
						{
							double[] actual = usedpoints.Select(p => p.Readings.Get(t)).ToArray();
							var line = MathNet.Numerics.Fit.Line(pressures, actual);
							rd.Set(t, line.Item1 + line.Item2 * aPressure);
						}
						readings.Add(rd);
					}
				}

				if (readings.Count > 0)
				{
					foreach (var t in CalcLibrary.Hydraulic.RPMData.RPMs)
						aMudData.Set(t, readings.Average(t1 => t1.Get(t)));
				}
				else
					throw new ApplicationException(Resources.InternalErrorInRheologyPrediction);
			}
			else
			{
				// With three or four points, a plane in pressure and temperature is fitted for
				// each rpm. A non-finite coefficient raises FunctionBuildError, and any exception
				// is rethrown as an ApplicationException with the rheology prediction prefix.
				double[][] xData = new double[usedpoints.Count][];
				for (int i = 0; i < usedpoints.Count; i++)
				{
					xData[i] = new double[] { usedpoints[i]._Pressure, usedpoints[i]._Temperature };
				}
				try
				{
					foreach (var t in CalcLibrary.Hydraulic.RPMData.RPMs)
					{
						double[] yData = usedpoints.Select(p => p.Readings.Get(t)).ToArray();
						var coefs = MathNet.Numerics.Fit.MultiDim(xData, yData, true); //RPM(Press, Temp) = coefs[0] + coefs[1] * Press + coefs[2] * Temp
						if (coefs.Any(t1 => double.IsNaN(t1) || double.IsInfinity(t1)))
							throw new Exception(Resources.FunctionBuildError);
						aMudData.Set(t, coefs[0] + coefs[1] * aPressure + coefs[2] * aTemperature);
					}
				}
				catch (Exception exc)
				{
					throw new ApplicationException(string.Format("{0}: {1}", Resources.InternalErrorInRheologyPrediction, exc.Message));
				}
			}
		} 
		#endregion
	}
}
