/*
 * Models one pipe section in a column: a length and a position tied to one pipe through an EF
 * link, with volumes, mass and depths derived from the pipe's diameters and specification. Volume,
 * capacity and displacement are cylinder calculations that use the pipe's diameters divided by
 * 1000 and the stored length. They throw when no pipe is set. Mass comes from the pipe's
 * specification. Setting a pipe on a section whose length is still zero copies the pipe's length
 * into the section.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

using CalcLibrary;
using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
    public abstract class PipeSection : CustomEFObject, IPositional
    {
        #region Constructor
        public PipeSection()
            : base()
        {
            // The link wraps the pipe reference and its id, and _PipeId, _Pipe and Pipe all go
            // through it, so it must exist before any of them are used.
            PipeLink = new EFLink<PipeSection, Pipe>(this, pipeProperty);
        }
        #endregion

        #region Length
        [Browsable(false)]
        public double _Length { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Length")]
        [Range(0.0, double.MaxValue, ErrorMessageResourceType = typeof(Properties.Resources), ErrorMessageResourceName = "ValueMustBeGreaterThanZero")]
        public double Length
        {
            get { return GetMeasured(() => _Length, PhysicalQuantity.Length); }
            set { SetMeasured(Length, value, v => _Length = v, PhysicalQuantity.Length); }
        }
        #endregion

        #region Position
        [Browsable(false)]
        public int _Position { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Position")]
        [DescriptionRes(typeof(Properties.Resources), "PisitionPipeInColumnDesc")]
        public abstract Int32 Position { get; set; }
        #endregion

        #region PipeLink
        [Browsable(false)]
        [NotMapped]
        public EFLink<PipeSection, Pipe> PipeLink { get; set; }

        [Browsable(false)]
        [Column("PipeId")]
        public Int64? _PipeId
        {
            get { return PipeLink.Id; }
            set { PipeLink.Id = value; }
        }

        [Browsable(false)]
        [Column("Pipe")]
        public Pipe _Pipe
        {
            get { return PipeLink.Entity; }
            // The underscored setter goes through OnContextLoad, while the public Pipe setter
            // assigns Entity through SetValue.
            set { PipeLink.OnContextLoad(value); }
        }

        private static Expression<Func<PipeSection, Pipe>> pipeProperty = t => t._Pipe;

        [NotMapped, EFCore.ValidationExt.Required, DisplayNameRes(typeof(Properties.Resources), "Component")]
        public Pipe Pipe
        {
            get { return _Pipe; }
            set 
            {
                SetValue(_Pipe, value, v => PipeLink.Entity = value); 
            }
        }
        #endregion

        #region ToString
        public override string ToString()
        {
            if (Pipe == null)
                return Properties.Resources.Unknown;
            else
                return Pipe.ToString();
        }
        #endregion

        #region Volume
        [Browsable(false)]
        public double _Volume
        {
            get 
            {
                if (_Pipe == null)
                    throw new ApplicationException(Properties.Resources.PipeIsRequiredToCalculateVolume);

                // Uses the outer diameter over the full length. Example: an OD of 127 gives 0.127
                // as the diameter passed with _Length.
                return Volume.Cilinder(_Pipe._OD / 1000.0, _Length); 
            }
        }
        #endregion

        #region Capacity
        [Browsable(false)]
        public double _Capacity
        {
            get 
            {
                if (_Pipe == null)
                    throw new ApplicationException(Properties.Resources.PipeIsRequiredToCalculateCapacity);

                // Uses the same cylinder as _Volume but on the inner diameter, which gives the
                // space inside the pipe.
                return Volume.Cilinder(_Pipe._ID / 1000.0, _Length); 
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "Capacity")]
        public double Capacity
        {
            get { return GetMeasured(() => _Capacity, PhysicalQuantity.Volume); }
        }
        #endregion

        #region Displacement
        [Browsable(false)]
        public double _Displacement
        {
            get
            {
                if (_Pipe == null)
                    throw new ApplicationException(Properties.Resources.PipeIsRequiredToCalculateDisplacement);

                // Passes both diameters, each divided by 1000, together with the length.
                return Volume.Cilinder(_Pipe._OD / 1000.0, _Pipe._ID / 1000.0, _Length);
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "DisplacedVolume")]
        public double Displacement { get { return GetMeasured(() => _Displacement, PhysicalQuantity.Volume); } }
        #endregion

        #region Top and Bottom
        /// <summary>
        /// Returns 0 unless a derived section overrides it, and _Bottom builds on whatever value is
        /// used.
        /// </summary>
        [Browsable(false)]
        public virtual double _Top { get { return 0; } }

        [DisplayNameRes(typeof(Properties.Resources), "TopMD")]
        [NotMapped]
        public double Top { get {return GetMeasured(() => _Top, PhysicalQuantity.Length); } }

        /// <summary>
        /// Example: a top of 100 and a length of 9.5 give a bottom of 109.5.
        /// </summary>
        [Browsable(false)]
        public double _Bottom { get { return _Top + _Length; } }

        [DisplayNameRes(typeof(Properties.Resources), "BottomMD")]
        [NotMapped]
        public double Bottom { get { return GetMeasured(() => _Bottom, PhysicalQuantity.Length); } }
        #endregion

        #region PropertyChanged
        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // Only a Pipe change on a section with zero length fills in the length, so a length
            // already entered is never overwritten. The base handler runs first, and the copy goes
            // through the measured Length setter.
            if (aProperty.PropertyName.Equals("Pipe") && _Length == 0.0 && this.Pipe != null)
            {
                Length = this.Pipe.Length;
            }
        }
        #endregion

        #region Mass
        [Browsable(false)]
        public double _Mass
        {
            get
            {
                // GetCalculated may return null, and that result is read as 0.
                return (GetCalculated(GetMass) ?? 0);
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "Mass")]
        public double Mass
        {
            get
            {
                return GetMeasured(_Mass, PhysicalQuantity.Force);
            }
        }

        public double GetMass()
        {
            if (Pipe == null)
                return 0.0;

            // Only the first mass or mass-per-length entry counts. Example: a mass-per-length
            // value of 30 with a _Length of 9.5 gives 285. A plain mass entry is returned as it
            // is, with no length factor, and no entry gives 0.
            DTDataSection massDs = Pipe.Specification.FirstOrDefault(t => t is MassDTDS || t is MassPerLengthDTDS);
            if (massDs is MassDTDS)
                return ((MassDTDS)massDs)._Value;
            else if (massDs is MassPerLengthDTDS)
                return ((MassPerLengthDTDS)massDs)._Value * _Length;
            else return 0;
        }
        #endregion
    }
}
