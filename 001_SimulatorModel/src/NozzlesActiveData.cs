/*
 * Edits single flow-rate rows whose bit nozzles split into fixed, central and variable parts.
 * VariableBitJet is an extra nozzle row owned by an ActiveDataAtFlowRate. When FlowRate changes,
 * the row copies a precomputed DataByFlowRate row at that rate, or else reruns the owner's
 * calculator at the new rate. Either way it rebuilds the variable nozzles that fill the TFA beyond
 * the fixed and central nozzles, and switches the optimization to manual. A failed rerun leaves
 * its message in _CalculationError, which the column indexer returns for FlowRate.
 */
using EFCore;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary;

namespace SimulatorModel
{
    #region VariableBitJet

    /// <summary>
    /// Описывает дополнительную насадку активных данных по расходу
    /// </summary>
    public class VariableBitJet : CustomBitJet
    {
        private static Expression<Func<VariableBitJet, ActiveDataAtFlowRate>> ownerProperty
            = t => t.Owner;

        public VariableBitJet()
        {
            // Links each nozzle to the owning row's Nozzles collection.
            _Owner = new EFOwnership<ActiveDataAtFlowRate, VariableBitJet>(this, ownerProperty, t => t.Nozzles);
        }

        #region EFProperties

        #region EFOwnership Owner

        /// <summary>
        /// The current owner of the current EF object.
        /// </summary>
        public EFOwnership<ActiveDataAtFlowRate, VariableBitJet> _Owner { get; private set; }

        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        /// <summary>
        /// Текущий владелец данного объекта.
        /// </summary>
        public ActiveDataAtFlowRate Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

        #endregion

        #endregion
    }
    #endregion

    #region ActiveDataAtFlowRate

    /// <summary>
    /// Таблица активных данных, зависящих только от расхода на насосах
    /// </summary>
    public class ActiveDataAtFlowRate : CustomDataAtFlowRate<ActiveDataAtFlowRate>
    {
        private static Expression<Func<ActiveDataAtFlowRate, ICollection<VariableBitJet>>> ANsProperty
            = t => t._Nozzles;

        /// <summary>
        /// Active rows live in the owner's _Results list, not in DataByFlowRate as DataAtFlowRate
        /// rows do.
        /// </summary>
        private static Func<BitJetsOptimization, IList<ActiveDataAtFlowRate>> childsListProperty
            = t => t._Results;

        public ActiveDataAtFlowRate()
        {
            _Owner = new EFOwnership<BitJetsOptimization, ActiveDataAtFlowRate>(this, ownerProperty, childsListProperty);

            // Each nozzle added to this list gets this row as its Owner.
            _Nozzles = new EFList<ActiveDataAtFlowRate, VariableBitJet>(this, ANsProperty, (t, v) => t.Owner = v);
        }

        #region Properties

        #region Насадки

        [Browsable(false)]
        public EFList<ActiveDataAtFlowRate, VariableBitJet> _Nozzles { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.AdditionalNozzles))]
        public EFList<ActiveDataAtFlowRate, VariableBitJet> Nozzles
        {
            get
            {
                // Loaded on every read so callers always get a populated list.
                _Nozzles.LoadData();
                return _Nozzles;
            }
        }

        public void UpdateNozzlesData()
        {
            // Old variable nozzles go first, so the early return below leaves the row with none.
            Nozzles.DeleteAll();

            // Constant area is the sum of the fixed nozzles' flow areas plus Area.Disk of the
            // central nozzle size; e.g. TFA 0.6, fixed 0.3, central 0.1 leaves 0.2 for variable
            // nozzles.
            var constNozzlesArea = Owner.FixedNozzles.Sum(t => t._FlowArea);
            constNozzlesArea += Area.Disk(Owner._CentralNozzleSize);

            var varNozzlesArea = _TFA - constNozzlesArea;

            if (varNozzlesArea <= 0)
                return;

            // Identical sizes are grouped into one row with a quantity; sizes {12, 12, 13} give
            // size 12 ×2 and size 13 ×1.
            var nozzleSizes = CalcLibrary.Hydraulic.Calculator.Bit.JetsSizeOptimization(varNozzlesArea, Owner._VariableNozzlesCount);
            foreach (var vn in nozzleSizes.GroupBy(t => t))
            {
                var n = Nozzles.Add(true);
                n._Size = vn.Key;
                n._Quantity = vn.Count();
            }

            // Refreshes the displayed values that depend on the nozzle list.
            _PropertyChanged("Nozzles");
            _PropertyChanged("TotalNumberOfNozzles");
            _PropertyChanged("VariableFlowArea");
        }
        #endregion

        #region Переменная часть суммарной площади сечения

        [NotMapped]
        [Browsable(false)]
        public double _VariableFlowArea
        {
            // Clamped so it is never negative when TFA does not exceed the owner's constant area.
            get { return Math.Max(0, _TFA - Owner._ConstantFlowArea); }
        }

        /// <summary>
        /// Переменная часть суммарной площди сечения для аналитических данных
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.VariableNozzlesFlowArea))]
        public double VariableFlowArea
        {
            get { return GetMeasured(_VariableFlowArea, 15000); }
        }

        #endregion

        #region TotalNumberOfNozzles

        [Browsable(false)]
        [NotMapped]
        public int _TotalNumberOfNozzles //Считаю сумму штук насадок (дополнительные насадки + насадки долота)
        {
            get
            {
                // Total is the variable nozzle quantities plus the fixed nozzle quantities, plus
                // one when a central nozzle size is set.
                var nn = Nozzles.Sum(t => t._Quantity);

                nn += Owner.FixedNozzles.Sum(t => t.Quantity);

                if (Owner._CentralNozzleSize > 0)
                    nn++;

                return nn;
            }
        }

        /// <summary>
        /// Количество насадок
        /// </summary>
        [DisplayNameRes(typeof(Resources), nameof(Resources.TotalNumberOfNozzles))]
        public int TotalNumberOfNozzles
        {
            get { return _TotalNumberOfNozzles; }
        }

        #endregion

        #endregion

        #region Overriden methods

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // Base handling runs first; the rest reacts only to a flow rate change.
            base._PropertyChanged(aProperty);



            if (aProperty.PropertyName.Equals(nameof(FlowRate)))
            {
                // Reuses a precomputed row whose displayed rate matches exactly, which avoids a
                // new calculation.
                var adfr = Owner.DataByFlowRate.FirstOrDefault(t => t.FlowRate == FlowRate);
                if (adfr != null)
                {
                    ReadFrom(adfr);
                    _CalculationError = string.Empty;
                }
                else
                {

                    (this.Owner.Calculator.CurrentActivity as OptDrilling)._FlowRate = _FlowRate;
                    // Before this, the calculator's current OptDrilling activity receives this
                    // row's flow rate, so the rerun uses the new rate.
                    if (Owner.Calculator.Recalculate(false))
                    {
                        ReadData(Owner.Calculator);
                        _CalculationError = string.Empty;
                    }
                    else
                    {
                        // On failure, Reset is called for the flow rate and the last calculator
                        // error, if any, is kept for display.
                        Reset(nameof(_FlowRate));

                        var error = Owner.Calculator.Errors.LastOrDefault();
                        if (error != null)
                        {
                            _CalculationError = error._Description;
                        }
                    }

                }


                // Runs in every branch, so nozzles follow whatever TFA the row now holds.
                UpdateNozzlesData();
                // для ручного задания параметров, переключить автомат расчет у опт объекта.
                Owner._OptimizationWay = OptimizationWay.Manual;
                // An empty name, by the usual convention, marks all properties as changed so
                // bindings refresh.
                _PropertyChanged(string.Empty);
                HydraulicsSummary._PropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Empty after a successful change; holds the calculator's message after a failed one.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public string _CalculationError { get; set; }

        /// <summary>
        /// Gives per-column error text; only FlowRate has its own, the other columns defer to the
        /// base.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (columnName.Equals(nameof(FlowRate)))
                {
                    return _CalculationError;
                }

                return base[columnName];
            }
        }
        #endregion
    }

    #endregion
}
