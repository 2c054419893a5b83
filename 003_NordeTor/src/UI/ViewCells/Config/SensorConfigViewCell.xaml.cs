/*
 * Configuration cell for one sensor in the .NET MAUI UI. It holds two XAML expanders, channel name
 * and alarm configuration, and once a view model is bound it adds one view per entry under the
 * "CustomConfigurations" key. Expanders found in those views join the same list, and that list
 * drives IsExpanded and CloseExpander. On iOS the custom views are built on a background task
 * inside a single stack layout, which is then added on the main thread; on other platforms each
 * view goes straight into the container. TakeDown undoes the binding: it unsubscribes from the
 * view model, empties the expander list and calls Takedown on each custom view's view model.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using NordeTor.UI.Views.SensorConfiguration;
using LorraVex.Devices.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Handlers;

namespace NordeTor.UI.ViewCells.Config
{
    public partial class SensorConfigViewCell : BaseConfigViewCell, IExpanderAware
    {
        /// <summary>
        /// True when at least one registered expander, fixed or custom, is open; false when none is
        /// open.
        /// </summary>
        public bool IsExpanded => _expanders.Any(x => x.IsExpanded);
        private readonly List<Expander> _expanders = new List<Expander>();
        private readonly UIUtilities _uiUtilities;

        /// <summary>
        /// The two XAML expanders exist only after InitializeComponent, so they are registered
        /// after it.
        /// </summary>
        public SensorConfigViewCell(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            InitializeComponent();
            _expanders.Add(channelName);
            _expanders.Add(alarmConfiguration);
            _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
        }

        public void CloseExpander(object except)
        {
            foreach (var exp in _expanders)
            {
                // An expander stays open only when except's runtime type is exactly Expander, it
                // is that same expander, and it is currently expanded; with a null except every
                // expander is collapsed.
                if (except != null && ((exp.IsExpanded && except.GetType() == typeof(Expander)) ? exp == ((Expander)except) : false)) continue;
                exp.IsExpanded = false;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            try
            {
                // The as cast gives null for any other binding context, and the following line
                // then throws into the catch below, which logs it.
                SensorConfigViewCellViewModel viewmodel = BindingContext as SensorConfigViewCellViewModel;
                viewmodel.HandleUpdateUI += Viewmodel_HandleUpdateUI;
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    if (viewmodel.Config.ContainsKey("CustomConfigurations"))
                    {
                        var customs = viewmodel.Config["CustomConfigurations"] as List<object>;

                        // The views are created inside Task.Run and collected in one
                        // VerticalStackLayout; only adding that layout to the visible container is
                        // passed back to the main thread.
                        Task.Run(() =>
                        {
                            var layout = new VerticalStackLayout { Spacing = 10 };
                            foreach (var c in customs)
                            {
                                // The same key string selects both the view from UIFactory and its
                                // view model from GetCustomConfigVM.
                                var content_view_here = UIFactory.GetView(c.ToString());

                                content_view_here.BindingContext = viewmodel.GetCustomConfigVM(c.ToString());

                                // Only direct children of the view's root layout are searched,
                                // with exact type matching, so nested expanders are not registered
                                // and CloseExpander leaves them alone.
                                if (((Layout)content_view_here.Content).Children.Any(x => x.GetType() == typeof(Expander)))
                                {
                                    foreach (var child in ((Layout)content_view_here.Content).Children)
                                    {
                                        if (child.GetType() == typeof(Expander))
                                        {
                                            _expanders.Add((Expander)child);
                                        }
                                    }
                                }
                                layout.Add(content_view_here);
                            }

                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                // The whole stack is a single child of the container, which is why
                                // TakeDown on iOS reads the custom views from Children[0].
                                customConfigurationContainer.Children.Add(layout);
                                customConfigurationContainer.IsVisible = true;
                            });
                        });
                    }
                }
                else
                {
                    if (viewmodel.Config.ContainsKey("CustomConfigurations"))
                    {
                        var customs = viewmodel.Config["CustomConfigurations"] as List<object>;
                        foreach (var c in customs)
                        {
                            var content_view_here = UIFactory.GetView(c.ToString());

                            content_view_here.BindingContext = viewmodel.GetCustomConfigVM(c.ToString());

                            if (((Layout)content_view_here.Content).Children.Any(x => x.GetType() == typeof(Expander)))
                            {
                                foreach (var child in ((Layout)content_view_here.Content).Children)
                                {
                                    if (child.GetType() == typeof(Expander))
                                    {
                                        _expanders.Add((Expander)child);
                                    }
                                }
                            }
                            // Here each custom view is its own child of the container, matching
                            // the non-iOS branch of TakeDown.
                            customConfigurationContainer.Children.Add(content_view_here);
                            customConfigurationContainer.IsVisible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is written to the log, not the exception message.
                ApplicationLogger._LogError(this, "Failed the SensorConfigViewCell. " + ex.StackTrace);
            }
        }

        private void Viewmodel_HandleUpdateUI(object sender, EventArgs e)
        {
            // Work is moved to the main thread before touching the views. Each expander's current
            // content is invalidated and then its XAML-defined content is assigned again.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                channelName.Content?.InvalidateMeasure();                
                channelName.Content = channelNameStack;
                
                alarmConfiguration.Content?.InvalidateMeasure();                
                alarmConfiguration.Content = alarmConfigurationContent;
            });
        }

        public override void TakeDown()
        {
            base.TakeDown();
            _expanders.Clear();
            ((SensorConfigViewCellViewModel)this.BindingContext).HandleUpdateUI -= Viewmodel_HandleUpdateUI;
            if (customConfigurationContainer.IsVisible)
            {
                // Picks the list that matches how OnBindingContextChanged added the views: inside
                // the one stack on iOS, directly in the container elsewhere.
                IList<Microsoft.Maui.IView> children = DeviceInfo.Platform == DevicePlatform.iOS ? ((VerticalStackLayout)customConfigurationContainer.Children[0]).Children : customConfigurationContainer.Children;
                foreach (var c in children)
                {
                    var viewmodel = ((View)c).BindingContext as ISensorConfiguration;
                    viewmodel.Takedown();
                }
                // Children are removed only after every view model has been taken down.
                children.Clear();
            }
        }

        private void channelName_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Acts only when this expander opens: the other expander controls are closed through
            // UIUtilities, the view scrolls to it and layout is redone. Collapsing it does nothing
            // here.
            if (e.PropertyName == Expander.IsExpandedProperty.PropertyName && channelName.IsExpanded)
            {
                _uiUtilities.CloseExpanderControls(channelName);
                _uiUtilities.ScrollToExpander(channelName);
                ForceLayout();
            }
        }

        private void alarmConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same handling as the channel name expander, applied to the alarm configuration
            // expander.
            if (e.PropertyName == Expander.IsExpandedProperty.PropertyName && alarmConfiguration.IsExpanded)
            {
                _uiUtilities.CloseExpanderControls(alarmConfiguration);
                _uiUtilities.ScrollToExpander(alarmConfiguration);
                ForceLayout();
            }
        }

        private void sensorNameEntry_TextChanged(object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
        {
            // Text containing any of * | : " < > ? / \ is rejected; null counts as empty and is
            // accepted. For example, typing "a/" after "a" puts "a" back, and that assignment
            // raises this handler again with "a", which is then passed to SensorNameChanged.
            if (!Regex.IsMatch(e.NewTextValue ?? string.Empty, @"[*|:""<>?/\\]"))
            {
                ((SensorConfigViewCellViewModel)this.BindingContext).SensorNameChanged(e.NewTextValue);
            }
            else
            {
                sensorNameEntry.Text = e.OldTextValue;
            }
        }
    }
}
