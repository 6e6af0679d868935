/*
 * Column totals length, mass, volume, capacity and displacement over its list of DSSection
 * objects. Each total comes in two forms: a raw sum, and the same sum passed through GetMeasured
 * under a unit domain. The constructor builds the section list with a setter that points each
 * section's DrillString back at this column. It also relays every list change as a "Sections"
 * property change, so views of the totals refresh. Every read of Sections calls LoadData before
 * returning the list. AllowToUse is the hook DSSectionPipe consults when it offers pipes for a
 * section.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    public abstract class Column : CustomEFObject
    {
        private static Expression<Func<Column, ICollection<DSSection>>> sectionsProperty = t => t._Sections;

        public Column()
        {
            // _Sections must be assigned before the next line, because Sections reads it. The
            // setter lambda is what the list uses to set a section's DrillString to this column.
            _Sections = new SectionsList<Column>(this, Column.sectionsProperty, (t, v) => t.DrillString = v);
            Sections.ListChanged += Sections_ListChanged;
        }

        private void Sections_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged("Sections");
        }

        [Browsable(false)]
        public EFList<Column, DSSection> _Sections { get; private set; }
        [DisplayNameRes(typeof(Resources), "ComponentsColumn")]
        [NotMapped, ListIsEmpty(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = "ColumnMustHaveSections")]
        public EFList<Column, DSSection> Sections
        {
            get
            {
                _Sections.LoadData();
                return _Sections;
            }
        }

        [Browsable(false)]
        public double _Length
        {
            get
            {
                // This is the sum of the stored section lengths, so an empty column gives 0.
                // Unlike the volume totals it never throws, because _Length needs no pipe.
                return Sections.Sum(t => t._Length);
            }
        }
        [DisplayNameRes(typeof(Resources), "Length")]
        public double Length
        {
            get
            {
                return GetMeasured(_Length, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [Browsable(false)]
        public double _Weight
        {
            get
            {
                return Sections.Sum(t => t._Mass);
            }
        }
        [DisplayNameRes(typeof(Resources), "Weight")]
        public double Weight
        {
            get
            {
                return GetMeasured(_Weight, SimulatorContext.DomainIds.Mass);
            }
        }

        [Browsable(false), NotMapped]
        public double _Volume
        {
            get
            {
                // A section's _Volume throws ApplicationException when its pipe is null. So one
                // section without a pipe makes this total throw, and the same holds for Capacity
                // and Displacement below.
                return Sections.Sum(t => t._Volume);
            }
        }
        [DisplayNameRes(typeof(Resources), "Volume")]
        [DescriptionRes(typeof(Resources), "ColumnVolumeDesc")]
        [NotMapped]
        public double Volume
        {
            get
            {
                return GetMeasured(() => _Volume, SimulatorContext.DomainIds.Volume);
            }
        }

        [Browsable(false), NotMapped]
        public double _Capacity
        {
            get
            {
                return Sections.Sum(t => t._Capacity);
            }
        }
        [DisplayNameRes(typeof(Resources), "Capacity")]
        [DescriptionRes(typeof(Resources), "ColumnCapacityDesc")]
        [NotMapped]
        public double Capacity
        {
            get
            {
                return GetMeasured(() => _Capacity, SimulatorContext.DomainIds.Volume);
            }
        }

        [Browsable(false), NotMapped]
        public double _Displacement
        {
            get
            {
                return Sections.Sum(t => t._Displacement);
            }
        }
        [DisplayNameRes(typeof(Resources), "DisplacedVolume")]
        [DescriptionRes(typeof(Resources), "ColumnDisplacedVolumeDesc")]
        [NotMapped]
        public double Displacement
        {
            get
            {
                return GetMeasured(() => _Displacement, SimulatorContext.DomainIds.Volume);
            }
        }

        
        /// <summary>
        /// The default accepts every pipe. DSSectionPipe.AvailableEntities filters the offered
        /// pipes through this method, so a subclass narrows the choice by overriding it.
        /// </summary>
        public virtual bool AllowToUse(Pipe tool)
        {
            return true;
        }
    }
}
