using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using Syncfusion.Maui.Buttons;
using Button = Microsoft.Maui.Controls.Button;

namespace NordeTor.UI.Popups
{
    public partial class ActivateDataPlanPopup : ContentPage
    {
        private Entry couponCodeEntry;
        private Entry couponCodeEntry1;
        private Button buttonConnect;

        [MemberNotNull("couponCodeEntry")]
        [MemberNotNull("couponCodeEntry1")]
        [MemberNotNull("buttonConnect")]
        private void InitializeComponent()
        {
            var inverter = new NegateBooleanConverter();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            Title = "ActivateDataPlanPopup";
            SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetValue(ContentPage.SafeAreaEdgesProperty, new Microsoft.Maui.Converters.SafeAreaEdgesTypeConverter().ConvertFromInvariantString("SoftInput"));
            SetDynamicResource(VisualElement.BackgroundColorProperty, "TranslucentBlack");
            Resources.Add("Inverter", inverter);

            var rootLayout = new StackLayout();
            rootLayout.SetValue(VisualElement.StyleProperty, GetStaticResource("PopupLayoutStyle"));
            rootLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "PopupBackgroundColor");

            var title = new PopupTitleBar();
            title.HeightRequest = 44d;
            SetTranslatedValue(title, PopupTitleBar.TextProperty, "TitleActivateDataPlan");
            title.VerticalOptions = LayoutOptions.Fill;
            rootLayout.Children.Add(title);

            var descriptionLabel = new Label();
            descriptionLabel.Margin = new Thickness(8d);
            descriptionLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("LabelConfigurationCellTitle"));
            SetTranslatedValue(descriptionLabel, Label.TextProperty, "MessageActivateDataPlanDescription");
            rootLayout.Children.Add(descriptionLabel);

            var couponLayout = new StackLayout();
            couponLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            couponLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowNewPlanPurchaseView", converter: inverter));

            couponCodeEntry = CreateCouponCodeEntry();
            RegisterName(nameScope, "couponCodeEntry", couponCodeEntry);
            couponLayout.Children.Add(couponCodeEntry);

            var couponSeparator = new BoxView();
            couponSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "EntryPlaceHolderColor");
            couponSeparator.HeightRequest = 1d;
            couponSeparator.HorizontalOptions = LayoutOptions.Fill;
            couponSeparator.IsVisible = DeviceInfo.Platform != DevicePlatform.WinUI;
            couponLayout.Children.Add(couponSeparator);

            couponLayout.Children.Add(CreatePurchaseDataPlanLabel());
            rootLayout.Children.Add(couponLayout);

            var planLayout = new StackLayout();
            planLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            planLayout.SetBinding(VisualElement.IsVisibleProperty, "ShouldShowNewPlanPurchaseView");

            var uploadAuthorizedLabel = new Label();
            uploadAuthorizedLabel.VerticalOptions = LayoutOptions.Center;
            uploadAuthorizedLabel.Margin = new Thickness(5d);
            uploadAuthorizedLabel.FontSize = (double)GetStaticResource("FontSizeMedium");
            SetTranslatedValue(uploadAuthorizedLabel, Label.TextProperty, "UploadAuthorizedLabelText");
            planLayout.Children.Add(uploadAuthorizedLabel);

            var planOptions = new SfRadioGroup();
            planOptions.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndStackLayoutStyle"));
            planOptions.SetBinding(SfRadioGroup.SelectedValueProperty, "SelectedOption");
            planOptions.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(0d));
            planOptions.Children.Add(CreatePlanOption("DataPlanMxSpeedText", "MX-Speed"));
            planOptions.Children.Add(CreatePlanOption("DataPlanMxDataText", "MX-Data"));
            planOptions.Children.Add(CreatePlanOption("EnterCodeText", "Coupon"));
            planLayout.Children.Add(planOptions);

            couponCodeEntry1 = CreateCouponCodeEntry();
            RegisterName(nameScope, "couponCodeEntry1", couponCodeEntry1);
            couponCodeEntry1.IsVisible = false;
            var couponEntryTrigger = new DataTrigger(typeof(Entry))
            {
                Binding = new Binding("SelectedOption"),
                Value = "Coupon",
            };
            couponEntryTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            couponCodeEntry1.Triggers.Add(couponEntryTrigger);
            planLayout.Children.Add(couponCodeEntry1);

            var planSeparator = new BoxView();
            planSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "EntryPlaceHolderColor");
            planSeparator.HeightRequest = 1d;
            planSeparator.HorizontalOptions = LayoutOptions.Fill;
            planSeparator.IsVisible = false;
            var planSeparatorTrigger = new DataTrigger(typeof(BoxView))
            {
                Binding = new Binding("SelectedOption"),
                Value = "Coupon",
            };
            planSeparatorTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = DeviceInfo.Platform != DevicePlatform.WinUI });
            planSeparator.Triggers.Add(planSeparatorTrigger);
            planLayout.Children.Add(planSeparator);

            planLayout.Children.Add(CreatePurchaseDataPlanLabel());
            rootLayout.Children.Add(planLayout);

            var buttonLayout = new StackLayout();
            buttonLayout.Margin = new Thickness(0d);
            buttonLayout.Padding = (Thickness)GetStaticResource("ButtonPadding");
            buttonLayout.Orientation = StackOrientation.Horizontal;
            buttonLayout.Spacing = (double)GetStaticResource("ButtonSpacing");
            buttonLayout.VerticalOptions = LayoutOptions.End;

            var cancelButton = new Button();
            cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");
            cancelButton.AutomationId = "dataPlanActivateCancelButton";
            cancelButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            cancelButton.SetValue(VisualElement.StyleProperty, GetStaticResource("CancelButtonStyle"));
            SetTranslatedValue(cancelButton, Button.TextProperty, "ButtonNameCancel");
            cancelButton.VerticalOptions = LayoutOptions.Center;
            buttonLayout.Children.Add(cancelButton);

            buttonConnect = new Button();
            RegisterName(nameScope, "buttonConnect", buttonConnect);
            buttonConnect.AutomationId = "dataPlanActivateConnectButton";
            buttonConnect.SetBinding(Button.CommandProperty, "ActivateDataPlanCommand");
            buttonConnect.HorizontalOptions = LayoutOptions.FillAndExpand;
            buttonConnect.SetValue(VisualElement.StyleProperty, GetStaticResource("ActionButtonStyle"));
            SetTranslatedValue(buttonConnect, Button.TextProperty, "ButtonNameActivate");
            buttonConnect.VerticalOptions = LayoutOptions.Center;
            buttonLayout.Children.Add(buttonConnect);

            rootLayout.Children.Add(buttonLayout);

            Content = rootLayout;
        }

        private Entry CreateCouponCodeEntry()
        {
            var entry = new Entry();
            entry.AutomationId = "couponCodeEntry";
            entry.Margin = new Thickness(8d);
            entry.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("PopupBackgroundColor"));
            entry.SetDynamicResource(Entry.FontSizeProperty, "FontSizeLarge");
            entry.HeightRequest = 40d;
            entry.HorizontalOptions = LayoutOptions.FillAndExpand;
            entry.Keyboard = Keyboard.Default;
            entry.HorizontalTextAlignment = TextAlignment.Center;
            entry.ReturnType = ReturnType.Go;
            entry.SetBinding(Entry.ReturnCommandProperty, "ActivateDataPlanCommand");
            SetTranslatedValue(entry, Entry.PlaceholderProperty, "CouponCodePlaceHolder");
            entry.SetDynamicResource(Entry.PlaceholderColorProperty, "PasswordPlaceHolderColor");
            entry.SetBinding(Entry.TextProperty, "CouponCode");
            entry.SetDynamicResource(Entry.TextColorProperty, "PrimaryTextColor");
            entry.VerticalOptions = LayoutOptions.Center;
            return entry;
        }

        private Label CreatePurchaseDataPlanLabel()
        {
            var formattedText = new FormattedString();

            var noCouponSpan = new Span();
            noCouponSpan.FontSize = (double)GetStaticResource("FontSizeMedium");
            SetTranslatedValue(noCouponSpan, Span.TextProperty, "LabelDonothaveCouponCode");
            formattedText.Spans.Add(noCouponSpan);

            var spaceSpan = new Span();
            spaceSpan.Text = " ";
            formattedText.Spans.Add(spaceSpan);

            var purchaseSpan = new Span();
            purchaseSpan.FontSize = (double)GetStaticResource("FontSizeMedium");
            SetTranslatedValue(purchaseSpan, Span.TextProperty, "LabelPurchaseDataPlan");
            purchaseSpan.SetDynamicResource(Span.TextColorProperty, "SecondaryTextColor");
            formattedText.Spans.Add(purchaseSpan);

            var label = new Label();
            label.VerticalOptions = LayoutOptions.Center;
            label.Margin = new Thickness(5d);
            label.FormattedText = formattedText;

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "PurchaseHoboLinkDataPlan");
            label.GestureRecognizers.Add(tapGesture);
            return label;
        }

        private SfRadioButton CreatePlanOption(string textKey, string value)
        {
            var option = new SfRadioButton();
            SetTranslatedValue(option, ToggleButton.TextProperty, textKey);
            option.SetValue(ToggleButton.FontSizeProperty, (double)GetStaticResource("FontSizeLarge"));
            option.SetValue(SfRadioButton.IsCheckedProperty, false);
            option.SetValue(SfRadioButton.ValueProperty, value);
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                option.HorizontalOptions = LayoutOptions.Start;
                option.Margin = new Thickness(2d, 0d);
            }
            option.SetDynamicResource(ToggleButton.TextColorProperty, "PrimaryTextColor");
            option.SetDynamicResource(ToggleButton.CheckedColorProperty, "PrimaryColor");
            option.SetDynamicResource(ToggleButton.UncheckedColorProperty, "PrimaryColor");
            return option;
        }

        private static void RegisterName(INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            if (element.StyleId == null)
                element.StyleId = name;
        }

        private static void SetTranslatedValue(BindableObject target, BindableProperty property, string key)
        {
            var extension = new TranslateExtension { Text = key };
            object value = ((IMarkupExtension)extension).ProvideValue(new ValueTargetProvider(target, property));
            target.SetValue(property, value);
        }

        private object GetStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out object value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        private sealed class ValueTargetProvider : IServiceProvider, IProvideValueTarget
        {
            public ValueTargetProvider(object targetObject, object targetProperty)
            {
                TargetObject = targetObject;
                TargetProperty = targetProperty;
            }

            public object TargetObject { get; }

            public object TargetProperty { get; }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}
