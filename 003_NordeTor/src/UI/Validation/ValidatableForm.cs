using System.Diagnostics.CodeAnalysis;
using NordeTor.UI.Converters;
using LorraVex.Common;
using NordeTor.UI.Models;

namespace NordeTor.UI.Validation;

/// <summary>
/// Form with fields that can be validated against a collection of determinated rules.
/// 
/// This form runs a validation when some field of that form called <see cref="ValidatableObject{T}.ValidationChanged" /> on its field event.
/// then it is calculated as a whole <see cref="ValidatableForm{T}.IsValid" /> or for a sole field <see cref="ValidatableObject{T}.IsValid" />.
/// This avoid making a continual validations, because this is pushing based code.
/// 
/// Rules created by T as a <see cref="IValidationRule{T}" />
/// </summary>
public class ValidatableForm<T> : ObservableObject
{
    /// <summary>
    /// Gets or sets if a form is valid
    /// </summary>
    public bool IsValid
    {
        get => _isValid;
        private set => SetProperty(ref _isValid, value);
    }

    /// <summary>
    /// Gets or sets a list of errors to show against the rules to the view.
    /// So it is possible to show them.
    /// </summary>
    public List<string> Errors
    {
        get => _errors;
        [MemberNotNull(nameof(_errors))]
        set => SetProperty(ref _errors, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether there's form error present.
    /// </summary>
    public bool IsFormErrorPresent
    {
        get => _isFormErrorPresent;
        set => SetProperty(ref _isFormErrorPresent, value);
    }

    /// <summary>
    /// List of Fields in the form, this is not bindable, because fields can be updated.
    /// After assigning the form to a view, the view doesn't get the fields updated.
    /// </summary>
    private Dictionary<string, ValidatableObject<T>> Fields { get; set; } = [];

    /// <summary>
    /// Validations to include in the field
    /// </summary>
    public List<IValidationRule<T>> Validations { get; } = [];

    private bool _isValid;
    private List<string> _errors = [];
    private bool _isFormErrorPresent;

    /// <summary>
    /// Add field to the form.
    /// It also adds a new validation suscriber to check validations in 
    /// the form when the required field calls <see cref="ValidatableObject{T}.ValidationChanged" />.
    /// </summary>
    /// <param name="key">Field key</param>
    /// <param name="field">Field to add.</param>
    public void AddField(string key, ValidatableObject<T> field)
    {
        // The form recalculates only when a field raises ValidationChanged, which happens in
        // Validate, not on a Value change.
        field.ValidationChanged += CheckValidation;
        // Throws on a duplicate key, after the handler has already been attached to the field.
        Fields.Add(key, field);
    }

    /// <summary>
    /// Remove field in the form.
    /// </summary>
    /// <param name="key">Field key to remove in the form.</param>
    public void RemoveField(string key)
    {
        // The handler added in AddField stays attached, so a removed field still triggers
        // CheckValidation.
        Fields.Remove(key);
    }

    /// <summary>
    /// Check the validitions added by T.
    /// This method will be called by calling the field's <see cref="ValidatableObject{T}.ValidationChanged" />
    /// so form validation will be called on that first field.
    /// </summary>
    private void CheckValidation(object? sender, ValidationChangedEventArgs e)
    {
        // Clears the old list before Errors is replaced with a new one.
        Errors.Clear();

        // A field that has never been validated cannot fail the form here, even if its IsValid is
        // false.
        var isValid = !Fields.Values.Any(x => x is { IsValid: false, IsChangedBefore: true });

        // Optional fields are left out, so they never block the form by being unchecked.
        var requiredFields = Fields.Values.Where(t => t is { IsOptional: false });

        // Every required field must have run Validate at least once; with no required fields this
        // is true.
        var hasValidationRequired = requiredFields.All(x => x.IsChangedBefore);

        // Form rules are called with no arguments, so each rule must read its own state rather
        // than the value array.
        var formErrors = Validations
            .Where(v => !v.Check())
            .Select(v => v.ValidationMessage);

        // The query is enumerated here and again on the next line, so every form rule's Check runs
        // twice per event.
        Errors = [.. formErrors];
        IsFormErrorPresent = formErrors.ToArray().Any();
        // Example: all fields valid and one required field never validated gives false, even with
        // no form errors.
        IsValid = isValid && hasValidationRequired && !IsFormErrorPresent;
    }

    /// <summary>
    /// Resets validation for all validable objects.
    /// </summary>
    public void ResetValidations()
    {
        // Each field's Value is reset to default here as well as its errors and flags.
        Fields.Values.ToList().ForEach(x => x.ResetValidation());
        // Does not run the form rules; IsValid stays false until a field validates again.
        IsFormErrorPresent = IsValid = false;
        Errors.Clear();
    }
}

/// <summary>
/// Validatable Child class with Type T
/// </summary>
/// <typeparam name="T">Type T is the type of all actual property value.</typeparam>
public class ValidatableObject<T> : ObservableObject, IValidatable<T>
{
    private T? _value;

    private List<string> _errors = [];
    private bool _isValid = true;

    /// <summary>
    /// Delegate event that is called when a field is set to update
    /// and was wired to a form.
    /// </summary>
    public Action<IValidatable>? OnSet { get; set; }

    /// <summary>
    /// push the validation to the form
    /// </summary>
    public event EventHandler<ValidationChangedEventArgs>? ValidationChanged;

    /// <summary>
    /// CleanOnChange is a property to set the field as a valid
    /// </summary>
    public bool CleanOnChange { get; set; } = true;

    /// <summary>
    /// Primitive data that corresponds to a Value bound to a view.
    /// It can be a Type Primitive like int, string, bool, decimal.
    /// </summary>
    [MemberNotNull(nameof(_value))]
    public T? Value
    {
        get => _value;
        set
        {
            // With CleanOnChange, any edit marks the field valid again without rerunning its
            // rules.
            SetProperty(ref _value, value);

            if (CleanOnChange)
            {
                IsValid = true;
            }
        }
    }

    /// <summary>
    /// List of errors in the Validatable Class
    /// This list is managed into the Validate method.
    /// </summary>
    [MemberNotNull(nameof(_errors))]
    public List<string> Errors
    {
        get => _errors;
        [MemberNotNull(nameof(_errors))]
        set => SetProperty(ref _errors, value);
    }

    /// <summary>
    /// Flag that indicates is a validation is required
    /// Make the validation is was changed at least once.
    /// </summary>
    public bool IsChangedBefore { get; set; } = false;

    /// <summary>
    /// Flag that indicates is a validation is valid or not.
    /// </summary>
    public bool IsValid
    {
        get => _isValid;
        set => SetProperty(ref _isValid, value);
    }

    /// <summary>
    /// Property to validate in a form if required because sometimes it is required.
    /// Only validate this property if is true.
    /// </summary>
    public bool IsOptional { get; set; } = false;

    /// <summary>
    /// List of Validations: Rules per field value added by T.
    /// </summary>
    public List<IValidationRule<T>> Validations { get; } = [];

    /// <summary>
    /// Validate the field if it is valid or not.
    /// This method is called in the form to validate all fields.
    /// </summary>
    /// <returns>True if the field is valid, otherwise false.</returns>
    public virtual bool Validate()
    {
        // Marks the field as checked, which the form needs before required fields count as done.
        IsChangedBefore = true;
        Errors.Clear();

        // Each rule receives the current Value as the only array element, even when it is null.
        var errors = Validations
            .Where(v => !v.Check([Value!]))
            .Select(v => v.ValidationMessage);

        Errors = [.. errors];

        // The event is raised after IsValid is set, so form handlers read the new state.
        IsValid = !Errors.ToArray().Any();
        ValidationChanged?.Invoke(this, new ValidationChangedEventArgs());
        return IsValid;
    }

    /// <summary>
    /// Resets validation for the field.
    /// </summary>
    public void ResetValidation()
    {
        // Setting Value also sets IsValid true when CleanOnChange is on.
        Value =  default!;
        Errors.Clear();
        IsValid = true;
        IsChangedBefore = false;
    }

    // This allow to use the Value as a string in the form.
    public override string ToString() => $"{Value}";
}

/// <summary>
/// A class that represents a multi-validation field composed of at least two validable objects that match in value.
/// ValidablePair is designed to handle validation logic for a pair of values that are interdependent, such as a new password and its confirmation.
/// This class enforces validation for generic types (T) and ensures both fields are valid together, checking for equality and optional complexity rules like password matching.
/// It serves as a specialized helper to simplify form validation logic by consolidating validation errors and validity status for multiple fields into a unified structure.
/// This is useful for scenarios where two fields need to match or meet shared constraints.
/// </summary>
public class ValidatablePair<T> : IValidatable<ValidatablePair<T>>
{
    public event EventHandler<ValidationChangedEventArgs>? ValidationChanged;

    /// <summary>
    /// List of Validations: Rules.
    /// List in a field that exist one list and two subfields.
    /// </summary>
    public List<IValidationRule<ValidatablePair<T>>> Validations { get; } = [];

    /// <summary>
    /// Flag that indicates is a validation is valid or not.
    /// Validatable Pair is considered valid if items are valid with their own validations are done
    /// and the items are equal and with respect to the rules.
    /// </summary>
    public bool IsValid { get; set; } = true;

    /// <summary>
    /// List of errors in the Validatable Class
    /// This list is managed into the Validate method.
    /// </summary>
    public List<string> Errors { get; set; } = [];

    /// <summary>
    /// Flag that indicates is a validation is required
    /// Make the validation is was changed at least once.
    /// </summary>
    public bool IsChangedBefore { get; set; } = false;

    /// <summary>
    /// Primary value in the validable pair
    /// </summary>
    public ValidatableObject<T> Item1 { get; set; } = new();

    /// <summary>
    /// Secondary value in the validable pair
    /// </summary>
    public ValidatableObject<T> Item2 { get; set; } = new();

    public Action<IValidatable>? OnSet { get; set; }

    /// <summary>
    /// Validate the field if it is valid or not.
    /// This method is called in the form to validate all fields.
    /// </summary>
    /// <returns>True if the field is valid, otherwise false.</returns>
    public bool Validate()
    {
        IsChangedBefore = true;

        var item1Validation = Item1.Validate();
        var item2Validation = Item2.Validate();

        // The non-short-circuit & makes sure Item2.Validate runs even when Item1 fails.
        if (item1Validation & item2Validation)
        {
            // Pair rules run only when both items pass their own rules; otherwise Item2 keeps its
            // own errors.
            Errors.Clear();
            var errors = Validations
                .Where(v => !v.Check([this]))
                .Select(v => v.ValidationMessage);

            Errors = [.. errors];
            // Item2 now shares the same list as the pair, so clearing one clears the other.
            Item2.Errors = Errors;
            Item2.IsValid = !Errors.Any();
        }

        // Validity comes from the items' error lists, not from this pair's own Errors.
        IsValid = !Item1.Errors.Any() && !Item2.Errors.Any();
        ValidationChanged?.Invoke(this, new ValidationChangedEventArgs());
        return IsValid;
    }

    /// <summary>
    /// Resets each field validation for the field.
    /// </summary>
    public void ResetValidation()
    {
        Item1.Errors.Clear();
        Item1.IsValid = true;
        Item1.Value = default!;
        Item2.Errors.Clear();
        Item2.IsValid = true;
        Item2.Value = default!;
        IsChangedBefore = false;
    }
}

public class ValidationChangedEventArgs : EventArgs;
