/*
 * Hosts the server settings editor as a page. Its ServerSettingViewModel is built on a thread-pool
 * task, so the constructor returns before ServerSetting is assigned. When the editor raises
 * ServerChanged, the page requests closing, and DoDispose detaches that handler.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class ServerSettingPageViewModel : BasePageViewModel, IServerSettingPageViewModel
    {
        private bool _needRestart;
        private ISystemManager _systemManager;
        /// <summary>
        /// Null until the background task assigns it; the setter notifies on every assignment, even
        /// when the same instance is assigned again.
        /// </summary>
        private ServerSettingViewModel _serverSetting;
        public ServerSettingViewModel ServerSetting
        {
            get => _serverSetting;
            set
            {
                _serverSetting = value;
                OnPropertyChanged(() => ServerSetting);
            }
        }

        public ServerSettingPageViewModel(bool needRestart = false)
        {
            // Passed through unchanged to the ServerSettingViewModel.
            _needRestart = needRestart;
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            LoadServerSetting();
            
        }
        
        private void LoadServerSetting()
        {
            // IsBusy and ServerSetting are set from the task's thread, and IsBusy stays true while
            // the editor is being constructed.
            Task.Run(() =>
            {
                IsBusy = true;
                // 013's ISystemManager (the built one) has no IsReplaceLoginServer: the login server is only chosen here.
                bool isReplace = false;
                if (isReplace)
                {
                    IvCloudClientManager clientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
                    clientManager.ResetClientLeafWithLock();
                }

                ServerSetting = new ServerSettingViewModel(_needRestart);
                // Subscribed right after assignment, so a server change reported by the editor
                // closes this page.
                ServerSetting.ServerChanged += OnServerChanged;
                IsBusy = false;
            });
        }

        private void OnServerChanged(object sender, EventArgs e)
        {
            OnClosedRequest();
        }

        protected override void DoDispose()
        {
            // ServerSetting is still null if the page is disposed before the background load has
            // assigned it.
            ServerSettingViewModel serverSetting = ServerSetting;
            if (serverSetting != null)
                serverSetting.ServerChanged -= OnServerChanged;
            base.DoDispose();
        }
    }
}
