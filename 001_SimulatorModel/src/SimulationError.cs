/*
 * Records warnings and errors found while a simulation process runs, each owned by that process
 * and stamped with the simulation time. A check is a CustomErrorController supplying a code, id,
 * description, severity and a Check result. HandleError runs the check and records a failure at
 * most once per code and id pair. Critical failures throw SimulationErrorException unless the
 * caller turns that off. Codes listed in the process's IgnoredErrors are skipped.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EFCore;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;


namespace SimulatorModel
{
    public class SimulationError : CustomEFObject
    {
        public SimulationError()
        {
            // Ties this record to its Owner property and to the process's Errors collection.
            _Owner = new EFOwnership<SimulationProcess, SimulationError>(this, ownerProperty, t => t.Errors);
        }

        [NotMapped]
        public EFOwnership<SimulationProcess, SimulationError> _Owner { get; set; }

        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }
        public SimulationProcess Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

        [Browsable(false)]
        
        public long _Time { get; set; }

        [NotMapped]
        public TimeSpan Time
        {
            get
            {
                return TimeSpan.FromTicks(_Time);
            }
            set
            {
                SetValue(Time, value, v => _Time = v.Ticks);
            }
        }

        [Browsable(false)]
        public string _Description { get; set; }

        [NotMapped]
        public string Description
        {
            get { return _Description; }
        }

        [Browsable(false)]
        public SEType _ErrorType { get; set; }

        [NotMapped]
        public SEType ErrorType
        {
            get { return _ErrorType; }
        }

        [Browsable(false)]
        public int _Code { get; set; }

        public string _InternalId { get; set; }

        public static int InitialExtraCode { get; private set; } = 10000;

        /// <summary>
        /// Returns DataIsCorrect when the code is ignored or Check passes. A failed check adds a
        /// record only if none has the same code and id, returning ErrorAdded, and otherwise
        /// returns DataIsWrong. For a critical failure with ThrowExceptionOnCritical set, the
        /// method throws instead, after adding the record when it is new.
        /// </summary>
        public static HandleErrorResult HandleError(SimulationProcess aSimulationProcess, CustomErrorController aErrorHandler, bool ThrowExceptionOnCritical = true)
        {
            if (aSimulationProcess.IgnoredErrors.Any(t => (t == aErrorHandler.Code)))
                return HandleErrorResult.DataIsCorrect;
            if (!aErrorHandler.Check())
            {
                int lCode = aErrorHandler.Code;
                var lInternalId = aErrorHandler.Id;

                // Duplicates are matched on code and id together, so one code can hold several
                // records, such as one per data source.
                if (!aSimulationProcess.Errors.Any(t => (t._Code == lCode) && (t._InternalId == lInternalId)))
                {
                    SimulationError lErr = aSimulationProcess.Errors.Add(true);
                    lErr.Time = aSimulationProcess.Position;
                    lErr._ErrorType = aErrorHandler.ErrorType;
                    lErr._Description = aErrorHandler.Description;
                    lErr._Code = aErrorHandler.Code;
                    lErr._InternalId = lInternalId;

                    if ((aErrorHandler.ErrorType == SEType.Critical) & ThrowExceptionOnCritical)
                        throw new SimulationErrorException();

                    return HandleErrorResult.ErrorAdded;
                }
                else
                {
                    if ((aErrorHandler.ErrorType == SEType.Critical) & ThrowExceptionOnCritical)
                        throw new SimulationErrorException();

                    return HandleErrorResult.DataIsWrong;
                }
            }
            else
                return HandleErrorResult.DataIsCorrect;
        }

        private static Expression<Func<SimulationError, SimulationProcess>> ownerProperty = t => t.Owner;
    }


    public class SimulationErrorException : ApplicationException
    {
        public SimulationErrorException() :
            base()
        {
        }
    }

    /// <summary>
    /// Base for checks passed to HandleError. Check returns true when the data is correct. Code is
    /// matched against IgnoredErrors and, together with Id, identifies a recorded error.
    /// </summary>
    public abstract class CustomErrorController
    {
        public abstract int Code { get;}
        public abstract string Id { get; }
        public abstract string Description { get; }
        public abstract SEType ErrorType { get; }

        public abstract bool Check();
    }



}
