/*
 * Builds the page's whole view tree in code and binds it by path to the BindingContext. A main
 * grid stacks the written-banks count, two selection options, a two-column file list, a
 * delete-after-download option and the Delete and Download buttons. That grid shares one cell with
 * a pulse loader. While IsBusy is true the main grid hides and the loader shows and animates. When
 * ShuttleFiles.Count is 0, a grid spanning all five rows covers the rest.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using Syncfusion.Maui.ListView;

namespace NordeTor.UI.Views.USBDevicePages;

public partial class ShuttleDownloadFilesListPage : ContentPage
{
    private ShuttleDownloadFilesListPage listPage;
    private SfListView shuttlefilesList;

    /// <summary>
    /// Builds one stored-file tile of the list.
    /// </summary>
    private sealed class FileTemplateLoader
    {
        internal ShuttleDownloadFilesListPage root;

        internal object LoadDataTemplate() => new bcs { root = root }.LoadDataTemplate();
    }

    public ShuttleDownloadFilesListPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Every control and binding on the page is created in this call, so it must run before the
    /// page is shown. The list's item template is a loader delegate, so tiles are built per item
    /// later, not here.
    /// </summary>
    private void InitializeComponent()
    {
        listPage = this;

        var inverseBoolConverter = new NegateBooleanConverter();
        Resources = new ResourceDictionary();
        Resources.Add("InverseBoolConverter", inverseBoolConverter);

        SetDynamicResource(VisualElement.BackgroundColorProperty, "ListBackgroundColor");
        Title = Translate("ShuttleDownloadFile");

        var mainGrid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection(
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)),
            Padding = new Thickness(10),
            RowSpacing = 10
        };
        mainGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: inverseBoolConverter));

        // Number of written banks out of the maximum
        var banksLabel = new Label
        {
            Style = (Style)FindStaticResource("SensorDataLabel"),
            Margin = new Thickness(5, 0),
            AutomationId = "LablerNumberOfBanks"
        };
        banksLabel.SetBinding(Label.TextProperty, new MultiBinding
        {
            StringFormat = Translate("FilesOnShuttlexofyBanks"),
            Bindings =
            {
                new Binding("ShuttleWrittenBanks"),
                new Binding("ShuttleMaxBanks")
            }
        });
        mainGrid.Children.Add(banksLabel);

        var selectionGrid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto)),
            ColumnSpacing = 10
        };
        Grid.SetRow(selectionGrid, 1);

        var selectNewOption = CreateCheckOption(5, "CheckOrUncheckAll", "SelectNotDownloadedCommand", "SelectNewFiles", "SelectNewFiles");
        selectionGrid.Children.Add(selectNewOption);

        var selectDownloadedOption = CreateCheckOption(5, "CheckOrUncheckAll", "SelectDownloadedCommand", "SelectAlreadyDownloadedFiles", "SelectAlreadyDownloadedFiles");
        Grid.SetColumn(selectDownloadedOption, 1);
        selectionGrid.Children.Add(selectDownloadedOption);

        mainGrid.Children.Add(selectionGrid);

        shuttlefilesList = new SfListView
        {
            AutoFitMode = AutoFitMode.DynamicHeight,
            SelectionBackground = Brush.Transparent,
            VerticalOptions = LayoutOptions.FillAndExpand,
            ItemsLayout = new Syncfusion.Maui.ListView.GridLayout { SpanCount = 2 }
        };
        Grid.SetRow(shuttlefilesList, 2);
        shuttlefilesList.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListBackgroundColor");
        shuttlefilesList.SetBinding(SfListView.ItemsSourceProperty, new Binding("ShuttleFiles"));
        var fileTemplateLoader = new FileTemplateLoader { root = this };
        shuttlefilesList.ItemTemplate = new DataTemplate(fileTemplateLoader.LoadDataTemplate);
        mainGrid.Children.Add(shuttlefilesList);

        var deleteAfterDownloadOption = CreateCheckOption(10, "DeleteFilesAfterDownload", "DeleteAfterDownloadCommand", "DeleteFilesOnDownload", "DeleteContentAfterDownload");
        deleteAfterDownloadOption.HorizontalOptions = LayoutOptions.Center;
        Grid.SetRow(deleteAfterDownloadOption, 3);
        mainGrid.Children.Add(deleteAfterDownloadOption);

        var buttonsGrid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(20)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star))
        };
        Grid.SetRow(buttonsGrid, 4);

        var deleteButton = new Button
        {
            Text = Translate("LabelDelete"),
            AutomationId = "DeleteButton"
        };
        Grid.SetColumn(deleteButton, 1);
        deleteButton.SetDynamicResource(VisualElement.StyleProperty, "CancelButtonStyle");
        deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteCommand"));
        buttonsGrid.Children.Add(deleteButton);

        var downloadButton = new Button
        {
            Text = Translate("LabelDownload"),
            Style = (Style)FindStaticResource("ActionButtonStyle"),
            AutomationId = "DownloadButton"
        };
        Grid.SetColumn(downloadButton, 3);
        downloadButton.SetBinding(Button.CommandProperty, new Binding("DownloadCommand"));
        buttonsGrid.Children.Add(downloadButton);

        mainGrid.Children.Add(buttonsGrid);

        // Shown only when the transfer device holds no files
        var emptyGrid = new Grid { IsVisible = false };
        emptyGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListBackgroundColor");
        Grid.SetRow(emptyGrid, 0);
        Grid.SetRowSpan(emptyGrid, 5);
        emptyGrid.Triggers.Add(new DataTrigger(typeof(Grid))
        {
            Binding = new Binding("ShuttleFiles.Count"),
            Value = "0",
            Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
        });
        emptyGrid.Children.Add(new Label
        {
            Text = Translate("NoFilesAvailableOnShuttle"),
            Style = (Style)FindStaticResource("SensorDataLabel"),
            FontAttributes = FontAttributes.Bold,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        });
        mainGrid.Children.Add(emptyGrid);

        var pulseLoader = new OnsetPulseLoader
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        pulseLoader.SetBinding(OnsetPulseLoader.IsAnimatingProperty, new Binding("IsBusy"));
        pulseLoader.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
        pulseLoader.SetValue(OnsetPulseLoader.LoadingCircleHeightRequestProperty, 300d);
        pulseLoader.SetValue(OnsetPulseLoader.LoadingCircleWidthRequestProperty, 300d);
        pulseLoader.SetBinding(OnsetPulseLoader.LoadingMessageProperty, new Binding("LoadingMessage"));

        Content = new Grid
        {
            Children = { mainGrid, pulseLoader }
        };
    }

    /// <summary>
    /// Returns a row whose tap runs the command at commandPath, while the check mark only mirrors
    /// isCheckedPath. textKey is translated once, when the row is built.
    /// </summary>
    private static HorizontalStackLayout CreateCheckOption(double spacing, string automationId, string commandPath, string isCheckedPath, string textKey)
    {
        var option = new HorizontalStackLayout
        {
            Spacing = spacing,
            AutomationId = automationId
        };

        // Taps anywhere on the label or box run the bound command instead of toggling the checkbox
        // directly.
        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
        option.GestureRecognizers.Add(tapGesture);

        var checkBox = new CheckBox
        {
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true
        };
        // The box ignores touches, so the parent's tap command does the toggling; the two-way
        // binding lets the view model's state drive the check mark.
        checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(isCheckedPath, BindingMode.TwoWay));
        checkBox.SetDynamicResource(CheckBox.ColorProperty, "ActionBGColor");
        option.Children.Add(checkBox);

        option.Children.Add(new Label
        {
            Text = Translate(textKey),
            VerticalOptions = LayoutOptions.Center,
            Style = (Style)FindStaticResource("SensorDataLabel")
        });

        return option;
    }

    private static string Translate(string key)
    {
        IMarkupExtension translation = new TranslateExtension { Text = key };
        // A fresh service provider is enough here because the translation only needs the key, not
        // a XAML parse context.
        return (string)translation.ProvideValue(new XamlServiceProvider());
    }

    private static object FindStaticResource(string key)
    {
        // Returns null when there is no running application or the key is missing, so the assigned
        // Style stays unset instead of throwing.
        return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? value : null;
    }
}
