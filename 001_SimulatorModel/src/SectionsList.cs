/*
 * A typed list of drill-string sections for any owning entity type, passing the owner, its
 * collection expression and the back-reference setter straight to the base list.
 */
using System;
using System.Collections.Generic;
using EFCore;
using System.Data.Entity;
using Tools;
using CalcLibrary;
using System.Collections;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class SectionsList<Entity1> : EFList<Entity1, DSSection> where Entity1 : EFCore.CustomEFObject
    {                
        public SectionsList(Entity1 aOwner, Expression<Func<Entity1, ICollection<DSSection>>> aChildsProperty, Action<DSSection, Entity1> aSetter)
            : base(aOwner, aChildsProperty, aSetter)
        {            
        }
    }    
}
