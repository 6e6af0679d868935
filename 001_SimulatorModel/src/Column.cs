/*
 * Gives a string of sections one ordered list and derives column totals from it: length, weight,
 * volume, capacity and displaced volume. Each total is summed over Sections on every read and is
 * never stored, so it always reflects the current list. Each underscored total holds the raw
 * value, and its unprefixed twin passes that value through GetMeasured with the matching physical
 * quantity for display. The constructor wires list edits to a Sections change notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

using EFCore;

namespace SimulatorModel
{
    public abstract class Column : CustomEFObject
    {
        public Column()
            : base()
        {
            // The setter lambda sets each section's DrillString reference to this column, which
            // keeps the list and the sections' back-references in step.
            _Sections = new SectionsList<Column>(this, sectionsProperty, (t, v) => t.DrillString = v);
            // Any add, remove or change in the list is raised again as a Sections property change,
            // so listeners on this object learn that Sections changed.
            Sections.ListChanged += new ListChangedEventHandler(Sections_ListChanged);
        }

        void Sections_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged("Sections");
        }

        #region Sections
        [Browsable(false)]
        public EFList<Column, DSSection> _Sections { get; private set; }
        private static Expression<Func<Column, ICollection<DSSection>>> sectionsProperty = t => t._Sections;

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ComponentsColumn")]
        [ListIsEmpty(ErrorMessageResourceType = typeof(Properties.Resources), ErrorMessageResourceName = "ColumnMustHaveSections")]
        public EFList<Column, DSSection> Sections
        {
            get
            {
                // Every total below reads through this getter, so each of them calls LoadData
                // first.
                _Sections.LoadData();
                return _Sections;
            }
        }
        #endregion

        #region Length
        [Browsable(false)]
        public double _Length
        {
            // An empty list sums to 0.
            get { return Sections.Sum(t => t._Length); }
        }

        [DisplayNameRes(typeof(Properties.Resources), "Length")]
        public double Length
        {
            get { return GetMeasured(_Length, PhysicalQuantity.Length); }
        }
        #endregion

        #region Weight
        [Browsable(false)]
        public double _Weight 
        {
            get
            {
                // Sums the section masses, and the display property reports that sum as a Force
                // quantity.
                return Sections.Sum(t => t._Mass);
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "Weight")]
        public double Weight
        {
            get { return GetMeasured(_Weight, PhysicalQuantity.Force); }
        }
        #endregion

        #region Volume
        [NotMapped]
        [Browsable(false)]
        public double _Volume
        {
            get { return Sections.Sum(t => t._Volume); }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Volume")]
        [DescriptionRes(typeof(Properties.Resources), "ColumnVolumeDesc")]
        public double Volume
        {
            // Unlike Length and Weight, this passes a delegate, so GetMeasured receives _Volume to
            // evaluate rather than a value computed before the call.
            get {return GetMeasured(() => _Volume, PhysicalQuantity.Volume); }
        }
        #endregion

        #region Capacity
        [NotMapped]
        [Browsable(false)]
        public double _Capacity
        {
            get { return Sections.Sum(t => t._Capacity); }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Capacity")]
        [DescriptionRes(typeof(Properties.Resources), "ColumnCapacityDesc")]
        public double Capacity
        {
            get { return GetMeasured(() => _Capacity, PhysicalQuantity.Volume); }
        }
        #endregion

        #region Displacement
        [NotMapped]
        [Browsable(false)]
        public double _Displacement
        {
            get { return Sections.Sum(t => t._Displacement); }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DisplacedVolume")]
        [DescriptionRes(typeof(Properties.Resources), "ColumnDisplacedVolumeDesc")]
        public double Displacement
        {
            get { return GetMeasured(() => _Displacement, PhysicalQuantity.Volume); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Accepts every pipe here, and derived columns may override it to refuse some.
        /// </summary>
        public virtual bool AllowToUse(Pipe tool)
        {
            return true;
        }
        #endregion
    }
}
