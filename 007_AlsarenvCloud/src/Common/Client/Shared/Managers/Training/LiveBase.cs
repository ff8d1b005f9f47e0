/*
 * Abstract base for a live video model that holds live, URL and enabled state and raises events
 * when each changes. It also forwards status updates and preview frames to subscribers. Subclasses
 * hook the protected On… methods, and Dispose stops the live state and clears the URL, which fires
 * the usual change callbacks.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public abstract class LiveBase : ILiveModel, IDisposable
    {
        private bool _isLive;
        private string _liveUrl;
        private bool _isEnabled;

        public event EventHandler EnabledStateChanged;
        public event EventHandler<LiveStatusData> VideoStatusChanged;
        public event EventHandler<VideoFrameData> PreviewImageReceived;
        public event EventHandler AfterLiveStopped;
        public event EventHandler BeforeLiveStarted;

        protected IPlatformManager PlatformManager { get; private set; }

        /// <summary>
        /// On an actual change, OnIsLiveChanging runs before the field is written and
        /// OnIsLiveChanged after it. By default they raise BeforeLiveStarted and AfterLiveStopped
        /// on every change, whether to true or to false.
        /// </summary>
        public bool IsLive
        {
            get { return _isLive; }
            set
            {
                if (_isLive == value) return;
                OnIsLiveChanging();
                _isLive = value;
                OnIsLiveChanged();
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

        /// <summary>
        /// Unchanged values are ignored; OnLiveUrlChanged is empty here so subclasses can react to
        /// a new URL.
        /// </summary>
        public string LiveUrl
        {
            get { return _liveUrl; }
            set
            {
                if (_liveUrl == value) return;
                _liveUrl = value;
                OnLiveUrlChanged();
            }
        }

        protected virtual void OnLiveUrlChanged()
        {

        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value) return;
                _isEnabled = value;
                EnabledStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Discription { get; set; }

        /// <summary>
        /// Models start enabled; the platform manager is taken from the application's manager
        /// registry.
        /// </summary>
        protected LiveBase()
        {
            _isEnabled = true;
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// Raises the event with this model as sender, not the sender passed in.
        /// </summary>
        protected void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            VideoStatusChanged?.Invoke(this, e);
        }

        protected virtual void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(this, e);
        }

        public virtual void Dispose()
        {
            IsLive = false;
            LiveUrl = string.Empty;
        }
    }
}
