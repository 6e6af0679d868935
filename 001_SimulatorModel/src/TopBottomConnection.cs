/*
 * Tool-joint data with separate top and bottom connections, each a TJParts value plus a
 * ConnectionType entity held through an EFLink. GetTopConnection and GetBottomConnection build a
 * new TopConnectionDTDS from the matching pair without reading the previous connection passed in.
 * MaxWeightOnBit is a single-value data section whose base receives the id 18000.
 */
using System;
using CalcLibrary.Hydraulic;

using EFCore;
using TimeProcess;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "ToolJoints")]
    [DescriptionRes(typeof(Properties.Resources), "ToolJointsTDSDesc")]
    [Table("DTDS_TopBottomConnection")]
    [Applicability(5000)]
    [Applicability(6000)]
    [Applicability(11000)]
    [Applicability(12000)]
    [Applicability(13000)]
    [Applicability(14000)]
    public class TopBottomConnectionDTDS : CustomToolJoint
    {
        #region With database

        public TopBottomConnectionDTDS()
        {
            // One EFLink per end; each static expression names the navigation property its link
            // maps.
            TopRSCTypeLink = new EFLink<TopBottomConnectionDTDS, ConnectionType>(this, topRSCTypeProperty);
            BottomRSCTypeLink = new EFLink<TopBottomConnectionDTDS, ConnectionType>(this, bottomRSCTypeProperty);
        }

        [Browsable(false)]
        public TJParts _TopConnection { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "TopConnection")]
        [NotMapped]
        public TJParts TopConnection
        {
            get { return _TopConnection; }
            set { SetValue(TopConnection, value, (v) => _TopConnection = v); }
        }

        [NotMapped]
        public EFLink<TopBottomConnectionDTDS, ConnectionType> TopRSCTypeLink { get; private set; }

        /// <summary>
        /// Exposes the link's id as the mapped key value for the top connection type.
        /// </summary>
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
        [DisplayNameRes(typeof(Properties.Resources), "BottomConnection")]
        [NotMapped]
        public TJParts BottomConnection
        {
            get { return _BottomConnection; }
            set { SetValue(BottomConnection, value, (v) => _BottomConnection = v); }
        }

        [NotMapped]
        public EFLink<TopBottomConnectionDTDS, ConnectionType> BottomRSCTypeLink { get; private set; }

        /// <summary>
        /// Same split as the top link: the id and underscore entity serve mapping, the public
        /// property serves editing.
        /// </summary>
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

        public override string Description
        {
            get
            {
                // Each end is described by TopConnectionDTDS.GetConnectionDescription from its
                // type and parts, labelled with the Top and Bottom resources.
                return String.Format("{0}: {1}, {2}: {3}", Properties.Resources.Top, TopConnectionDTDS.GetConnectionDescription(TopRSCType, TopConnection), 
                    Properties.Resources.Bottom, TopConnectionDTDS.GetConnectionDescription(BottomRSCType, BottomConnection));
            }
        }

        /// <summary>
        /// Builds a fresh TopConnectionDTDS on every call from the top type and parts; aPrevious is
        /// not read.
        /// </summary>
        public override TopConnectionDTDS GetTopConnection(TopConnectionDTDS aPrevious)
        {
            return new TopConnectionDTDS() {_RSCType = TopRSCType, _Connection = TopConnection};
        }

        /// <summary>
        /// Same as the top end, using the bottom type and parts.
        /// </summary>
        public override TopConnectionDTDS GetBottomConnection(TopConnectionDTDS aPrevious)
        {
            return new TopConnectionDTDS() { _RSCType = BottomRSCType, _Connection = BottomConnection };
        }

        #region Property expressions

        /// <summary>
        /// Static, so shared by all instances and already set when the constructor builds the
        /// links.
        /// </summary>
        private static Expression<Func<TopBottomConnectionDTDS, ConnectionType>> topRSCTypeProperty = (t) => t._TopRSCType;
        private static Expression<Func<TopBottomConnectionDTDS, ConnectionType>> bottomRSCTypeProperty = (t) => t._BottomRSCType;

        #endregion

        #endregion
    }

    [DisplayNameRes(typeof(Properties.Resources), "MaxWeightOnBit")]
    [DescriptionRes(typeof(Properties.Resources), "MaxWeightOnBitDesc")]
    [Applicability(5000)]
    [Applicability(9000)]
    public class MaxWeightOnBit : SingleDoubleDTDS
    {
        #region With database

        /// <summary>
        /// All behaviour comes from SingleDoubleDTDS; this class only passes 18000 to its
        /// constructor.
        /// </summary>
        public MaxWeightOnBit() : base(18000) { }
        #endregion
    }
}
