/*
 * Groups one snapshot of operating parameters as an EF complex type, which TimeRecord embeds. Each
 * value is kept in a mapped, hidden raw property. A not-mapped public property shows it by passing
 * a getter lambda and a domain id to GetMeasured. Only DifferentialPressure and ColumnEnd can be
 * set through their public side; the others are filled through the raw properties.
 */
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
    public class DrillingParameters : CustomEFObject
    {
        /// <summary>
        /// Unlike DensitiesData, the raw values here are non-nullable, so a parameter that was
        /// never set reads as 0.
        /// </summary>
        [Browsable(false)]
        public double _FlowRate { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
        public double FlowRate
        {
            get
            {
                return GetMeasured(() => _FlowRate, 17000);
            }
        }

        [Browsable(false)]
        public double _ROP { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ROP")]
        public double ROP
        {
            get
            {
                return GetMeasured(() => _ROP, 16000);
            }
        }

        [Browsable(false)]
        public double _RPM { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "RPM")]
        public double RPM
        {
            get
            {
                // Returned as stored, without GetMeasured, so no domain id is applied to RPM.
                return _RPM;
            }
        }


        [Browsable(false)]
        public double _BackPressure { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BackPressure")]
        public double BackPressure
        {
            get
            {
                return GetMeasured(() => _BackPressure, 9000);
            }
        }


        [Browsable(false)]
        public double _ColumnSpeed { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "RunningSpeed")]
        public double ColumnSpeed
        {
            get
            {
                return GetMeasured(() => _ColumnSpeed, 19000);
            }
        }

        [Browsable(false)]
        public double _DifferentialPressure { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DifferentialPressure")]
        public double DifferentialPressure
        {
            get
            {
                return GetMeasured(() => _DifferentialPressure, 9000);
            }
            set
            {
                // SetMeasured receives the public property's lambda, the incoming value, and a
                // setter that writes the raw field, with the same domain id 9000 that the getter
                // uses.
                SetMeasured(() => DifferentialPressure, value, v => _DifferentialPressure = v, 9000);
            }
        }

        [Browsable(false)]
        public ColumnEndType _ColumnEnd { get; set; }

        [NotMapped]
        public ColumnEndType ColumnEnd
        {
            get
            {
                return _ColumnEnd;
            }
            set
            {
                // ColumnEnd is an enum and takes no domain id, so SetValue is used here instead of
                // SetMeasured.
                SetValue(() => _ColumnEnd, value, v => _ColumnEnd = v);
            }
        }
    }
}
