/*
 * Base for terminal live players: it holds the terminal, the feature source and a live status
 * watcher, and re-raises player status and frame events as its own terminal and camera events.
 * Subclasses create the actual players and attach or detach them in the two abstract hooks, which
 * the IsLive setter calls around every change. Frames passing through are stamped with the
 * terminal id and reported to the watcher with Watch.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Community;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    public abstract class UsLivePlayer : IUsLivePlayer
    {
        public event EventHandler<VideoFrameData> TerminalFrameDataReceived;
        public event EventHandler<VideoFrameData> CameraFrameDataReceived;

        public event EventHandler<LiveStatusData> TerminalVideoStatusChanged;
        public event EventHandler<LiveStatusData> CameraVideoStatusChanged;
        
        public event EventHandler<RefreshStatus> RefreshCaseHappend;
        
        public TerminalInfo Terminal { get; }
        private bool _isLive = false;
        /// <summary>
        /// Only a real change runs the hooks: OnIsLiveChanging sees the old value and
        /// OnIsLiveChanged the new one; e.g. false to true calls Changing while IsLive is false,
        /// then Changed while it is true. Setting the same value does nothing.
        /// </summary>
        public bool IsLive
        {
            get => _isLive;
            set
            {
                if (_isLive != value)
                {
                    OnIsLiveChanging();
                    _isLive = value;
                    OnIsLiveChanged();
                }
            }
        }
        public FeatureSource FeatureSource { get; }
        protected IPlatformManager PlatformManager;
        protected TerminalLiveStatusWatcher TerminalLiveStatusWatcher;
        
        public UsLivePlayer(TerminalInfo terminalInfo, FeatureSource featureSource)
        {
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Terminal = terminalInfo;
            FeatureSource = featureSource;
            var manager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // The watcher is fetched for this terminal's id from the client manager's live
            // watcher, and its refresh events are forwarded through RefreshCaseHappend.
            TerminalLiveStatusWatcher = manager.LiveWatcher.GetWatcher(FeatureSource.DartaCaseTrainning, terminalInfo.Id);
            TerminalLiveStatusWatcher.RefreshCaseHappened += OnRefreshCaseHappened;
        }

        /// <summary>
        /// Both carousel modes skip the watcher; StartWatch and StopWatch use the same test, so a
        /// watcher that was started is also the one that gets stopped.
        /// </summary>
        protected void StartWatch()
        {
            if (FeatureSource != FeatureSource.StandardCaseCarouselMode && FeatureSource != FeatureSource.SelfBuiltCaseCarouselMode)
            {
                TerminalLiveStatusWatcher.Start(false);
            }
        }

        protected void StopWatch()
        {
            if (FeatureSource != FeatureSource.StandardCaseCarouselMode && FeatureSource != FeatureSource.SelfBuiltCaseCarouselMode)
            {
                TerminalLiveStatusWatcher.Stop();
            }
        }
        
        private void OnRefreshCaseHappened(object sender, RefreshStatus e)
        {
            RefreshCaseHappend?.Invoke(sender, e);
        }

        protected abstract void OnIsLiveChanging();
        protected abstract void OnIsLiveChanged();
        
        /// <summary>
        /// Incoming frames are re-keyed to Terminal.Id before listeners see them, so listeners only
        /// ever receive the terminal's id as the key.
        /// </summary>
        protected void OnCameraFrameDataReceived(object sender, VideoFrameData e)
        {
            if (e.Key != Terminal.Id)
            {
                e.Key = Terminal.Id;
            }
            TerminalLiveStatusWatcher.Watch();
            CameraFrameDataReceived?.Invoke(sender, e);
        }

        protected void OnCameraVideoStatusChanged(object sender, LiveStatusData e)
        {
            CameraVideoStatusChanged?.Invoke(sender, e);
        }

        protected void OnTerminalFrameDataReceived(object sender, VideoFrameData e)
        {
            if(e.Key == null || e.Key != Terminal.Id)
            {
                e.Key = Terminal.Id;
            }
            TerminalLiveStatusWatcher.Watch();
            TerminalFrameDataReceived?.Invoke(sender, e);
        }

        protected void OnTerminalVideoStatusChanged(object sender, LiveStatusData e)
        {
            TerminalVideoStatusChanged?.Invoke(sender, e);
        }
    }
}
