/*
 * Models one bit jet that belongs to a drill string, holding its nozzle type and re-raising the
 * string's TFA when the jet changes. The owner link lives in an EFOwnership built in each
 * constructor call, and DrillStringId and DrillString read and write through it. BitJets is the
 * owning string's jet list; it raises TFA on its owner when an item is added or deleted, which
 * complements the Size and Quantity check in BitJet itself.
 */
using System;
using EFCore;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore.ValidationExt;
using System.ComponentModel;
using SimulatorModel.Properties;
using System.ComponentModel.DataAnnotations;
using CalcLibrary.Hydraulic;

namespace SimulatorModel
{
	public class BitJet : CustomBitJet
	{
		/// <summary>
		/// Names the owner navigation; it is passed together with t =&gt; t.BitJets to the
		/// EFOwnership created for each instance.
		/// </summary>
		static System.Linq.Expressions.Expression<Func<BitJet, DrillString>> ownerProperty = t => t.DrillString;
		public BitJet()
		{
			//Owner associations
			_DrillString = new EFCore.EFOwnership<DrillString, BitJet>(this, ownerProperty, t => t.BitJets);
		}

		[Browsable(false)]
		public EFOwnership<DrillString, BitJet> _DrillString { get; private set; }
		[Browsable(false)]
		public long? DrillStringId { get { return this._DrillString.OwnerId; } set { this._DrillString.OwnerId = value; } }
		[Browsable(false)]
		public DrillString DrillString { get { return this._DrillString.Owner; } set { this._DrillString.Owner = value; } }

		//Properties
		#region PROPERTIES
		[Browsable(false)]
		public NozzleType _NozzleType { get; set; }
		/// <summary>
		/// Not mapped. The stored value is _NozzleType, and writes reach it only through the
		/// callback given to base.SetValue.
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "Type")]
		public NozzleType NozzleType
		{
			get { return _NozzleType; }
			set
			{
				base.SetValue(NozzleType, value,
					(v) =>
					{
						_NozzleType = value;
					});
			}
		}
		#endregion

		#region METHODS
		/// <summary>
		/// Base defaults are filled first. The nozzle type is then written straight to the backing
		/// field, so that assignment does not pass through SetValue.
		/// </summary>
		public override void FillNew()
		{
			base.FillNew();
			_NozzleType = SimulatorModel.NozzleType.Fixed;
		}

		/// <summary>
		/// Size or Quantity edits change the owning string's TFA, so that property is re-raised on
		/// the DrillString, when there is one, before the base handler runs.
		/// </summary>
		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			if ((aProperty.PropertyName.Equals("Size") || aProperty.PropertyName.Equals("Quantity")) && this.DrillString != null)
				this.DrillString._PropertyChanged("TFA");
			base._PropertyChanged(aProperty);
		}
		#endregion
	}

	public class BitJets : EFList<DrillString, BitJet>
	{
		#region CONSTRUCTORS
		/// <summary>
		/// The setter lambda lets the list assign a jet's DrillString to the owning string.
		/// </summary>
		public BitJets(DrillString aOwner)
			: base(aOwner, DrillString.bitjetsProperty,
                (t, v) => { t.DrillString = v; })
		{ }
		#endregion

		#region METHODS
		/// <summary>
		/// Only additions and deletions re-raise TFA here. The base handler runs after the
		/// notification.
		/// </summary>
		public override void OnListChanged(ListChangedType aChangedType, int aIndex)
		{
			if (aChangedType == ListChangedType.ItemAdded || aChangedType == ListChangedType.ItemDeleted)
				this.Owner._PropertyChanged("TFA");
			base.OnListChanged(aChangedType, aIndex);
		}
		#endregion
	}
}
