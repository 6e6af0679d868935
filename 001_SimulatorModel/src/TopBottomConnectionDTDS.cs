/*
 * Describes a tool joint whose top and bottom ends each pair a TJParts value with a ConnectionType
 * entity. Each ConnectionType reference is held by an EFLink built in the constructor, so the
 * underscore-prefixed Id and entity properties used for storage read and write through that link.
 * Edits made through the public properties go through SetValue. GetTopConnection and
 * GetBottomConnection each turn one pair into a new TopConnectionDTDS, and Description formats
 * both pairs with TopConnectionDTDS.GetConnectionDescription.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using CalcLibrary;
using EFCore;

namespace SimulatorModel
{
	[Table("DTDS_TopBottomConnection")]
	[DisplayNameRes(typeof(Properties.Resources), "ToolJoints")]
	[DescriptionRes(typeof(Properties.Resources), "ToolJointsTDSDesc")]
	[Applicability(5000)]
	[Applicability(6000)]
	[Applicability(11000)]
	[Applicability(12000)]
	[Applicability(14000)]
	[Applicability(13000)]
	public class TopBottomConnectionDTDS : CustomToolJoint
	{
		/// <summary>
		/// Static selectors for the two backing entity properties; each instance passes one to the
		/// EFLink it builds for that end.
		/// </summary>
		private static Expression<Func<TopBottomConnectionDTDS, ConnectionType>> topRSCTypeProperty = t => t._TopRSCType;
		private static Expression<Func<TopBottomConnectionDTDS, ConnectionType>> bottomRSCTypeProperty = t => t._BottomRSCType;

		public TopBottomConnectionDTDS()
		{
			// The links must exist before any Id or entity property is touched, because those
			// accessors dereference TopRSCTypeLink and BottomRSCTypeLink directly and would throw
			// on a null link.
			TopRSCTypeLink = new EFLink<TopBottomConnectionDTDS, ConnectionType>(this, topRSCTypeProperty);
			BottomRSCTypeLink = new EFLink<TopBottomConnectionDTDS, ConnectionType>(this, bottomRSCTypeProperty);
		}

		[Browsable(false)]
		public TJParts _TopConnection { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "TopConnection")]
		public TJParts TopConnection
		{
			get { return _TopConnection; }
			set
			{
				SetValue(TopConnection, value, v => _TopConnection = v);
			}
		}

		[NotMapped]
		public EFLink<TopBottomConnectionDTDS, ConnectionType> TopRSCTypeLink { get; private set; }

		[Browsable(false)]
		public long? _TopRSCTypeId { get { return TopRSCTypeLink.Id; } set { TopRSCTypeLink.Id = value; } }

		[Browsable(false)]
		public ConnectionType _TopRSCType { get { return TopRSCTypeLink.Entity; } set { TopRSCTypeLink.OnContextLoad(value); } }

		[DisplayNameRes(typeof(Properties.Resources), "TopRSCType")]
		[NotMapped]
		public ConnectionType TopRSCType
		{
			get { return _TopRSCType; }
			set { SetValue(_TopRSCType, value, v => TopRSCTypeLink.Entity = value); }
		}

		[Browsable(false)]
		public TJParts _BottomConnection { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof (Properties.Resources), "BottomConnection")]
		public TJParts BottomConnection
		{
			get { return _BottomConnection; }
			set
			{
				SetValue(BottomConnection, value, (v) => _BottomConnection = v);
			}
		}

		[NotMapped]
		public EFLink<TopBottomConnectionDTDS, ConnectionType> BottomRSCTypeLink { get; private set; }

		[Browsable(false)]
		public long? _BottomRSCTypeId { get { return BottomRSCTypeLink.Id; } set { BottomRSCTypeLink.Id = value; } }

		[Browsable(false)]
		public ConnectionType _BottomRSCType { get { return BottomRSCTypeLink.Entity; } set { BottomRSCTypeLink.OnContextLoad(value); } }

		[DisplayNameRes(typeof(Properties.Resources), "BottomRSCType")]
		[NotMapped]
		public ConnectionType BottomRSCType
		{
			get { return _BottomRSCType; }
			set { SetValue(_BottomRSCType, value, v => BottomRSCTypeLink.Entity = value); }
		}

		#region implementation
		public override string Description
		{
			get
			{
				// Produces text of the form "<Top>: <top pair text>, <Bottom>: <bottom pair
				// text>", with each half built from the current type and parts.
				return string.Format("{0}: {1}, {2}: {3}", Properties.Resources.Top,
					TopConnectionDTDS.GetConnectionDescription(TopRSCType, TopConnection),
					Properties.Resources.Bottom,
					TopConnectionDTDS.GetConnectionDescription(BottomRSCType, BottomConnection));
			}
		}

		public override TopConnectionDTDS GetTopConnection(TopConnectionDTDS aPrevious)
		{
			// aPrevious is not read; the result comes only from this object's top pair, and a new
			// object is returned on every call.
			return new TopConnectionDTDS { _RSCType = TopRSCType, _Connection = TopConnection };
		}

		public override TopConnectionDTDS GetBottomConnection(TopConnectionDTDS aPrevious)
		{
			// Same as GetTopConnection but built from the bottom pair.
			return new TopConnectionDTDS { _RSCType = BottomRSCType, _Connection = BottomConnection };
		}
		#endregion
	}
}
