/*
 * Key/value row for data plan details. Constructing one reads SecondaryTextColor from the current
 * application's resources, so Application.Current must exist.
 */
namespace NordeTor.UI.Models
{
    public class DataPlanInfoModel
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public Microsoft.Maui.Graphics.Color TextColor { get; set; } = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["SecondaryTextColor"];

        public bool IsPlanLimitExceeded { get; set; }

    }
}
