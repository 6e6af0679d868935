/*
 * A Tripping variant that Entity Framework does not map, whose progress, bit position and start
 * depth come from plain settable values instead of being computed over time.
 */
using CalcLibrary;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [NotMapped]
    public class OptTripping : Tripping
    {
        /// <summary>
        /// The time argument is ignored, and the stored value is returned for any moment.
        /// </summary>
        public override double GetDrillingProgress(TimeSpan aAtTime)
        {
            return _Progress;
        }

        public override double GetBitPosition(TimeSpan aAtTime)
        {
            return _BitPosition;
        }

        public double _Progress { get; set; }
        public double _BitPosition { get; set; }
        public double internalFromDepth { get; set; }
        
        public override double _FromDepth { get => internalFromDepth; }

        public double BitPosition
        {
            get => GetMeasured(_BitPosition, MeasureType.Length);
            set => SetMeasured(BitPosition, value, (v) => _BitPosition = v, MeasureType.Length);
        }

        /// <summary>
        /// The duration is fixed at one hour whatever the other settings are.
        /// </summary>
        public override TimeSpan _OperationDuration => new TimeSpan(1, 0, 0);

        internal override void Write(DrillingParameters aDrillingParameters)
        {
            base.Write(aDrillingParameters);
            // The comparison with 1e-06 is exact: only that stored running speed zeroes the column
            // speed written by the base method.
            if (_RunningSpeed == 1e-06)
                aDrillingParameters._ColumnSpeed = 0.0;
        }
    }
}
