/*
 * Holds one set of density and pressure readings as an EF complex type, so its columns are stored
 * inside whichever entity embeds it. Each quantity is a pair. One is a nullable,
 * underscore-prefixed raw property that EF maps and the property grid hides. The other is a
 * read-only, not-mapped public property that passes the raw value and a domain id to the base
 * class GetMeasured. The public side has no setters, so values can only be assigned through the
 * raw properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using EFCore;
using EFCore.Entities;
using Localization;
using LabelValue;
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using TimeProcess;
using System.Data.Entity;
using CalcLibrary;
using System.ComponentModel.DataAnnotations.Schema;
using MathNet.Numerics;

namespace SimulatorModel
{
    [ComplexType]
    public class DensitiesData : CustomEFObject
    {
        /// <summary>
        /// Nullable, so a reading that was never taken stays null rather than zero, and the public
        /// property passes that null on to GetMeasured.
        /// </summary>
        [Browsable(false)]
        public Double? _PoreEqDensity { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PoreEqDensity")]
        public Double? PoreEqDensity
        {
            get
            {
                // The first five quantities share domain id 12000; the two pressures below use
                // 9000, the same id DrillingParameters passes for its pressures.
                return GetMeasured(_PoreEqDensity, 12000);
            }
        }

        [Browsable(false)]
        public Double? _FractureEqDensity { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FractureEqDensity")]
        public Double? FractureEqDensity
        {
            get
            {
                return GetMeasured(_FractureEqDensity, 12000);
            }
        }

        /// <summary>
        /// TimeRecord._MudWeight reads this from its DensitiesAtBottom instance, where a null
        /// becomes 0.
        /// </summary>
        [Browsable(false)]
        public Double? _LMW { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "LocalMudWeight")]
        public Double? LMW
        {
            get
            {
                return GetMeasured(_LMW, 12000);
            }
        }


        [Browsable(false)]
        public Double? _ESD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "EqStaticDensity")]
        public Double? ESD
        {
            get
            {
                return GetMeasured(_ESD, 12000);
            }
        }

        [Browsable(false)]
        public Double? _ECD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "EqCirculationDensity")]
        public Double? ECD
        {
            get
            {
                return GetMeasured(_ECD, 12000);
            }
        }

        [Browsable(false)]
        public Double? _StaticPressure { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "StaticPressure")]
        [DescriptionRes(typeof(Properties.Resources), "StaticPressureDesc")]
        public Double? StaticPressure
        {
            get
            {
                return GetMeasured(_StaticPressure, 9000);
            }
        }

        [Browsable(false)]
        public Double? _DynamicPressure { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DynamicPressure")]
        [DescriptionRes(typeof(Properties.Resources), "DynamicPressureDesc")]
        public Double? DynamicPressure
        {
            get
            {
                return GetMeasured(_DynamicPressure, 9000);
            }
        }
    }
}
