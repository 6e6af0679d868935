/*
 * Error check that runs DataAnnotations validation over one CustomEFObject and is reported as
 * critical, with code 122 and id "OVC". Check clears the errors list, refills it through
 * Validator.TryValidateObject and returns true only when the list is empty. Description builds its
 * message from the errors of the last Check, so Check must run before Description is read.
 */
using EFCore;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;


namespace SimulatorModel
{
	public class ValidationController : CustomErrorController
	{
		#region Fields (2) 
    CustomEFObject _object;
		/// <summary>
		/// The errors list is reused between checks and filled only by Check.
		/// </summary>
		List<ValidationResult> errors = new List<ValidationResult>();
		#endregion Fields 

		#region Constructors (1) 

        /// <summary>
        /// Standard constructor,
        /// </summary>
        public ValidationController(CustomEFObject aObject)
		{
			_object = aObject;
		}
		#endregion Constructors 

		#region Properties (4) 

		public override int Code
		{
			get { return 122; }
		}
		public override string Description
		{
			get {
				// An error tied to members is prefixed with the display name of its first member;
				// an error with no members shows only its message.
				var lErrorList = errors.Select(t => 
					(t.MemberNames.Any() 
						? string.Format("{0}: {1}", _object.GetType().GetDisplayName(t.MemberNames.FirstOrDefault()), t.ErrorMessage) 
						: t.ErrorMessage)
					);
				// One error uses the singular resource. Any other count, including zero, joins the
				// messages on separate lines, each prefixed with " - ".
				if (lErrorList.Count() == 1)
					return string.Format(Resources.ErrorIn_F2, _object.ToString(), lErrorList.FirstOrDefault());
				else
					return string.Format(Resources.ErrorsIn_F2, _object.ToString(), "\r\n - " + string.Join("\r\n - ", lErrorList));
			}
		}
		public override SEType ErrorType
		{
			get { return SEType.Critical; }
		}
		public override string Id
		{
			get { return "OVC"; }
		}
		#endregion Properties 

		#region Methods (1) 

		// Public Methods (1) 

		public override bool Check()
		{
			errors.Clear();
			// The last argument, true, validates every property attribute, not just required
			// fields.
			Validator.TryValidateObject(_object, new ValidationContext(_object), errors, true);
			return errors.Count == 0;
		}


		#endregion Methods 
	}
}
