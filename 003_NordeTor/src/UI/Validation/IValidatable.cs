/*
 * Declares validation contracts: an item holds an error list, a validity flag and a callback that
 * takes the item, and a generic variant adds typed rules.
 */
using System;
using System.Collections.Generic;

namespace NordeTor.UI.Validation
{
    public interface IValidatable
    {
        List<string> Errors { get; set; }
        bool Validate();
        bool IsValid { get; set; }
        Action<IValidatable> OnSet { get; set; }
    }

    public interface IValidatable<T> : IValidatable
    {
        List<IValidationRule<T>> Validations { get; }
    }

    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }
        /// <summary>
        /// Check takes a params array, so a rule can receive zero values or several.
        /// </summary>
        bool Check(params T[] value);
    }
}
