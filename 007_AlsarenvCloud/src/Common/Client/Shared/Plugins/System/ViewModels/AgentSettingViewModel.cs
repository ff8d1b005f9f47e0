/*
 * Runs a two-phase background search for the vBox device and reports progress through a search
 * button that toggles between search and cancel. The constructor starts a search at once. Each
 * search polls every 3 seconds, first for the LAN IP and then for the device URL, and at the end
 * runs the ultrasound and DICOM retry commands. The search and the button share one
 * CancellationTokenSource: while IsSearching is true the button cancels, and otherwise it starts a
 * new search. Becoming Active also starts a search when none is running.
 */
using System;
using System.Threading;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Models;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class AgentSettingViewModel : ViewModel
    {
        private readonly IVBoxControlManager _vBoxControlManager;

        private CancellationTokenSource _cancellationTokenSource;

        private bool _isSearching;

        private bool _active;

        public bool IsSearching
        {
            get => _isSearching;
            set
            {
                if (_isSearching != value)
                {
                    _isSearching = value;
                    OnPropertyChanged(nameof(IsSearching));
                    // SearchSuccessed depends on IsSearching, so its change is raised here too.
                    OnPropertyChanged(() => SearchSuccessed);

                }
            }
        }

        public bool Active
        {
            get => _active;
            set
            {
                if (_active != value)
                {
                    _active = value;
                    OnActiveChanged();
                }
            }
        }

        /// <summary>
        /// True only when a device URL is known and no search is running. For example, a known URL
        /// during a restarted search gives false.
        /// </summary>
        public bool SearchSuccessed => !string.IsNullOrEmpty(_vBoxControlManager?.VBoxUrl) && !IsSearching;

        public ButtonCommand SearchCommand { get; }

        public DicomViewModel DicomViewModel { get; }

        public UltrasoundViewModel UltrasoundViewModel { get; }

        public AgentSettingViewModel()
        {
            _vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
            DicomViewModel = new DicomViewModel();
            UltrasoundViewModel = new UltrasoundViewModel();

            SearchCommand = new ButtonCommand(OnSearch, "Search");
            BeginSearchVBoxDevices();
        }

        private async void BeginSearchVBoxDevices()
        {
            IsSearching = true;
            SearchCommand.Description = "CancelSearch";
            // Clearing both statuses hides the results of an earlier search until the manager
            // reports new ones.
            DicomViewModel.Description = null;
            UltrasoundViewModel.Description = null;
            // A search only starts while IsSearching is false, so the old source belongs to a
            // finished run and can be disposed before it is replaced.
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            var cancelToken = _cancellationTokenSource.Token;
            await global::System.Threading.Tasks.Task.Run(() =>
            {
                Logger.WriteLineInfo("Begin search vBox Lan ip");
                // Cancellation is checked only at the top of each pass, so a cancel during the
                // 3-second sleep takes effect after the sleep ends. If the LAN IP is already
                // known, this loop is skipped.
                while (string.IsNullOrEmpty(_vBoxControlManager.VBoxLANIp))
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        return;
                    }
                    _vBoxControlManager.GetIpAddresses();

                    if (!string.IsNullOrEmpty(_vBoxControlManager.VBoxLANIp))
                    {
                        break;
                    }

                    Thread.Sleep(3000);
                }

                // Runs only after a LAN IP exists and before the URL search starts.
                _vBoxControlManager.SetInitialValues();

                Logger.WriteLineInfo("Begin search vBox url");
                while (string.IsNullOrEmpty(_vBoxControlManager.VBoxUrl))
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        return;
                    }
                    _vBoxControlManager.SearchvBoxDevices();

                    if (!string.IsNullOrEmpty(_vBoxControlManager.VBoxUrl))
                    {
                        break;
                    }

                    Thread.Sleep(3000);
                }

                // Reached only when both loops end without cancellation. A cancelled run returns
                // earlier and skips these retries.
                UltrasoundViewModel.RetryCommand.Execute(null);
                DicomViewModel.RetryCommand.Execute(null);
            }, cancelToken);
            IsSearching = false;
            SearchCommand.Description = "Search";

        }

        private void OnSearch(object obj)
        {
            if (IsSearching)
            {
                // Cancel only sets the token; the running loop sees it at its next check.
                _cancellationTokenSource.Cancel(false);
            }
            else
            {
                BeginSearchVBoxDevices();
            }
        }

        private void OnActiveChanged()
        {
            // Becoming inactive does not stop a running search; only activation while idle starts
            // one.
            if (Active && !IsSearching)
            {
                BeginSearchVBoxDevices();
            }
        }
    }
}
