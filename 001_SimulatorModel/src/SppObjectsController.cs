/*
 * Checks a mud portion and single entity properties: mud weight must be above zero, Fann readings
 * must give an empty Rheology.Check message, a rheology model name must be set, and a named
 * property must hold a non-default value. The first three report fixed codes 115 to 117, while the
 * property check takes its error type from the caller. MudWeightController builds its description
 * only inside Check, so its Description and Id mean something only after Check runs. The other
 * controllers compute their text each time it is read.
 */
using CalcLibrary.Hydraulic;
using static CalcLibrary.Hydraulic.Calculator;
using EFCore;
using System.Linq;

namespace SimulatorModel
{
    public class MudWeightController : CustomErrorController
    {
        MudPortion checkedObject;
        /// <summary>
        /// Set only by a failing Check and not reset by a passing one, so read it together with a
        /// non-empty description.
        /// </summary>
        SEType errorType;
        string description = string.Empty;

        public MudWeightController(MudPortion aCheckedObject)
        {
            checkedObject = aCheckedObject;
        }

        public override int Code
        {
            get
            {
                return 115;
            }
        }

        public override string Description
        {
            get
            {
                return description;
            }
        }

        public override SEType ErrorType
        {
            get
            {
                return errorType;
            }
        }

        public override string Id
        {
            get
            {
                // The Id embeds the current description and error type, so it changes after each
                // Check; a passing check gives "MWC--" followed by the error type name.
                return $"MWC-{description}-{ErrorType}";
            }
        }

        public override bool Check()
        {
            // Zero or negative mud weight is critical; the check passes again once the weight is
            // corrected.
            description = string.Empty;
            if (checkedObject.MudWeight <= 0)
            {
                errorType = SEType.Critical;
                description = string.Format(Properties.Resources.ErrorIn_F2, checkedObject.Name, string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.MudWeight, 0));
            }
            return description == string.Empty;
        }
    }

    public class MPFannReadingsController : CustomErrorController
    {
        MudPortion checkedOdject;

        public MPFannReadingsController(MudPortion aCheckedOdject)
        {
            checkedOdject = aCheckedOdject;
        }

        public override int Code
        {
            get
            {
                return 116;
            }
        }

        public override string Id
        {
            get
            {
                // The Id is the same for every mud portion this class checks.
                return "MPFR";
            }
        }

        public override string Description
        {
            get
            {
                // Rheology.Check is called again here, so the text reflects the readings at the
                // time Description is read.
                return string.Format(Properties.Resources.ErrorIn_F2, checkedOdject.Name, Rheology.Check(checkedOdject));
            }
        }

        public override SEType ErrorType
        {
            get
            {
                return SEType.Critical;
            }
        }

        public override bool Check()
        {
            return Rheology.Check(checkedOdject) == string.Empty;
        }
    }

    public class RheologyModelController : CustomErrorController
    {
        MudPortion checkedOdject;

        public RheologyModelController(MudPortion aCheckedOdject)
        {
            checkedOdject = aCheckedOdject;
        }

        public override int Code
        {
            get
            {
                return 117;
            }
        }

        public override string Id
        {
            get
            {
                return "MPRM";
            }
        }

        public override string Description
        {
            get
            {
                return string.Format(Properties.Resources.ErrorIn_F2, checkedOdject.Name, Properties.Resources.RheologyModelIsRequired);
            }
        }

        public override SEType ErrorType
        {
            get
            {
                return SEType.Critical;
            }
        }

        public override bool Check()
        {
            // A null model name and an empty one both fail.
            return !string.IsNullOrEmpty(checkedOdject.RheologyModel);
        }
    }

    /// <summary>
    /// Expected that value of property with null value is wrong in almost every case.
    /// </summary>
    public class MissingDataController : CustomErrorController
    {
        #region Constructors

        /// <summary>
        /// The property is given by name and looked up by reflection on the entity's runtime type
        /// each time Check or Description runs.
        /// </summary>
        public MissingDataController(SEType aErrorType, EFCore.CustomEFObject aEntity, string aProperty)
        {
            errorType = aErrorType;
            property = aProperty;
            entity = aEntity;
        }

        #endregion

        #region Properties

        public override int Code => 118;

        #endregion

        #region Methods

        /// <summary>
        /// The property name is part of the Id, so each missing property of one entity type
        /// has its own Id.
        /// </summary>
        public override string Id => $"{entity.GetType().Name}.{property}: null";

        public override string Description
        {
            get
            {
                string result = string.Format(Properties.Resources.MissingData_F2, entity.GetType().GetDisplayName(), entity.GetType().GetProperty(property).GetDisplayName());

                if (!string.IsNullOrEmpty(DescriptionExt))
                    result = $"{result}. {DescriptionExt}";
                return result;
            }
        }

        public override SEType ErrorType { get => errorType; }

        public override bool Check()
        {
            var checkedProperty = entity.GetType().GetProperty(property);
            var value = checkedProperty.GetValue(entity, null);

            // Collections are tested first, so an empty collection of entities fails even though
            // the collection itself is not null.
            if (value is System.Collections.Generic.IEnumerable<EFCore.CustomEFObject>)
                return (value as System.Collections.Generic.IEnumerable<EFCore.CustomEFObject>).Count() > 0;

            if (checkedProperty.PropertyType.IsValueType)
            {
                // A value type fails when it equals a freshly created default instance, for
                // example an int of 0. For a nullable int, null fails while 0 passes, because its
                // default instance is null.
                return !Equals(System.Activator.CreateInstance(checkedProperty.PropertyType), value);
            }
                
            
            // Any other reference type fails only when the property is null.
            return checkedProperty.GetValue(entity, null) != null;
        }

        /// <summary>
        /// Additional data to the description.
        /// </summary>
        public string DescriptionExt { get; set; }

        #endregion

        #region Attributes

        SEType errorType;
        string property;
        EFCore.CustomEFObject entity;
        #endregion
    }
}
