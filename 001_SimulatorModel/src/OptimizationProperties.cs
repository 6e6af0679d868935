/*
 * Two EFLink subclasses let a CustomOptimization choose one DrillingInterval and one DrillString.
 * Each one passes the base an expression for the owner property it sets. Each lists the choices it
 * offers, taken from the entity that owns the optimization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
    #region  ECInterval

    /// <summary>
    /// Класс описывает связь между объектом оптимизации,
    /// способом контроля ЭЦП и трубной колонной
    /// </summary>
    public class ECInterval : EFLink<CustomOptimization, DrillingInterval>
    {
        public ECInterval(CustomOptimization aOwner)
            : base(aOwner, intervalProperty)
        {
        }

        #region Item input restrictions

        public override System.Collections.Generic.List<DrillingInterval> AvailableEntities
        {
            // Choices are limited to the drilled intervals of the optimization's owner, returned
            // as that list itself.
            get { return Owner.Owner.DrilledIntervals; }
        }

        /// <summary>
        /// Static, so it is initialized before any constructor passes it to the base.
        /// </summary>
        private static Expression<Func<CustomOptimization, DrillingInterval>> intervalProperty
            = t => t._Interval;

        #endregion
    }
    #endregion

    #region ECDrillString

    /// <summary>
    /// Класс описывает связь между объектом оптимизации,
    /// способом управления ЭЦП
    /// и спущенной колонной
    /// </summary>
    public class ECDrillString : EFLink<CustomOptimization, DrillString>
    {
        public ECDrillString(CustomOptimization aOwner)
            : base(aOwner, dsProperty)
        {
        }

        public override List<DrillString> AvailableEntities
        {
            // ToList builds a new list on each read, so changes to it do not reach DrillStrings.
            get { return Owner.Owner.DrillStrings.ToList(); }
        }

        #region Item input restrictions

        private static Expression<Func<CustomOptimization, DrillString>> dsProperty
            = t => t._DrillString;

        #endregion
    }
    #endregion
}
