/*
 * Base entity for data sections attached to a Pipe's Specification list, plus a registry that
 * finds concrete section types by reflection. GetDataSections scans this assembly once for
 * non-abstract subclasses that lack NotMapped and caches them. It then keeps those whose
 * ApplicabilityAttribute matches the given pipe and, when asked, drops types already present in
 * that pipe's Specification.
 */
using CalcLibrary;
using EFCore;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    public class DTDataSection : CustomEFObject
    {
        public DTDataSection()
        {
            // Ownership ties this section to its Pipe through ownerProperty and to the pipe's
            // Specification list; the static selector is initialized before any instance is built.
            _Owner = new EFOwnership<Pipe, DTDataSection>(this, ownerProperty, t => t.Specification);
        }

        #region EFCore
        [Browsable(false), NotMapped]
        public EFOwnership<Pipe, DTDataSection> _Owner { get; private set; }

        [Browsable(false)]
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }
        public Pipe Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }
        #endregion

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Name")]
        virtual public string Name
        {
            get { return GetType().GetDisplayName(); }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Description")]
        virtual public string Description
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Filled on the first call and reused on every later call.
        /// </summary>
        static List<Type> knownSections;
        public static IEnumerable<Type> GetDataSections(Pipe aDrillingTool, bool OnlyAllowToAdd = false)
        {
            if (knownSections == null)
            {
                knownSections = new List<Type>();
                var list = typeof(DTDataSection).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(DTDataSection)));
                foreach (var type in list)
                {
                    if (!type.IsAbstract && !type.GetCustomAttributes(typeof(NotMappedAttribute), false).Any())
                        knownSections.Add(type);
                }
            }

            // With OnlyAllowToAdd, a type is dropped only if an existing section has exactly that
            // runtime type; e.g. an existing instance excludes its own type but not its
            // subclasses.
            return knownSections.Where(t => (!OnlyAllowToAdd || !aDrillingTool.Specification.Any(e => e.GetType().Equals(t))) &&
                                              ApplicabilityAttribute.IsApplicable(t, aDrillingTool));
        }

        public override string ToString()
        {
            return Description;
        }

        private static System.Linq.Expressions.Expression<Func<DTDataSection, Pipe>> ownerProperty = t => t.Owner;
    }
}
