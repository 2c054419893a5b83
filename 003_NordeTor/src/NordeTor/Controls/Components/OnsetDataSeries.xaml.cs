/*
 * A reusable expander control whose settings, list of derived series and edit, delete and create
 * commands are bindable properties, so a containing page can bind them to its view model. Each
 * property wrapper reads and writes through GetValue and SetValue on its static BindableProperty,
 * so values come from bindings or styles rather than from plain fields. The constructor loads the
 * XAML layout, forwards binding-context changes as property-change notifications, and gives each
 * instance its own empty series collection.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Controls.Components
{
    public partial class OnsetDataSeries : Expander
    {
        private readonly UI.Services.NavigationService.INavigationService _navigationService;

        public bool IsDataSeriesExpanderExpanded
        {
            get => (bool)GetValue(IsDataSeriesExpanderExpandedProperty);
            set => SetValue(IsDataSeriesExpanderExpandedProperty, value);
        }

        public bool IsCreateEnabled
        {
            get => (bool)GetValue(IsCreateEnabledProperty);
            set => SetValue(IsCreateEnabledProperty, value);
        }

        public string DataAssistantName
        {
            get => (string)GetValue(DataAssistantNameProperty);
            set => SetValue(DataAssistantNameProperty, value);
        }

        public ObservableCollection<DerivedSeriesItem> DerivedSeriesList
        {
            get => (ObservableCollection<DerivedSeriesItem>)GetValue(DerivedSeriesListProperty);
            set => SetValue(DerivedSeriesListProperty, value);
        }

        public OnsetDataSeries()
        {
            // Loads the layout defined in the paired XAML file, so named elements and bindings
            // exist before the handlers and values below are set.
            InitializeComponent();

#pragma warning disable CS8622
            BindingContextChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(BindingContext));
            };
#pragma warning restore CS8622

            // The bindable property defaults to null, so this gives each control a fresh, non-null
            // collection instead of one shared instance. A binding or later assignment to
            // DerivedSeriesList replaces it.
            DerivedSeriesList = new ObservableCollection<DerivedSeriesItem>();
        }

        public ICommand EditCommand
        {
            get => (ICommand)GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }

        public ICommand DeleteCommand
        {
            get => (ICommand)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        public ICommand CreateSeriesCommand
        {
            get => (ICommand)GetValue(CreateSeriesCommandProperty);
            set => SetValue(CreateSeriesCommandProperty, value);
        }

        public bool IsViewMode
        {
            get => (bool)GetValue(IsViewModeProperty);
            set => SetValue(IsViewModeProperty, value);
        }

        public bool IsExpanderEnabled
        {
            get => (bool)GetValue(IsExpanderEnabledProperty);
            set => SetValue(IsExpanderEnabledProperty, value);
        }

        public double EditImageFontSize
        {
            get => (double)GetValue(EditImageFontSizeProperty);
            set => SetValue(EditImageFontSizeProperty, value);
        }

        public double DeleteImageFontSize
        {
            get => (double)GetValue(DeleteImageFontSizeProperty);
            set => SetValue(DeleteImageFontSizeProperty, value);
        }
        /// <summary>
        /// The bool properties registered with TwoWay, such as this one, push changes made inside
        /// the control back to the bound source even when a binding omits Mode. All of them default
        /// to false until bound or set.
        /// </summary>
        public static readonly BindableProperty IsDataSeriesExpanderExpandedProperty =
            BindableProperty.Create(
            nameof(IsDataSeriesExpanderExpanded),
            typeof(bool),
            typeof(OnsetDataSeries),
            false,
            BindingMode.TwoWay
        );

        public static readonly BindableProperty IsCreateEnabledProperty =
            BindableProperty.Create(
            nameof(IsCreateEnabled),
            typeof(bool),
            typeof(OnsetDataSeries),
            false,
            BindingMode.TwoWay
        );

        /// <summary>
        /// OneWay with a null default: the text shown is whatever the source supplies, and changes
        /// inside the control are not written back.
        /// </summary>
        public static readonly BindableProperty DataAssistantNameProperty =
            BindableProperty.Create(
            nameof(DataAssistantName),
            typeof(string),
            typeof(OnsetDataSeries),
            null,
            BindingMode.OneWay
        );

        public static readonly BindableProperty DerivedSeriesListProperty =
            BindableProperty.Create(
            nameof(DerivedSeriesList),
            typeof(ObservableCollection<DerivedSeriesItem>),
            typeof(OnsetDataSeries),
            null,
            BindingMode.OneWay
        );

        /// <summary>
        /// The command properties are null until bound; anything invoking them needs a bound
        /// command to do work.
        /// </summary>
        public static readonly BindableProperty EditCommandProperty =
            BindableProperty.Create(
            nameof(EditCommand),
            typeof(ICommand),
            typeof(OnsetDataSeries),
            null,
            BindingMode.OneWay
        );

        public static readonly BindableProperty DeleteCommandProperty =
            BindableProperty.Create(
            nameof(DeleteCommand),
            typeof(ICommand),
            typeof(OnsetDataSeries),
            null,
            BindingMode.OneWay
        );

        public static readonly BindableProperty CreateSeriesCommandProperty =
            BindableProperty.Create(
            nameof(CreateSeriesCommand),
            typeof(ICommand),
            typeof(OnsetDataSeries),
            null,
            BindingMode.OneWay
        );

        public static readonly BindableProperty IsViewModeProperty =
            BindableProperty.Create(
            nameof(IsViewMode),
            typeof(bool),
            typeof(OnsetDataSeries),
            false,
            BindingMode.TwoWay
        );

        public static readonly BindableProperty IsExpanderEnabledProperty =
            BindableProperty.Create(
            nameof(IsExpanderEnabled),
            typeof(bool),
            typeof(OnsetDataSeries),
            false,
            BindingMode.TwoWay
        );

        /// <summary>
        /// With no binding or value set, EditImageFontSize reads 30 and DeleteImageFontSize reads
        /// 20. The double cast is needed because the default must box as a double to match the
        /// registered type.
        /// </summary>
        public static readonly BindableProperty EditImageFontSizeProperty =
            BindableProperty.Create(
            nameof(EditImageFontSize),
            typeof(double),
            typeof(OnsetDataSeries),
            (double)30,
            BindingMode.OneWay
        );

        /// <summary>
        /// One-way, so a size bound from the source overrides the default of 20 but the control
        /// never writes it back.
        /// </summary>
        public static readonly BindableProperty DeleteImageFontSizeProperty =
            BindableProperty.Create(
            nameof(DeleteImageFontSize),
            typeof(double),
            typeof(OnsetDataSeries),
            (double)20,
            BindingMode.OneWay
        );
    }
}
