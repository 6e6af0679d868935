/*
 * Derives a measured volume, a stroke count and a pumping duration from three delegates: a volume
 * source, pump output per stroke and flow rate. The delegates are called on every property read,
 * so each result follows the owner's current data rather than a stored snapshot.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using System.Runtime.CompilerServices;

namespace SimulatorModel
{
    [NotMapped]
    public class VolumeAccounting : CustomEFObject
    {
        private Func<double> volume;
        private Func<double> pumpsOutputPerStroke;
        private Func<double> flowRate;
        
        public VolumeAccounting(Func<double> aVolume, Func<double> aPumpsOutputPerStroke, Func<double> aFlowRate)
        {
            volume = aVolume;
            pumpsOutputPerStroke = aPumpsOutputPerStroke;
            flowRate = aFlowRate;
        }

        [Browsable(false)]
        public double _Volume
        {
            get { return volume(); }
        }

        public double Volume
        {
            get { return GetMeasured(() => _Volume, SimulatorContext.DomainIds.Volume); }
        }

        public int GetStrokes()
        {
            // Output per stroke is divided by 1000 before use, and partial strokes round up. For
            // example, volume 10 and output 3 give 0.003, and Ceiling(10 / 0.003) = 3334 strokes.
            var pumpsOutput = pumpsOutputPerStroke() / 1000d;
            // A zero or negative output would give an infinite or negative stroke count, so the
            // method throws instead.
            if (pumpsOutput <= 0)
                throw new ApplicationException(Properties.Resources.PumpsOutputPerStrokeGreaterThanZero);
            return Convert.ToInt32(Math.Ceiling(_Volume / pumpsOutput));
        }

        [Browsable(false)]
        public int? _Strokes
        {
            get { return GetCalculated(()=> GetStrokes()); }
        }

        public int? Strokes { get { return _Strokes; } }

        public TimeSpan GetDuration()
        {
            var flow = flowRate();
            // A non-positive flow rate yields zero duration. Otherwise volume / flow is taken as
            // minutes, times 60 and rounded to whole seconds: volume 5 and flow 2 give 150 s.
            if (flow <= 0d)
                return TimeSpan.Zero;
            else
                return TimeSpan.FromSeconds(Math.Round((_Volume / flow) * 60d));
        }

        [Browsable(false)]
        public TimeSpan? _Duration
        {
            get { return GetCalculated(() => GetDuration()); }
        }

        public TimeSpan? Duration
        {
            get { return _Duration; }
        }
    }
}
