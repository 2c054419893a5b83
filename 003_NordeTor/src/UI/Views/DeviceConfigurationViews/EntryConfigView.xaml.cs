/*
 * Validates what the user types into a configuration entry. The constructor reads the "Keyboard"
 * and "NumberType" settings from the config dictionary into fields, and the text-changed handler
 * uses them: numeric entries must parse as a float or an int, and other entries must not contain a
 * set of reserved characters. Accepted text is forwarded to the bound view model, and rejected
 * text is replaced by the previous value.
 */
using System.Text.RegularExpressions;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class EntryConfigView : ContentView
{
    /// <summary>
    /// Stays Float unless the keyboard is Numeric and NumberType is present in the config.
    /// </summary>
    string numberType = "Float";
    string keyboardType = "";

    public EntryConfigView(Dictionary<string, object> config)
    {
        InitializeComponent();
        entryValue.Keyboard = GetKeyboardType(config);
    }

    Keyboard GetKeyboardType(Dictionary<string, object> config)
    {
        Keyboard keyboard = Keyboard.Default;
        if (config.ContainsKey("Keyboard") && !string.IsNullOrEmpty(config["Keyboard"].ToString()))
        {
            keyboardType = config["Keyboard"].ToString();
            if (keyboardType == "Numeric" && config.ContainsKey("NumberType"))
                numberType = config["NumberType"].ToString();
        }
        return keyboard;
    }

    void Entry_TextChanged(object? sender, TextChangedEventArgs e)
    {
        if (e == null || e.NewTextValue == null) return;

        if (keyboardType == "Numeric")
        {
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                ((NordeTor.UI.ViewModels.TextEntryConfigViewCellViewModel)BindingContext).TextValueChanged(e.NewTextValue);
                // Whitespace-only text is reported to the view model, then cleared from the entry.
                entryValue.Text = "";
            }
            else if (numberType == "Float" && !float.TryParse(e.NewTextValue, out _))
            {
                entryValue.Text = e.OldTextValue;
            }
            else if (numberType == "Integer" && !int.TryParse(e.NewTextValue, out _))
            {
                entryValue.Text = e.OldTextValue;
            }
            else
            {
                ((NordeTor.UI.ViewModels.TextEntryConfigViewCellViewModel)BindingContext).TextValueChanged(e.NewTextValue);
            }

            // This runs after the checks above, so text ending in a space, which the parsers
            // accept, is still reverted.
            if (e.NewTextValue.EndsWith(" ")) { entryValue.Text = e.OldTextValue; return; }
        }
        else
        {
            // Rejects any text containing * | : " < > ? / or \.
            if (!Regex.IsMatch(e.NewTextValue, @"[*|:""<>?/\\]"))
                ((NordeTor.UI.ViewModels.TextEntryConfigViewCellViewModel)BindingContext).TextValueChanged(e.NewTextValue);
            else
                entryValue.Text = e.OldTextValue;
        }
    }
}
