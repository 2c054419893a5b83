/*
 * Builds the data file picker page entirely in code. It first registers converters in the page
 * resources and stores a Mac-only title view as a resource. It then stacks a hidden desktop title
 * above a grid that holds three overlapping views: a loader, the file list and an empty-list
 * label. Multi-triggers on IsHOBOFilePresent and IsLoading decide which of these is visible. The
 * nested loader classes keep a reference to the page, so the list's DataTemplate delegates can
 * call the page's template factories each time a row, header or swipe view is needed.
 */
namespace NordeTor.UI.Pages;

using CommunityToolkit.Maui.Core;
using Microsoft.Extensions.Logging;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Syncfusion.Maui.ListView;

/// <summary>
/// A page to manage the HOBO .hobo data files.
/// </summary>
public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{
    /// <summary>
    /// Assigned at the start of InitializeComponent, so it refers to this page once construction
    /// has begun.
    /// </summary>
    private DataFilePickerPage Self;
    private Label desktopTitle;
    /// <summary>
    /// Grid holding the loader, list and empty label in the same cell, so only the visibility rules
    /// keep them from overlapping.
    /// </summary>
    private Grid mainLayout;
    private SfListView filesList;

    /// <summary>
    /// Builds the delete icon shown when a file row is swiped.
    /// </summary>
    private sealed class EndSwipeTemplateLoader
    {
        /// <summary>
        /// Must be set before the list asks for a swipe view, or LoadDataTemplate dereferences
        /// null.
        /// </summary>
        internal DataFilePickerPage root;

        /// <summary>
        /// Builds a fresh template and creates its content on every call, so each swiped row gets
        /// its own view instance.
        /// </summary>
        internal object LoadDataTemplate() => root.CreateDeleteIconTemplate().CreateContent();
    }

    /// <summary>
    /// Builds one file row.
    /// </summary>
    private sealed class ItemTemplateLoader
    {
        internal DataFilePickerPage root;

        /// <summary>
        /// Returns the row view directly rather than going through a DataTemplate, unlike the swipe
        /// loader.
        /// </summary>
        internal object LoadDataTemplate() => root.CreateFileOptionTemplate();
    }

    /// <summary>
    /// Builds the list header with the select-file row.
    /// </summary>
    private sealed class HeaderTemplateLoader
    {
        internal DataFilePickerPage root;

        internal object LoadDataTemplate() => root.LoadDataTemplate();
    }

    /// <summary>
    /// Builds the list footer with the bulk export button.
    /// </summary>
    private sealed class FooterTemplateLoader
    {
        internal DataFilePickerPage root;

        /// <summary>
        /// The only loader that ignores root; the footer template is built without the page.
        /// </summary>
        internal object LoadDataTemplate() => new BulkExportFooterTemplate().LoadDataTemplate();
    }

    /// <summary>
    /// Resources are assigned before any view is built, so the list's IsVisible binding can use the
    /// inverter. The GetStaticResource calls read application resources and need
    /// Application.Current to be set.
    /// </summary>
    private void InitializeComponent()
    {
        this.Self = this;

        var inverter = new NegateBooleanConverter();
        this.Resources = new ResourceDictionary
        {
            { "Inverter", inverter },
            { "AllTrueConverter", new AllTrueMultiConverter() },
            { "StringToVisibility", new StringToVisibilityConverter() },
        };

        var macTitleLabel = new Label
        {
            Margin = new Thickness(0, 10, 0, 0),
            FontSize = (double)GetStaticResource("FontSizeIconSmall"),
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center,
        };
        SetTranslatedValue(macTitleLabel, Label.TextProperty, "DataFilePickerTitle");
        macTitleLabel.SetDynamicResource(Label.TextColorProperty, "NavBarTextColor");

        var macTitleView = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center,
            IsVisible = DeviceInfo.Platform == DevicePlatform.MacCatalyst,
        };
        macTitleView.Children.Add(macTitleLabel);
        this.Resources.Add("MacTitleView", macTitleView);

        SetTranslatedValue(this, Page.TitleProperty, "DataFilePickerTitle");
        this.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryBGColor");

        this.desktopTitle = new Label
        {
            Margin = DeviceInfo.Platform == DevicePlatform.MacCatalyst
                ? new Thickness(10, 0, 0, 10)
                : new Thickness(10, 0, 0, 5),
            FontSize = (double)GetStaticResource("FontSizeIconSmall"),
            HorizontalOptions = LayoutOptions.StartAndExpand,
            IsVisible = false,
        };
        this.desktopTitle.SetDynamicResource(VisualElement.StyleProperty, "NavBarHeadingStyle");
        SetTranslatedValue(this.desktopTitle, Label.TextProperty, "DataFilePickerTitle");

        this.mainLayout = new Grid();
        this.mainLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecondaryBGColor");
        this.mainLayout.Style = (Style)GetStaticResource("EndToEndGridStyle");

        var loader = new OnsetPulseLoader
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
        };
        Grid.SetRow(loader, 0);
        loader.SetBinding(OnsetPulseLoader.IsAnimatingProperty, new Binding("IsLoading"));
        loader.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading"));
        loader.SetValue(OnsetPulseLoader.LoadingCircleHeightRequestProperty, 300d);
        loader.SetValue(OnsetPulseLoader.LoadingCircleWidthRequestProperty, 300d);
        loader.VerticalOptions = DeviceInfo.Platform == DevicePlatform.MacCatalyst
            ? LayoutOptions.Center
            : DeviceInfo.Platform == DevicePlatform.WinUI || DeviceInfo.Platform == DevicePlatform.Android
                ? LayoutOptions.CenterAndExpand
                : LayoutOptions.FillAndExpand;
        this.mainLayout.Children.Add(loader);

        this.filesList = new SfListView();
        this.filesList.SetBinding(SfListView.AllowSwipingProperty, new Binding("IsAllowedSwiping"));
        this.filesList.SetValue(SfListView.AutoFitModeProperty, AutoFitMode.Height);
        this.filesList.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListBackgroundColor");
        this.filesList.SetValue(SfListView.HeaderSizeProperty, 40d);
        this.filesList.SetBinding(SfListView.IsStickyFooterProperty, new Binding("IsFooterVisible"));
        this.filesList.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading", converter: inverter));
        this.filesList.SetBinding(SfListView.ItemsSourceProperty, new Binding("Files"));
        this.filesList.SetValue(SfListView.SelectionBackgroundProperty, Brush.Transparent);
        this.filesList.VerticalOptions = LayoutOptions.FillAndExpand;
        this.filesList.ItemTapped += this.OnListViewItemTapped;

        var endSwipeTemplateLoader = new EndSwipeTemplateLoader { root = this };
        this.filesList.SetValue(SfListView.EndSwipeTemplateProperty, new DataTemplate(endSwipeTemplateLoader.LoadDataTemplate));

        this.filesList.Triggers.Add(CreateVisibilityTrigger(typeof(SfListView), true, true, false));
        this.filesList.Triggers.Add(CreateVisibilityTrigger(typeof(SfListView), true, false, true));
        this.filesList.Triggers.Add(CreateVisibilityTrigger(typeof(SfListView), false, true, false));
        this.filesList.Triggers.Add(CreateVisibilityTrigger(typeof(SfListView), false, false, false));

        var itemTemplateLoader = new ItemTemplateLoader { root = this };
        this.filesList.SetValue(SfListView.ItemTemplateProperty, new DataTemplate(itemTemplateLoader.LoadDataTemplate));

        var headerTemplateLoader = new HeaderTemplateLoader { root = this };
        this.filesList.SetValue(SfListView.HeaderTemplateProperty, new DataTemplate(headerTemplateLoader.LoadDataTemplate));

        var footerTemplateLoader = new FooterTemplateLoader { root = this };
        this.filesList.SetValue(SfListView.FooterTemplateProperty, new DataTemplate(footerTemplateLoader.LoadDataTemplate));

        this.mainLayout.Children.Add(this.filesList);

        var emptyListLabel = new Label
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            IsVisible = false,
            Style = (Style)GetStaticResource("LableInformationStyle"),
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
        };
        emptyListLabel.SetBinding(Label.TextProperty, new Binding("EmptyListMessage"));
        emptyListLabel.Triggers.Add(CreateVisibilityTrigger(typeof(Label), true, true, false));
        emptyListLabel.Triggers.Add(CreateVisibilityTrigger(typeof(Label), true, false, false));
        emptyListLabel.Triggers.Add(CreateVisibilityTrigger(typeof(Label), false, true, false));
        emptyListLabel.Triggers.Add(CreateVisibilityTrigger(typeof(Label), false, false, true));
        this.mainLayout.Children.Add(emptyListLabel);

        var rootLayout = new StackLayout();
        rootLayout.Children.Add(this.desktopTitle);
        rootLayout.Children.Add(this.mainLayout);

        this.Content = rootLayout;
    }

    private static object GetStaticResource(string key)
    {
        // Reads only application resources, not this page's own, so keys such as "Inverter" are
        // not found here.
        return Application.Current!.Resources[key];
    }

    private static void SetTranslatedValue(BindableObject target, BindableProperty property, string key)
    {
        // No service provider is passed, so the extension can use only the key; the result may be
        // a binding or a plain value.
        var value = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null!);
        // A binding lets the text follow later changes in the translation source; a plain value is
        // fixed when the page is built.
        if (value is BindingBase binding)
        {
            target.SetBinding(property, binding);
        }
        else
        {
            target.SetValue(property, value);
        }
    }

    /// <summary>
    /// Each trigger fixes IsVisible for one combination of the two flags. For example, the list
    /// uses (true, false, true), so it shows only when a file is present and loading has finished.
    /// The empty label uses (false, false, true).
    /// </summary>
    private static MultiTrigger CreateVisibilityTrigger(Type targetType, bool isFilePresent, bool isLoading, bool isVisible)
    {
        var trigger = new MultiTrigger(targetType);
        trigger.Conditions.Add(new BindingCondition { Binding = new Binding("IsHOBOFilePresent"), Value = isFilePresent });
        trigger.Conditions.Add(new BindingCondition { Binding = new Binding("IsLoading"), Value = isLoading });
        trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = isVisible });
        return trigger;
    }

}
