/*
 * Builds the data plan activation popup in code. It has two sections that swap on
 * ShouldShowNewPlanPurchaseView: a plain coupon entry, or a plan chooser with an optional coupon
 * entry. The plan choice is a Syncfusion radio group on most platforms and MAUI RadioButtons on
 * MacCatalyst. Both write the chosen value into SelectedOption, and DataTriggers compare that
 * value with "Coupon". Every label text comes from Translate, and styles and sizes come from
 * FindStaticResource, which checks page resources before application resources.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using Syncfusion.Maui.Buttons;

namespace NordeTor.UI.Popups
{
    public partial class ActivateDataPlanPopupWinUI : BasePopupPage
    {
        /// <summary>
        /// Root content; its background uses a dynamic resource, so it follows theme changes after
        /// construction.
        /// </summary>
        private StackLayout layout;
        private Entry couponCodeEntry;
        /// <summary>
        /// A second coupon entry bound to the same CouponCode. The first is shown only when
        /// ShouldShowNewPlanPurchaseView is false; this one is shown only when it is true and
        /// SelectedOption is "Coupon".
        /// </summary>
        private Entry couponCodeEntry1;
        /// <summary>
        /// Its command is the same ActivateDataPlanCommand that each coupon entry's Return key
        /// runs.
        /// </summary>
        private Button buttonConnect;

        public ActivateDataPlanPopupWinUI()
        {
            // All bindings here resolve against whatever BindingContext the page receives; nothing
            // in this construction sets one.
            InitializeComponent();
		}

        /// <summary>
        /// Builds the whole popup in code. The "Inverter" converter is added to page resources
        /// before any lookup, because FindStaticResource checks page resources first and the coupon
        /// layout's binding fetches it by key.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "ActivateDataPlanPopup";
            SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            Resources.Add("Inverter", new NegateBooleanConverter());

            layout = new StackLayout();
            layout.SetDynamicResource(VisualElement.BackgroundColorProperty, "PopupBackgroundColor");

            var title = new PopupTitleBar { HeightRequest = 44d };
            title.SetValue(PopupTitleBar.TextProperty, Translate("TitleActivateDataPlan"));
            title.VerticalOptions = LayoutOptions.Fill;
            layout.Children.Add(title);

            var descriptionLabel = new Label { Margin = new Thickness(8d) };
            descriptionLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("LabelConfigurationCellTitle"));
            descriptionLabel.SetValue(Label.TextProperty, Translate("MessageActivateDataPlanDescription"));
            layout.Children.Add(descriptionLabel);

            var couponLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            couponLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ShouldShowNewPlanPurchaseView", converter: (IValueConverter)FindStaticResource("Inverter")));

            couponCodeEntry = CreateCouponCodeEntry();
            couponLayout.Children.Add(couponCodeEntry);

            couponLayout.Children.Add(CreateSeparator(DeviceInfo.Platform != DevicePlatform.WinUI));

            var purchaseLabel = CreatePurchaseDataPlanLabel();
            purchaseLabel.HorizontalOptions = LayoutOptions.Center;
            couponLayout.Children.Add(purchaseLabel);

            layout.Children.Add(couponLayout);

            var newPlanLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            newPlanLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowNewPlanPurchaseView"));

            var uploadAuthorizedLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5d),
                FontSize = (double)FindStaticResource("FontSizeMedium")
            };
            uploadAuthorizedLabel.SetValue(Label.TextProperty, Translate("UploadAuthorizedLabelText"));
            newPlanLayout.Children.Add(uploadAuthorizedLabel);

            var radioGroup = new SfRadioGroup { IsVisible = DeviceInfo.Platform != DevicePlatform.MacCatalyst };
            radioGroup.SetValue(VisualElement.StyleProperty, FindStaticResource("EndToEndStackLayoutStyle"));
            radioGroup.SetBinding(SfRadioGroup.SelectedValueProperty, new Binding("SelectedOption"));
            radioGroup.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(0d));
            radioGroup.Children.Add(CreatePlanOption("DataPlanMxSpeedText", "MX-Speed"));
            radioGroup.Children.Add(CreatePlanOption("DataPlanMxDataText", "MX-Data"));
            radioGroup.Children.Add(CreatePlanOption("EnterCodeText", "Coupon"));
            newPlanLayout.Children.Add(radioGroup);

            var radioButtonsLayout = new StackLayout { IsVisible = DeviceInfo.Platform == DevicePlatform.MacCatalyst };
            radioButtonsLayout.SetValue(VisualElement.StyleProperty, FindStaticResource("EndToEndStackLayoutStyle"));
            radioButtonsLayout.Padding = new Thickness(0d);
            RadioButtonGroup.SetGroupName(radioButtonsLayout, "DataPlanTypes");
            radioButtonsLayout.SetBinding(RadioButtonGroup.SelectedValueProperty, new Binding("SelectedOption"));
            radioButtonsLayout.Children.Add(CreatePlanRadioButton("DataPlanMxSpeedText", "MX-Speed"));
            radioButtonsLayout.Children.Add(CreatePlanRadioButton("DataPlanMxDataText", "MX-Data"));
            radioButtonsLayout.Children.Add(CreatePlanRadioButton("EnterCodeText", "Coupon"));
            newPlanLayout.Children.Add(radioButtonsLayout);

            couponCodeEntry1 = CreateCouponCodeEntry();
            couponCodeEntry1.IsVisible = false;
            var entryTrigger = new DataTrigger(typeof(Entry)) { Binding = new Binding("SelectedOption"), Value = "Coupon" };
            entryTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            couponCodeEntry1.Triggers.Add(entryTrigger);
            newPlanLayout.Children.Add(couponCodeEntry1);

            var couponSeparator = CreateSeparator(false);
            var separatorTrigger = new DataTrigger(typeof(BoxView)) { Binding = new Binding("SelectedOption"), Value = "Coupon" };
            separatorTrigger.Setters.Add(new Setter
            {
                Property = VisualElement.IsVisibleProperty,
                Value = DeviceInfo.Platform != DevicePlatform.WinUI
            });
            couponSeparator.Triggers.Add(separatorTrigger);
            newPlanLayout.Children.Add(couponSeparator);

            newPlanLayout.Children.Add(CreatePurchaseDataPlanLabel());

            layout.Children.Add(newPlanLayout);

            var buttonsLayout = new StackLayout { Margin = new Thickness(0d) };
            buttonsLayout.Padding = (Thickness)FindStaticResource("ButtonPadding");
            buttonsLayout.Orientation = StackOrientation.Horizontal;
            buttonsLayout.Spacing = (double)FindStaticResource("ButtonSpacing");
            buttonsLayout.VerticalOptions = LayoutOptions.End;

            var cancelButton = new Button
            {
                AutomationId = "dataPlanActivateCancelButton",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelCommand"));
            cancelButton.SetValue(VisualElement.StyleProperty, FindStaticResource("CancelButtonStyle"));
            cancelButton.SetValue(Button.TextProperty, Translate("ButtonNameCancel"));
            cancelButton.VerticalOptions = LayoutOptions.Center;
            buttonsLayout.Children.Add(cancelButton);

            buttonConnect = new Button { AutomationId = "dataPlanActivateConnectButton" };
            buttonConnect.SetBinding(Button.CommandProperty, new Binding("ActivateDataPlanCommand"));
            buttonConnect.HorizontalOptions = LayoutOptions.FillAndExpand;
            buttonConnect.SetValue(VisualElement.StyleProperty, FindStaticResource("ActionButtonStyle"));
            buttonConnect.SetValue(Button.TextProperty, Translate("ButtonNameActivate"));
            buttonConnect.VerticalOptions = LayoutOptions.Center;
            buttonsLayout.Children.Add(buttonConnect);

            layout.Children.Add(buttonsLayout);

            Content = layout;
        }

        private Entry CreateCouponCodeEntry()
        {
            // Both coupon entries come from this method, so they share the "couponCodeEntry"
            // AutomationId.
            var entry = new Entry
            {
                AutomationId = "couponCodeEntry",
                Margin = new Thickness(8d)
            };
            // Read once at creation, so unlike the layout background it does not follow later
            // resource changes.
            entry.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("PopupBackgroundColor"));
            // Font size and colors are dynamic resources, so they track later changes, unlike the
            // background read just above.
            entry.SetDynamicResource(Entry.FontSizeProperty, "FontSizeLarge");
            entry.HeightRequest = 40d;
            entry.HorizontalOptions = LayoutOptions.FillAndExpand;
            entry.Keyboard = Keyboard.Default;
            entry.HorizontalTextAlignment = TextAlignment.Center;
            // ReturnType only changes the key label; ReturnCommand below supplies the action.
            entry.ReturnType = ReturnType.Go;
            // Pressing Go on the keyboard runs the same activation command as the Activate button.
            entry.SetBinding(Entry.ReturnCommandProperty, new Binding("ActivateDataPlanCommand"));
            entry.SetValue(Entry.PlaceholderProperty, Translate("CouponCodePlaceHolder"));
            entry.SetDynamicResource(Entry.PlaceholderColorProperty, "PasswordPlaceHolderColor");
            // Entry.Text binds TwoWay by default, so both entries write to the same CouponCode,
            // and text typed in one shows in the other after the view switches.
            entry.SetBinding(Entry.TextProperty, new Binding("CouponCode"));
            entry.SetDynamicResource(Entry.TextColorProperty, "PrimaryTextColor");
            entry.VerticalOptions = LayoutOptions.Center;
            return entry;
        }

        /// <summary>
        /// Visibility is fixed here. A trigger added afterwards can still change it.
        /// </summary>
        private static BoxView CreateSeparator(bool isVisible)
        {
            var separator = new BoxView();
            // The line color is a dynamic resource, so it follows resource changes.
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "EntryPlaceHolderColor");
            separator.HeightRequest = 1d;
            separator.HorizontalOptions = LayoutOptions.Fill;
            separator.IsVisible = isVisible;
            return separator;
        }

        /// <summary>
        /// Called once for each section, so each label gets its own spans and its own recognizer.
        /// </summary>
        private Label CreatePurchaseDataPlanLabel()
        {
            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5d)
            };

            var noCouponSpan = new Span { FontSize = (double)FindStaticResource("FontSizeMedium") };
            noCouponSpan.SetValue(Span.TextProperty, Translate("LabelDonothaveCouponCode"));

            var purchaseSpan = new Span { FontSize = (double)FindStaticResource("FontSizeMedium") };
            purchaseSpan.SetValue(Span.TextProperty, Translate("LabelPurchaseDataPlan"));
            purchaseSpan.SetDynamicResource(Span.TextColorProperty, "SecondaryTextColor");

            // Three spans: the no-coupon text, a single space, then the purchase text in
            // SecondaryTextColor, which sets it apart as the tappable part.
            var formattedText = new FormattedString();
            formattedText.Spans.Add(noCouponSpan);
            formattedText.Spans.Add(new Span { Text = " " });
            formattedText.Spans.Add(purchaseSpan);
            label.FormattedText = formattedText;

            var tapGesture = new TapGestureRecognizer();
            // Each label gets its own recognizer, and both bind the same purchase command.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("PurchaseHoboLinkDataPlan"));
            label.GestureRecognizers.Add(tapGesture);
            return label;
        }

        /// <summary>
        /// Used for the Syncfusion group, which is hidden on MacCatalyst. CreatePlanRadioButton
        /// builds the matching MAUI buttons shown there instead, so both sets must carry the same
        /// values.
        /// </summary>
        private SfRadioButton CreatePlanOption(string textKey, string value)
        {
            var radioButton = new SfRadioButton();
            radioButton.SetValue(SfRadioButton.TextProperty, Translate(textKey));
            radioButton.SetValue(SfRadioButton.FontSizeProperty, (double)FindStaticResource("FontSizeLarge"));
            // Every option starts unchecked; the checked one is decided by the group's
            // SelectedValue binding to SelectedOption.
            radioButton.SetValue(SfRadioButton.IsCheckedProperty, false);
            // This value is written to SelectedOption. "Coupon" must match the DataTrigger value
            // exactly, or the coupon entry and separator never appear.
            radioButton.SetValue(SfRadioButton.ValueProperty, value);
            // Only on iOS do the buttons get a 2-unit horizontal margin and start alignment.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                radioButton.Margin = new Thickness(2d, 0d);
                radioButton.HorizontalOptions = LayoutOptions.Start;
            }
            radioButton.SetDynamicResource(SfRadioButton.TextColorProperty, "PrimaryTextColor");
            radioButton.SetDynamicResource(SfRadioButton.CheckedColorProperty, "PrimaryColor");
            radioButton.SetDynamicResource(SfRadioButton.UncheckedColorProperty, "PrimaryColor");
            return radioButton;
        }

        private RadioButton CreatePlanRadioButton(string textKey, string value)
        {
            var radioButton = new RadioButton();
            // Content takes the translated object, which RadioButton shows as its text.
            radioButton.SetValue(RadioButton.ContentProperty, Translate(textKey));
            radioButton.FontSize = (double)FindStaticResource("FontSizeLarge");
            radioButton.IsChecked = false;
            // Written to SelectedOption through RadioButtonGroup.SelectedValue on the parent
            // layout, so it must equal the matching CreatePlanOption value, for example
            // "MX-Speed".
            radioButton.Value = value;
            radioButton.SetDynamicResource(RadioButton.TextColorProperty, "PrimaryTextColor");
            radioButton.SetDynamicResource(RadioButton.BorderColorProperty, "SwitchCheckedColor");
            return radioButton;
        }

        private static object Translate(string key)
        {
            // The extension gets no service provider, so the translation can depend only on the
            // key.
            return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Page resources take precedence over application resources. The result is null when the
        /// key is in neither, and callers that unbox with (double) or (Thickness) would then throw.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            // With no current application the lookup falls through to null instead of throwing
            // here.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
