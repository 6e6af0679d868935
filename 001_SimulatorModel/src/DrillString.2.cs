/*
 * DrillString is the Column kept per Project, and it adds bit jets, downhole equipment and a
 * description to the section list. Its bit size is read from the last section when that section's
 * pipe type has system id 9000. The static _GetBitSize falls back to a construction phase's hole
 * diameter when the string gives no bit size. Total flow area is the sum of the bit jets' flow
 * areas. Because the bit size depends on which section is last, the constructor turns every
 * section list change into a BitSize notification.
 */
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using EFCore;
using CalcLibrary;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "DrillString"), Table("DrillStrings")]
    public class DrillString : Column
    {
        internal static Expression<Func<DrillString, ICollection<BitJet>>> bitjetsProperty = t => t._BitJets;
        [Browsable(false)]
        public EFList<DrillString, BitJet> _BitJets { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "BitJets")]
        public EFList<DrillString, BitJet> BitJets
        {
            get
            {
                _BitJets.LoadData();
                return _BitJets;
            }
        }

        private static Expression<Func<DrillString, ICollection<DSDownholeEquipment>>> dhProperty = t => t._DownholeEquipment;
        private static Action<DSDownholeEquipment, DrillString> dhOwnerSetter = (t, v) => t.Owner = v;
        [Browsable(false)]
        public EFList<DrillString, DSDownholeEquipment> _DownholeEquipment { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DownholeEquipment")]
        public EFList<DrillString, DSDownholeEquipment> DownholeEquipment
        {
            get
            {
                _DownholeEquipment.LoadData();
                return _DownholeEquipment;
            }
        }

        public DrillString()
        {
            // Owner and OwnerId below both read and write through this ownership object, which is
            // bound to the project's DrillStrings list.
            _Owner = new EFOwnership<Project, DrillString>(this, ownerProperty, t => t.DrillStrings);
            
            // _Sections is already built by the Column constructor, which runs before this body,
            // so the handler can be attached here.
            _Sections.ListChanged += _Sections_ListChanged;

            // BitJets is a dedicated list type. Downhole equipment uses a plain EFList whose
            // setter assigns each item's Owner to this string.
            _BitJets = new BitJets(this);

            _DownholeEquipment = new EFList<DrillString, DSDownholeEquipment>(this, dhProperty, dhOwnerSetter);
        }


        private void _Sections_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged("BitSize");
        }

        [Browsable(false)]
        public double? _BitSize
        {
            get
            {
                // Only the last section in list order counts. An empty list, a section with no
                // pipe or pipe type, or any other system id gives null.
                DSSection lLastSection = Sections.LastOrDefault();
                if (lLastSection != null && lLastSection.Pipe != null && lLastSection.Pipe.PipeType != null
                    && lLastSection.Pipe.PipeType._SystemId == 9000)
                {
                    return lLastSection.Pipe._OD;
                }
                return null;
            }
        }

        /// <summary>The bit size of this string in <paramref name="constructionPhase"/>, as the static form gives it.</summary>
        public double? _GetBitSize(DrillingInterval constructionPhase, bool sourceValue = true)
        {
            return _GetBitSize(this, constructionPhase, sourceValue);
        }

        public static double? _GetBitSize(DrillString drillString, DrillingInterval constructionPhase, bool sourceValue = true)
        {
            // The lookup tries the string's own bit size first, then the phase's hole diameter.
            // For example, a string without a bit section but a phase with a hole size yields that
            // hole diameter; with neither, the result stays null.
            double? lValue = null;
            if (drillString != null)
            {
                lValue = drillString._BitSize;
            }
            if (lValue == null && constructionPhase != null && constructionPhase.HoleSize != null)
            {
                lValue = constructionPhase.HoleSize._Diameter;
            }
            // The conversion needs no drill string, so a hole diameter found without one is
            // converted too.
            if (lValue != null && sourceValue == false)
            {
                lValue = UnitSystem.FromSource(lValue.Value, SimulatorContext.DomainIds.PipeSize);
            }
            return lValue;
        }

        [DisplayNameRes(typeof(Resources), "BitSize"), NotMapped]
        public double? BitSize
        {
            get
            {
                return GetMeasured(_BitSize, SimulatorContext.DomainIds.PipeSize);
            }
        }

        [Browsable(false)]
        public double _TFA
        {
            get
            {
                // An empty BitJets list gives a total flow area of 0.
                return BitJets.Sum(t => t._FlowArea);
            }
        }
        [DisplayNameRes(typeof(Resources), "TFA"), NotMapped]
        public double TFA
        {
            get
            {
                return GetMeasured(() => _TFA, SimulatorContext.DomainIds.FlowArea);
            }
        }

        private static Expression<Func<DrillString, Project>> ownerProperty = t => t.Owner;
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<Project, DrillString> _Owner { get; set; }
        [Browsable(false)]
        public Nullable<long> OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }
        public Project Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

        [Browsable(false)]
        public string _Description { get; set; }
        [DisplayNameRes(typeof(Resources), "Description")]
        [NotMapped]
        public string Description
        {
            get { return _Description; }
            set { SetValue(Description, value, (v) => _Description = v); }
        }

        public override string ToString()
        {
            // Without a description the base text is used alone; otherwise the description follows
            // it in parentheses.
            if (string.IsNullOrEmpty(Description))
                return base.ToString();
            return string.Format("{0} ({1})", base.ToString(), Description);
        }

        #region HistoricalData
        public ColumnType _ColumnType { get; set; }
        #endregion
    }
}
