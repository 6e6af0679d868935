/*
 * A drill-string section row. It links a pipe and an owning column through EFCore helpers, derives
 * top depth and cumulative mass and length from sibling positions, and stores optional joint
 * length and joints per stand. Connections, mode and warning are recomputed through
 * DrillStringConnectionCalculator on every read, using the rig stand length found through the
 * owner chain. _PropertyChanged raises those computed names and resets the owner's section list
 * when length or joint inputs change. Validate requires both joint settings to be given together
 * and in range.
 */
using CalcLibrary;
using EFCore;
using System;
using System.Data.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "DrillStringSection")]
    public class DSSection : PipeSection, IValidatableObject
    {
        static Expression<Func<DSSection, Column>> ownerProperty = t => t.DrillString;

        public DSSection()
        {
            PipeLink = new DSSectionPipe(this);
            _DrillString = new EFOwnership<Column, DSSection>(this, ownerProperty, t => t.Sections);
        }

        [Browsable(false)]
        public Double? _JointLength { get; set; }

        [Browsable(false)]
        public Int32? _JointsPerStand { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "JointLength")]
        public Double? JointLength
        {
            get { return GetMeasured(_JointLength, SimulatorContext.DomainIds.DepthAndLength); }
            set
            {
                // Clearing goes through SetValue, since a null cannot be converted as a measured
                // value.
                if (!value.HasValue)
                {
                    SetValue(_JointLength, value, v => _JointLength = v);
                    return;
                }

                SetMeasured(
                    _JointLength.HasValue ? _JointLength.Value : value.Value - 1,
                    value.Value,
                    v => _JointLength = v,
                    SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "JointsPerStand")]
        public Int32? JointsPerStand
        {
            get { return _JointsPerStand; }
            set { SetValue(_JointsPerStand, value, v => _JointsPerStand = v); }
        }

        [Browsable(false)]
        [NotMapped]
        public EFOwnership<Column, DSSection> _DrillString { get; private set; }

        [Browsable(false)]
        public Int64? DrillStringId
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
                // Requires an owner; top is the sum of lengths of lower-position siblings, e.g.
                // lengths 100, 50, 30 at positions 0, 1, 2 give top 150 for the last.
                return DrillString.Sections.Where(t => t.Position < this.Position).Sum(t => t._Length);
            }
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // The connection values are computed, so they are announced whenever one of their
            // inputs changes.
            if (aProperty.PropertyName.Equals("Length") || aProperty.PropertyName.Equals("JointLength") || aProperty.PropertyName.Equals("JointsPerStand"))
            {
                _PropertyChanged(new SkipItemChanged("Connections"));
                _PropertyChanged(new SkipItemChanged("ConnectionCalculationMode"));
                _PropertyChanged(new SkipItemChanged("ConnectionCalculationWarning"));
            }

            if (DrillString != null)
            {
                if (aProperty.PropertyName.Equals("Length") || aProperty.PropertyName.Equals("JointLength") || aProperty.PropertyName.Equals("JointsPerStand"))
                {
                    // A reset of the owner's list lets other rows refresh values that depend on
                    // this one's length, such as top and cumulative length.
                    DrillString._Sections.OnListChanged(ListChangedType.Reset, -1);

                    base._PropertyChanged(new SkipItemChanged(aProperty.PropertyName));

                    if (aProperty.PropertyName.Equals("Length"))
                    {
                        // Length has already been raised as a SkipItemChanged, so it stops here,
                        // while JointLength and JointsPerStand also go to the base with the
                        // original arguments.
                        return;
                    }
                }
            }

            base._PropertyChanged(aProperty);
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var result = new List<ValidationResult>();

            // A pipe whose type has system id 9000 is only accepted on the last section of the
            // string.
            if (Pipe != null && Pipe.PipeType._SystemId == 9000 && DrillString.Sections.LastOrDefault() != this)
            {
                result.Add(new ValidationResult(string.Format(Resources.DTMustEndString, Pipe.PipeType.Name)));
            }

            var jointLengthConfigured = _JointLength.HasValue;
            var jointsPerStandConfigured = _JointsPerStand.HasValue;

            // Exactly one of the pair being set is an error; both empty is allowed and falls back
            // to derived parameters.
            if (jointLengthConfigured != jointsPerStandConfigured)
            {
                result.Add(new ValidationResult(Resources.ConnectionParametersIncompleteOrInvalid));
            }

            if (jointLengthConfigured && !DrillStringConnectionCalculator.IsValidJointLength(_JointLength.Value))
            {
                result.Add(new ValidationResult(Resources.JointLengthMustBeGreaterThanZero));
            }

            if (jointsPerStandConfigured && !DrillStringConnectionCalculator.IsValidJointsPerStand(_JointsPerStand.Value))
            {
                result.Add(new ValidationResult(Resources.JointsPerStandMustBePositiveWholeNumber));
            }

            return result;
        }

        public override Int32 Position
        {
            get
            {
                return _Position;
            }
            set
            {
                // Reordering is delegated to the owner's list, and _Position is not written here,
                // so an owner is required.
                DrillString.Sections.ChangePosition(this, value);
            }
        }

        [Browsable(false)]
        public Double _CumulativeMass
        {
            get
            {
                if (DrillString == null)
                    return _Mass;
                else
                    return DrillString.Sections.Where(t => t.Position >= this.Position).Sum(t => t._Mass);
            }
        }

        [DisplayNameRes(typeof(Resources), "CumulativeMass")]
        public double CumulativeMass
        {
            get { return GetMeasured(_CumulativeMass, SimulatorContext.DomainIds.Mass); }
        }

        [Browsable(false)]
        public Double _CumulativeLength
        {
            get
            {
                if (DrillString == null)
                    return _Length;
                else
                    return DrillString.Sections.Where(t => t.Position >= this.Position).Sum(t => t._Length);
            }
        }

        [DisplayNameRes(typeof(Resources), "CumulativeLength")]
        public double CumulativeLength
        {
            get { return GetMeasured(_CumulativeLength, SimulatorContext.DomainIds.DepthAndLength); }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Connections")]
        public Int64? Connections
        {
            get
            {
                // Each of the three connection properties runs the full calculation separately on
                // every read.
                var result = DrillStringConnectionCalculator.CalculateSectionConnections(this, GetRigStandLength());
                // Null separates "cannot be computed" from a real count of 0.
                return result.Source == DrillStringConnectionParameterSource.Unavailable ? null : (Int64?)result.ConnectionCount;
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ConnectionCalculationMode")]
        public string ConnectionCalculationMode
        {
            get
            {
                var result = DrillStringConnectionCalculator.CalculateSectionConnections(this, GetRigStandLength());
                return DrillStringConnectionModeName(result.Source);
            }
        }

        [NotMapped]
        public string ConnectionCalculationWarning
        {
            get { return DrillStringConnectionCalculator.CalculateSectionConnections(this, GetRigStandLength()).Warning; }
        }

        private Double GetRigStandLength()
        {
            // Gives 0 when the owner is not a DrillString or lacks an owner or rig; with 0 the
            // calculator is unavailable unless explicit joint values are valid.
            var drillString = DrillString as DrillString;
            return drillString == null || drillString.Owner == null || drillString.Owner.Rig == null
                ? 0
                : drillString.Owner.Rig._StandLength;
        }

        private static String DrillStringConnectionModeName(DrillStringConnectionParameterSource source)
        {
            switch (source)
            {
                case DrillStringConnectionParameterSource.Explicit:
                    return Resources.ConnectionCalculationModeExplicit;
                case DrillStringConnectionParameterSource.LegacyDerived:
                    return Resources.ConnectionCalculationModeLegacyDerived;
                default:
                    return Resources.ConnectionCalculationModeUnavailable;
            }
        }

        [DisplayNameRes(typeof(Resources), "TopConnection")]
        public TopConnectionDTDS TopConnection
        {
            get
            {
                if (Pipe != null)
                {
                    // Uses the first specification entry that is a CustomToolJoint; without one,
                    // there is no connection.
                    var toolJoint = Pipe.Specification.FirstOrDefault(t => t is CustomToolJoint) as CustomToolJoint;

                    if (toolJoint != null)
                    {
                        return toolJoint.GetTopConnection(BottomConnection);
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
                if (Pipe != null)
                {
                    var toolJoint = Pipe.Specification.FirstOrDefault(t => t is CustomToolJoint) as CustomToolJoint;

                    if (toolJoint != null)
                    {
                        // Asks the next section for its TopConnection, which in turn reads that
                        // section's BottomConnection, so the lookup recurses down to the last
                        // section.
                        var nextOf = DrillString == null ? null : DrillString.Sections.FirstOrDefault(t => t.Position > Position);
                        return toolJoint.GetBottomConnection(nextOf != null ? nextOf.TopConnection : null);
                    }
                }

                return null;
            }
        }
        

    }

    public class DSSectionPipe : EFLink<PipeSection, Pipe>
    {
        static Expression<Func<PipeSection, Pipe>> pipeProperty = t => t._Pipe;

        public DSSectionPipe(DSSection aOwner)
            : base(aOwner, pipeProperty)
        {

        }

        public override List<Pipe> AvailableEntities
        {
            get
            {
                // Offers only pipes the owning Column accepts; the owner is assumed to resolve to
                // a Column.
                var owner = Owner.GetOwner() as Column;
                return base.AvailableEntities.Where(t => owner.AllowToUse(t)).ToList();
            }
        }
    }
}
