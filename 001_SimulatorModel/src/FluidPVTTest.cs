/*
 * Models one high-temperature/high-pressure test of a fluid: a name unique within its Fluid, a mud
 * weight, and a list of PVTReadings, each pairing a temperature and pressure with a set of
 * viscometer readings. GetReading returns one selected reading at a requested temperature and
 * pressure by bracketing the point between measured conditions and interpolating. FillMudData
 * writes every reading listed in RPMData.RPMs into a target, copying, fitting lines or regressing
 * depending on how many distinct neighbouring points it finds. Both go through PVTData, which
 * calls LoadData on every access.
 */
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using System;
using MathNet.Numerics;
using EFCore;
using EFCore.ValidationExt;
using CalcLibrary.Hydraulic;
using CalcLibrary.Interpolation;
using CalcLibrary.PVT;
using Schema = System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "HTHPTest")]
    public class FluidPVTTest : CustomEFObject
    {
        public FluidPVTTest()
        {
            // The list is bound to the backing collection named by dataProperty; the lambda sets
            // its first argument's Owner to its second.
            _PVTData = new ResultsOfMeasurement(this, dataProperty, (t, v) => t.Owner = v);
            _Owner = new EFOwnership<Fluid, FluidPVTTest>(this, ownerProperty, v => v.PVTTests);
        }

        #region Properties

        #region Name

        [Browsable(false)]
        [MaxLength(450)]
        [Schema.Index("IX_HTHPTest_Name", 1, IsUnique = true)]
        public string _Name { get; set; }

        [Schema.NotMapped]
        [EFCore.ValidationExt.Required]
        [DisplayNameRes(typeof(Properties.Resources), "Name")]
        public string Name { get => _Name; set => SetValue(Name, value, v => _Name = v); }

        #endregion

        #region Owner

        [Browsable(false)]
        public EFOwnership<Fluid, FluidPVTTest> _Owner { get; private set; }

        [Browsable(false)]
        [Schema.Index("IX_HTHPTest_Name", 2, IsUnique = true)]
        public long? OwnerId { get => _Owner.OwnerId; set => _Owner.OwnerId = value; }

        public Fluid Owner { get => _Owner.Owner; set => _Owner.Owner = value; }

        #endregion

        #region MudWeight

        [Browsable(false)]
        public double _MudWeight { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
        [GreaterThan(0d)]
        public double MudWeight
        {
            get => GetMeasured(() => _MudWeight, EFBasicTypesLocalization.MudDensity);
            set => SetMeasured(MudWeight, value, v => _MudWeight = v, EFBasicTypesLocalization.MudDensity);
        }

        #endregion

        #region Test data

        [Browsable(false)]
        [ImportReplace]
        public EFList<FluidPVTTest, PVTReadings> _PVTData { get; private set; }

        [DisplayNameRes(typeof(Properties.Resources), "RheologyHTHPData")]
        [Schema.NotMapped]
        [ListIsEmpty]
        public EFList<FluidPVTTest, PVTReadings> PVTData
        {
            get
            {
                _PVTData.LoadData();
                return _PVTData;
            }
        }

        #endregion

        #endregion

        #region Metods

        /// <summary>
        /// Index 0 of temperature and pressure is the lower bound and 1 the upper; readings[0] is
        /// at (T0,P0), [1] at (T1,P0), [2] at (T0,P1) and [3] at (T1,P1), and aAtRPM picks which
        /// reading is used. With points in order (100,0), (100,5000), (150,0), (150,5000) and a
        /// request at 120 and 2000, no bound moves, the points fill readings 0, 2, 1 and 3, and the
        /// result is bilinear, rounded to two decimals.
        /// </summary>
        public double GetReading(Func<FannReadings, double> aAtRPM, double aTemperature, double aPressure)
        {
            double?[] temperature = new double?[2];
            double?[] pressure = new double?[2];
            double?[] readings = new double?[4];
            
            // Bounds start at the first and last element's conditions; an empty PVTData leaves el
            // null, so the next line throws NullReferenceException.
            var el = PVTData.FirstOrDefault();
            temperature[0] = el._Temperature;
            pressure[0] = el._Pressure;

            el = PVTData.LastOrDefault();
            temperature[1] = el._Temperature;
            pressure[1] = el._Pressure;

            // One pass narrows the bounds: lower ones rise to the largest value not above the
            // target and upper ones fall to the smallest value above it, each only past its
            // starting value. Moving a bound clears the two corners that used it, since those came
            // from the old bound.
            for (int ind = 0; ind < PVTData.Count; ind++)
            {
                el = PVTData[ind];
                if (el._Temperature <= aTemperature && el._Temperature > temperature[0])
                {
                    temperature[0] = el._Temperature;
                    readings[0] = readings[2] = null;
                }
                if (el._Pressure <= aPressure && el._Pressure > pressure[0])
                {
                    pressure[0] = el._Pressure;
                    readings[0] = readings[1] = null;
                }
                if (el._Temperature > aTemperature && el._Temperature < temperature[1])
                {
                    temperature[1] = el._Temperature;
                    readings[1] = readings[3] = null;
                }
                if (el._Pressure > aPressure && el._Pressure < pressure[1])
                {
                    pressure[1] = el._Pressure;
                    readings[2] = readings[3] = null;
                }
                if (el._Temperature == temperature[0] && el._Pressure == pressure[0])
                    readings[0] = aAtRPM(el.Readings);
                
                if (el._Temperature == temperature[1] && el._Pressure == pressure[0])
                    readings[1] = aAtRPM(el.Readings);
                
                if (el._Temperature == temperature[0] && el._Pressure == pressure[1])
                    readings[2] = aAtRPM(el.Readings);
                
                if (el._Temperature == temperature[1] && el._Pressure == pressure[1])
                    readings[3] = aAtRPM(el.Readings);
             }

            if (!readings[0].HasValue || !readings[1].HasValue || !readings[2].HasValue || !readings[3].HasValue)
                throw new ApplicationException(Properties.Resources.FormatOfRheologyDataSetIsWrong);

            double result = 0;

            // Collapsed bounds choose the method: equal temperatures interpolate over pressure
            // between corners 0 and 2, equal pressures over temperature between corners 0 and 1,
            // and both equal return corner 0 as is.
            if (temperature[0] == temperature[1] && pressure[0] == pressure[1])
                result = readings[0].Value;
            else if (temperature[0] == temperature[1])
                result = CalcLibrary.Interpolation.Calculator.Linear(pressure[0].Value, readings[0].Value, pressure[1].Value, readings[2].Value, aPressure);
            else if (pressure[0] == pressure[1])
                result = CalcLibrary.Interpolation.Calculator.Linear(temperature[0].Value, readings[0].Value, temperature[1].Value, readings[1].Value, aTemperature);
            else
                result = CalcLibrary.Interpolation.Calculator.Bilinear(temperature[0].Value, temperature[1].Value, pressure[0].Value, pressure[1].Value, readings[0].Value, readings[1].Value, readings[2].Value, readings[3].Value, aTemperature, aPressure);

            return Math.Round(result, 2);
        }

        /// <summary>
        /// vertices[0] is the last point at or below the target in both temperature and pressure,
        /// vertices[1] the first at or above it in both, vertices[2] the hottest at or below the
        /// temperature and at or above the pressure, and vertices[3] a point at or above the
        /// temperature and at or below the pressure, replaced by later points of the same
        /// temperature. A point lying on the target's temperature or pressure can fill several
        /// slots.
        /// </summary>
        public void FillMudData(double aTemperature, double aPressure, IRPMData aMudData)
        {
            PVTReadings[] vertices = new PVTReadings[4];
            foreach (var el in PVTData)
            {
                if (aTemperature >= el._Temperature && aPressure >= el._Pressure)
                    vertices[0] = el;
                if (aTemperature <= el._Temperature && aPressure <= el._Pressure && vertices[1] == null)
                    vertices[1] = el;
                if (aTemperature >= el._Temperature && aPressure <= el._Pressure)
                {
                    if (vertices[2] == null || vertices[2]._Temperature < el._Temperature)
                        vertices[2] = el;
                }
                if (aTemperature <= el._Temperature && aPressure >= el._Pressure)
                {
                    if (vertices[3] == null || vertices[3]._Temperature == el._Temperature)
                        vertices[3] = el;
                }
            }
            // Distinct merges slots holding the same point, so the number of different neighbours
            // selects the branch below; one neighbour is copied into aMudData unchanged.
            var data = vertices.Where(t => t != null).Distinct().ToList();

            if (data.Count == 0)
                throw new ApplicationException(Properties.Resources.InternalErrorInRheologyPrediction + ": " + Properties.Resources.NoDataToAnalyze);
            
            if (data.Count == 1)
                RPMData.Write(data[0].Readings, aMudData);
            else if (data.Count == 2)
            {
                List<RPMData> results = new List<RPMData>();

                // Fit.Line through two points is the exact line joining them. For example, 600 rpm
                // readings of 60 at 100 degrees and 40 at 150 degrees, at equal pressure, give 50
                // at 125 degrees, and the pressure fit below is skipped because the pressures
                // match.
                if (data[0]._Temperature != data[1]._Temperature && aTemperature >= data.Min(t => t._Temperature) && aTemperature <= data.Max(t => t._Temperature))
                {
                    RPMData result = new RPMData();
                    var argument = new double[] { data[0]._Temperature, data[1]._Temperature };
                    foreach (var rpm in RPMData.RPMs)
                    {
                        var rans = data.Select(t => RPMData.Get(t.Readings, rpm)).ToArray();
                        var linearNumber = Fit.Line(argument, rans);
                        RPMData.Set(result, rpm, linearNumber.Item1 + linearNumber.Item2 * aTemperature);
                    }
                    results.Add(result);
                }

                if (data[0]._Pressure != data[1]._Pressure && aPressure >= data.Min(t => t._Pressure) && aPressure <= data.Max(t => t._Pressure))
                {
                    RPMData result = new RPMData();
                    var argument = new double[] { data[0]._Pressure, data[1]._Pressure };
                    foreach (var rpm in RPMData.RPMs)
                    {
                        var rans = data.Select(t => RPMData.Get(t.Readings, rpm)).ToArray();
                        var linearNumber = Fit.Line(argument, rans);
                        RPMData.Set(result, rpm, linearNumber.Item1 + linearNumber.Item2 * aPressure);
                    }
                    results.Add(result);
                }

                // When both fits apply, each rpm gets the mean of the two; if the target lies
                // outside both ranges neither applies and an exception is thrown.
                if (results.Count > 0)
                {
                    foreach (var rpm in RPMData.RPMs)
                        RPMData.Set(aMudData, rpm, results.Average(t => RPMData.Get(t, rpm)));
                }
                else
                    throw new ApplicationException(Properties.Resources.InternalErrorInRheologyPrediction);
            }
            else
            {
                // Each row is {pressure, temperature}, so with the intercept requested result[0]
                // is the intercept, result[1] the pressure slope and result[2] the temperature
                // slope; three points give a plane through all of them, four a least-squares
                // plane.
                double[][] parameters = new double[data.Count][];
                for (int ind = 0; ind < data.Count; ind++)
                    parameters[ind] = new double[] { data[ind]._Pressure, data[ind]._Temperature };

                try
                {
                    foreach (var rpm in RPMData.RPMs)
                    {
                        var readings = data.Select(t => RPMData.Get(t.Readings, rpm)).ToArray();
                        var result = Fit.MultiDim(parameters, readings, true, MathNet.Numerics.LinearRegression.DirectRegressionMethod.NormalEquations);
                        // Non-finite coefficients are rejected before this rpm is written, but
                        // values set for earlier rpms stay in aMudData; this and any other failure
                        // are rethrown as one ApplicationException with the prediction error
                        // prefix.
                        if (result.Any(t => double.IsNaN(t) || double.IsInfinity(t)))
                            throw new Exception(Properties.Resources.FunctionBuildError);
                        RPMData.Set(aMudData, rpm, result[0] + result[1] * aPressure + result[2] * aTemperature);
                    }
                }
                catch (Exception e)
                {
                    throw new ApplicationException(string.Format("{0}: {1}", Properties.Resources.InternalErrorInRheologyPrediction, e.Message));
                }
            }
        }

        #endregion

        #region Static readonly

        /// <summary>
        /// dataProperty points at the backing list, not at PVTData, whose getter calls LoadData.
        /// </summary>
        private static readonly Expression<Func<FluidPVTTest, ICollection<PVTReadings>>> dataProperty = t => t._PVTData;
        private static readonly Expression<Func<FluidPVTTest, Fluid>> ownerProperty = t => t.Owner;

        #endregion
    }
}
