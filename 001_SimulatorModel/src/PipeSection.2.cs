/*
 * PipeSection is a length of a chosen Pipe at a position, from which volume, capacity,
 * displacement, mass and top and bottom depths are derived. Stored values sit in the underscore
 * properties, while the plain properties convert through GetMeasured and SetMeasured for their
 * unit domain. PipeLink holds the pipe: _PipeId and _Pipe map to the PipeId and Pipe columns, and
 * the Pipe property is the editable route. Subclasses supply Position and may override _Top, as
 * DSSection does from its owning column.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using CalcLibrary;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    public abstract class PipeSection : CustomEFObject, IPositional
    {
        [Browsable(false)]
        public double _Length { get; set; }
        [DisplayNameRes(typeof(Resources), "Length")]
        [Range(0, double.MaxValue, ErrorMessageResourceName = "ValueMustBeGreaterThanZero", ErrorMessageResourceType = typeof(Resources))]
        [NotMapped]
        public double Length
        {
            get
            {
                return GetMeasured(() => _Length, SimulatorContext.DomainIds.DepthAndLength);
            }
            set
            {
                SetMeasured(Length, value, (v) => _Length = v, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [Browsable(false)]
        public int _Position { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Position")]
        [DescriptionRes(typeof(Resources), "PisitionPipeInColumnDesc")]
        public abstract int Position { get; set; }

        private static Expression<Func<PipeSection, Pipe>> pipeProperty = t => t._Pipe; 

        public PipeSection()
        {
            // A subclass can replace this link after the base constructor has run, as DSSection
            // does with DSSectionPipe.
            PipeLink = new EFLink<PipeSection, Pipe>(this, pipeProperty);
        }

        [Browsable(false)]
        [NotMapped]
        public EFLink<PipeSection, Pipe> PipeLink { get; set; }
        [Browsable(false)]
        [Column("PipeId")]
        public Nullable<long> _PipeId
        {
            get{ return PipeLink.Id; }
            set{ PipeLink.Id = value; }
        }

        [Browsable(false)]
        [Column("Pipe")]
        public Pipe _Pipe
        {
            get { return PipeLink.Entity; }
            // Assignment here goes to OnContextLoad. The Pipe setter below takes a different path,
            // through SetValue and PipeLink.Entity.
            set { PipeLink.OnContextLoad(value); }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Component"), EFCore.ValidationExt.Required]
        public Pipe Pipe
        {
            get { return _Pipe; }
            set { SetValue(_Pipe, value, (v) => { PipeLink.Entity = value; }); }
        }

        [Browsable(false)]
        public double _Volume
        {
            get
            {
                // A section with no pipe throws here instead of giving 0, and the exception
                // carries into the Column totals. The outside diameter is divided by 1000 before
                // the cylinder is computed over _Length.
                if(_Pipe == null)
                {
                    throw new ApplicationException(Resources.PipeIsRequiredToCalculateVolume);
                }

                return Volume.Cilinder(_Pipe._OD / 1000, _Length);
            }
        }

        [Browsable(false)]
        public double _Capacity
        {
            get
            {
                if (_Pipe == null)
                {
                    throw new ApplicationException(Resources.PipeIsRequiredToCalculateCapacity);
                }

                // Capacity uses the inside diameter in place of the outside one.
                return Volume.Cilinder(_Pipe._ID / 1000, _Length);
            }
        }
        [DisplayNameRes(typeof(Resources), "Capacity")]
        public double Capacity
        {
            get
            {
                return GetMeasured(() => _Capacity, SimulatorContext.DomainIds.Volume);
            }
        }

        [Browsable(false)]
        public double _Displacement
        {
            get
            {
                if (_Pipe == null)
                {
                    throw new ApplicationException(Resources.PipeIsRequiredToCalculateDisplacement);
                }

                // Displacement passes both diameters, outside and inside, each divided by 1000,
                // together with the section length.
                return Volume.Cilinder(_Pipe._OD / 1000, _Pipe._ID / 1000, _Length);
            }
        }
        [DisplayNameRes(typeof(Resources), "DisplacedVolume")]
        public double Displacement
        {
            get
            {
                return GetMeasured(() => _Displacement, SimulatorContext.DomainIds.Volume);
            }
        }

        [Browsable(false)]
        public virtual double _Top
        {
            // A section outside a column starts at 0. DSSection overrides this with the summed
            // lengths of the sections above it.
            get { return 0; }
        }
        [DisplayNameRes(typeof(Resources), "TopMD")]
        [NotMapped]
        public double Top
        {
            get
            {
                return GetMeasured(() => _Top, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [Browsable(false)]
        public double _Bottom
        {
            get
            {
                // For example, a top of 30 and a length of 30 give a bottom of 60.
                return _Top + _Length;
            }
        }
        [DisplayNameRes(typeof(Resources), "BottomMD")]
        [NotMapped]
        public double Bottom
        {
            get
            {
                return GetMeasured(() => _Bottom, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        public override string ToString()
        {
            if (Pipe == null)
            {
                return Resources.Unknown;
            }
            return Pipe.ToString();
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);

            // This runs after the base notification. A pipe's own length is copied only while this
            // section's length is still 0, so a length already set is kept when the pipe changes.
            if (aProperty.PropertyName.Equals("Pipe") && _Length == 0 && Pipe != null)
            {
                Length = Pipe.Length;
            }
        }

        public double GetMass()
        {
            if (Pipe == null)
            {
                return 0.0;
            }

            // The first specification that is either a fixed mass or a mass per length decides the
            // result. A fixed mass is returned as it is, while a per-length value is scaled by
            // _Length; for example, 30 per unit over 9.5 gives 285. No pipe, or no such entry,
            // gives 0.
            var mass = Pipe.Specification.FirstOrDefault(t => t is MassDTDS || t is MassPerLengthDTDS);
            if (mass is MassDTDS)
            {
                return ((MassDTDS)mass)._Value;
            }
            else if (mass is MassPerLengthDTDS)
            {
                return ((MassPerLengthDTDS)mass)._Value * _Length;
            }
            return 0.0;
        }

        [Browsable(false)]
        public double _Mass
        {
            get
            {
                // A null result from GetCalculated becomes 0.
                return this.GetCalculated(() => GetMass()).GetValueOrDefault();
            }
        }
        [DisplayNameRes(typeof(Resources), "Mass")]
        public double Mass
        {
            get
            {
                return GetMeasured(_Mass, SimulatorContext.DomainIds.Mass);
            }
        }
    }
}
