/*
 * Stores six rotational viscometer dial readings, at 600, 300, 200, 100, 6 and 3 rpm, as an Entity
 * Framework complex type, so its columns sit in the owning entity's table instead of a table of
 * their own. Each reading has a mapped underscore column and a NotMapped public property whose
 * setter goes through SetValue. IRPMData is implemented explicitly on top of the public
 * properties, and validation hands the whole set to a shared rheology check.
 */
using CalcLibrary.Hydraulic;
using EFCore.ValidationExt;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Schema = System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [ComplexType]
    public class FannReadings : EFCore.CustomEFObject, IRPMData, IValidatableObject
    {
        #region Rpm600

        [Browsable(false)]
        public double _Rpm600 { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At600rpm")]
        public double Rpm600 { get => _Rpm600; set => SetValue(Rpm600, value, v => _Rpm600 = v); }

        /// <summary>
        /// The explicit implementation forwards to Rpm600 rather than _Rpm600, so writes made
        /// through IRPMData also pass through SetValue; the other five readings follow the same
        /// pattern.
        /// </summary>
        double IRPMData.R600 { get => Rpm600; set => Rpm600 = value; }

        #endregion

        #region Rpm300

        public double _Rpm300 { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At300rpm")]
        public double Rpm300 { get => _Rpm300; set => SetValue(Rpm300, value, v => _Rpm300 = v); }

        double IRPMData.R300 { get => Rpm300; set => Rpm300 = value; }

        #endregion

        #region Rpm200

        public double _Rpm200 { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At200rpm")]
        public double Rpm200 { get => _Rpm200; set => SetValue(Rpm200, value, v => _Rpm200 = v); }

        double IRPMData.R200 { get => Rpm200; set => Rpm200 = value; }

        #endregion

        #region Rpm100

        public double _Rpm100 { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At100rpm")]
        public double Rpm100 { get => _Rpm100; set => SetValue(Rpm100, value, v => _Rpm100 = v); }

        double IRPMData.R100 { get => Rpm100; set => Rpm100 = value; }

        #endregion

        #region Rpm6

        public double _Rpm6 { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At6rpm")]
        public double Rpm6 { get => _Rpm6; set => SetValue(Rpm6, value, v => _Rpm6 = v); }

        double IRPMData.R6 { get => Rpm6; set => Rpm6 = value; }

        #endregion

        #region Rpm3

        [Browsable(false)]
        public double _Rpm3 { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At3rpm")]
        public double Rpm3 { get => _Rpm3; set => SetValue(Rpm3, value, v => _Rpm3 = v); }

        double IRPMData.R3 { get => Rpm3; set => Rpm3 = value; }

        #endregion

        /// <summary>
        /// Returns an empty list when Rheology.Check gives null or an empty string; otherwise the
        /// whole message becomes one ValidationResult with no member names, so it is tied to the
        /// set rather than to any single reading.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            string problems = CalcLibrary.Hydraulic.Calculator.Rheology.Check(this);
            if (!string.IsNullOrEmpty(problems))
                results.Add(new ValidationResult(problems));

            return results;
        }
    }
}
