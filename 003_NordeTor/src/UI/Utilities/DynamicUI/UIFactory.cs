/*
 * Builds configuration view cells from dictionaries that describe each control: the "Type" string
 * picks a view class from viewCellMappings, falling back to "Default", and the instance is created
 * by reflection with the config and device properties as constructor arguments. Created views go
 * into a static cache and are reused when a cached view of the same type string is free. After
 * creation or reuse, SetExpanderViewToViewcell sets the parent section and binding context, and on
 * config pages it may place a view from viewCellContentMappings inside the cell's expander. An
 * optional "CustomizationMethod" name is looked up on UICustomization and invoked by reflection.
 * All state is static, so every caller shares the same mappings and cache.
 */
using NordeTor.UI.Models;
using NordeTor.UI.ViewCells.Config;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Views.DeviceConfigurationViews;
using NordeTor.UI.Views.SensorConfiguration;
using LorraVex.Devices.Properties;
using System.Reflection;
using LorraVex;

namespace NordeTor.UI.Utilities.DynamicUI
{


    public class UIFactory
    {
        /// <summary>
        /// Single shared target for the reflective calls in CustomizeView, which invoke instance
        /// methods of UICustomization.
        /// </summary>
        private static UICustomization _customization = new UICustomization();
        /// <summary>
        /// Each entry holds the config "Type" string, the created view and whether it is handed
        /// out; entries are only removed by ClearViewCache.
        /// </summary>
        private static List<CachedView> viewCache = new List<CachedView>() { };
        /// <summary>
        /// Keys are the exact "Type" strings from the config dictionaries, and many entries choose
        /// a Mac variant when running on MacCatalyst. The platform is checked once, when this
        /// initializer runs. If a replacement set from SetViewCellMappings has no "Default" key,
        /// the fallback lookup in GetView throws, and its catch logs the error and returns null.
        /// </summary>
        private static Dictionary<string, Type> viewCellMappings = new Dictionary<string, Type>()
        {
            {"Entry", DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"OptionsSelect",  DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"LoggingInterval", DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"StartLogging",  DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"StopLogging",  DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"RadioSelection",  DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"LoggingMode",  DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"EthernetConfig",  DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"WiFiConfig",  DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"WiperSettings",  DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"LoggingCapacity", typeof(TextInfoConfigViewCell) },
            {"LoggerLocation", typeof(TextInfoConfigViewCell) },
            {"WaterLevel", typeof(TextInfoConfigViewCell) },
            {"OnOffSwtich", typeof(SwitchConfigViewCell) },
            {"SensorConfig", DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(SensorConfigViewCellMac) : typeof(SensorConfigViewCell)},
            {"WaterDensity", typeof(WaterDensityConfigViewCell) },
            {"Default", typeof(InfoConfigViewCell)},
            {"CO2AltitudeConfig", typeof(CO2AltituteConfigView)},
            {"SCTempCompensationConfig", typeof(SCTempCompensationConfigView)},
            {"TDSConstantConfig", typeof(TDSConstantConfigView)},
            {"SalinityConfig", typeof(SalinityConfigView)},
            {"ECConductivityCalibration", typeof(ECConductivityCalibrationView)},
            {"FreshWaterDOCalibrationConfig", typeof(FreshWaterDOCalibrationConfigView)},
            {"WaterLevelParametersConfig", typeof(WaterLevelParametersConfigView)},
            {"DynamicSensorConfig", typeof(DynamicSensorConfigView)},
            {"StaticInfo", DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst? typeof(StaticInfoConfigViewCellMac) : typeof(StaticInfoConfigViewCell) },
            {"MultiRateLoggingInterval", DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? typeof(TextConfigViewCellMac) : typeof(TextConfigViewCell)},
            {"ConfigLock", typeof(ConfigLockViewCell) },
            {"HoboLinkIntegration", typeof(UploadDataViewCell)},
            {"InternalExternalLoggingConfig", typeof(InternalExternalLoggingConfigViewCell)},
            {"LCDConfig", typeof(LCDConfigViewCell)},
            {"SensorConfigWithStats", typeof(SensorConfigWithStatsViewCell)}
        };

        /// <summary>
        /// Keys are the "DisplayControl" strings of expander configs; each mapped view is built
        /// with the config alone and placed inside a cell's expander.
        /// </summary>
        private static Dictionary<string, Type> viewCellContentMappings = new Dictionary<string, Type>()
        {
            {"Entry", typeof(EntryConfigView) },
            {"OptionSelectPopup", typeof(OptionSelectConfigView) },
            {"RadioSelection", typeof(RadioOptionsConfigView) },
            {"MultipleLoggingInterval", typeof(MultipleIntervalsConfigView) },
            {"SingleLoggingInterval", typeof(SingleIntervalConfigView) },
            {"StartLogging", typeof(StartLoggingConfigView) },
            {"StopLogging", typeof(StopLoggingConfigView) },
            {"WifiConfig", typeof(WiFiConfigView) },
            {"EthernetConfig", typeof(EthernetConfigView) },
            {"LoggingModePopup", typeof(LoggingModeConfigView) },
            {"MBUSMultiRateLoggingInterval", typeof(MBUSMultiRateLoggingConfigView) },
            {"WiperSettings", typeof(WiperSettingsConfigView) }
        };

        /// <summary>
        /// Keeps every entry but marks it free, so later GetView calls can hand the same instance
        /// out again after it has been torn down.
        /// </summary>
        public static void InvalidateCache()
        {
            
            viewCache.ForEach((v) =>
            {
                v.IsBeingUsed = false;
                ((BaseConfigViewCell)v.View).TakeDown();
                (v.View.BindingContext as ConfigViewCellViewModel)?.Takedown();
            });
        }

        public static List<ConfigViewCellViewModel> GetSectionViewModels(string sectionName)
        {


            // Matches by substring, so a sectionName of "Logging" also returns cells whose
            // ParentSectionName is "Logging Configuration". An empty sectionName matches every
            // cell in use that has a non-null ParentSectionName.
            return viewCache.Where(x => x.IsBeingUsed &&

            x.View != null &&
            (x.View.BindingContext as ConfigViewCellViewModel != null ? (x.View.BindingContext as ConfigViewCellViewModel).ParentSectionName != null && (x.View.BindingContext as ConfigViewCellViewModel).ParentSectionName.Contains(sectionName) : false))
           .Select(x => (ConfigViewCellViewModel)x.View.BindingContext).ToList();
        }

        /// <summary>
        /// When device Connect or disconnect. clear the view cache.
        /// </summary>
        internal static void ClearViewCache()
        {
            // Unlike InvalidateCache, this drops the entries without calling TakeDown on the views
            // or their view models.
            viewCache.Clear();
        }

        /// <summary>
        /// Always builds a new instance through the parameterless constructor, never hands out a
        /// cached view and never adds one to the cache; it returns null when the key has no
        /// mapping.
        /// </summary>
        public static ContentView GetView(string key)
        {
            Type view = null;
            viewCellMappings.TryGetValue(key, out view);

            var val = viewCache.FirstOrDefault(v => v.Type == key);

            ContentView viewCell = null;
            if (view != null)
            {
                viewCell = Activator.CreateInstance(view) as ContentView;
            }

            return viewCell;
        }

        /// <summary>
        /// The config must contain a string "Type" entry; a missing key, a failed cast or a failed
        /// constructor is caught below and makes the method return null.
        /// </summary>
        public static ContentView GetView(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties, bool isConfigPage, string belongsToSection = "")
        {
            try
            {
                Type view = null;
                var viewType = (string)config["Type"];
                viewCellMappings.TryGetValue(viewType, out view);

                NorsaFen.Current.Logger.Information("Config View UI view creation => " + viewType + "Type: " + view?.ToString());
                // Reuse path: the first cached view of this type that is free is marked in use,
                // customized, given the new config and properties, then rebound, so no constructor
                // runs.
                var val = viewCache.FirstOrDefault(v => v.Type == viewType && !v.IsBeingUsed);
                if (val != null)
                {
                    val.IsBeingUsed = true;
                    if (config.ContainsKey("CustomizationMethod"))
                    {
                        CustomizeView(val.View, deviceProperties, config["CustomizationMethod"].ToString());
                    }
                    (val.View as BaseConfigViewCell)?.UpdateConfigAndPropertyEntry(config, deviceProperties);
                    SetExpanderViewToViewcell(config, deviceProperties, val.View, isConfigPage, belongsToSection);
                    return val.View;
                }

                ContentView viewCell = null;
                if (view != null)
                {
                    // The mapped type needs a constructor taking (Dictionary<string, object>,
                    // List<IDeviceProperty>); otherwise Activator throws and the catch returns
                    // null.
                    viewCell = Activator.CreateInstance(view, new object[] { config, deviceProperties }) as ContentView;
                }
                else
                {
                    viewCell = Activator.CreateInstance(viewCellMappings["Default"], new object[] { config, deviceProperties }) as ContentView;
                }

                SetExpanderViewToViewcell(config, deviceProperties, viewCell, isConfigPage, belongsToSection);
                // The entry is stored under viewType even when the "Default" cell was built, so a
                // later request for the same unmapped type reuses that default instance.
                viewCache.Add(new CachedView { Type = viewType, IsBeingUsed = true, View = viewCell });
                if (config.ContainsKey("CustomizationMethod"))
                {
                    CustomizeView(viewCell, deviceProperties, config["CustomizationMethod"].ToString());
                }

                NorsaFen.Current.Logger.Information("Config View UI view creation completed.");
                return viewCell;
            }
            catch (Exception ex)
            {
                // Failures are logged at Information level with the first property name and
                // section, and the caller receives null.
                NorsaFen.Current.Logger.Information("UIFactory => " + deviceProperties?.FirstOrDefault()?.PropertyName + " SectionName - " + belongsToSection + ". " + ex.ToString() + "\n" + ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Called on both the new and the reused path. It also assumes the view derives from
        /// BaseConfigViewCell, because every call here goes through that cast.
        /// </summary>
        private static void SetExpanderViewToViewcell(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties, ContentView view, bool isConfigPage, string belongsToSection = "")
        {
            (view as BaseConfigViewCell).SetParentSection(belongsToSection);

            try
            {
                if (DeviceInfo.Current.Platform != DevicePlatform.Android)
                {
                    // On every platform but Android this blocks the calling thread for 100 ms
                    // before the binding context is set.
                    Task.Delay(100).Wait();
                }

                (view as BaseConfigViewCell).UpdateBindingContext(config, deviceProperties);
            }
            catch (Exception ex)
            {
                NorsaFen.Current.Logger.Error($@"Exception when setting binding context. {ex.Message} {Environment.NewLine} {ex.StackTrace}");

                // Retries the binding once if no ConfigViewCellViewModel was bound; an exception
                // from this retry reaches GetView's catch.
                if (view.BindingContext == null || !(view.BindingContext is ConfigViewCellViewModel))
                    (view as BaseConfigViewCell).UpdateBindingContext(config, deviceProperties);
            }

            // Needs a bool "IsExpander" and, when it is true, a string "DisplayControl"; a
            // DisplayControl with no mapping leaves the expander empty without an error.
            if (isConfigPage && config.ContainsKey("IsExpander") && (bool)config["IsExpander"])
            {
                Type view2 = null;
                viewCellContentMappings.TryGetValue((string)config["DisplayControl"], out view2);

                if (view2 != null)
                {
                    // Content views are constructed with the config dictionary as their only
                    // argument.
                    var view2Cell = Activator.CreateInstance(view2, new object[] { config }) as View;
                    bool contentSetToExpander = false;
                    try
                    {
                        if (DeviceInfo.Current.Platform != DevicePlatform.Android)
                        {
                            Task.Delay(100).Wait();
                        }
                        contentSetToExpander = (view as BaseConfigViewCell).SetContentToExpander(view2Cell);
                    }
                    catch (Exception ex)
                    {
                        NorsaFen.Current.Logger.Error($@"Exception when setting Content to expander. {ex.Message} {Environment.NewLine} {ex.StackTrace}");

                        // Tries SetContentToExpander a second time with the same content view; a
                        // second exception propagates to GetView's catch.
                        if (!contentSetToExpander)
                        {
                            (view as BaseConfigViewCell).SetContentToExpander(view2Cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The method is found by name with parameter types ContentView and
        /// List&lt;IDeviceProperty&gt;; if none is found the exception thrown here is caught by
        /// GetView.
        /// </summary>
        private static void CustomizeView(ContentView view, List<IDeviceProperty> deviceProperties, string methodName)
        {
            Type t = typeof(UICustomization); // Gets a Type object that describes the Customization class
            MethodInfo mInfo = t.GetRuntimeMethod(methodName, new Type[] { typeof(ContentView), typeof(List<IDeviceProperty>) }); // Gets a MethodInfo object
            if (mInfo == null) throw new Exception("No method named => " + methodName + " found on type " + t.ToString());
            mInfo.Invoke(_customization, new object[] { view, deviceProperties });
        }

        /// <summary>
        /// This methods sets the newViewCellMappings with existing mappings which will be used by UIFactory.cs for dynamically creating UI
        /// </summary>
        /// <param name="newViewCellMappings"> New mappings for viewcells</param>
        public static void SetViewCellMappings(Dictionary<string, Type> newViewCellMappings, bool clearExistingsMappings = true)
        {
            // With clearExistingsMappings true, the defaults above are discarded, including
            // "Default" unless the new set supplies it.
            if(clearExistingsMappings)
            {
                viewCellMappings.Clear();
            }

            // Existing keys win when not clearing: if "Entry" is already mapped, a new "Entry"
            // value is ignored. SetViewCellContentMappings overwrites instead.
            foreach (var kvp in newViewCellMappings)
            {
                if (!viewCellMappings.ContainsKey(kvp.Key))
                {
                    viewCellMappings.Add(kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Unlike SetViewCellMappings, a key that is already present gets the new type, so passing
        /// {"Entry", X} without clearing replaces the EntryConfigView mapping with X.
        /// </summary>
        public static void SetViewCellContentMappings(Dictionary<string, Type> newViewCellContentMappings, bool clearExistingsMappings = true)
        {
            if(clearExistingsMappings)
            {
                viewCellContentMappings.Clear();
            }

            foreach (var newViewCellContentMapping in newViewCellContentMappings)
            {
                if (viewCellContentMappings.ContainsKey(newViewCellContentMapping.Key))
                {
                    viewCellContentMappings[newViewCellContentMapping.Key] = newViewCellContentMapping.Value;
                }
                else
                {
                    viewCellContentMappings.Add(newViewCellContentMapping.Key, newViewCellContentMapping.Value);
                }
            }
        }

        public static List<CachedView> GetViewCache()
        {
            // Returns the cache list itself rather than a copy, so changes made by the caller
            // alter the cache that GetView reads.
            return viewCache;
        }
    }
}
