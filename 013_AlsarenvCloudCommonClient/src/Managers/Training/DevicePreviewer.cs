/*
 * Builds the list of video preview sources, which are local cameras and, when requested, online
 * terminals with live enabled, and tracks the selected source. The selected source's id and type
 * are written back to the given configuration parameters. Every change of list or selection is
 * announced through events. Setting IsActive to true refreshes the sources and starts a background
 * loop. That loop reports preview status from whether PostFrameData delivered a frame within each
 * 500 ms wait. Setting IsActive to false announces that the preview stopped and cancels the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class DevicePreviewer : IVideoPreviewer
    {
        private IList<LiveDataSourceInfo> _dataSourceInfos = new List<LiveDataSourceInfo>();
        private bool _isActive;
        private bool _needTerminalDevices;
        private readonly ILiveUSManager _liveUsManager;
        private readonly StringParameter _deviceParameter;
        private readonly EnumStringParameter _terminalLiveDataSourceType;
        private LiveDataSourceInfo _currentDataSourceInfo;
        private CancellationTokenSource _tokenSource;
        /// <summary>
        /// Set by PostFrameData and consumed by the check loop, so each signal marks one frame
        /// arriving in time.
        /// </summary>
        private AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Last reported status; VideoStatusChanged fires only when it differs.
        /// </summary>
        private LiveStatus _currentStatus;

        public DevicePreviewer(StringParameter deviceParameter,bool needTerminalDevices, EnumStringParameter dataSourceType = null)
        {
            _deviceParameter = deviceParameter;
            _needTerminalDevices = needTerminalDevices;
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _terminalLiveDataSourceType = dataSourceType;
        }

        public event EventHandler<VideoFrameData> PreviewImageReceived;

        public event EventHandler<LiveStatus> VideoStatusChanged;

        public IList<LiveDataSourceInfo> DataSourceInfos
        {
            get => _dataSourceInfos;

            set
            {
                // Equals here falls back to reference comparison for a plain List, so every new
                // list raises DataSourceChanged, even one with the same items.
                if (!Equals(_dataSourceInfos, value))
                {
                    _dataSourceInfos = value;
                    OnDataSourceChanged(_dataSourceInfos);
                }
            }
        }

        public LiveDataSourceInfo CurrentDataSourceInfo
        {
            get => _currentDataSourceInfo;
            set
            {
                // Reference comparison: the new objects made by each refresh count as a change.
                // Setting null stores null but raises nothing.
                if (!ReferenceEquals(_currentDataSourceInfo, value))
                {
                    _currentDataSourceInfo = value;
                    OnCurrentDataSourceInfoChanged(CurrentDataSourceInfo);
                }
            }
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    if (_isActive)
                    {
                        // Order matters: sources and selection are rebuilt before the check loop
                        // starts.
                        RefreshDevices();
                        StartCheckThread();
                    }
                    else
                    {
                        // Reports the preview as stopped for the current source, using
                        // CameraDevice as the type when nothing is selected.
                        DeviceChanged?.Invoke(this, new DeviceChangedArgs(false, _currentDataSourceInfo?.Id, _currentDataSourceInfo?.LiveDataSourceType ?? LiveDataSourceType.CameraDevice));
                        StopCheckThread();
                    }
                }
            }
        }

        public void ChangeDevice()
        {
            // Steps to the next source by Id, wrapping from the last to the first; with no current
            // source, or one no longer listed, the first is taken. Example: [A, B, C] with C
            // current selects A. An empty list gives null.
            var dataSourceInfos = DataSourceInfos.ToList();
            var deviceId = _currentDataSourceInfo?.Id;
            var current = dataSourceInfos.FirstOrDefault(d => d.Id == deviceId);
            if (current != null)
            {
                int index = dataSourceInfos.IndexOf(current);
                if (index == dataSourceInfos.Count - 1)
                {
                    CurrentDataSourceInfo = dataSourceInfos.FirstOrDefault();
                }
                else
                {
                    CurrentDataSourceInfo = dataSourceInfos.ElementAt(index + 1);
                }
            }
            else
            {
                CurrentDataSourceInfo = dataSourceInfos.FirstOrDefault();
            }
        }

        public event EventHandler<IList<LiveDataSourceInfo>> DataSourceChanged;

        public event EventHandler<LiveDataSourceInfo> CurrentDataSourceInfoChanged;

        public event EventHandler<DeviceChangedArgs> DeviceChanged;

        public void ChangeDevice(LiveDataSourceInfo dataSourceInfo)
        {
            CurrentDataSourceInfo = dataSourceInfo;
        }

        private void RefreshDevices()
        {
            var currentDataSourceInfos = new List<LiveDataSourceInfo>();
            // Cameras are added before terminals, so the first-entry fallback below prefers a
            // camera.
            var devices = AppManager.Instance.GetManager<IPlatformManager>().DeviceManager.CameraDevices.ToList();
            foreach (var cameraDeviceInfo in devices)
            {
                currentDataSourceInfos.Add(new LiveDataSourceInfo(LiveDataSourceType.CameraDevice, cameraDeviceInfo.Id, cameraDeviceInfo.Name));
            }

            if (_needTerminalDevices)
            {
                var terminalInfos = _liveUsManager.Terminals.Where(x => x.IsOnline).ToList();
                foreach (var terminalInfo in terminalInfos)
                {
                    if (terminalInfo.TerminalLiveEnabled)
                    {
                        currentDataSourceInfos.Add(new LiveDataSourceInfo(LiveDataSourceType.TerminalRecordingDevice, terminalInfo.Id, terminalInfo.TerminalDisplayName));
                    }
                }
            }
         
            DataSourceInfos = currentDataSourceInfos;
            // Restores the source whose Id matches the saved parameter value, else falls back to
            // the first entry.
            CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault(x => x.Id == _deviceParameter.Value);

            if (CurrentDataSourceInfo == null)
            {
                CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault();
            }
        }

        private void OnDataSourceChanged(IList<LiveDataSourceInfo> e)
        {
            DataSourceChanged?.Invoke(this, e);
        }

        private void OnCurrentDataSourceInfoChanged(LiveDataSourceInfo e)
        {
            if (e == null)
            {
                return;
            }
            // The old id and type are read before the parameters are overwritten. The old type is
            // CameraDevice when there is no type parameter or its value does not parse.
            var oldId = _deviceParameter.Value;
            var oldType = LiveDataSourceType.CameraDevice;
            if (Enum.TryParse(_terminalLiveDataSourceType?.Value, out LiveDataSourceType result))
            {
                oldType = result;
            }
            if (_terminalLiveDataSourceType != null)
            {
                _terminalLiveDataSourceType.Value = e.LiveDataSourceType.ToString();
            }
            var deviceId = e.Id;
            _deviceParameter.Value = deviceId;
            CurrentDataSourceInfoChanged?.Invoke(this, e);
            // Reselecting the same id reports an empty old id, so the event carries no separate
            // previous device.
            if (oldId == deviceId)
            {
                oldId = string.Empty;
            }
            DeviceChanged?.Invoke(this, new DeviceChangedArgs(true, deviceId, e.LiveDataSourceType, oldId, oldType));
        }

        public void PostFrameData(VideoFrameData data)
        {
            // Signals the check loop before handlers run, so a slow handler does not delay the
            // frame being counted.
            _autoResetEvent.Set();
            PreviewImageReceived?.Invoke(this, data);
        }

        private void StartCheckThread()
        {
            // A previous loop that is still running is cancelled and its token source disposed
            // before a new one replaces it.
            if (_tokenSource != null && !_tokenSource.IsCancellationRequested)
            {
                _tokenSource.Cancel();
                _tokenSource.Dispose();
            }

            ChangeVideoStatus(LiveStatus.PreviewInit);
            _tokenSource = new CancellationTokenSource();
            var token = _tokenSource.Token;
            // The token passed here means the body never runs if cancellation comes before the
            // task starts.
            System.Threading.Tasks.Task.Run(() =>
            {
                while (!token.IsCancellationRequested)
                {
                    // True when a frame was posted within 500 ms; otherwise the status becomes
                    // PreviewReciveFrameError until frames resume.
                    if (_autoResetEvent.WaitOne(500))
                    {
                       ChangeVideoStatus(LiveStatus.PreviewStarted);
                    }
                    else
                    {
                        ChangeVideoStatus(LiveStatus.PreviewReciveFrameError);
                    }
                }
                // On cancellation the loop leaves the status at PreviewStarted; the exit can take
                // up to one 500 ms wait.
                ChangeVideoStatus(LiveStatus.PreviewStarted);
            }, _tokenSource.Token);
        }

        private void StopCheckThread()
        {
            // Only requests cancellation; the token source is disposed on the next
            // StartCheckThread.
            _tokenSource?.Cancel();
        }

        /// <summary>
        /// Called both from the caller's thread and from the check loop's pool thread.
        /// </summary>
        private void ChangeVideoStatus(LiveStatus status)
        {
            if (_currentStatus != status)
            {
                _currentStatus = status;
                VideoStatusChanged?.Invoke(this, status);
            }
        }

        public event EventHandler<VideoFrameData> AuxiliaryImageReceived;
    }

    public class DeviceChangedArgs
    {
        public bool IsPreview { get; }

        public string DeviceId { get; }

        public LiveDataSourceType Type { get; }

        public string OldDeviceId { get; }

        public LiveDataSourceType OldType { get; }

        /// <summary>
        /// The defaults apply to the stop event raised when IsActive turns false, which passes no
        /// old device.
        /// </summary>
        public DeviceChangedArgs(bool isPreview, string deviceId, LiveDataSourceType type, string oldDeviceId="", LiveDataSourceType oldType = LiveDataSourceType.TerminalRecordingDevice)
        {
            IsPreview = isPreview;
            DeviceId = deviceId;
            Type = type;
            OldDeviceId = oldDeviceId;
            OldType = oldType;
        }
    }
}
