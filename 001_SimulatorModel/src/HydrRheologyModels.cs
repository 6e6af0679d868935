/*
 * Each rheology model chooses its calculation by overriding GetMethod, and the factor properties
 * fit that calculation to DataSource on every read instead of storing results. Because the getters
 * call the virtual GetMethod, subclasses inherit N, K and TauY but compute them with their own
 * method. APIRheologyModel and HBWARheologyModel expose all three through HBRheologyModel, while
 * BinghamRheologyModel exposes none here.
 */
using CalcLibrary.Hydraulic;
using EFCore;
using System;
using System.ComponentModel;

namespace SimulatorModel
{
    public class BinghamRheologyModel : CustomRheologyModel
    {
        public BinghamRheologyModel(IRPMData aDataSource) : base(aDataSource) { }

        public BinghamRheologyModel() : base() { }

        public override CustomMethod GetMethod()
        {
            return new BinghamMethod();
        }
    }

    public class PowerLawRheologyModel : CustomRheologyModel
    {
        public PowerLawRheologyModel(IRPMData aDataSource) : base(aDataSource) { }

        public PowerLawRheologyModel() : base() { }

        public override CustomMethod GetMethod()
        {
            return new PowerLaw();
        }

        [Browsable(false)]
        public double _N
        {
            get
            {
                // A fresh fit runs on each getter call, so reading N and K together fits the data
                // twice. If the returned factors are not INKFactors, the value falls back to 0.
                INKFactors aFactors = GetMethod().GetRHFactors(DataSource) as INKFactors;
                return (aFactors != null)? aFactors.n : 0;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "N"), DescriptionRes(typeof(Properties.Resources), "FluidBehaviorIndex")]
        public double N
        {
            get
            {
                // Rounded to five decimals, so 0.4567891 becomes 0.45679. K and TauY go through
                // GetMeasured instead.
                return Math.Round(_N, 5);
            }
        }

        [Browsable(false)]
        public double _K
        {
            get
            {
                INKFactors aFactors = GetMethod().GetRHFactors(DataSource) as INKFactors;
                return (aFactors != null) ? aFactors.k : 0;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "K"), DescriptionRes(typeof(Properties.Resources), "ConsistencyIndex")]
        public double K
        {
            get
            {
                return GetMeasured(_K, 32000);
            }
        }
    }

    public class HBRheologyModel : PowerLawRheologyModel
    {
        public HBRheologyModel(IRPMData aDataSource) : base(aDataSource) { }

        public HBRheologyModel() : base() { }

        /// <summary>
        /// Overriding this also changes the N and K inherited from PowerLawRheologyModel, which now
        /// come from the HershelBulkley fit.
        /// </summary>
        public override CustomMethod GetMethod()
        {
            return new HershelBulkley();
        }

        [Browsable(false)]
        public double _TauY
        {
            get
            {
                // Needs factors with a t0 term; a method whose result is not INKt0Factors gives 0
                // here.
                INKt0Factors aFactors = GetMethod().GetRHFactors(DataSource) as INKt0Factors;
                return (aFactors != null) ? aFactors.t0 : 0;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "TauY"), DescriptionRes(typeof(Properties.Resources), "YieldStress")]
        public double TauY
        {
            get
            {
                return GetMeasured(_TauY, 23000);
            }
        }
    }

    public class APIRheologyModel : HBRheologyModel 
    {
        public APIRheologyModel(IRPMData aDataSource) : base(aDataSource) { }

        public APIRheologyModel() : base() { }

        public override CustomMethod GetMethod()
        {
            return new API();
        }
    }

    public class HBWARheologyModel : HBRheologyModel 
    {
        public HBWARheologyModel(IRPMData aDataSource) : base(aDataSource) { }

        public HBWARheologyModel() : base() { }

        public override CustomMethod GetMethod()
        {
            return new HBWeightedAvg();
        }
    }
}
