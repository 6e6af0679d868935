/*
 * Copies a set of wellbores into a project's wellbore list and keeps each sidetrack under the
 * wellbore it branches from. ReadFrom clears the list and walks the source depth-first: it copies
 * a non-sidetrack wellbore, then the sidetracks whose Parent is that source wellbore, then their
 * own sidetracks. Each copy is registered with the read context as the counterpart of its source
 * before its data is read.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using EFCore;
using CalcLibrary.Model.Geometry;
using LocalizationExt;
using System.Collections.Generic;
using CalcLibrary.WellDesign;

namespace SimulatorModel
{
    #region WellBores
    public class ProjectWellBores : EFList<Project, Wellbore>
    {
        private static Expression<Func<Project, ICollection<Wellbore>>> boreHolesProperty = t => t._Wellbores;
        private static Action<Wellbore, Project> projectSetter = (t, v) => t.Owner = v;

        public ProjectWellBores(Project aOwner)
            : base(aOwner, boreHolesProperty, projectSetter)
        {}

        /// <summary>
        /// Copies each selected wellbore and then recurses into its sidetracks. For a source with
        /// wellbore A, sidetrack S1 of A and sidetrack S2 of S1, the copies are made in the order
        /// A, S1, S2.
        /// </summary>
        void internalReadFrom(IList<Wellbore> aDataSource, Func<Wellbore, bool> aSelector, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip=null)
        {
            foreach (var lWB in aDataSource.Where((Wellbore t) => aSelector(t)))
            {
                // The copy gets the source's runtime type, so sidetracks stay sidetracks; that
                // type needs a parameterless constructor.
                Wellbore i = Activator.CreateInstance(lWB.GetType()) as Wellbore;
                projectSetter(i, Owner);
                Add(i);
                if (Owner.Context != null)
                    Owner.Context.Set<Wellbore>().Add(i);
                // The source and copy pair is registered before the copy's data and its sidetracks
                // are read.
                aLinksSource.Match(lWB, i);
                i.ReadFrom(lWB, aLinksSource, aSkip);
                internalReadFrom(aDataSource, t => t is SideTrack && (t as SideTrack).Parent == lWB, aLinksSource, aSkip);
            }
        }

        public override void ReadFrom(IList<Wellbore> aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip=null)
        {
            BeginUpdate();
            try
            {
                DeleteAll();
                internalReadFrom(aDataSource, t => !(t is SideTrack), aLinksSource, aSkip);
            }
            finally
            {
                EndUpdate();
            }
            // This line comes after the finally block, so it runs only when the copy finished
            // without an exception.
            loaded = true;
        }
    }
    #endregion
}
