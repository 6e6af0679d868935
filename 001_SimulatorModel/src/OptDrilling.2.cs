/*
 * A drilling activity for optimization runs whose bit stays at the set depth _Depth at any time.
 */
using System;
using System.Linq.Expressions;

namespace SimulatorModel
{
    #region OptDrilling

    /// <summary>
    /// Объект для симуляции бурения в целях дальнейшей оптимизации.
    /// </summary>
    public class OptDrilling : SampleDrilling
    {
        #region Overriden methods

        public override double GetDrillingProgress(TimeSpan aAtTime)
        {
            // Progress ignores the time; e.g. _Depth 2500 with _InitialDepth 2000 gives 500.
            return _Depth - _InitialDepth;
        }

        public override double GetBitPosition(TimeSpan aAtTime)
        {
            return _Depth;
        }

        #endregion

        #region Properties

        public double _Depth { get; set; }

        public double Depth
        {
            // Converted with the depth-and-length unit domain.
            get { return GetMeasured(_Depth, SimulatorContext.DomainIds.DepthAndLength); }
        }
        #endregion
    }
    #endregion
}
