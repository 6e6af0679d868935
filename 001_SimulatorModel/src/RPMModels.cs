/*
 * Holds one rheology reading of a drilling fluid: a stored rotational speed and a stored reading,
 * with the shear rate derived from the speed each time it is read. RheologyRPMData ties such a
 * reading to a CustomRheologyModel through an ownership object, so each reading belongs to one
 * rheology model and is saved with that model's id.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using EFCore;
using CalcLibrary.Hydraulic;

namespace SimulatorModel
{
    public class RPMData : CustomEFObject
    {

        [Browsable(false)]
        public double _RPM { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "RPM")]
        public double RPM
        {
            get { return _RPM; }
            set { SetValue(RPM, value, v => _RPM = v); }
        }

        /// <summary>
        /// Has no setter, so it is never stored: CustomMethod.GetShearRate recomputes it from RPM
        /// on each read, and ShearRate only exposes it read-only.
        /// </summary>
        [Browsable(false)]
        public double _ShearRate
        {
            get
            {
                return CustomMethod.GetShearRate(RPM);
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "ShearRate")]
        public double ShearRate
        {
            get
            {
                return _ShearRate;
            }
        }

        [Browsable(false)]
        public double _Reading { get; set; }
        /// <summary>
        /// Read-only here, so the value can only be changed through _Reading.
        /// </summary>
        [DisplayNameRes(typeof(Properties.Resources), "CalcReading")]
        public double Reading
        {
            get
            {
                return _Reading;
            }
        }

        [Browsable(false)]
        public double _Viscosity { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "Viscosity")]
        public double Viscosity
        {
            get
            {
                return GetMeasured(_Viscosity, 22000);
            }
        }
    }

    public class RheologyRPMData : RPMData
    {
        [NotMapped]
        public EFOwnership<CustomRheologyModel, RheologyRPMData> _Owner { get; private set; }
        private static Expression<Func<RheologyRPMData, CustomRheologyModel>> ownerProperty = t => t.Owner;

        [Browsable(false)]
        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        public CustomRheologyModel Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

        public RheologyRPMData()
            : base()
        {
            // The ownership must exist before OwnerId or Owner is touched, since both forward to
            // it. The last argument pairs each reading with the owner's _CalcReadings collection.
            _Owner = new EFOwnership<CustomRheologyModel, RheologyRPMData>(this, ownerProperty, t => t._CalcReadings);
        }
    }
}
