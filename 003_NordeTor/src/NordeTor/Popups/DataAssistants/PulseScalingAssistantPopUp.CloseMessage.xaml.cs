/*
 * Subscribes the popup to a close message on the shared hub when it is built, and on that message
 * unsubscribes and has the main page model show recording-dependent elements again.
 */
using Mopups.Pages;

using NordeTor.UI.Converters;
using NordeTor.UI;

using PubSub;

using Syncfusion.Maui.Inputs;

namespace NordeTor.UI.Popups.DataAssistants;

public partial class PulseScalingAssistantPopUp : PopupPage
{
    [PublicAPI]
    public partial class PulseScalingAssistantClosed : CancelEventArgs;

    [PublicAPI]
    public class PulseScalingAssistantCloseData
    {
        public String? ResultantPulseSeriesName { get; set; }
        public PulseSeries? ResultantPulseSeries { get; set; }
    }

    /// <summary>
    /// Token from the constructor's subscription, kept so the close handler can remove exactly that
    /// subscription.
    /// </summary>
    private readonly PubToken  _messageTokenClose;

    /// <summary>Used for API-reasons for WinRT for a proper backing class</summary>
    public PulseScalingAssistantPopUp()
    {
        _messageTokenClose = Hub.Default.Subscribe(OnClosed);

        this.InitializeComponent();
        this.Model       = new PulseScalingAssistantViewModel();
        this.BindingContext = Model;
    }

    public PulseScalingAssistantViewModel Model { get; }

    private void OnClosed(PulseScalingAssistantClosed? args)
    {
        // Unsubscribing first means this popup handles only one close message.
        Hub.Default.Unsubscribe(_messageTokenClose);
        MainPageModel.ShowElementsDependentOnRecording();
    }
}
