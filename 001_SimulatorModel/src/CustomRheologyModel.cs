/*
 * Maps a rheology method name to a model subclass and, from one set of viscometer readings,
 * derives plastic viscosity, yield point, low-shear yield point and a read-only table of model
 * readings and viscosities over fixed speeds. GetModel finds the subclasses by reflection once,
 * then builds a fresh instance bound to the caller's data source. Each instance takes its
 * CustomMethod from the subclass's GetMethod. The CalcReadings list calls back into the owner's
 * Method and DataSource to fill its rows, so both must be set before the list is read.
 */
using CalcLibrary.Hydraulic;
using CalcLibrary.PVT;
using EFCore;
using EFCore.ValidationExt;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [NotMapped]
    public abstract class CustomRheologyModel : CustomEFObject
    {
        const long CustomRheologyModel_PV = 22000;
        const long CustomRheologyModel_YP = 23000;
        const long CustomRheologyModel_LSYP = 23000;

        /// <summary>
        /// Selects the backing list; it is passed with a setter that makes the model the Owner of a
        /// row.
        /// </summary>
        static Expression<Func<CustomRheologyModel, ICollection<RheologyRPMData>>> calcReadingsProperty = t => t._CalcReadings;

        /// <summary>
        /// Filled on the first GetModel call with instances made through the parameterless
        /// constructor; they have no DataSource and serve only to match names.
        /// </summary>
        static List<CustomRheologyModel> knownModels = null;
        public static CustomRheologyModel GetModel(string aName, IRPMData aDataSource)
        {
            if (knownModels == null)
            {
                knownModels = new List<CustomRheologyModel>();
                // Only types in this assembly are scanned; each concrete subclass needs a
                // parameterless constructor here and a constructor taking IRPMData below,
                // otherwise Activator throws.
                var types = typeof(CustomRheologyModel).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(CustomRheologyModel)));
                foreach (var item in types)
                {
                    if (!item.IsAbstract)
                    {
                        var model = Activator.CreateInstance(item) as CustomRheologyModel;
                        if (model.Method != null)
                        {
                            knownModels.Add(model);
                        }
                    }
                }
            }
            // Exact, case-sensitive match on Method.Name; an unknown name returns null rather than
            // throwing.
            var method = knownModels.FirstOrDefault(t => t.Method.Name.Equals(aName));
            if (method != null)
            {
                return Activator.CreateInstance(method.GetType(), new object[] { aDataSource }) as CustomRheologyModel;
            }
            return null;
        }

        public CustomRheologyModel(IRPMData aDataSource)
        {
            DataSource = aDataSource;
            // GetMethod runs inside the base constructor, so an override must not rely on fields
            // the subclass sets in its own constructor body.
            Method = GetMethod();
            _CalcReadings = new CalcReadings(this, calcReadingsProperty, (t, v) => { t.Owner = v; });
        }

        /// <summary>
        /// Leaves DataSource and _CalcReadings null, so PV, YP, LSYP and CalcReadings cannot be
        /// read from such an instance.
        /// </summary>
        public CustomRheologyModel()
        {
            Method = GetMethod();
        }

        public abstract CustomMethod GetMethod();

        [Browsable(false), NotMapped]
        public IRPMData DataSource { get; private set; }

        /// <summary>
        /// Computed from the 600 and 300 rpm readings; PV passes it with its id through
        /// GetMeasured.
        /// </summary>
        [Browsable(false)]
        public double _PV => CalcLibrary.Hydraulic.Calculator.Rheology.GetPV(DataSource.R600, DataSource.R300);

        [DisplayNameRes(typeof(Properties.Resources), "PV"), DescriptionRes(typeof(Properties.Resources), "PlasticViscosity")]
        public double PV => GetMeasured(_PV, CustomRheologyModel_PV);

        [Browsable(false)]
        public double _YP => CalcLibrary.Hydraulic.Calculator.Rheology.GetYP(DataSource.R600, DataSource.R300);

        [DisplayNameRes(typeof(Properties.Resources), "YP"), DescriptionRes(typeof(Properties.Resources), "YeildPoint")]
        [GreaterThan(0.0, ErrorMessageResourceName = "RheologyRule2", ErrorMessageResourceType = typeof(CalcLibrary.Properties.Resources))]
        public double YP => GetMeasured(_YP, CustomRheologyModel_YP);

        [Browsable(false)]
        public double _LSYP => CalcLibrary.Hydraulic.Calculator.Rheology.GetLSYP(DataSource);
        [DisplayNameRes(typeof(Properties.Resources), "LSYP"), DescriptionRes(typeof(Properties.Resources), "LowShearYieldPoint")]
        [GreaterThanOrEqual(0.0, ErrorMessageResourceName = "RheologyRule3", ErrorMessageResourceType = typeof(CalcLibrary.Properties.Resources))]
        public double LSYP => GetMeasured(_LSYP, CustomRheologyModel_LSYP);

        [Browsable(false)]
        public EFList<CustomRheologyModel, RheologyRPMData> _CalcReadings { get; private set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "CalcReadings")]
        public EFList<CustomRheologyModel, RheologyRPMData> CalcReadings
        {
            get
            {
                // Every read recomputes the rows from the current Method and DataSource, so they
                // follow later changes to the readings.
                this._CalcReadings.LoadData();
                return this._CalcReadings;
            }
        }

        [NotMapped, Browsable(false)]
        public CustomMethod Method { get; private set; }

        public override string Error => base.Error;
    }

    public class CalcReadings : EFList<CustomRheologyModel, RheologyRPMData>
    {
        public CalcReadings(CustomRheologyModel aOwner, Expression<Func<CustomRheologyModel, ICollection<RheologyRPMData>>> aChildProperty, Action<RheologyRPMData, CustomRheologyModel> aSetter) : base(aOwner, aChildProperty, aSetter)
        {
        }

        public override void LoadData()
        {
            // The try/finally pairs BeginUpdate with EndUpdate even when a method call throws.
            BeginUpdate();
            try
            {
                double[] rpms = new double[] { 3, 4, 5, 6, 10, 25, 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 350, 400, 450, 500, 550, 600, 700 };
                // The 24 fixed speeds are seeded only into an empty list; existing rows keep their
                // speeds and are only recalculated.
                if (Count == 0)
                {
                    foreach (var item in rpms)
                    {
                        this.Add(true)._RPM = item;
                    }
                }
                // Factors are fitted once from the owner's readings and reused for every row.
                var factors = Owner.Method.GetRHFactors(Owner.DataSource);
                var modelData = new CalcLibrary.Hydraulic.RPMData
                {
                    R3 = Owner.Method.GetCalcRheology(factors, 3),
                    R6 = Owner.Method.GetCalcRheology(factors, 6),
                    R100 = Owner.Method.GetCalcRheology(factors, 100),
                    R200 = Owner.Method.GetCalcRheology(factors, 200),
                    R300 = Owner.Method.GetCalcRheology(factors, 300),
                    R600 = Owner.Method.GetCalcRheology(factors, 600)

                };
                Owner.Method.GetRHFactors(modelData);

                foreach (var item in this)
                {
                    // Readings are rounded to two decimals; viscosities are stored unrounded.
                    item._Reading = Math.Round(Owner.Method.GetCalcRheology(factors, item._RPM), 2);
                    item._Viscosity = Owner.Method.GetViscosity(factors, item._RPM);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public override bool AllowEdit => false;
    }
}
