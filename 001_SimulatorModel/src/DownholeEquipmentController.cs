/*
 * Validates one downhole equipment item by running EFCore.CoreContext.Validate on its Converter
 * and collecting the results into a list that Description joins with "; ". Check must run before
 * Description is read, because the list holds only the results of the latest run. The issue is
 * always a warning with code 119.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SimulatorModel
{
    public class DownholeEquipmentController : CustomErrorController
    {
        #region Attributes

        DSDownholeEquipment downholeEquipment;
        List<ValidationResult> errors = new List<ValidationResult>();

        #endregion

        #region Constructors
        public DownholeEquipmentController(DSDownholeEquipment aDHE)
        {
            downholeEquipment = aDHE;
        }
        #endregion

        #region Properties

        public override int Code => 119;

        /// <summary>
        /// The Id pairs the code with the item's position in its owner's list, so the item at index
        /// 2 gives "119.2".
        /// </summary>
        public override string Id => $"{Code}.{downholeEquipment.Owner.DownholeEquipment.IndexOf(downholeEquipment)}";

        public override string Description => string.Format(Properties.Resources.ErrorInBottomholeEquipment_F2, downholeEquipment.Name, string.Join("; ", errors));

        public override SEType ErrorType => SEType.Warning;
        #endregion

        #region Methods

        public override bool Check()
        {
            // The list is cleared before each validation, so only current errors are kept.
            errors.Clear();
            EFCore.CoreContext.Validate(downholeEquipment.Converter, errors, true);
            return errors.Count == 0;
        }

        #endregion
    }
}
