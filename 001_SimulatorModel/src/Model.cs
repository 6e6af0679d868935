/*
 * Rheology models are found by method name. The first lookup scans the assembly for concrete
 * CustomRheologyModel subclasses and keeps one prototype of each that reports a method; every
 * lookup then creates a fresh instance bound to an IRPMData source. A model derives plastic
 * viscosity and yield point from the R600 and R300 readings, and low-shear yield point from the
 * whole source. CalcReadings fills a fixed list of rotation speeds once and recomputes every
 * reading and viscosity from the model's method each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using EFCore;
using CalcLibrary.Hydraulic;
using System.Reflection;
using System.ComponentModel.DataAnnotations.Schema;
using MathNet.Numerics.LinearAlgebra.Double;
using EFCore.ValidationExt;
using CalcLibrary.Log10;
using SimulatorModel.Properties;
using System.Data.Common;

namespace SimulatorModel
{
    [NotMapped]
    public abstract class CustomRheologyModel: CustomEFObject
    {
        private static List<CustomRheologyModel> knownModels;
        /// <summary>
        /// GetModel calls this by reflection, so each concrete subclass needs a public constructor
        /// taking IRPMData.
        /// </summary>
        public CustomRheologyModel(IRPMData aDataSource)
        {
            DataSource = aDataSource;
            Method = GetMethod();
            _CalcReadings = new CalcReadings(this, calcReadingsProperty,
                (t, v) =>
                {
                    t.Owner = v;
                }
            );
        }


        /// <summary>
        /// Builds registry prototypes; DataSource and the readings list stay null, so PV, YP, LSYP
        /// and CalcReadings need an instance made with a data source.
        /// </summary>
        public CustomRheologyModel()
        {
            Method = GetMethod();
        }
        public abstract CustomMethod GetMethod();

        /// <summary>
        /// The name must equal Method.Name exactly, case included, and an unknown name returns
        /// null. The registry is built on the first call and kept in a static list.
        /// </summary>
        public static CustomRheologyModel GetModel(string aName, IRPMData aDataSource)
        {
            if (knownModels == null)
            {
				knownModels = new List<CustomRheologyModel>();
				foreach (Type type in typeof(CustomRheologyModel).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(CustomRheologyModel))))
				{
					if (!type.IsAbstract)
                    {
						CustomRheologyModel model
							= Activator.CreateInstance(type) as CustomRheologyModel;
						// A subclass whose method is null is left out, so GetModel can never
						// return it.
						if (model.Method != null)
							knownModels.Add(model);
					}
				}
			}

			// When two models share a name, the first one found in the scan wins.
			CustomRheologyModel OrigModel = knownModels.FirstOrDefault(t => t.Method.Name.Equals(aName));
            if (OrigModel != null)
                return Activator.CreateInstance(OrigModel.GetType(), new object[] { aDataSource }) as CustomRheologyModel;
            else
                return null;
        }

        #region Properties

        #region Input measured into

        [Browsable(false)]
        [NotMapped]
        public IRPMData DataSource { get; private set; }

        #endregion Input measured into
        #region PV

        /// <summary>
        /// PV and YP both come only from the R600 and R300 readings of the data source.
        /// </summary>
        [Browsable(false)]
        public double _PV
        {
            get { return Calculator.Rheology.GetPV(DataSource.R600, DataSource.R300); }
        }

        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "PV")]
        [DescriptionRes(typeof(SimulatorModel.Properties.Resources), "PlasticViscosity")]
        public double PV
        {
            get { return GetMeasured<double>(_PV, 22000L); }
        }

        #endregion PV
        #region YP

        [Browsable(false)]
        public double _YP
        {
            get { return Calculator.Rheology.GetYP(DataSource.R600, DataSource.R300); }
        }

        /// <summary>
        /// Validation requires a positive yield point, while LSYP only has to be non-negative; YP
        /// and LSYP share measure key 23000L.
        /// </summary>
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "YP")]
        [DescriptionRes(typeof(SimulatorModel.Properties.Resources), "YeildPoint")]
        [GreaterThan(0d, ErrorMessageResourceType = typeof(CalcLibrary.Properties.Resources), ErrorMessageResourceName = "RheologyRule2")]
		public double YP
        {
            get { return GetMeasured<double>(_YP, 23000L); }
        }

        #endregion YP
        #region LSYP

        [Browsable(false)]
        public double _LSYP
        {
            get { return Calculator.Rheology.GetLSYP(DataSource); }
        }

        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "LSYP")]
        [DescriptionRes(typeof(SimulatorModel.Properties.Resources), "LowShearYieldPoint")]
        [GreaterThanOrEqual(0d, ErrorMessageResourceType = typeof(CalcLibrary.Properties.Resources), ErrorMessageResourceName = "RheologyRule3")]
        public double LSYP
        {
            get { return GetMeasured<double>(_LSYP, 23000L); }
        }

        #endregion LSYP
        #region CalcReadings

        [Browsable(false)]
		public EFList<CustomRheologyModel, RheologyRPMData> _CalcReadings { get; private set; }
        private static Expression<Func<CustomRheologyModel, ICollection<RheologyRPMData>>> calcReadingsProperty 
            = t => t._CalcReadings;

		/// <summary>
		/// Every read recalculates all readings, so they follow the current data source.
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "CalcReadings")]
		public EFList<CustomRheologyModel, RheologyRPMData> CalcReadings
		{
			get
			{
				_CalcReadings.LoadData();
				return _CalcReadings;
			}
		}

		#endregion CalcReadings

		[NotMapped]
        [Browsable(false)]
		public CustomMethod Method { get; private set; }

		public override string Error { get { return base.Error; } }
		#endregion Properties
	}

	public class CalcReadings : EFList<CustomRheologyModel, RheologyRPMData>
	{
		public CalcReadings(CustomRheologyModel aOwner, Expression<Func<CustomRheologyModel, ICollection<RheologyRPMData>>> aChildProperty, Action<RheologyRPMData, CustomRheologyModel> aSetter) : base(aOwner, aChildProperty, aSetter)
        {
        }

		/// <summary>
		/// Rows for the 24 speeds are created only while the list is empty, so later loads
		/// overwrite the values of the same rows. BeginUpdate and EndUpdate are paired in
		/// try/finally so EndUpdate runs even when a calculation throws.
		/// </summary>
		public override void LoadData()
		{
			BeginUpdate();
			try
			{
				//Create
				double[] RPMArr = new double[] { 3, 4, 5, 6, 10, 25, 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 350, 400, 450, 500, 550, 600, 700 };
				
				if (Count == 0)
				{
					foreach (double rpm in RPMArr)
					{
						RheologyRPMData newItem = Add(true);
						newItem._RPM = rpm;
					}
				}
				// Factors are fitted once from the data source and reused for every row.
				var factors = Owner.Method.GetRHFactors(Owner.DataSource);
				RPMData readings = new RPMData()
				{
					R3 = Owner.Method.GetCalcRheology(factors, 3),
					R6 = Owner.Method.GetCalcRheology(factors, 6),
					R100 = Owner.Method.GetCalcRheology(factors, 100),
					R200 = Owner.Method.GetCalcRheology(factors, 200),
					R300 = Owner.Method.GetCalcRheology(factors, 300),
					R600 = Owner.Method.GetCalcRheology(factors, 600)
				};
				Owner.Method.GetRHFactors(readings);
				foreach (RheologyRPMData item in this)
				{
					// Readings are rounded to two decimals; viscosity is stored unrounded.
					item._Reading = Math.Round(Owner.Method.GetCalcRheology(factors, item._RPM), 2);
					item._Viscosity = Owner.Method.GetViscosity(factors, item._RPM);
				}
			}
			finally
			{
				EndUpdate();
			}
		}

        /// <summary>
        /// Rows hold calculated values, so the list reports itself as not editable.
        /// </summary>
        public override bool AllowEdit
        {
            get
            {
                return false;
            }
        }
	}
}
