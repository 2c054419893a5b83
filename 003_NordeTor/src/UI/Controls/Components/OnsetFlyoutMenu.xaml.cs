using NordeTor.UI.Resources;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Windows.Input;
#if WINDOWS
using Microsoft.UI.Xaml.Controls.Primitives;
#endif
using static NordeTor.UI.Resources.AppResources;
using Expander = CommunityToolkit.Maui.Views.Expander;
#if WINDOWS
using MenuFlyout = Microsoft.UI.Xaml.Controls.MenuFlyout;
using MenuFlyoutSubItem = Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem;
using MenuFlyoutItem = Microsoft.UI.Xaml.Controls.MenuFlyoutItem;
#endif

namespace NordeTor.UI.Controls.Components;

/// <summary>
/// Represents a custom flyout menu control in the Galralio.
/// </summary>
public partial class OnsetFlyoutMenu : Expander
{
    /// <summary>
    /// The backing <see cref="BindableProperty"/> for the
    /// <see cref="LcdScaleProperty"/> property.
    /// </summary>
    public static readonly BindableProperty LcdScaleProperty = BindableProperty.Create
    (
        nameof(LcdScale),
        typeof(float),
        typeof(OnsetFlyoutMenu),
        defaultValue: 0.0f,
        defaultBindingMode: BindingMode.TwoWay
    );

    /// <summary>
    /// The backing <see cref="BindableProperty"/> for the
    /// <see cref="SelectedIndexProperty"/> property.
    /// </summary>
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create
    (
        nameof(SelectedIndex),
        typeof(int),
        typeof(OnsetFlyoutMenu),
        defaultValue: 0,
        defaultBindingMode: BindingMode.TwoWay
    );

    /// <summary>
    /// The backing <see cref="BindableProperty"/> for the
    /// <see cref="SelectedGroupIndexProperty"/> property.
    /// </summary>
    public static readonly BindableProperty SelectedGroupIndexProperty = BindableProperty.Create
    (
        nameof(SelectedGroupIndex),
        typeof(int),
        typeof(OnsetFlyoutMenu),
        defaultValue: 0,
        defaultBindingMode: BindingMode.TwoWay
    );

    /// <summary>
    /// The backing <see cref="BindableProperty"/> for the
    /// <see cref="SelectedFlyoutMenuProperty"/> property.
    /// </summary>
    public static readonly BindableProperty SelectedFlyoutMenuProperty = BindableProperty.Create
    (
        nameof(SelectedFlyoutMenu),
        typeof(string),
        typeof(OnsetFlyoutMenu),
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay
    );

    /// <summary>
    /// The backing <see cref="BindableProperty"/> for the
    /// <see cref="IsSensorTypeExpandedProperty"/> property.
    /// </summary>
    public static readonly BindableProperty IsSensorTypeExpandedProperty = BindableProperty.Create
    (
        nameof(IsSensorTypeExpanded),
        typeof(bool),
        typeof(OnsetFlyoutMenu),
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay
    );

    /// <summary>
    /// The backing <see cref="BindableProperty"/> for the
    /// <see cref="IsViewModeProperty"/> property.
    /// </summary>
    public static readonly BindableProperty IsViewModeProperty = BindableProperty.Create
    (
        nameof(IsViewMode),
        typeof(bool),
        typeof(OnsetFlyoutMenu),
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay
    );

    /// <summary>
    /// Default scales for accumulated charge measurements
    /// </summary>
    public static readonly float[] AmpHours = { 0.001f, 0.01f, 0.1f, 1.0f, 10f };

    /// <summary>
    /// Default scales for power and energy measurements
    /// </summary>
    public static readonly float[] RealReactiveEnergy = { 1f, 10f, 100f, 1000f, 10000f };

    /// <summary>
    /// The backing <see cref="BindableProperty"/> for the
    /// <see cref="IsExpanderEnabledProperty"/> property.
    /// </summary>
    public static readonly BindableProperty IsExpanderEnabledProperty = BindableProperty.Create
    (
        nameof(IsExpanderEnabled),
        typeof(bool),
        typeof(OnsetFlyoutMenu),
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay
    );

    /// <summary>
    /// Initializes a new instance of the 
    /// <see cref="OnsetFlyoutMenu"/> class.
    /// </summary>
    public OnsetFlyoutMenu()
    {
        InitializeComponent();

        OptionCommand = new Command<object>((param) =>
        {
            if (param is string commandParameter && !string.IsNullOrEmpty(commandParameter))
            {
                // The parameter format is "index|group|text", which the menu items below build.
                // Splitting into at most 3 parts keeps any '|' inside the display text in the last
                // part. A parameter with fewer than two separators, or a non-numeric index, makes
                // the indexing or int.Parse below throw.
                string[] parts = commandParameter.Split('|', 3);
                int selectedIndex = int.Parse(parts[0]);
                int selectedGroupIndex = int.Parse(parts[1]);
                string selectedFlyoutMenu = parts[2];
                // The text and group index are set before SelectedIndex. A two-way binding that
                // reacts to SelectedIndex therefore sees the matching text and group already in
                // place.
                SelectedFlyoutMenu = selectedFlyoutMenu;
                SelectedGroupIndex = selectedGroupIndex;
                SelectedIndex = selectedIndex;

                // Index 2 (raw pulse counts) and 5 (water flow) have no scale submenu, so their
                // scale is fixed at 1.0 and the group index is not used to look up a table.
                if (selectedIndex == 2 || selectedIndex == 5)
                {
                    LcdScale = 1.0f;
                }
                else
                {
                    // The scale table is chosen by whether the text contains the amp-hour unit,
                    // not by the menu index. Indices 3 and 4 both use RealReactiveEnergy. The
                    // group index must be 0 to 4 to stay inside either array. For example,
                    // "1|2|…Ah…" gives AmpHours[2] = 0.1.
                    LcdScale = selectedFlyoutMenu.Contains(AmpHoursUnit)
                        ? AmpHours[selectedGroupIndex]
                        : RealReactiveEnergy[selectedGroupIndex];
                }
            }
        });
    }
    /// <summary>
    /// This command is created once in the constructor and assigned to every menu item. Replacing
    /// it after the menu is opened affects only flyouts built after the change.
    /// </summary>
    public ICommand OptionCommand { get; set; }

    /// <summary>
    /// Gets or sets the scaling factor for LCD display.
    /// </summary>
    public float LcdScale
    {
        get => (float)GetValue(LcdScaleProperty);
        set => SetValue(LcdScaleProperty, value);
    }

    /// <summary>
    /// Gets or sets the index of the currently selected option in the flyout menu.
    /// </summary>
    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }

    /// <summary>
    /// Gets or sets the index of the currently selected group in the flyout menu.
    /// </summary>
    public int SelectedGroupIndex
    {
        get => (int)GetValue(SelectedGroupIndexProperty);
        set => SetValue(SelectedGroupIndexProperty, value);
    }

    /// <summary>
    /// Gets or sets the currently selected flyout menu display string.
    /// </summary>
    public string SelectedFlyoutMenu
    {
        get => (string)GetValue(SelectedFlyoutMenuProperty);
        set => SetValue(SelectedFlyoutMenuProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the sensor type section
    /// is expanded.
    /// </summary>
    public bool IsSensorTypeExpanded
    {
        get => (bool)GetValue(IsSensorTypeExpandedProperty);
        set => SetValue(IsSensorTypeExpandedProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the control is in view mode.
    /// </summary>
    public bool IsViewMode
    {
        get => (bool)GetValue(IsViewModeProperty);
        set => SetValue(IsViewModeProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the expander is enabled.
    /// </summary>
    public bool IsExpanderEnabled
    {
        get => (bool)GetValue(IsExpanderEnabledProperty);
        set => SetValue(IsExpanderEnabledProperty, value);
    }

    /// <summary>
    /// A new WinUI MenuFlyout is built on every tap, so the menu texts pick up the current resource
    /// strings each time. The flyout is only available once the grid has a WinUI handler. Before
    /// that, or on other platforms, the tap does nothing.
    /// </summary>
    private void Select_SensorType_Tapped(object sender, TappedEventArgs e)
    {
        // ShowAt needs a native FrameworkElement to anchor to, so this reaches through the MAUI
        // handler to the platform view.
#if WINDOWS
        if (sensorTypeSelection?.Handler?.PlatformView is Microsoft.UI.Xaml.FrameworkElement platformElement)
        {
            // Create the MenuFlyout
            MenuFlyout menuFlyout = new MenuFlyout();

            // AmpHours submenu
            MenuFlyoutSubItem AmpHoursMenu = new MenuFlyoutSubItem()
            {
                Text = AppResources.AmpHours
            };

            // Each scaled sensor type nests one more submenu level: type, then unit, then the
            // scale step.
            MenuFlyoutSubItem AmpHoursSubMenu = new MenuFlyoutSubItem()
            {
                Text = string.Format(SensorTypeSubItem, AmpHoursUnit)
            };

            // The second field in each parameter is the position in the AmpHours table. Its scale
            // value must match the entry at that position: 0 to 0.001, 1 to 0.01, 2 to 0.1, 3 to
            // 1.0, 4 to 10.
            AmpHoursSubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "0.001 Ah"),
                Command = OptionCommand,
                CommandParameter = "1|0|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    AmpHoursUnit, 
                    0.001, 
                    AmpHoursUnit),
            });

            // Group 1 corresponds to AmpHours[1] = 0.01.
            AmpHoursSubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "0.01 Ah"),
                Command = OptionCommand,
                CommandParameter = "1|1|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    AmpHoursUnit, 
                    0.01, 
                    AmpHoursUnit),
            });

            // Group 2 corresponds to AmpHours[2] = 0.1.
            AmpHoursSubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "0.1 Ah"),
                Command = OptionCommand,
                CommandParameter = "1|2|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    AmpHoursUnit, 
                    0.1, 
                    AmpHoursUnit),
            });

            // Group 3 corresponds to AmpHours[3] = 1.0.
            AmpHoursSubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "1 Ah"),
                Command = OptionCommand,
                CommandParameter = "1|3|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    AmpHoursUnit, 
                    1, 
                    AmpHoursUnit),
            });

            // Group 4 corresponds to AmpHours[4] = 10. Adding a sixth step would also need a sixth
            // table entry.
            AmpHoursSubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "10 Ah"),
                Command = OptionCommand,
                CommandParameter = "1|4|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    AmpHoursUnit, 
                    10, 
                    AmpHoursUnit),
            });

            AmpHoursMenu.Items.Add(AmpHoursSubMenu);

            // Counts submenu
            MenuFlyoutSubItem countsMenu = new MenuFlyoutSubItem()
            {
                Text = Counts
            };

            // Index 2 is one of the fixed-scale cases in OptionCommand, so the group value 0 is
            // ignored.
            countsMenu.Items.Add(new MenuFlyoutItem
            {
                Text = AppResources.RawPulse,
                Command = OptionCommand,
                CommandParameter = "2|0|" + AppResources.RawPulse
            });

            // Reactive energy submenu
            MenuFlyoutSubItem reactiveEnergyMenu = new MenuFlyoutSubItem()
            {
                Text = MeasurementTypeReactiveEnergy
            };

            MenuFlyoutSubItem reactiveEnergySubMenu = new MenuFlyoutSubItem()
            {
                Text = string.Format(SensorTypeSubItem, ReactiveEnergyUnit)
            };

            // These parameters carry no amp-hour unit, so OptionCommand reads the scale from
            // RealReactiveEnergy. Group 0 corresponds to 1, and each later group is ten times
            // larger.
            reactiveEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, $"1 VARh"),
                Command = OptionCommand,
                CommandParameter = "3|0|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    ReactiveEnergyUnit, 
                    1, 
                    ReactiveEnergyUnit),
            });

            reactiveEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, $"10 VARh"),
                Command = OptionCommand,
                CommandParameter = "3|1|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    ReactiveEnergyUnit, 
                    10, 
                    ReactiveEnergyUnit),
            });

            reactiveEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, $"100 VARh"),
                Command = OptionCommand,
                CommandParameter = "3|2|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    ReactiveEnergyUnit, 
                    100, 
                    ReactiveEnergyUnit),
            });

            // Group 3 corresponds to RealReactiveEnergy[3] = 1000.
            reactiveEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "1000 VARh"),
                Command = OptionCommand,
                CommandParameter = "3|3|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    ReactiveEnergyUnit, 
                    1000, 
                    ReactiveEnergyUnit),
            });

            // Group 4 corresponds to RealReactiveEnergy[4] = 10000.
            reactiveEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "10000 VARh"),
                Command = OptionCommand,
                CommandParameter = "3|4|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    ReactiveEnergyUnit, 
                    10000, 
                    ReactiveEnergyUnit),
            });

            reactiveEnergyMenu.Items.Add(reactiveEnergySubMenu);

            // Real energy submenu
            MenuFlyoutSubItem realEnergyMenu = new MenuFlyoutSubItem()
            {
                Text = RealEnergy
            };

            MenuFlyoutSubItem realEnergySubMenu = new MenuFlyoutSubItem()
            {
                Text = string.Format(SensorTypeSubItem, RealEnergyUnit)
            };

            // Real energy shares the RealReactiveEnergy table with reactive energy, so the groups
            // 0 to 4 map to 1, 10, 100, 1000 and 10000.
            realEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, $"1 Wh"),
                Command = OptionCommand,
                CommandParameter = "4|0|" + string.Format(
                    SensorTypeWithScaling,
                    SensorTypeSubItemWithoutUnits,
                    RealEnergyUnit,
                    1,
                    RealEnergyUnit),
            });

            realEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, $"10 Wh"),
                Command = OptionCommand,
                CommandParameter = "4|1|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    RealEnergyUnit, 
                    10, 
                    RealEnergyUnit),
            });

            realEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, $"100 Wh"),
                Command = OptionCommand,
                CommandParameter = "4|2|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    RealEnergyUnit, 
                    100, 
                    RealEnergyUnit)
            });

            realEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "1000 Wh"),
                Command = OptionCommand,
                CommandParameter = "4|3|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    RealEnergyUnit, 
                    1000, 
                    RealEnergyUnit),
            });

            realEnergySubMenu.Items.Add(new MenuFlyoutItem
            {
                Text = string.Format(SensorTypeItem, "10000 Wh"),
                Command = OptionCommand,
                CommandParameter = "4|4|" + string.Format(
                    SensorTypeWithScaling, 
                    SensorTypeSubItemWithoutUnits, 
                    RealEnergyUnit, 
                    10000, 
                    RealEnergyUnit),
            });

            realEnergyMenu.Items.Add(realEnergySubMenu);

            // Water flow rate submenu
            MenuFlyoutSubItem waterFlowRateMenu = new MenuFlyoutSubItem()
            {
                Text = WaterFlow
            };

            // Index 5 is the other fixed-scale case, so selecting this item always sets LcdScale
            // to 1.0.
            MenuFlyoutItem option1 = new MenuFlyoutItem
            {
                Text = AppResources.TMinol130,
                Command = OptionCommand,
                CommandParameter = "5|0|" + AppResources.TMinol130
            };

            waterFlowRateMenu.Items.Add(option1);

            // The top-level order here sets only what the user sees. The numeric index inside each
            // parameter, not the menu position, is what OptionCommand reads.
            menuFlyout.Items.Add(AmpHoursMenu);
            menuFlyout.Items.Add(countsMenu);
            menuFlyout.Items.Add(reactiveEnergyMenu);
            menuFlyout.Items.Add(realEnergyMenu);
            menuFlyout.Items.Add(waterFlowRateMenu);

            // The flyout opens below the tapped grid, aligned to its left edge.
            menuFlyout.ShowAt(platformElement, new FlyoutShowOptions
            {
                Placement = FlyoutPlacementMode.BottomEdgeAlignedLeft
            });
        }
#endif
    }
}
