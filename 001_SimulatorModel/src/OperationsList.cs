/*
 * Keeps a drilling process's operations in an owned list. The list can create typed operations,
 * and it tells the process to refresh its duration and progress when operations are added or
 * removed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
    public class OperationsList : EFList<DrillingProcess, DrillingOperation>
    {
        public OperationsList(DrillingProcess aOwner)
            : base(aOwner, DrillingProcess.operationsProperty, (t, v) => t.DrillingProcess = v)
        {
        }

        public Operation Add<Operation>()
            where Operation : DrillingOperation, new()
        {
            // FillNew initialises the new operation before Attach adds it, and the operation is
            // returned as its own type.
            Operation newObj = new Operation();
            newObj.FillNew();
            Attach(newObj);
            return newObj;
        }

        public override void OnListChanged(ListChangedType aChangedType, int aIndex)
        {
            // Only additions and deletions trigger these notifications, and other change types
            // pass straight to the base.
            if (aChangedType == ListChangedType.ItemAdded || aChangedType == ListChangedType.ItemDeleted)
            {
                Owner._PropertyChanged("Duration");
                Owner._PropertyChanged("Progress");
            }

            base.OnListChanged(aChangedType, aIndex);
        }

        public override bool AllowNew
        {
            get { return true; }
        }
    }
}
