/*
 * Models the joints that link one component to the next in a chain. Each CustomToolJoint subclass
 * is a data section that takes the connection end below or above it and works out which end it
 * offers on the other side. An end is a TopConnectionDTDS that pairs a TJParts value with a
 * ConnectionType, and the joints build new ones on every call instead of storing them. Single-type
 * joints offer a Box and a Pin of their own type, a crossover offers its In and Out ends, and a
 * TopConnectionDTDS answers only for itself. Each persisted ConnectionType reference lives in an
 * EFLink built in the constructor from a static expression that names the raw navigation property.
 */
using System;
using System.Collections.Generic;
using CalcLibrary;
using SimulatorModel.Properties;
using EFCore;
using EFCore.ValidationExt;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
/// <summary>
/// TDS about Custom Tool Joints
/// </summary>
namespace SimulatorModel
{
	/// <summary>
	/// Contract for a joint in a chain: GetBottomConnection picks the end that mates with the
	/// previous one, and GetTopConnection picks the end left on the opposite side.
	/// TopConnectionDTDS returns null from GetBottomConnection, so callers must handle a null end.
	/// </summary>
	public abstract class CustomToolJoint : DTDataSection
	{
		/// <summary>
		/// Determine bottom connection matching aPrevious
		/// </summary>
		public abstract TopConnectionDTDS GetBottomConnection(TopConnectionDTDS aPrevious);

		/// <summary>
		/// Determine top connection opposite to the given bottom connection
		/// </summary>
		public abstract TopConnectionDTDS GetTopConnection(TopConnectionDTDS aPrevious);
	}

	/// <summary>
	/// Joint whose two ends share one ConnectionType, offered as either a Box or a Pin.
	/// </summary>
	[DisplayNameRes(typeof(Resources), "ToolJoints")]
	[DescriptionRes(typeof(Resources), "ToolJointsTDSDesc")]
	[Applicability(2000)]
    [Applicability(15000)]
    [Table("DTDS_SamplePipeConnection")]
	public class SamplePipeConnection : CustomToolJoint
	{
		/// <summary>
		/// The link must exist before any ConnectionType accessor runs, because all of them go
		/// through it. The static connectionTypeProperty is already initialised when the first
		/// instance is built.
		/// </summary>
		public SamplePipeConnection()
		{
			ConnectionTypeLink = new EFLink<SamplePipeConnection, ConnectionType>(this, connectionTypeProperty);
		}

		[NotMapped]
		public EFLink<SamplePipeConnection, ConnectionType> ConnectionTypeLink
		{
			get; private set;
		}

		/// <summary>
		/// Persisted foreign key; it has no field of its own and reads and writes the link's Id.
		/// </summary>
		[Browsable(false)]
		public long? _ConnectionTypeId
		{
			get { return ConnectionTypeLink.Id; }
			set { ConnectionTypeLink.Id = value; }
		}

		/// <summary>
		/// Slot filled on load: the setter passes the value to OnContextLoad instead of assigning
		/// Entity, so loading from the context bypasses the SetValue path that ConnectionType uses.
		/// </summary>
		[Browsable(false)]
		public ConnectionType _ConnectionType
		{
			get { return ConnectionTypeLink.Entity; }
			set { ConnectionTypeLink.OnContextLoad(value); }
		}

		/// <summary>
		/// Property shown for editing; the setter gives SetValue the current entity as the old
		/// value, then assigns the link's Entity.
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "RSCType")]
		public ConnectionType ConnectionType
		{
			get { return ConnectionTypeLink.Entity; }
			set { SetValue(_ConnectionType, value, v => ConnectionTypeLink.Entity = value); }
		}

		/// <summary>
		/// Both candidate ends carry this joint's type. Example: a previous Box of the same type
		/// gets the Pin, and a previous Pin gets the Box. A previous end of any other type matches
		/// nothing and falls back to the Box.
		/// </summary>
		public override TopConnectionDTDS GetBottomConnection(TopConnectionDTDS aPrevious)
		{
            TopConnectionDTDS[] list = new[] 
				{ 
					new TopConnectionDTDS { _Connection = TJParts.Box, _RSCType = _ConnectionType }, 
					new TopConnectionDTDS { _Connection = TJParts.Pin, _RSCType = _ConnectionType } 
				};
			if (aPrevious != null)
			{
				// An end mates only if its part differs from aPrevious's and its type equals
				// aPrevious's, compared with ==.
				TopConnectionDTDS item = list.FirstOrDefault(t => t._Connection != aPrevious._Connection && 
					t._RSCType == aPrevious._RSCType);
				if (item != null)
					return item;
			}
			return list.FirstOrDefault();
		}

		/// <summary>
		/// The bottom's type is not checked here. A Box bottom gets the Pin, a Pin bottom or any
		/// other part gets the Box, and with no bottom the Pin, as the last entry, is the top.
		/// </summary>
		public override TopConnectionDTDS GetTopConnection(TopConnectionDTDS aBottom)
		{
            TopConnectionDTDS[] list = new[] 
				{ 
					new TopConnectionDTDS { _Connection = TJParts.Box, _RSCType = _ConnectionType },
					new TopConnectionDTDS { _Connection = TJParts.Pin, _RSCType = _ConnectionType } 
				};
			if (aBottom != null)
			{
				return list.FirstOrDefault(t => t._Connection != aBottom._Connection);
			}
			return list.LastOrDefault();
		}

		/// <summary>
		/// Name of the linked type, or an empty string while no type is linked.
		/// </summary>
		public override string Description
		{
			get
			{
				return ConnectionType == null ? string.Empty : ConnectionType.Name;
			}
		}

        #region Properties

        /// <summary>
        /// Expression naming the raw navigation property, handed to EFLink in the constructor.
        /// </summary>
        static System.Linq.Expressions.Expression<Func<SamplePipeConnection, ConnectionType>> connectionTypeProperty = t => t._ConnectionType;
        
        #endregion
    }

	/// <summary>
	/// Tool joint with its own connection type plus measured OD, ID and length, validated against
	/// its owner's diameters.
	/// </summary>
	[DisplayNameRes(typeof(Resources), "ToolJoints")]
	[DescriptionRes(typeof(Resources), "ToolJointsTDSDesc")]
	[Applicability(4000)]
    [Applicability(3000)]
    [Applicability(8000)]
	[Table("DTDS_ToolJointPinBox")]
	public class ToolJointPinBox : CustomToolJoint, IValidatableObject
	{
		#region Constructors

		public ToolJointPinBox()
		{
			ConnectionTypeLink = new EFLink<ToolJointPinBox, ConnectionType>(this, connectionTypeProperty);
		}

        #endregion
        #region Properties

        [NotMapped]
		public EFLink<ToolJointPinBox, ConnectionType> ConnectionTypeLink
		{
			get; private set;
		}

		[Browsable(false)]
		public long? _ConnectionTypeId
		{
			get { return ConnectionTypeLink.Id; }
			set { ConnectionTypeLink.Id = value; }
		}

		[Browsable(false)]
		public ConnectionType _ConnectionType
		{
			get { return ConnectionTypeLink.Entity; }
			set { ConnectionTypeLink.OnContextLoad(value); }
		}

		[NotMapped]
		[DisplayNameRes(typeof(Resources), "RSCType")]
		public ConnectionType ConnectionType
		{
			get { return ConnectionTypeLink.Entity; }
			set { SetValue(ConnectionType, value, v => ConnectionTypeLink.Entity = value); }
		}

		/// <summary>
		/// Raw stored value; OD converts it to and from the current unit of the PipeSize domain.
		/// </summary>
		[Browsable(false)]
		public double _OD { get; set; }

		/// <summary>
		/// SetMeasured receives the current converted OD as the old value and writes the raw value
		/// back through the lambda.
		/// </summary>
		[NotMapped]
		[GreaterThan(0, 2000)]
		[DisplayNameRes(typeof(Resources), "OD")]
		public double OD
		{
			get
			{
				return GetMeasured(() => _OD, SimulatorContext.DomainIds.PipeSize);
			}
			set
			{
				SetMeasured(OD, value, v => _OD = v, SimulatorContext.DomainIds.PipeSize);
			}
		}

		[Browsable(false)]
		public double _ID { get; set; }

		[NotMapped]
		[GreaterThan(0, 2000)]
		[DisplayNameRes(typeof(Resources), "ID")]
		public double ID
		{
			get
			{
				return GetMeasured(() => _ID, SimulatorContext.DomainIds.PipeSize);
			}
			set
			{
				SetMeasured(ID, value, v => _ID = v, SimulatorContext.DomainIds.PipeSize);
			}
		}

		[Browsable(false)]
		public double _Length { get; set; }

		[NotMapped]
		[GreaterThan(0, 2000)]
		[DisplayNameRes(typeof(Resources), "Length")]
		public double Length
		{
			get
			{
				return GetMeasured(_Length, SimulatorContext.DomainIds.PipeSize);
			}
			set
			{
				SetMeasured(Length, value, v => _Length = v, SimulatorContext.DomainIds.PipeSize);
			}
		}
        #endregion

        /// <summary>
        /// A change to BoxTongSpace or PinTongSpace first raises a SkipItemChanged with the same
        /// property name. Every change, including these two, then goes to the base handler.
        /// </summary>
        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
		{
			if (aProperty.PropertyName.Equals("BoxTongSpace") || 
				aProperty.PropertyName.Equals("PinTongSpace"))
			{
				_PropertyChanged(new SkipItemChanged (aProperty.PropertyName));
			}
			base._PropertyChanged(aProperty);
		}

		/// <summary>
		/// Divides the raw stored length by 1000 without consulting the PipeSize domain; for
		/// example, a stored 9500 gives 9.5.
		/// </summary>
		public double GetLengthInMeter()
		{
			return _Length / 1000.0;
		}

		public override string Description
		{
			get
			{
                return $"{ConnectionType} {Resources.OD} - {OD}, {Resources.ID} - {ID} ({ Domain.GetCurrentOUMSymbol(Context, 2000)})";
			}
		}

		/// <summary>
		/// The rules compare raw stored values, so the display unit has no effect. Each failed rule
		/// adds one result, and an empty list means the joint passed.
		/// </summary>
		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			List<ValidationResult> result = new List<ValidationResult>();
			if (_OD <= _ID)
			{
				result.Add(new ValidationResult(Resources.ODGreaterThanID));
			}
			// The owner's bounds apply only once they are set above zero. For example, an owner OD
			// of 127 with a joint OD of 120 fails, because the joint may not be narrower than its
			// owner.
			if (Owner._OD > 0 && _OD < Owner._OD)
			{
				result.Add(new ValidationResult(Resources.TJODNotLessOD));
			}
			// The joint's bore may not exceed a set owner ID; an owner ID of 0 skips the check.
			if (Owner._ID > 0 && _ID > Owner._ID)
			{
				result.Add(new ValidationResult(Resources.TJIDNotGreaterID));
			}
			return result;
		}

		#region CustomToolJoint Members

		/// <summary>
		/// A previous end of the same type gets the opposite part; anything else gets the Box.
		/// </summary>
		public override TopConnectionDTDS GetBottomConnection(TopConnectionDTDS aPrevious)
		{
            TopConnectionDTDS[] list = new[] 
				{ 
					new TopConnectionDTDS { _Connection = TJParts.Box, _RSCType = _ConnectionType }, 
					new TopConnectionDTDS { _Connection = TJParts.Pin, _RSCType = _ConnectionType } 
				};
			if (aPrevious != null)
			{ 
				TopConnectionDTDS item = list.FirstOrDefault(t => t._Connection != aPrevious._Connection && 
					t._RSCType == aPrevious._RSCType);
				if (item != null)
					return item;
			}
			return list.FirstOrDefault();
		}

		/// <summary>
		/// Returns the part opposite aBottom's whatever its type: the Pin for a Box, the Box
		/// otherwise, and the Pin when there is no bottom.
		/// </summary>
		public override TopConnectionDTDS GetTopConnection(TopConnectionDTDS aBottom)
		{
            TopConnectionDTDS[] list = new[] 
				{ 
					new TopConnectionDTDS { _Connection = TJParts.Box, _RSCType = _ConnectionType },
					new TopConnectionDTDS { _Connection = TJParts.Pin, _RSCType = _ConnectionType } 
				};
			if (aBottom != null)
			{
				return list.FirstOrDefault(t => t._Connection != aBottom._Connection);
			}
			return list.LastOrDefault();
		}

		#endregion

		#region Properties

		static System.Linq.Expressions.Expression<Func<ToolJointPinBox, ConnectionType>> connectionTypeProperty = t => t._ConnectionType;

		#endregion
	}

	/// <summary>
	/// A single connection end stored as a section of its own, made of a part and a ConnectionType.
	/// The joints above also build unsaved instances of it as return values.
	/// </summary>
	[DisplayNameRes(typeof(Resources), "ToolJoints")]
	[DescriptionRes(typeof(Resources), "ToolJointsTDSDesc")]
	[Applicability(9000)]
    [Table("DTDS_TopConnection")]
	public class TopConnectionDTDS : CustomToolJoint
	{
		public TopConnectionDTDS()
		{
			RSCTypeLink = new EFLink<TopConnectionDTDS, ConnectionType>(this, RSCTypeProperty);
		}

        [Browsable(false)]
        public TJParts _Connection { get; set; }

        [NotMapped]
		[DisplayNameRes(typeof(Resources), "ConnectionType")]
		public TJParts Connection
		{
			get { return _Connection; }
			set { SetValue(Connection, value, v => _Connection = v); }
		}

		[Browsable(false)]
		[NotMapped]
		public EFLink<TopConnectionDTDS, ConnectionType> RSCTypeLink
		{
			get; private set;
		}

		[Browsable(false)]
		public long? _RSCTypeId
		{
			get { return RSCTypeLink.Id; }
			set { RSCTypeLink.Id = value; }
		}

		[Browsable(false)]
		public ConnectionType _RSCType
		{
			get { return RSCTypeLink.Entity; }
			set { RSCTypeLink.OnContextLoad(value); }
		}

		/// <summary>
		/// The getter reads _RSCType, and both resolve to the link's Entity; the setter passes the
		/// old entity to SetValue.
		/// </summary>
		[DisplayNameRes(typeof(Resources), "RSCType")]
		[NotMapped]
        public ConnectionType RSCType
		{
			get { return _RSCType; }
			set { SetValue(_RSCType, value, v => RSCTypeLink.Entity = value); }
		}

		public override string Description
		{
			get
			{
				return GetConnectionDescription(RSCType, Connection);
			}
		}

		/// <summary>
		/// Formats the type's text, a space, then the enum's display name. CrossoverConnectionDTDS
		/// reuses it for each of its two ends.
		/// </summary>
		public static string GetConnectionDescription(ConnectionType aRSCType, TJParts aConnection)
		{
			return string.Format("{0} {1}", aRSCType, EnumDescriptionConverter.GetName(aConnection));
		}

		#region CustomToolJoint Members

		/// <summary>
		/// A lone end has nothing beneath it to mate with, so it yields no bottom.
		/// </summary>
		public override TopConnectionDTDS GetBottomConnection(TopConnectionDTDS aPrevious)
		{
			return null;
		}

		/// <summary>
		/// Returns this stored instance itself whatever the bottom is.
		/// </summary>
		public override TopConnectionDTDS GetTopConnection(TopConnectionDTDS aBottom)
		{
			return this;
		}

		#endregion

        static System.Linq.Expressions.Expression<Func<TopConnectionDTDS, ConnectionType>> RSCTypeProperty = t => t._RSCType;
    }

    /// <summary>
    /// Adapter whose In and Out ends may differ in both part and ConnectionType; each end has its
    /// own link.
    /// </summary>
    [DisplayNameRes(typeof(Resources), "ToolJoints")]
    [DescriptionRes(typeof(Resources), "ToolJointsTDSDesc")]
    [Applicability(10000)]
    [Table("DTDS_" + nameof(CrossoverConnectionDTDS))]
    public class CrossoverConnectionDTDS : CustomToolJoint
    {
        public CrossoverConnectionDTDS()
        {
            InRSCTypeLink = new EFLink<CrossoverConnectionDTDS, ConnectionType>(this, inRSCTypeProperty);
            OutRSCTypeLink = new EFLink<CrossoverConnectionDTDS, ConnectionType>(this, outRSCTypeProperty);
        }

        [Browsable(false)]
        public TJParts _InConnection { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "InConnection")]
        public TJParts InConnection
        {
            get { return _InConnection; }
            set { SetValue(InConnection, value, v => _InConnection = v); }
        }

        [NotMapped]
        public EFLink<CrossoverConnectionDTDS, ConnectionType> InRSCTypeLink
        {
            get; private set;
        }

        [Browsable(false)]
        public long? _InRSCTypeId
        {
            get { return InRSCTypeLink.Id; }
            set { InRSCTypeLink.Id = value; }
        }

        [Browsable(false)]
        public ConnectionType _InRSCType
        {
            get { return InRSCTypeLink.Entity; }
            set { InRSCTypeLink.OnContextLoad(value); }
        }

        [DisplayNameRes(typeof(Resources), "InRSCType")]
        [NotMapped]
        public ConnectionType InRSCType
        {
            get { return _InRSCType; }
            set { SetValue(_InRSCType, value, v => InRSCTypeLink.Entity = value); }
        }

        [Browsable(false)]
        public TJParts _OutConnection { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "OutConnection")]
        public TJParts OutConnection
        {
            get { return _OutConnection; }
            set { SetValue(OutConnection, value, v => _OutConnection = v); }
        }

        [NotMapped]
        public EFLink<CrossoverConnectionDTDS, ConnectionType> OutRSCTypeLink
        {
            get; private set;
        }

        [Browsable(false)]
        public long? _OutRSCTypeId
        {
            get { return OutRSCTypeLink.Id; }
            set { OutRSCTypeLink.Id = value; }
        }

        [Browsable(false)]
        public ConnectionType _OutRSCType
        {
            get { return OutRSCTypeLink.Entity; }
            set { OutRSCTypeLink.OnContextLoad(value); }
        }

        [DisplayNameRes(typeof(Resources), "OutRSCType")]
        [NotMapped]
        public ConnectionType OutRSCType
        {
            get { return _OutRSCType; }
            set { SetValue(_OutRSCType, value, v => OutRSCTypeLink.Entity = value); }
        }

        public override string Description
        {
            get
            {
                return string.Format("{0} ↔ {1}",
                    TopConnectionDTDS.GetConnectionDescription(InRSCType, InConnection), 
                    TopConnectionDTDS.GetConnectionDescription(OutRSCType, OutConnection));
            }
        }
        #region CustomToolJoint Members

        /// <summary>
        /// Tries In first, then Out. Example with In Pin/A and Out Box/B: a previous Box/A gets In,
        /// a previous Pin/B gets Out, and any other previous end falls back to In.
        /// </summary>
        public override TopConnectionDTDS GetBottomConnection(TopConnectionDTDS aPrevious)
        {
            TopConnectionDTDS[] list = new[] 
                { 
                    new TopConnectionDTDS { _Connection = _InConnection, _RSCType = _InRSCType },
                    new TopConnectionDTDS { _Connection = _OutConnection, _RSCType = _OutRSCType }
                };
            if (aPrevious != null)
            {
                TopConnectionDTDS item = list.FirstOrDefault(t => t._Connection != aPrevious._Connection &&
                    t._RSCType == aPrevious._RSCType);
                if (item != null)
                    return item;
            }
            return list.FirstOrDefault();
        }

        public override TopConnectionDTDS GetTopConnection(TopConnectionDTDS aBottom)
        {
            TopConnectionDTDS[] list = new[] 
                { 
                    new TopConnectionDTDS { _Connection = _InConnection, _RSCType = _InRSCType },
                    new TopConnectionDTDS { _Connection = _OutConnection, _RSCType = _OutRSCType }
                };
            // Returns the side other than the one matching aBottom's end and type. With no bottom,
            // Out is returned.
            if (aBottom != null)
            {
                // Example with In Pin/A and Out Box/B: a bottom of Pin/A matches In, so Out is
                // returned; any other bottom gets In.
                return list[0]._Connection == aBottom._Connection && list[0]._RSCType == aBottom._RSCType ? list[1] : list[0];
            }
            return list.LastOrDefault();
        }
        #endregion 

        #region Properties

        /// <summary>
        /// Each expression tells its EFLink which raw navigation property it serves.
        /// </summary>
        static System.Linq.Expressions.Expression<Func<CrossoverConnectionDTDS, ConnectionType>> inRSCTypeProperty = t => t._InRSCType;
        static System.Linq.Expressions.Expression<Func<CrossoverConnectionDTDS, ConnectionType>> outRSCTypeProperty = t => t._OutRSCType;

        #endregion
    }
}
