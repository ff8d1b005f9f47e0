/*
 * Base for live player view models: it exposes the wrapped IUsLivePlayer, its terminal, and the
 * terminal and camera video statuses. Changing IsLive calls OnLiveChanging while the old value is
 * still in place, then OnLiveChanged with the new value. This lets subclasses detach handlers when
 * leaving live and attach them when entering. While live, terminal frames are forwarded through
 * TerminalFrameDataReceived and terminal status changes are applied on the main dispatcher.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces.Helpers;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public abstract class UsLivePlayerViewModelBase : ViewModel
    {
        #region Fields
        protected readonly IPlatformManager PlatformManager;
        protected readonly IvCloudClientManager VCloudClientManager;
        private bool _isLive;
        private LiveStatus _terminalVideoStatus;
        private LiveStatus _cameraVideoStatus;
        private string _positionOnCollection = null;
        #endregion

        #region public Event handler

        public event EventHandler<VideoFrameData> TerminalFrameDataReceived;

        #endregion

        #region public Property
        public TerminalInfo Terminal => LivePlayer.Terminal;
        public bool IsLive
        {
            get => _isLive;
            set
            {
                if (_isLive != value)
                {
                    // Example: going from false to true runs OnLiveChanging with false, which
                    // detaches nothing, then OnLiveChanged with true, which attaches the handlers.
                    // The reverse order detaches them.
                    OnLiveChanging();
                    _isLive = value;
                    OnPropertyChanged(() => IsLive);
                    OnLiveChanged();
                }
            }
        }
        /// <summary>
        /// Used to present the position on the collection for IsTerminalLive.
        /// </summary>
        public string PositionOnCollection
        {
            get => _positionOnCollection;
            set
            {
                // Unlike the other properties, this one notifies on every set, even when the value
                // is unchanged.
                _positionOnCollection = value;
                OnPropertyChanged(() => PositionOnCollection);
            }
        }


        public LiveStatus TerminalVideoStatus
        {
            get => _terminalVideoStatus;
            set
            {
                if (_terminalVideoStatus != value)
                {
                    _terminalVideoStatus = value;
                    OnPropertyChanged(() => TerminalVideoStatus);
                }
            }
        }

        public LiveStatus CameraVideoStatus
        {
            get => _cameraVideoStatus;
            set
            {
                if (_cameraVideoStatus != value)
                {
                    _cameraVideoStatus = value;
                    OnPropertyChanged(() => CameraVideoStatus);
                }
            }
        }

        public IUsLivePlayer LivePlayer { get; }
        #endregion

        #region Constructor
        public UsLivePlayerViewModelBase(IUsLivePlayer player)
        {
            LivePlayer = player;
            // Taken from the terminal once, at construction.
            Description = player.Terminal.Description;
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }
        #endregion

        #region Event handler
        private void OnTerminalFrameDataReceived(object sender, VideoFrameData e)
        {
            // The player's sender is passed through unchanged, so subscribers see the original
            // source.
            TerminalFrameDataReceived?.Invoke(sender, e);
        }

        private void OnTerminalVideoStatusChanged(object sender, LiveStatusData e)
        {
            // The status is set through the main dispatcher rather than on the thread that raised
            // the event.
            PlatformManager.MainDispatcher.Invoke(() => TerminalVideoStatus = e.Status);
        }


        /// <summary>
        /// Empty hook that subclasses override to react to refresh progress.
        /// </summary>
        protected virtual void OnRefreshStatusChanged(RefreshStatusInfo refreshStatusInfo)
        {
        }
        #endregion


        protected virtual void OnLiveChanged()
        {
            // No prior removal is needed here because IsLive only calls this on a real change.
            // Each entry into live is therefore paired with one exit in OnLiveChanging.
            if (_isLive)
            {
                LivePlayer.TerminalFrameDataReceived += OnTerminalFrameDataReceived;
                LivePlayer.TerminalVideoStatusChanged += OnTerminalVideoStatusChanged;
            }
        }


        protected virtual void OnLiveChanging()
        {
            if (_isLive)
            {
                LivePlayer.TerminalFrameDataReceived -= OnTerminalFrameDataReceived;
                LivePlayer.TerminalVideoStatusChanged -= OnTerminalVideoStatusChanged;
            }
        }
    }
}
