/*
 * Holds the shared state of a live video source (live flag, URL, enabled flag and description) and
 * turns changes to that state, plus forwarded video callbacks, into public events. Derived classes
 * pass data from their own handlers through the protected On… methods, which re-raise it with this
 * object as sender. They may also override the virtual hooks to react to URL or live-state
 * changes. Disposal resets the live flag and URL through their setters, so the usual change events
 * still fire.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using System;
using Alsaren.vCloud.Common.Client.Managers.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public abstract class LiveBase : ILiveModel, IDisposable
    {
        private bool _isLive;
        public event EventHandler EnabledStateChanged;
        public event EventHandler<LiveStatusData> VideoStatusChanged;
        public event EventHandler<VideoFrameData> PreviewImageReceived;
        public event EventHandler<RefreshStatus> RefreshCaseHappened;
        public event EventHandler AfterLiveStopped;
        public event EventHandler BeforeLiveStarted;
        protected IPlatformManager PlatformManager { get; private set; }
        /// <summary>
        /// Both hooks run on every change, in either direction: BeforeLiveStarted is raised before
        /// the field is written and AfterLiveStopped after it. Setting the same value raises
        /// nothing.
        /// </summary>
        public bool IsLive
        {
            get
            {
                return _isLive;
            }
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
        protected virtual void OnIsLiveChanged()
        {
            RaiseOnIsLiveChanged();
        }
        protected void RaiseOnIsLiveChanged()
        {
            AfterLiveStopped?.Invoke(this, EventArgs.Empty);
        }
        protected virtual void OnIsLiveChanging()
        {
            RaiseIsLiveChanging();
        }
        protected void RaiseIsLiveChanging()
        {
            BeforeLiveStarted?.Invoke(this, EventArgs.Empty);
        }
        private string _liveUrl;
        public string LiveUrl
        {
            get
            {
                return _liveUrl;
            }
            set
            {
                if (_liveUrl != value)
                {
                    _liveUrl = value;
                    OnLiveUrlChanged();
                }
            }
        }
        protected virtual void OnLiveUrlChanged()
        {

        }
        private bool _isEnabled;
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    EnabledStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        public string Discription { get; set; }

        /// <summary>
        /// The platform manager is resolved from AppManager.Instance here, so it must be registered
        /// before any derived instance is created. New instances start enabled.
        /// </summary>
        protected LiveBase()
        {
            _isEnabled = true;
            this.PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// The (sender, e) signature lets this be attached directly to another component's event.
        /// The sender passed on is always this object, not the original one.
        /// </summary>
        protected void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            VideoStatusChanged?.Invoke(this, e);
        }

        protected virtual void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(this, e);
        }

        protected virtual void OnRefreshCaseHappend(object sender, RefreshStatus e)
        {
            RefreshCaseHappened?.Invoke(this, e);
        }

        public virtual void Dispose()
        {
            IsLive = false;
            LiveUrl = string.Empty;
        }
    }
}
