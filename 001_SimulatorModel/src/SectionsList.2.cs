/*
 * Typed EFList of DSSection children for any CustomEFObject owner. The constructor forwards the
 * owner, the child collection expression and the setter that links a section to its owner to the
 * base list.
 */
using System;
using System.Collections.Generic;
using EFCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using SimulatorModel.Properties;
using EFCore.ValidationExt;

namespace SimulatorModel
{
	public class SectionsList<Entity1> : EFList<Entity1, DSSection>
		where Entity1 : CustomEFObject
    {
		#region CONSTRUCTORS
		public SectionsList(Entity1 aOwner, System.Linq.Expressions.Expression<
            Func<Entity1, ICollection<DSSection>>> aChildsProperty, Action<DSSection, Entity1> aSetter)
            : base(aOwner, aChildsProperty, aSetter)
        { } 
        #endregion
    }
}
