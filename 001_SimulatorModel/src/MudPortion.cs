/*
 * Represents a portion of mud pumped during a SimulationProcess, stored in the MudPortions table
 * with the inherited fluid properties. The owning process is held by an EFOwnership helper, and
 * OwnerId and Owner both forward to it. Volume is read-only and converted through GetMeasured.
 * Position and Name write their raw fields through SetValue.
 */
#region Using directives
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using PropertyDisplayName = System.ComponentModel.DisplayNameAttribute;
using System.ComponentModel;
using System.Linq.Expressions;
using EFCore;
#endregion

namespace SimulatorModel
{
    [Table("MudPortions")]
    public class MudPortion : FluidProperties, IPositional
	{
        /// <summary>
        /// Static, so every instance hands the same owner expression to its ownership helper.
        /// </summary>
        private static Expression<Func<MudPortion, SimulationProcess>> ownerProperty = t => t.Owner;
        public MudPortion()
		{
            // Built in the constructor because OwnerId and Owner dereference _Owner, so it must
            // exist before any setter runs.
            _Owner = new EFOwnership<SimulationProcess, MudPortion>(this, ownerProperty,
                t => t.PumpedMuds);
		}

        [System.ComponentModel.Browsable(false)]
        public double _Volume { get; set; }
        [NotMapped]
        public double Volume 
        { 
            // No setter: only _Volume is ever written, and it is read lazily through the lambda.
            get { return GetMeasured(() => _Volume, SimulatorContext.DomainIds.Volume); } 
        }

        public EFOwnership<SimulationProcess, MudPortion> _Owner { get; private set; }

        [Required]
        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        public SimulationProcess Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

		[System.ComponentModel.Browsable(false)]
        public int _Position { get; set; }
        [NotMapped]
 		public int Position {
 			get { return _Position; }
 			// SetValue receives the current value, the new value and a writer for the raw field.
 			set { SetValue(Position, value, v => _Position = v); }
 		}

        [System.ComponentModel.Browsable(false)]
        public String _Name { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Name")]
		public string Name 
		{ 
			get { return _Name; } 
			set {SetValue(Name, value, v => _Name = v); } 
		}
    }
}
