/*
 * Makes a drill string a project-owned column that also holds bit nozzles and downhole equipment,
 * and works out bit size and total nozzle flow area. The constructor builds the ownership link to
 * the project's DrillStrings, the nozzle list and the equipment list. It also hooks the section
 * list so that any change announces BitSize, since bit size is read from the last section. Bit
 * size comes from that last section when its pipe is a bit, and the static helper falls back to a
 * drilling interval's hole size. TFA is the sum of the nozzle flow areas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
    [TableAttribute("DrillStrings")]
    [DisplayNameResAttribute(typeof(Properties.Resources), "DrillString")]
    public class DrillString : Column
    {
        #region Constructor
        public DrillString()
            : base()
        {
            _Owner = new EFOwnership<Project, DrillString>(
                this,
                ownerProperty,
                t => t.DrillStrings
            );

            // Bit size depends on which section is last, so every list change also announces
            // BitSize.
            _Sections.ListChanged += new ListChangedEventHandler(_Sections_ListChanged);

            _BitJets = new BitJets(this);
            // dhOwnerSetter sets the Owner of each added equipment item to this drill string.
            _DownholeEquipment = new EFList<DrillString, DSDownholeEquipment>(this, dhProperty, dhOwnerSetter);
        }

        void _Sections_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged("BitSize");
        }
        #endregion

        #region BitJets
        [Browsable(false)]
        public EFList<DrillString, BitJet> _BitJets { get; private set; }

        internal static Expression<Func<DrillString, ICollection<BitJet>>> bitjetsProperty = t => t._BitJets;

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitJets")]
        public EFList<DrillString, BitJet> BitJets
        {
            get
            {
                _BitJets.LoadData();
                return _BitJets;
            }
        }
        #endregion

        #region DownholeEquipment
        [Browsable(false)]
        public EFList<DrillString, DSDownholeEquipment> _DownholeEquipment { get; private set; }

        private static Expression<Func<DrillString, ICollection<DSDownholeEquipment>>> dhProperty = t => t._DownholeEquipment;

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DownholeEquipment")]
        public EFList<DrillString, DSDownholeEquipment> DownholeEquipment
        {
            get
            {
                _DownholeEquipment.LoadData();
                return _DownholeEquipment;
            }
        }

        private static Action<DSDownholeEquipment, DrillString> dhOwnerSetter = (t, v) => t.Owner = v;
        #endregion

        #region BitSize
        [Browsable(false)]
        public double? _BitSize
        {
            get
            {
                DSSection lastSection = Sections.LastOrDefault();
                // All four checks are needed, because the list may be empty, a section may have no
                // pipe yet, or the pipe may lack a type. Example: sections of drill pipe, collar
                // and a bit with OD 215.9 give 215.9, but if a collar is last the result is null.
                if (lastSection != null && lastSection.Pipe != null && lastSection.Pipe.PipeType != null && lastSection.Pipe.PipeType._SystemId == (long)PipeTypes.Bit)
                    return lastSection.Pipe._OD;
                return null;
            }
        }

        /// <summary>
        /// Prefers the drill string's own bit size, then the interval's hole diameter, and returns
        /// null when neither is available. With sourceValue true the raw value is returned, and
        /// with false it is converted for display.
        /// </summary>
        public static double? _GetBitSize(DrillString drillString, DrillingInterval constructionPhase, bool sourceValue = true)
        {
            double? res = null;
            if (drillString != null)
                res = drillString._BitSize;
            if (!res.HasValue && constructionPhase != null && constructionPhase.HoleSize != null)
                res = constructionPhase.HoleSize._Diameter;

            if (res.HasValue && !sourceValue)
                res = UnitSystem.FromSource(res.Value, PhysicalQuantity.SmallDimensions);

            return res;
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitSize")]
        public double? BitSize
        {
            get { return GetMeasured(_BitSize, PhysicalQuantity.SmallDimensions); }
        }
        #endregion

        #region TFA
        [Browsable(false)]
        public double _TFA
        {
            // Reads through BitJets, which calls LoadData, and with no nozzles the sum is 0.
            get { return BitJets.Sum(t => t._FlowArea); }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TFA")]
        public double TFA { get { return GetMeasured(() => _TFA, PhysicalQuantity.JetArea); } }
        #endregion

        #region Owner
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<Project, DrillString> _Owner { get; set; }

        [Browsable(false)]
        public Int64? OwnerId
        {
            // OwnerId and Owner both delegate to _Owner, so they read and write one shared
            // ownership record.
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        public Project Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

        private static Expression<Func<DrillString, Project>> ownerProperty = t => t.Owner;
        #endregion

        #region Description
        [Browsable(false)]
        public string _Description { get; set; }

        [DisplayNameRes(typeof(Properties.Resources), "Description")]
        [NotMapped]
        public string Description
        {
            get { return _Description; }
            // SetValue receives the current value, the new value and a setter for the backing
            // field.
            set { SetValue(Description, value, v => _Description = v); }
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            // Example: a description of Main gives the base text followed by (Main), and an empty
            // or null description gives the base text alone.
            if (String.IsNullOrEmpty(Description))
                return base.ToString();
            else return String.Format("{0} ({1})", base.ToString(), Description);
        }
        #endregion

        #region ColumnType
        public ColumnType _ColumnType { get; set; }
        #endregion
    }
}
