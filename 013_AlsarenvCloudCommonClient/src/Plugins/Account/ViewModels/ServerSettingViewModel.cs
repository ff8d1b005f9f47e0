/*
 * Binds a server picker to the server config held by IClientServerConfigManager. ServerSource is
 * the config's own ServerUrls collection, not a copy, so changes the config makes to it reach the
 * view directly. The selection starts at the config's DedaultServerUrl. It becomes the stored
 * default only when Save runs. Save persists the user settings, raises ServerChanged and, for
 * pages built with needRestart, restarts the application. Add and Delete act on the config at once
 * and do not need Save.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    /// <summary>
    /// The server list of the server setting page and tab (of ServerSettingPageViewModel,
    /// ServerSettingTabItemViewModel and Mobile's ServerSettingPage): lists IClientServerConfigManager's servers,
    /// adds / deletes custom ones and saves the selected one as the login server.
    /// </summary>
    public class ServerSettingViewModel : ViewModel
    {
        /// <summary>
        /// Set once per page. It decides whether a Save that changes the default server also
        /// restarts the application.
        /// </summary>
        private readonly bool _needRestart;
        private readonly IClientServerConfigManager _serverConfigManager;
        private readonly ISystemManager _systemManager;
        private readonly IUIManager _uiManager;
        private ServerUrlItem _selectedServer;
        private string _newServer;
        private bool _isBusy;

        public ServerSettingViewModel(bool needRestart)
        {
            _needRestart = needRestart;
            _serverConfigManager = AppManager.Instance.GetManager<IClientServerConfigManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Falls back to an empty collection when the manager or its config is missing, so
            // bindings never see null. Add and Save then return early.
            ServerSource = _serverConfigManager?.ServerConfig?.ServerUrls ?? new ObservableCollection<ServerUrlItem>();
            // The field is assigned directly, so no PropertyChanged is raised during construction.
            _selectedServer = _serverConfigManager?.ServerConfig?.DedaultServerUrl;
            AddCommand = new ButtonCommand(OnAdd, "Add");
            DeleteCommand = new ButtonCommand(OnDelete, "Delete");
            SaveCommand = new ButtonCommand(OnSave, "Save");
        }

        /// <summary>The login server was changed and saved.</summary>
        public event EventHandler ServerChanged;

        public ObservableCollection<ServerUrlItem> ServerSource { get; }

        public ServerUrlItem SelectedServer
        {
            get => _selectedServer;
            set { if (_selectedServer != value) { _selectedServer = value; OnPropertyChanged(() => SelectedServer); } }
        }

        /// <summary>The address ("host:port") typed for a new server.</summary>
        public string NewServer
        {
            get => _newServer;
            set { if (_newServer != value) { _newServer = value; OnPropertyChanged(() => NewServer); } }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set { if (_isBusy != value) { _isBusy = value; OnPropertyChanged(() => IsBusy); } }
        }

        public ButtonCommand AddCommand { get; }

        public ButtonCommand DeleteCommand { get; }

        public ButtonCommand SaveCommand { get; }

        private void OnAdd(object obj)
        {
            var config = _serverConfigManager?.ServerConfig;
            if (config == null)
            {
                return;
            }
            // Trimmed so stray spaces around a typed address do not count. A null NewServer is
            // passed on as null.
            var address = NewServer?.Trim();
            var result = config.AddServerAddress(address);
            // Only Success clears the input. Every other result keeps the text and shows a hint.
            // Any result other than Exist and ConnectFailed is reported as a wrong format.
            switch (result)
            {
                case AddServerResult.Success:
                    NewServer = string.Empty;
                    break;
                case AddServerResult.Exist:
                    _uiManager?.ShowHintMessage("ServerExist");
                    break;
                case AddServerResult.ConnectFailed:
                    _uiManager?.ShowHintMessage("ConnectFailed");
                    break;
                default:
                    _uiManager?.ShowHintMessage("WrongFormat");
                    break;
            }
        }

        private void OnDelete(object obj)
        {
            // Only custom servers can be deleted. Any other parameter, including a built-in server
            // or null, is ignored.
            if (obj is ServerUrlItem item && item.IsCustomServer)
            {
                _serverConfigManager?.ServerConfig?.DeleteServerUrlItem(item);
                // If the deleted server was selected, the selection falls back to the stored
                // default, so the picker does not keep pointing at a removed entry.
                if (SelectedServer == item)
                {
                    SelectedServer = _serverConfigManager?.ServerConfig?.DedaultServerUrl;
                }
            }
        }

        private void OnSave(object obj)
        {
            var config = _serverConfigManager?.ServerConfig;
            if (config == null || SelectedServer == null)
            {
                return;
            }
            // Only a real change is stored, persisted and may restart the app. Saving the current
            // default still raises ServerChanged but skips the rest.
            if (config.DedaultServerUrl != SelectedServer)
            {
                // The new default is set before the settings are saved, and ServerChanged is
                // raised before the optional restart request.
                config.DedaultServerUrl = SelectedServer;
                _systemManager?.SaveUserCommonSetting();
                ServerChanged?.Invoke(this, EventArgs.Empty);
                if (_needRestart)
                {
                    AppManager.Instance.GetManager<IPlatformManager>()?.ApplicationRestart();
                }
            }
            else
            {
                ServerChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
