/*
 * Base entity for the single detail record that belongs to a FluidProperties owner. The
 * constructor builds an EFOwnership helper that holds both the owner reference and the owner id,
 * and links the detail back through the owner's _Details container. The static DetailsForType map,
 * keyed by a long, lets the owner pick which subclass to create.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
    public class FluidDetail : CustomEFObject
    {
        public FluidDetail()
        {
            _Owner = new EFOwnership<FluidProperties, FluidDetail>(this, ownerProperty, childsListProperty);
        }
        static Expression<Func<FluidDetail, FluidProperties>> ownerProperty = t => t.Owner;
        static Func<FluidProperties, IList<FluidDetail>> childsListProperty = t => t._Details;

        public static Dictionary<long, Type> DetailsForType { get; set; } = new Dictionary<long, Type>();

        /// <summary>
        /// Runs the static constructor of every FluidDetail subclass in this assembly when the base
        /// type is first used, so anything those constructors put into DetailsForType is present
        /// before FluidProperties looks a type up.
        /// </summary>
        static FluidDetail()
        {
            var lFDType = typeof(FluidDetail);
            foreach (var t in lFDType.Assembly.GetTypes().Where(t => t.IsSubclassOf(lFDType)).ToList())
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        }
        [Browsable(false)]
        public EFOwnership<FluidProperties, FluidDetail> _Owner { get; private set; }
        [Browsable(false)]
        [Required]
        public long? OwnerId
        {
            get
            {
                return _Owner.OwnerId;
            }
            set
            {
                _Owner.OwnerId = value;
            }
        }
        [Browsable(false)]
        public FluidProperties Owner
        {
            get
            {
                return _Owner.Owner;
            }
            set
            {
                _Owner.Owner = value;
            }
        }
    }
}
