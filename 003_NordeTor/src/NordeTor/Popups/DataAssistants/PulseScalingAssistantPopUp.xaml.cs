/*
 * Displays a pulse scaling assistant popup backed by a view model from the container. The
 * constructor sets the model, and initialization with the optional parsed file waits until the
 * popup appears.
 */
using LightInject;
using Mopups.Pages;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Utilities;
using LorraVex.Common.Devices.Properties;
using LorraVex.HOBO;

namespace NordeTor.UI.Popups.DataAssistants;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PulseScalingAssistantPopUp : PopupPage
{
   private readonly IHOBOParsedFile? _hoboParsedFile;
   private readonly PulseScalingDataAssistantViewModel vm = Bootstrapper.Container.GetInstance<PulseScalingDataAssistantViewModel>();

   public PulseScalingAssistantPopUp(PulseScalingAssistantModel pulseScalingAssistantModel, IHOBOParsedFile hOBOParsedFile = null)
   {
      InitializeComponent();
      BindingContext = vm;
      _hoboParsedFile = hOBOParsedFile;
      vm.Model = pulseScalingAssistantModel;
   }

   protected override void OnAppearing()
   {
      base.OnAppearing();
      // Receives null when the caller passed no parsed file.
      vm.Init(_hoboParsedFile);
   }
}
