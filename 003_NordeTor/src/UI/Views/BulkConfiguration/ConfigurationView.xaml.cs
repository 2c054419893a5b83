/*
 * Builds a device's configuration screen from per-model metadata and keeps its layout and
 * scrolling in step with the screen. RenderConfigurationScreen reads the categories for the bound
 * device's model number and routes each known category to one of three section stacks through
 * GetStackLayout. It fills each stack with factory-made cells separated by thin boxes.
 * OnSizeAllocated sizes the three sections and switches them between a row and a column. Two app
 * messages, about pickers and the keyboard, toggle scrolling when an iOS DeviceDetailsPage is
 * showing.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.ViewCells.Config;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.Utilities.DynamicUI;
using System.ComponentModel;
using CommunityToolkit.Mvvm.Messaging.Messages;
using LorraVex.Devices.Properties;
using NordeTor.UI.Utilities;
using NordeTor.UI.Controls.Components;

using ContainerStackLayout = Microsoft.Maui.Controls.StackLayout;

namespace NordeTor.UI.Views.BulkConfiguration {
    public partial class ConfigurationView : ContentView {
        /// <summary>
        /// Null when the binding context is anything other than a ConfigurationViewModel, so
        /// RenderConfigurationScreen needs that context set first.
        /// </summary>
        ConfigurationViewModel ConfigurationViewModel {
            get {
                return BindingContext as ConfigurationViewModel;
            }
        }

        #region "Constructor"
        public ConfigurationView() {
            InitializeComponent();
            // Phones start with the sections stacked vertically; OnSizeAllocated sets the
            // orientation again from the real width.
            if (DeviceInfo.Idiom == DeviceIdiom.Phone) {
                containerConfiguration.Orientation = StackOrientation.Vertical;               
            }
            // Both handlers run for every matching message in the app, but only change anything
            // when DisableScroll's page and platform check passes.
            GalraLio.AppMessenger.Subscribe<PickerEditingStateChangedMessage>(OnPickerEditingStateChanged);
            GalraLio.AppMessenger.Subscribe<KeyboardNotificationMessage>(OnKeyboardNotification);
        }

        void OnKeyboardNotification(KeyboardNotificationMessage obj) {
            // An open keyboard stops scrolling and a closed one restores it.
            DisableScroll(!obj.IsKeyboardOpen);
        }
        #endregion

        void OnPickerEditingStateChanged(PickerEditingStateChangedMessage obj) {            
            // Scrolling stops while a picker is being edited, and the flag also brings the logging
            // section into view.
            DisableScroll(!obj.IsEditingStarted, true);
        }

        /// <summary>
        /// Despite the method name, the first argument is the new EnableScroll value, so true turns
        /// scrolling on.
        /// </summary>
        void DisableScroll(bool enableScroll, bool isPickerStateChanged = false) {
            // Reads the top page of the app's main navigation stack, so the check follows
            // whichever page is showing.
            bool isOnDeviceDetailsPage = (Microsoft.Maui.Controls.Application.Current.MainPage as NavigationPage).CurrentPage.GetType() == typeof(DeviceDetailsPage);
            if (isOnDeviceDetailsPage && DeviceInfo.Current.Platform == DevicePlatform.iOS) {
                if (isPickerStateChanged) {
                    // The scroll is started but not awaited, so EnableScroll is set before the
                    // scroll finishes.
                    configurationScrollView.ScrollToAsync(stackLoggingSetup, ScrollToPosition.MakeVisible, true);
                }
                configurationScrollView.EnableScroll = enableScroll;
            }
        }

        // Is called whenever the view is resized
        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            // Three boxes of 320 units need at least 960 units of width to sit side by side.
            int expectedWidth = 320;
            int columnCount = 3;
            bool isTablet = false;
            if (width >= expectedWidth * columnCount) {
                //display 3 boxes when action bar width is equal or greater than 960
                containerConfiguration.Orientation = StackOrientation.Horizontal;
                isTablet = true;
            } else {
                containerConfiguration.Orientation = StackOrientation.Vertical;
                isTablet = false;
            }
            // Phones always get one box 10 units narrower than the view, even when the width above
            // made the row horizontal.
            if (DeviceInfo.Idiom == DeviceIdiom.Phone) {
                expectedWidth = (int)width - 10;
            } else {
                if (isTablet) {
                    // the below code is added to handle case like screen width = 960, which gives expectedBoxWidth =  315, 
                    // which is lesser than required width
                    if ((width / columnCount) > expectedWidth) {
                        // Leaves four 5-unit gaps around three boxes, so a width of 1200 gives
                        // (1200 - 20) / 3 = 393, while at exactly 960 the check fails and the
                        // boxes stay at 320.
                        expectedWidth = (int)(width - ((columnCount + 1) * 5)) / columnCount; // calculating because we want to full width
                    }
                } else {
                    // A narrower non-phone layout stacks full-width boxes, so a width of 800 gives
                    // 790.
                    expectedWidth = (int)width - 10;
                }
            }
            stackDeploymentInfo.WidthRequest = expectedWidth;
            stackLoggingSetup.WidthRequest = expectedWidth;
            stackSensors.WidthRequest = expectedWidth;
        }

        public void RenderConfigurationScreen(){
            // Clears the factory cache so that views are built again for the current device.
            UIFactory.InvalidateCache();
            // Sections stay hidden unless an entry below makes them visible, so a model without a
            // category shows no empty box.
            stackDeploymentInfo.IsVisible = false;
            stackLoggingSetup.IsVisible = false;
            stackSensors.IsVisible = false;
            // Cells from an earlier render are removed; each section's header and separator from
            // the XAML (its first two children) stay.
            foreach (var stack in new[] { stackDeploymentInfo, stackLoggingSetup, stackSensors }) {
                while (stack.Children.Count > 2) {
                    stack.Children.RemoveAt(2);
                }
            }
            // Each key is a section name, and each value is read as a list of entry dictionaries
            // holding DisplayName and PropertyName.
            var obj = MetadataExtractor.GetCategories(ConfigurationViewModel.Device.Properties.ModelNumber.ToString());
            foreach (var item in obj.Keys) {
                // Keys other than the three known section names return null here, and a group
                // offers no box for them (alarms, cloud integration).
                ContainerStackLayout containerStackLayout = GetStackLayout(item);
                if (containerStackLayout == null) {
                    continue;
                }
                List<object> objList = obj[item] as List<object>;
                // An empty list hides the section's AnimatedBorder frame, when it has one, not
                // just the stack.
                if (!objList.Any()) {
                    if(containerStackLayout.Parent is AnimatedBorder parentView) { 
                        parentView.IsVisible = false;
                    }
                    continue;
                }
                
                // Holds the last separator added so the trailing one can be dropped after the
                // loop.
                BoxView boxView = null;
                foreach (Dictionary<string, object> objectItem in objList) {
                    containerStackLayout.IsVisible = true;
                    List<IDeviceProperty> deviceProperties = [];
                    // Names the device lacks are skipped, so the list keeps only existing
                    // properties, in metadata order.
                    foreach (var propertyName in objectItem["PropertyName"] as List<object>) {
                        if (ConfigurationViewModel.Device.Properties.ContainsKey(propertyName.ToString())) {
                            deviceProperties.Add(ConfigurationViewModel.Device[propertyName.ToString()]);
                        }
                    }
                    
                    // property list may be empty
                    if (!deviceProperties.Any() || (!deviceProperties[0].PropertyName.Equals("LaunchCount") && !deviceProperties[0].PropertyName.Equals("StartTimeTZ"))) {
                        var view = UIFactory.GetView(objectItem, deviceProperties, true);
                        if (view != null) {
                            (view as BaseConfigViewCell).UpdateBindingContext(objectItem, deviceProperties);
                            // A view that already has a tap recognizer has its first one
                            // retargeted instead of getting a second one.
                            if (view.GestureRecognizers.Count() == 0) {
                                view.GestureRecognizers.Add(new TapGestureRecognizer { Command = ConfigurationViewModel.MenuSelectCommand, CommandParameter = view.BindingContext as ConfigViewCellViewModel, NumberOfTapsRequired = 1 });
                            } else {
                                (view.GestureRecognizers[0] as TapGestureRecognizer).Command = ConfigurationViewModel.MenuSelectCommand;
                                (view.GestureRecognizers[0] as TapGestureRecognizer).CommandParameter = view.BindingContext as ConfigViewCellViewModel;
                            }
                            containerStackLayout.Children.Add(view);
                            // Each cell is followed by a separator with 5-unit side margins.
                            var boxViewTemp = new BoxView() { Style = LorraVex.Abstractions.Utilities.MauiUtilities.GetResource("SeperatorStyle") as Microsoft.Maui.Controls.Style, HorizontalOptions = LayoutOptions.FillAndExpand , Margin = new Thickness(5,0,5,0)};
                            boxView = boxViewTemp;
                            containerStackLayout.Children.Add(boxView);
                        } else {
                            // When the factory has no view for an entry, a red label naming the
                            // entry and its first property, if any, is shown instead.
                            string text = ResourceLoader.GetResource((string)objectItem["DisplayName"]) + " => " + deviceProperties.FirstOrDefault()?.PropertyName + " " + true;
                            Label label = new Label()
                            {
                                Text = text,
                                BackgroundColor = Colors.Red,
                            };
                            containerStackLayout.Children.Add(label);
                        }
                    }
                }
                
                // Remove the last BoxView after the view of any section is added to the container
                containerStackLayout.Children.Remove(boxView);
            }
        }

        /// <summary>
        /// Maps a category key to its section stack; any other key gives null, which the render
        /// loop skips.
        /// </summary>
        ContainerStackLayout GetStackLayout(string key) {
            switch (key) {
                case "DeploymentInfo":
                    return stackDeploymentInfo;
                case "LoggingSetup":
                    return stackLoggingSetup;
                // The settings files name their sensors' section "Sensor".
                case "Sensor":
                    return stackSensors;
                default:
                    return null;
            }
        }
    }
}
