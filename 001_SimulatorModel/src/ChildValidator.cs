/*
 * Reusable validators for single checks on an owner object of type T. Each one pairs an
 * applicability test on the validation context with a validity test on the owner and context, plus
 * a fixed error message. A check that does not apply, or that passes, yields
 * ValidationResult.Success. Otherwise it yields a result carrying the message. The overloads build
 * on each other: the list overload and the static batch overload both call the single-result
 * Validate and collect only the failures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SimulatorModel
{
  /// <summary>
  /// Проверка для отдельных полей объекта
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.NotMapped]
  public class ChildValidator<T>
  {
    public ChildValidator(Func<ValidationContext,bool> aIsApplicable, Func<T, ValidationContext, bool> aIsValid, string aErrorMessage)
    {
      this.isApplicable = aIsApplicable;
      this.isValid = aIsValid;
      this.ErrorMessage = aErrorMessage;
    }

    /// <summary>
    /// The applicability test runs first, so isValid is never called when the check does not apply
    /// to this context.
    /// </summary>
    public ValidationResult Validate(T aOwner, ValidationContext aValidationContext)
    {
      if (!this.isApplicable(aValidationContext))
        return ValidationResult.Success;
      if (this.isValid(aOwner, aValidationContext))
        return ValidationResult.Success;
      return new ValidationResult(this.ErrorMessage);
    }

    public void Validate(T aOwner, ValidationContext aValidationContext, IList<ValidationResult> aFailedChecks)
    {
      // ValidationResult.Success is null, so this comparison keeps only real failures and never
      // adds null entries to the list.
      var lFailResult = this.Validate(aOwner, aValidationContext);
      if (lFailResult != ValidationResult.Success)
        aFailedChecks.Add(lFailResult);
    }

    /// <summary>
    /// Runs every validator in order and appends each failure to the caller's list, so one call
    /// gathers all messages rather than stopping at the first.
    /// </summary>
    public static void Validate(T aOwner, ValidationContext aValidationContext, IEnumerable<ChildValidator<T>> aValidators, IList<ValidationResult> aFailedChecks)
    {
      foreach (var validator in aValidators)
        validator.Validate(aOwner, aValidationContext, aFailedChecks);
    }

    /// <summary>
    /// Условие, когда проверка является действительной
    /// </summary>
    public Func<ValidationContext, bool> isApplicable { get; protected set; }

    /// <summary>
    /// Условие, которое должно выполняться, чтобы объект был валиден
    /// </summary>
    public Func<T, ValidationContext, bool> isValid { get; protected set; }

    /// <summary>
    /// Сообщение об ошибке, возникшей при невыполнении проверки
    /// </summary>
    public string ErrorMessage { get; set; }
  }

}
