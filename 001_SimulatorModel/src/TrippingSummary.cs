/*
 * Unmapped view that groups an IntervalDrillingMap's tripping rows into one row per bit depth and
 * mud weight pair, with one slot per trip type. Read walks TrippingDataVsBitDepth in order and
 * creates rows in the order their pairs first appear.
 */
using CalcLibrary;
using EFCore;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    [NotMapped]
    public class TrippingSummary : CustomEFObject
    {
        [Browsable(false)]
        public double _BitDepth { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        public double BitDepth
        {
            get { return GetMeasured(() => _BitDepth, 1000); }
            set { SetMeasured(BitDepth, value, v => _BitDepth = v, 1000); }
        }

        [Browsable(false)]
        public double _MudWeight { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
        public double MudWeight
        {
            get { return GetMeasured(() => _MudWeight, 12000); }
            set { SetMeasured(MudWeight, value, v => _MudWeight = v, 12000); }
        }

        /// <summary>
        /// Each slot stays null when the pair has no row of that trip type.
        /// </summary>
        public TrippingData RIH { get; private set; }
        public TrippingData POOH { get; private set; }
        public TrippingData CasingRunning { get; private set; }
        public TrippingData CasingRunning_OE { get; private set; }

        public static IList<TrippingSummary> Read(IntervalDrillingMap dataSource)
        {
            var result = new List<TrippingSummary>();
            foreach (var v in dataSource.TrippingDataVsBitDepth)
            {
                // Matches on exact raw values; e.g. 1000.0 and 1000.0000001 give two separate
                // rows.
                var row = result.FirstOrDefault(t => t._BitDepth == v._BitDepth && t._MudWeight == v._MudWeight);
                if (row == null)
                {
                    row = new TrippingSummary();
                    row._BitDepth = v._BitDepth;
                    row._MudWeight = v._MudWeight;
                    result.Add(row);
                }
                // A later row of the same type and pair replaces the earlier one in its slot; any
                // trip type not listed leaves every slot unset.
                switch (v._TypeOfTrip)
                {
                    case TypeOfTripping.RIH: row.RIH = v; break;
                    case TypeOfTripping.POOH: row.POOH = v; break;
                    case TypeOfTripping.CasingRun: row.CasingRunning = v; break;
                    case TypeOfTripping.CasingRun_OE: row.CasingRunning_OE = v; break;
                }

            }
            return result;
        }
    }

}
