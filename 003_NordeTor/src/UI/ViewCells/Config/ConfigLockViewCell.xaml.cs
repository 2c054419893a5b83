using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels.ConfigViewModels;
using LorraVex.Devices.Properties;
using System.Text.RegularExpressions;

namespace NordeTor.UI.ViewCells.Config;

/// <summary>
/// <c>ConfigLockViewCell</c> handles the password protecton of the Config. 
/// </summary>
public partial class ConfigLockViewCell : BaseConfigViewCell
{
    /// <inheritdoc cref="ConfigLockViewCell" />
    public ConfigLockViewCell(Dictionary<string, object> config, List<IDeviceProperty> property) : base(config, property) =>
        InitializeComponent();

    /// <summary>
    /// <see cref="Entry.TextChanged"/> event handler. This handles matching new text values with a
    /// string of regex charset.
    /// </summary>
    void ConfigPasswordEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        // A null new value is ignored, without a check or a notification.
        if (e.NewTextValue is null)
            return;
        // Both entries share this handler; a non-matching value is replaced by the previous text,
        // which raises TextChanged again with an allowed value. The empty string matches, so
        // clearing a field still notifies the view model.
        if (Regex.IsMatch(e.NewTextValue, "^[a-zA-Z0-9!@#$%]*$"))
            (BindingContext as ConfigLockViewCellViewModel)!.TextValueChanged();
        else
            (sender as Entry ?? configPasswordEntry).Text = e.OldTextValue;
    }
}
