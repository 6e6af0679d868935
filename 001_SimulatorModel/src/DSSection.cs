/*
 * DSSection is one pipe section placed in a Column, and it works out its own place from its
 * siblings. Top depth, cumulative mass and length, and tool-joint connections are all derived by
 * walking the owner's Sections list by Position. Ownership goes through an EFOwnership that binds
 * DrillStringId, DrillString and the owner's Sections list. The pipe link is a DSSectionPipe, so
 * only pipes the column allows are offered. Position changes are handed to the owner list. A
 * Length change resets the whole owner list, because the top of every lower section depends on it.
 */
using EFCore;
using System.ComponentModel.DataAnnotations;
using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using SimulatorModel.Properties;
using CalcLibrary;
using System.Collections.Generic;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "DrillStringSection")]
    public class DSSection : PipeSection, IValidatableObject
    {
        private static Expression<Func<DSSection, Column>> ownerProperty = t => t.DrillString;

        public DSSection()
        {
            // The PipeSection base constructor has already created a plain EFLink, and this line
            // replaces it with the filtering link.
            PipeLink = new DSSectionPipe(this);

            _DrillString = new EFOwnership<Column, DSSection>(this, ownerProperty, t => t.Sections);
        }

        [NotMapped]
        [Browsable(false)]
        public EFOwnership<Column, DSSection> _DrillString { get; private set; }

        [Browsable(false)]
        public Nullable<long> DrillStringId
        {
            get { return _DrillString.OwnerId; }
            set { _DrillString.OwnerId = value; }
        }

        [DisplayNameRes(typeof(Resources), "Column")]
        public Column DrillString
        {
            get { return _DrillString.Owner; }
            set { _DrillString.Owner = value; }
        }

        public override double _Top
        {
            get
            {
                // This is the sum of the lengths of the sections above this one. For example,
                // lengths 10, 20 and 30 at positions 0, 1 and 2 give the third section a top of
                // 30, and through _Bottom a bottom of 60.
                return DrillString.Sections.Where(t => t.Position < Position).Sum(t => t._Length);
            }
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // A Length change moves every lower section, so the owner's list is reset as a whole.
            // The event is then forwarded wrapped in SkipItemChanged instead of as the original
            // arguments.
            if (DrillString != null && aProperty.PropertyName.Equals("Length"))
            {
                DrillString._Sections.OnListChanged(ListChangedType.Reset, -1);
                base._PropertyChanged(new SkipItemChanged(aProperty.PropertyName));
            }
            else
            {
                base._PropertyChanged(aProperty);
            }
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> lErrors = new List<ValidationResult>();
            if (Pipe != null)
            {
                // A section whose pipe type has system id 9000 is valid only as the last entry of
                // its column. DrillString._BitSize looks for the same id.
                if (Pipe.PipeType._SystemId == 9000 && DrillString.Sections.LastOrDefault() != this)
                {
                    lErrors.Add(new ValidationResult(string.Format(Resources.DTMustEndString, Pipe.PipeType.Name)));
                }
            }
            return lErrors;
        }

        public override int Position
        {
            get
            {
                return _Position;
            }
            set
            {
                // Assignment is handed to the owner list's ChangePosition; _Position is not
                // written here.
                DrillString.Sections.ChangePosition(this, value);
            }
        }

        [Browsable(false)]
        public double _CumulativeMass
        {
            get
            {
                // This is the mass of this section plus every section below it. With masses 5, 4
                // and 3 at positions 0, 1 and 2, the section at position 1 gives 4 + 3 = 7.
                // Without an owner it is just this section's own mass.
                return DrillString == null ? _Mass :
                    DrillString.Sections.Where(t => t.Position >= Position).Sum(t => t._Mass);
            }
        }
        [DisplayNameRes(typeof(Resources), "CumulativeMass")]
        public double CumulativeMass
        {
            get
            {
                return GetMeasured(_CumulativeMass, 33000L);
            }
        }
        
        [Browsable(false)]
        public double _CumulativeLength
        {
            get
            {
                return DrillString == null ? _Length : 
                    DrillString.Sections.Where(t=>t.Position >= Position).Sum(t => t._Length);
            }
        }
        [DisplayNameRes(typeof(Resources), "CumulativeLength")]
        public double CumulativeLength
        {
            get
            {
                return GetMeasured(_CumulativeLength, 1000L);
            }
        }

        [DisplayNameRes(typeof(Resources), "TopConnection")]
        public TopConnectionDTDS TopConnection
        {
            get
            {
                if (this.Pipe != null)
                {

                    CustomToolJoint lSpecification = this.Pipe.Specification.FirstOrDefault(t => t is CustomToolJoint) as CustomToolJoint;
                    if (lSpecification != null)
                    {
                        // The bottom connection is worked out first and passed in, so the top
                        // connection depends on every section below this one.
                        return lSpecification.GetTopConnection(this.BottomConnection);
                    }
                }
                return null;
            }
        }

        [DisplayNameRes(typeof(Resources), "BottomConnection")]
        public TopConnectionDTDS BottomConnection
        {
            get
            {
                if (this.Pipe != null)
                {

                    CustomToolJoint lSpecification = this.Pipe.Specification.FirstOrDefault(t => t is CustomToolJoint) as CustomToolJoint;
                    if (lSpecification != null)
                    {
                        // The next section down is the first in list order with a greater
                        // Position. Its TopConnection calls its own BottomConnection in turn, so
                        // the chain runs down to the last section, which passes null.
                        var lBottomSection = this.DrillString == null ? null : this.DrillString.Sections.FirstOrDefault(t => t.Position > Position);
                        return lSpecification.GetBottomConnection(lBottomSection != null ? lBottomSection.TopConnection : null);
                    }
                }
                return null;
            }
        }
    }

    public class DSSectionPipe : EFLink<PipeSection, Pipe>
    {
        private static Expression<Func<PipeSection, Pipe>> pipeProperty = t => t._Pipe;

        public DSSectionPipe(DSSection aOwner) : 
            base(aOwner, pipeProperty)
        {
        }

        public override System.Collections.Generic.List<Pipe> AvailableEntities
        {
            get
            {
                var lOwner = Owner.GetOwner() as Column;
                // Offered pipes are narrowed to those accepted by the owning Column's AllowToUse.
                return base.AvailableEntities.Where(t => lOwner.AllowToUse(t)).ToList();
            }
        }
    }
}
