using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    /// <summary>
    /// A Class for being a list of wellbores (BHAs) which are a particular property of a <see cref="Project"/>.
    /// </summary>
    public class ProjectWellBores : EFList<Project, Wellbore>
    {
        //------------------------------------------------------------------------------
        #region Database stuff
        #region Construction

        /// <summary>
        /// Constructs Project_WellBores as a list of Wellbores owned by (according
        /// to the number of different wellbore depth intervals) one particular Project.
        /// </summary>
        /// <param name="aOwner">
        /// One particular <see cref="Project"/> instance containing the BHA/deviation survey data.
        /// </param>
        public ProjectWellBores(Project aOwner) : base(aOwner, boreHolesProperty, projectSetter)
        {
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Stuff for ReadFrom (derived from External.ReadFrom(External.ReadFrom))

        private void internalReadFrom(IList<Wellbore> aDataSource, Func<Wellbore, bool> aSelector, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null)
        {
            // Called first with non-sidetrack wellbores, then recursively for the sidetracks whose
            // Parent is the wellbore just copied, so every sidetrack is added after its parent.
            foreach (Wellbore lWB in aDataSource.Where(t => aSelector(t)))
            {
                // The copy is built with the source's runtime type, so a SideTrack source yields a
                // SideTrack copy and not a plain Wellbore.
                Wellbore l = Activator.CreateInstance(lWB.GetType()) as Wellbore;
                // The owner is set before Add and before ReadFrom, so the new wellbore already
                // belongs to this project while its properties are copied.
                projectSetter(l, Owner);
                Add(l);
                // Without a context the copy lives only in this list; with one it is also
                // registered for insertion on the next save.
                if (Owner.Context != null)
                {
                    Owner.Context.Set<Wellbore>().Add(l);
                }
                // The source is matched to its copy before ReadFrom, so links resolved during the
                // copy, such as a sidetrack's Parent, can find this new object.
                aLinksSource.Match(lWB, l);
                l.ReadFrom(lWB, aLinksSource, aSkip);
                // Recursion depth follows the sidetrack chain; a sidetrack whose Parent is not in
                // aDataSource is never copied.
                internalReadFrom(aDataSource, t => t is SideTrack && (t as SideTrack).Parent == lWB, aLinksSource, aSkip);
            }
        }

        /// <summary>
        /// Constructs Wellbore instances from another list of Wellbore objects.
        /// </summary>
        /// <remarks>Derives from <see cref="ObjectList.ReadFrom">OList.ReadFrom()</see>.
        /// </remarks>
        /// <param name="aDataSource"> 
        /// Another list of instances whose properties have to be copied.
        /// </param>
        /// <param name="aLinksSource">
        /// Object containing the original objects associated with each new object.
        /// </param>
        /// <param name="aSkip">
        /// Delegate that returns whether a named property should be copied (if <i>true</i>) or
        /// not (if <i>false</i>). The default (<i>null</i>) returns true always.
        /// </param>
        public override void ReadFrom(IList<Wellbore> aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null)
        {
            // Updates are suspended so that clearing and refilling the list raises one change set
            // instead of one per item.
            BeginUpdate();
            try
            {
                // Existing wellbores are removed first, so ReadFrom replaces the list rather than
                // appending to it.
                DeleteAll();
                // Only root wellbores are selected here; sidetracks are reached through their
                // parents.
                internalReadFrom(aDataSource, t => !(t is SideTrack), aLinksSource, aSkip);
            }
            finally
            {
                // EndUpdate runs even if a copy throws, so the list never stays in update mode.
                EndUpdate();
            }
            // Marked as loaded only after a copy that did not throw; on an exception the flag is
            // left unchanged.
            loaded = true;
        }
        #endregion

        /// <summary>
        /// <paramref name="aName"/> when no wellbore of the project has it, else the first of
        /// "aName 2", "aName 3", ... that is free, since names are unique within a project.
        /// </summary>
        public string GetUniqueName(string aName)
        {
            string lName = aName;
            for (int i = 2; this.Any(t => t._Name == lName); i++)
                lName = aName + " " + i;
            return lName;
        }

        //------------------------------------------------------------------------------
        #region Attributes

        private static Expression<Func<Project, ICollection<Wellbore>>> boreHolesProperty = t => t._Wellbores;
        /// <summary>
        /// Shared by the base list and internalReadFrom to attach a wellbore to its project.
        /// </summary>
        private static Action<Wellbore, Project> projectSetter = (t, v) => t.Owner = v;
        #endregion
        #endregion //Database Stuff
    }
}
