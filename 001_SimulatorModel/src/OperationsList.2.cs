/*
 * OperationsList holds a DrillingProcess's operations and sets each one's DrillingProcess as it is
 * attached. Whenever an item is added or removed, it tells the process to refresh Duration and
 * Progress.
 */
using System;
using System.ComponentModel;
using EFCore;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;
using CalcLibrary;

namespace SimulatorModel
{
    public class OperationsList : EFList<DrillingProcess, DrillingOperation>
    {
        public OperationsList(DrillingProcess aOwner) :
            base(aOwner, DrillingProcess.operationsProperty, (t, v) => t.DrillingProcess = v)
        {

        }

        public Operation Add<Operation>() where Operation : DrillingOperation, new()
        {
            // A new operation is created, filled through FillNew and attached in that order, and
            // then returned to the caller.
            Operation lElement = new Operation();
            lElement.FillNew();
            Attach(lElement);
            return lElement;
        }

        public override void OnListChanged(ListChangedType aChangedType, int aIndex)
        {
            if (aChangedType == ListChangedType.ItemAdded ||
                aChangedType == ListChangedType.ItemDeleted)
            {
                // These owner notifications are raised before the base call forwards the list
                // change.
                Owner._PropertyChanged("Duration");
                Owner._PropertyChanged("Progress");
            }
            base.OnListChanged(aChangedType, aIndex);
        }

        public override bool AllowNew
        {
            get
            {
                return true;
            }
        }
    }
}
