/*
 * Shortens text for display to a character limit and adds "..." when it is cut. The limit comes
 * from the binding parameter when it parses as an int, and from NumberOfCharactersToDisplay
 * otherwise.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters;

public class TruncateStringConverter : IValueConverter
{
    /// <summary>
    /// This default limit is used when the binding supplies no usable parameter.
    /// </summary>
    public int NumberOfCharactersToDisplay { get; set; } = 8;

    public object Convert(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        var stringValue = value as string;

        // IsNullOrWhiteSpace already covers null and empty text. Non-string values also end up
        // here because the as-cast makes them null, so they give an empty string.
        if (string.IsNullOrEmpty(stringValue) || string.IsNullOrWhiteSpace(stringValue))
        {
            return string.Empty;
        }

        var numberOfCharacters = GetParameter(parameter);

        if (stringValue.Length <= numberOfCharacters)
        {
            return stringValue;
        }
        // The result is three characters longer than the limit. For example, "Temperature" with a
        // limit of 8 becomes "Temperat...". A negative limit makes Substring throw
        // ArgumentOutOfRangeException.
        return stringValue.Substring(0, numberOfCharacters) + "...";
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // ConvertBack returns the shortened text unchanged and cannot restore the cut characters.
        return value as string;
    }

    private int GetParameter(object parameter)
    {
        int number;
        // The parameter is parsed from its text, so both the string "12" and a boxed 12 work.
        // Unparsable text falls back to the property.
        if (parameter != null && int.TryParse(parameter.ToString(), out number))
        {
            return number;
        }
        else
        {
            return this.NumberOfCharactersToDisplay;
        }
    }
}
