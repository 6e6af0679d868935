/*
 * Models one bit jet owned by a drill string. An ownership helper holds both the owner reference
 * and its id, and DrillString and DrillStringId read and write through it. The jet list raises TFA
 * on its owner when jets are added or deleted. Combined with the per-jet override below, this
 * means the owner's TFA notification follows both a jet's own size or quantity edits and changes
 * in how many jets there are.
 */
using System;
using EFCore;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using CalcLibrary;
using CalcLibrary.Math;
using Tools;
using SimulatorModel.Properties;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    public class BitJet : CustomBitJet
    {
        /// <summary>
        /// Static expression naming the owner property, shared by all instances and handed to the
        /// ownership helper in the constructor.
        /// </summary>
        static Expression<Func<BitJet, DrillString>> ownerProperty = t => t.DrillString;

        public BitJet()
        {
            // Built in the constructor, so the helper exists before DrillStringId or DrillString
            // is touched; the last lambda names the owner's BitJets collection as the
            // back-reference.
            _DrillString = new EFOwnership<DrillString, BitJet>(this, ownerProperty, t => t.BitJets);                     
        }

        [Browsable(false)]
        public EFOwnership<DrillString, BitJet> _DrillString { get; private set; }

        [Browsable(false)]
        public Int64? DrillStringId
        {
            get { return _DrillString.OwnerId; }
            set { _DrillString.OwnerId = value; }
        }

        [Browsable(false)]
        public DrillString DrillString
        {
            get { return _DrillString.Owner; }
            set { _DrillString.Owner = value; }
        }        

        [Browsable(false)]
        public NozzleType _NozzleType { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Type")]
        public NozzleType NozzleType { get { return _NozzleType; } set { SetValue(NozzleType, value, v => _NozzleType = value); } }
        
        public override void FillNew()
        {
            base.FillNew();
            // Writes the backing field directly after the base defaults, so this default does not
            // pass through the NozzleType setter.
            _NozzleType = NozzleType.Fixed;            
        }

        /// <summary>
        /// Size and Quantity change the total flow area, so the owner's TFA is raised before the
        /// jet's own notification. It is raised only when the jet has an owning DrillString.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            if (aProperty.PropertyName.Equals("Size") || aProperty.PropertyName.Equals("Quantity"))
            {
                if (DrillString != null) DrillString._PropertyChanged("TFA");
            }

            base._PropertyChanged(aProperty);
        }
    }

    public class BitJets : EFList<DrillString, BitJet>
    {
        /// <summary>
        /// The setter lambda assigns each jet's DrillString, tying list members to this owner.
        /// </summary>
        public BitJets(DrillString aOwner) :
            base(aOwner, DrillString.bitjetsProperty, (t, v) => t.DrillString = v)
        {

        }       

        public override void OnListChanged(ListChangedType aChangedType, int aIndex)
        {
            // Only additions and deletions raise TFA here; a jet's Size or Quantity edit reaches
            // TFA through BitJet._PropertyChanged instead.
            if (aChangedType == ListChangedType.ItemAdded ||
                aChangedType == ListChangedType.ItemDeleted)
            {
                Owner._PropertyChanged("TFA");
            }

            base.OnListChanged(aChangedType, aIndex);
        }
    }

    
}
