/*
 * Builds the system settings window as tabs, from the parameters held by the system manager. When
 * account settings finish loading, LoadParameters rebuilds every tab on the main dispatcher, one
 * per distinct parameter section. Helpers turn each section's comma-separated VisualItems list
 * into option view models. Only after that is the plugin collection watched, so the device tab can
 * be removed, or put back at its recorded position, as a community plugin leaves or arrives.
 * Edition flags from the client configuration and platform managers decide which tabs and options
 * appear.
 */
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public class SystemSettingViewModel : TabControlViewModel, ISystemSettingPageViewModel
    {
        private readonly ISystemManager _systemManager;
        private readonly IAccountManager _accountManager;
        /// <summary>
        /// Kept so the device tab can be removed and put back without rebuilding it; it stays null
        /// until a community plugin is present in a non-all-in-one edition.
        /// </summary>
        private SystemDeviceInfoViewModel _systemDeviceInfoViewModel;
        private StringParameter _cameraParameter;
        public static CameraPreviewer CameraPreviewer { get; set; }

        public SystemSettingViewModel()
        {
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Tabs are built when this event fires, not in the constructor, so a new instance has
            // no tabs until account settings load.
            _systemManager.AccountSettingLoaded += OnAccountSettingLoaded;
            // _cameraParameter is set in every instance, so CameraOptionViewModel always receives it.
            _cameraParameter = _systemManager.GetParameter<StringParameter>("SystemCamera");
            // Only the first instance creates the previewer; later instances reuse it, and it
            // keeps the camera parameter read by that first instance.
            if (CameraPreviewer == null)
            {
                var liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
                CameraPreviewer = new CameraPreviewer(liveTalkingManager.CameraPreviewLive, _cameraParameter);
            }
        }

        protected override void OnClosedRequest()
        {
            base.OnClosedRequest();
            // Detaches both handlers, so a closed view model no longer rebuilds tabs or reacts to
            // plugin changes.
            _systemManager.AccountSettingLoaded -= this.OnAccountSettingLoaded;
            ClientPluginContainer.PluginCollectionChanged -= OnPluginCollectionChanged;
        }

        private void OnPluginCollectionChanged(object sender, CollectionChangedArgs<IClientPlugin> e)
        {
            // Removal is handled before addition, so an event that removes and adds a community
            // plugin takes the tab out and then inserts the same view model again.
            var remove = e.RemovedItems.FirstOrDefault(c => c.Type == PluginType.Community);
            if (remove != null && _systemDeviceInfoViewModel != null)
            {
                // As in LoadParameters, every TabItems change goes through the main dispatcher.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    TabItems.Remove(_systemDeviceInfoViewModel);
                });
            }
            var add = e.AddedItems.FirstOrDefault(c => c.Type == PluginType.Community);
            // All-in-one editions never show the device tab, which matches the check in
            // LoadParameters.
            if (add != null && !_clientConfigureManager.IsAllInOneVersion)
            {
                if (_systemDeviceInfoViewModel == null)
                {
                    _systemDeviceInfoViewModel = GetSystemDeviceInfoViewModel();
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // The index is the tab count at the moment LoadParameters reached the
                        // device section; for example, it is 2 when two tabs came before it.
                        TabItems.Insert(_systemDeviceInfoIndex, _systemDeviceInfoViewModel);
                    });
                }
                else
                {
                    // The kept view model is put back only if it is not already a tab, so repeated
                    // add events do not duplicate it.
                    var tabItem = TabItems.FirstOrDefault(t => t.GetType() == typeof(SystemDeviceInfoViewModel));
                    if (tabItem == null)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            TabItems.Insert(_systemDeviceInfoIndex, _systemDeviceInfoViewModel);
                        });
                    }
                }
            }
        }

        public void SetSelectedTabItem(bool isDefaultPage)
        {
            // The default page opens the About tab, and any other call selects the first tab;
            // either result is null when no such tab exists.
            SelectedTabItem = isDefaultPage
                ? TabItems.FirstOrDefault(i => i is AboutViewModel)
                : TabItems.FirstOrDefault();
        }

        private void OnAccountSettingLoaded(object sender, EventArgs args)
        {
            Alsaren.IUS.Common.Log.Logger.WriteLineInfo("Begin SystemSettingViewModel OnLogin ");
            // All tabs are rebuilt on every account settings load.
            LoadParameters();
            Alsaren.IUS.Common.Log.Logger.WriteLineInfo("End SystemSettingViewModel OnLogin ");
            // The plugin handler is attached only after the tabs exist, so plugin changes cannot
            // touch an empty TabItems. Any earlier subscription is removed first, so only one remains.
            ClientPluginContainer.PluginCollectionChanged -= OnPluginCollectionChanged;
            ClientPluginContainer.PluginCollectionChanged += OnPluginCollectionChanged;
        }

        private void LoadParameters()
        {
            // Invoke waits until the main thread has cleared and refilled TabItems.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                TabItems.Clear();
                // Distinct keeps first-occurrence order, so tabs follow the order in which
                // sections first appear among the parameters.
                var sectionNames = _systemManager.Parameters.Select(x => x.Section).Distinct();
                // Generat Setting View
                foreach (var sectionName in sectionNames)
                {
                    switch (sectionName)
                    {
                        // General Setting View
                        case "GeneralInfo":
                            var generalSettingViewModel = GetGeneralSettingOptionGroupViewModel();
                            TabItems.Add(generalSettingViewModel);
                            break;
                        case "ConnectInfo":
                            // The server tab is left out when IsCarotidOem is true.
                            if (!_platformManager.IsCarotidOem)
                            {
                                var serverSettingViewModel = new ServerSettingTabItemViewModel(true)
                                {
                                    Description = "Server"
                                };
                                TabItems.Add(serverSettingViewModel);
                            }
                            break;
                        // Device Setting View
                        case "SystemDeviceInfo":
                            if (_clientConfigureManager.IsAllInOneVersion)
                                break;
                            // The position is recorded before the plugin check, so
                            // OnPluginCollectionChanged can insert the tab at the same place
                            // later.
                            _systemDeviceInfoIndex = this.TabItems.Count();
                            var deviceClient = ClientPluginContainer.AvailablePlugins.FirstOrDefault(x => x.Type == PluginType.Community);
                            // Without an available community plugin, the tab stays out until the
                            // plugin collection reports one.
                            if (deviceClient != null)
                            {
                                _systemDeviceInfoViewModel = GetSystemDeviceInfoViewModel();
                                TabItems.Add(_systemDeviceInfoViewModel);
                            }
                            break;
                        case "SystemInfo":
                            // In the cart edition the agent tab is added first, so it sits just
                            // before the About tab.
                            if (_clientConfigureManager.IsCartSystemVersion)
                            {
                                // 行動版特別做User Agent代理
                                var agentSettingViewModel = new AgentSettingTabItemViewModel()
                                {
                                    Description = "AgentSetting"
                                };
                                TabItems.Add(agentSettingViewModel);
                            }

                            // About Setting View
                            var aboutViewModel = new AboutViewModel(_systemManager)
                            {
                                Description = _platformManager.IsCarotidOem ? "About" : _clientConfigureManager.IsAllInOneVersion ? "AboutFenritor2" : "AboutFenritor"
                            };
                            // The About title is chosen in this order: About when IsCarotidOem,
                            // then AboutFenritor2 for all-in-one, otherwise AboutFenritor.
                            // SetSelectedTabItem later finds this tab by its type.
                            TabItems.Add(aboutViewModel);
                            break;
                        // Report Setting View
                        case "ReportInfo":
                            var reportSettingViewModel = GetReportSettingOptionGroupViewModel();
                            TabItems.Add(reportSettingViewModel);
                            break;
                        default:
                            // Any other section becomes a generic tab only if a matching
                            // VisualItems parameter exists.
                            var viewModel = GetCommonSettingGroupViewModel(sectionName);
                            if (viewModel != null)
                            {
                                TabItems.Add(viewModel);
                            }
                            break;
                    }
                }
            });
        }

        private SettingOptionGroupViewModel GetCommonSettingGroupViewModel(string sectionName)
        {
            // A section named X reads the parameter XVisualItems; if it is missing, the method
            // returns null and no tab is made.
            var generalSettingOptionGroupViewModel = _systemManager.GetParameter<StringParameter>($"{sectionName}VisualItems");
            if (generalSettingOptionGroupViewModel != null)
            {
                var settingOptionGroupViewModel = new SettingOptionGroupViewModel { Description = sectionName };
                // Each comma-separated entry is passed unchanged to AddOption, which ignores names
                // it cannot find.
                var parameters = generalSettingOptionGroupViewModel.Value.Split(',');
                foreach (var parameter in parameters)
                {
                    AddOption(settingOptionGroupViewModel, parameter);
                }
                return settingOptionGroupViewModel;
            }
            return null;
        }

        private SettingOptionGroupViewModel GetGeneralSettingOptionGroupViewModel()
        {
            var settingOptionGroupViewModel = new SettingOptionGroupViewModel { Description = "GeneralInfo" };
            // Options appear on the tab in the order they are listed in GeneralInfoVisualItems.
            var parameters = _systemManager.GetParameter<StringParameter>("GeneralInfoVisualItems").Value.Split(',');

            if (_clientConfigureManager.IsAllInOneVersion)
            {
                var parametersList = parameters.ToList();
                // List.Remove drops only the first occurrence of each name.
                parametersList.Remove("CineInterval");
                parametersList.Remove("AutoDivideVideo");
                parameters = parametersList.ToArray();
            }

            foreach (var parameter in parameters)
            {
                // Some names get dedicated view models or are gated by edition, language or
                // account features; all other names go to the type-based AddOption.
                switch (parameter)
                {
                    case "Language":
                        settingOptionGroupViewModel.AddOption(new LanguageOptionViewModel(_systemManager.GetParameter<EnumStringParameter>("Language")));
                        break;
                    case "StartupAutoRun":
                        if (!_clientConfigureManager.IsCartSystemVersion)
                        {
                            settingOptionGroupViewModel.AddOption(new StartupAutoRunOptionViewModel(_systemManager.GetParameter<BoolParameter>("StartupAutoRun")));
                        }
                        break;
                    case "StorageDisks":
                        settingOptionGroupViewModel.AddOption(new StorageDiskOptionViewModel(_systemManager.GetParameter<EnumStorageDiskParametrer>("StorageDisks")));
                        break;
                    case "NameFormat":
                        // The name format option appears only while the current language is
                        // English.
                        if (TranslateHelper.CurrentLanguage == "English")
                        {
                            settingOptionGroupViewModel.AddOption(new EnumStringOptionViewModel(_systemManager.GetParameter<EnumStringParameter>("NameFormat")));
                        }
                        break;
                    case "AIDiagnosis":
                        if (_accountManager.HasAIDiagnosis)
                        {
                            settingOptionGroupViewModel.AddOption(new BoolOptionViewModel(_systemManager.GetParameter<BoolParameter>("AIDiagnosis")));
                        }
                        break;
                    case "MaxLiveUsLimit":
                        if (_clientConfigureManager.IsCartSystemVersion)   //行動版不開放使用者限制
                        {
                            // continue moves on to the next entry, so the cart edition never shows
                            // MaxLiveUsLimit.
                            continue;
                        }
                        AddOption(settingOptionGroupViewModel, parameter);
                        break;
                    default:
                        AddOption(settingOptionGroupViewModel, parameter);
                        break;
                }
            }

            // If the license manager is registered, it receives the group after all listed options
            // have been added.
            IvCarotidLicenseRegistManager regiseterManager = AppManager.Instance.GetManager<IvCarotidLicenseRegistManager>();
            if (regiseterManager != null)
                regiseterManager.LoadDataSettings(settingOptionGroupViewModel);

            return settingOptionGroupViewModel;
        }

        private SystemDeviceInfoViewModel GetSystemDeviceInfoViewModel()
        {

            // Mic, speaker and camera get their own types because SystemDeviceInfoViewModel looks
            // them up by type when the tab becomes active.
            var systemDeviceInfoViewModel = new SystemDeviceInfoViewModel { Description = "SystemDeviceInfo" };
            var parameters = _systemManager.GetParameter<StringParameter>("SystemDeviceInfoVisualItems").Value.Split(',');
            foreach (var parameter in parameters)
            {
                if (parameter == "SystemMIC")
                {
                    systemDeviceInfoViewModel.AddOption(new MicOptionViewModel(_systemManager.GetParameter<EnumStringParameter>("SystemMIC")));
                }
                else if (parameter == "SystemMICAutSetAensitivity")
                {
                    systemDeviceInfoViewModel.AddOption(new MICAutSetAensitivityOptionViewModel(_systemManager.GetParameter<BoolParameter>("SystemMICAutSetAensitivity")));
                }
                else if (parameter == "SystemSpeaker")
                {
                    systemDeviceInfoViewModel.AddOption(new SpeakerOptionViewModel(_systemManager.GetParameter<EnumStringParameter>("SystemSpeaker")));
                }
                else if (parameter == "SystemCamera")
                {
                    // Uses the shared camera parameter and the static previewer, so every camera
                    // option drives the same previewer.
                    systemDeviceInfoViewModel.AddOption(new CameraOptionViewModel(_cameraParameter, CameraPreviewer));
                }
                else
                    AddOption(systemDeviceInfoViewModel, parameter);
            }
            return systemDeviceInfoViewModel;
        }

        private SettingOptionGroupViewModel GetReportSettingOptionGroupViewModel()
        {
            var reportSettingGroupViewModel = new ReportSettingGroupViewModel
            {
                Description = "Report"
            };

            var parameters = _systemManager.GetParameter<StringParameter>("ReportInfoVisualItems").Value.Split(',');
            foreach (var parameter in parameters)
            {
                // ReportStorage is never shown on this tab.
                if (parameter == "ReportStorage") continue;
                if (parameter == "DefaultReportTemplates")
                {
                    if (!_platformManager.IsCarotidOem)
                        reportSettingGroupViewModel.AddOption(new ReportDefaultTemplatesOptionViewModel(_systemManager.GetParameter<EnumStringParameter>("DefaultReportTemplates")));
                }
                else
                    AddOption(reportSettingGroupViewModel, parameter);
            }

            if (_clientConfigureManager.IsCartSystemVersion)   //行動版報告有Printer
            {
                // Added after the listed entries, so the printer option comes last.
                reportSettingGroupViewModel.AddOption(new PrinterOptionViewModel());
            }
            return reportSettingGroupViewModel;
        }

        private void AddOption(SettingOptionGroupViewModel model, string key)
        {
            // The first parameter with this name picks the view model by its runtime type; a
            // missing name, or a type other than these four, adds nothing.
            var settingParameter = _systemManager.Parameters.FirstOrDefault(x => x.Name == key);
            if (settingParameter == null) return;

            if (settingParameter is BoolParameter boolParameter)
            {
                model.AddOption(new BoolOptionViewModel(boolParameter));
            }
            else if (settingParameter is RangeIntParameter rangeIntParameter)
            {
                model.AddOption(new RangeIntOptionViewModel(rangeIntParameter, key));
            }
            else if (settingParameter is RangeLongParameter rangeLongParameter)
            {
                model.AddOption(new RangeLongOptionViewModel(rangeLongParameter, key));
            }
            else if (settingParameter is EnumStringParameter enumStringParameter)
            {
                model.AddOption(new EnumStringOptionViewModel(enumStringParameter));
            }
        }

        /// <summary>
        /// Static, so it is resolved once when the type initializes and shared by all instances.
        /// </summary>
        private static readonly IClientConfigurationManager _clientConfigureManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// The device tab's position, set in LoadParameters; it stays 0 in the all-in-one edition,
        /// where it is never used.
        /// </summary>
        private int _systemDeviceInfoIndex;
    }
}
