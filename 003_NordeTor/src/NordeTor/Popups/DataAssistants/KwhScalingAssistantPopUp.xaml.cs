using LightInject;
using Mopups.Pages;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.Utilities;
using LorraVex.Common.Devices.Properties;
using LorraVex.HOBO;

namespace NordeTor.UI.Popups.DataAssistants;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class KwhScalingAssistantPopUp : PopupPage
{
   /// <summary>
   /// Stays null when no data file is passed to the constructor.
   /// </summary>
   private readonly IHOBOParsedFile? _hoboParsedFile;
   private readonly KwhDataAssistantViewModel vm = Bootstrapper.Container.GetInstance<KwhDataAssistantViewModel>();

   /// <summary>
   /// A null model opens a new assistant with its default values; a model opens it for editing
   /// with that model's values.
   /// </summary>
   public KwhScalingAssistantPopUp(KwhScalingAssistantModel kwhScalingAssistantModel, IHOBOParsedFile hOBOParsedFile = null)
   {
      InitializeComponent();
      BindingContext = vm;
      _hoboParsedFile = hOBOParsedFile;
      vm.Model = kwhScalingAssistantModel;
      vm.EditedModel = kwhScalingAssistantModel;
   }

   protected override void OnAppearing()
   {
      base.OnAppearing();
      // Init runs on every appearance, not once in the constructor, so the view model restarts
      // with the same file and model whenever the popup is shown again.
      vm.Init(_hoboParsedFile);
   }
}
