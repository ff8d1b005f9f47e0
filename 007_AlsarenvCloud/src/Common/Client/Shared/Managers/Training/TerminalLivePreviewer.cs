/*
 * Builds the list of live sources a training preview can show, made of local camera devices and
 * online terminals that have terminal live enabled, and lets the user step through them.
 * RefreshDataSource fills the list and restores the previously saved source, falling back to the
 * first entry. ChangeDevice picks the next entry from the type currently shown, and each list
 * wraps over to the other type. When the selection changes, the chosen Id and type are written to
 * the system parameters and DataSource is switched between one reused push model for cameras and
 * one reused play model for terminals.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Parameters = Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class TerminalLivePreviewer : BasePreviewer
    {
        /// <summary>
        /// Supplies the terminal list that RefreshDataSource filters by online state and the live
        /// flag.
        /// </summary>
        private readonly ILiveUSManager _liveUsManager;
        /// <summary>
        /// Holds the Id of the selected source, whether it is a camera or a terminal;
        /// RefreshDataSource reads it to restore the selection, and OnCurrentDataSourceInfoChanged
        /// writes it.
        /// </summary>
        private readonly Parameters.StringParameter _terminalParameter;
        private readonly Parameters.EnumStringParameter _terminalLiveDataSourceType;
        /// <summary>
        /// One instance is kept for the object's lifetime, so ChangeDevice can compare
        /// DataSource.LiveModel to it by reference to tell that a camera is being shown.
        /// </summary>
        private readonly PushLive _pusher;
        private readonly PlayLive _player;

        public TerminalLivePreviewer()
        {
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _terminalParameter = systemManager.GetParameter<Parameters.StringParameter>("CaptureCard");
            _terminalLiveDataSourceType = systemManager.GetParameter<Parameters.EnumStringParameter>("TerminalLiveDataSourceType");
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _pusher = new PushLive();
            _player = new PlayLive();
        }

        /// <summary>
        /// Only the push model receives the configuration; the play model used for terminals is not
        /// given it.
        /// </summary>
        public override void SetPushConfiguration(SmartDevicePushConfiguration smartDevicePushConfiguration)
        {
            _pusher.SetPushConfiguration(smartDevicePushConfiguration);
        }

        public override void ChangeDevice()
        {
            // With no live model yet, nothing has been selected, so selection starts from the
            // first camera and falls back to the first terminal.
            if (DataSource.LiveModel == null)
            {
                TryFindFirstInputDevice();
                return;
            }

            if (DataSource.LiveModel == _pusher)
            {
                TryFindNextInputDevice();
            }
            else
            {
                TryFindNextTermimalLiveDevice();
            }
        }

        /// <summary>
        /// Steps to the next terminal in list order. From the last terminal it moves to the first
        /// camera, or back to the first terminal when there are no cameras. For example, with
        /// terminals [T1, T2] and the current Id T2, index 1 equals Count - 1, so the first camera
        /// is chosen.
        /// </summary>
        private void TryFindNextTermimalLiveDevice()
        {
            var terminals = DataSourceInfos.Where(x => x.LiveDataSourceType == LiveDataSourceType.TerminalLive).ToList();
            var deviceId = DataSource.DeviceId;
            var currentTerminal = terminals.FirstOrDefault(x => x.Id == deviceId);

            if (currentTerminal != null)
            {
                var currentIndex = terminals.IndexOf(currentTerminal);
                if (currentIndex == terminals.Count - 1)
                {
                    TryPreferSelectInputDevice(terminals);
                }
                else
                {
                    CurrentDataSourceInfo = terminals.ElementAt(currentIndex + 1);
                }
            }
            else
            {
                var devices = DataSourceInfos.Where(x => x.LiveDataSourceType == LiveDataSourceType.VideoInputDevice).ToList();
                var device = devices.FirstOrDefault();
                if (device != null)
                {
                    CurrentDataSourceInfo = device;
                }
                else
                {
                    var terminal = terminals.FirstOrDefault();
                    if (terminal != null)
                    {
                        CurrentDataSourceInfo = terminal;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the last terminal. It prefers the first camera and only then returns to the
        /// head of the terminal list, so the cycle covers every source. If both lists are empty,
        /// the selection stays unchanged.
        /// </summary>
        private void TryPreferSelectInputDevice(List<LiveDataSourceInfo> terminals)
        {
            var devices = DataSourceInfos.Where(x => x.LiveDataSourceType == LiveDataSourceType.VideoInputDevice).ToList();
            var device = devices.FirstOrDefault();
            if (device != null)
            {
                CurrentDataSourceInfo = device;
            }
            else
            {
                var terminal = terminals.FirstOrDefault();
                if (terminal != null)
                {
                    CurrentDataSourceInfo = terminal;
                }
            }
        }

        /// <summary>
        /// Mirrors TryFindNextTermimalLiveDevice for cameras. With cameras [A, B] and the current
        /// Id B, B is the last entry, so the first terminal is chosen, or A again when no terminal
        /// is available.
        /// </summary>
        private void TryFindNextInputDevice()
        {
            var devices = DataSourceInfos.Where(x => x.LiveDataSourceType == LiveDataSourceType.VideoInputDevice).ToList();
            var deviceId = DataSource.DeviceId;
            var currentDevice = devices.FirstOrDefault(d => d.Id == deviceId);

            if (currentDevice != null)
            {
                var currentIndex = devices.IndexOf(currentDevice);
                if (currentIndex == devices.Count - 1)
                {
                    TryPreferSelectTerminal(devices);
                }
                else
                {
                    CurrentDataSourceInfo = devices.ElementAt(currentIndex + 1);
                }
            }
            else
            {
                var device = devices.FirstOrDefault();
                if (device != null)
                {
                    CurrentDataSourceInfo = device;
                }
                else
                {
                    var terminals = DataSourceInfos.Where(x => x.LiveDataSourceType == LiveDataSourceType.TerminalLive).ToList();
                    var terminal = terminals.FirstOrDefault();
                    if (terminal != null)
                    {
                        CurrentDataSourceInfo = terminal;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the last camera and prefers the first terminal. It falls back to the head of
        /// the camera list, which is never empty when this is called.
        /// </summary>
        private void TryPreferSelectTerminal(List<LiveDataSourceInfo> devices)
        {
            var terminals = DataSourceInfos.Where(x => x.LiveDataSourceType == LiveDataSourceType.TerminalLive).ToList();
            var terminal = terminals.FirstOrDefault();
            if (terminal != null)
            {
                CurrentDataSourceInfo = terminal;
            }
            else
            {
                var device = devices.FirstOrDefault();
                if (device != null)
                {
                    CurrentDataSourceInfo = device;
                }
            }
        }

        private void TryFindFirstInputDevice()
        {
            var devices = DataSourceInfos.Where(x => x.LiveDataSourceType == LiveDataSourceType.VideoInputDevice).ToList();
            var device = devices.FirstOrDefault();
            if (device != null)
            {
                CurrentDataSourceInfo = device;
            }
            else
            {
                var terminals = DataSourceInfos.Where(x => x.LiveDataSourceType == LiveDataSourceType.TerminalLive).ToList();
                var terminal = terminals.FirstOrDefault();
                if (terminal != null)
                {
                    CurrentDataSourceInfo = terminal;
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole source list, with cameras first and terminals after, so the first
        /// entry is a camera whenever one exists.
        /// </summary>
        protected override void RefreshDataSource()
        {
            var info = new List<LiveDataSourceInfo>();

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var deviceManager = platformManager.DeviceManager;

            var deviceInfos = deviceManager.CameraDevices.ToList();
            foreach (var cameraDeviceInfo in deviceInfos)
            {
                info.Add(new LiveDataSourceInfo(LiveDataSourceType.VideoInputDevice, cameraDeviceInfo.Id, cameraDeviceInfo.Name));
            }

            var terminals = _liveUsManager.Terminals.Where(x => x.IsOnline).ToList();
            foreach (var terminal in terminals)
            {
                // Online terminals that do not have terminal live enabled are left out and cannot
                // be selected.
                if(terminal.TerminalLiveEnabled)
                    info.Add(new LiveDataSourceInfo(LiveDataSourceType.TerminalLive, terminal.Id, terminal.TerminalDisplayName));
            }
            DataSourceInfos = info;
            // Restores the source saved in the parameter by matching its Id. If no entry matches,
            // the first entry is used, and the value is null when the list is empty.
            CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault(x => x.Id == _terminalParameter.Value);
            if (CurrentDataSourceInfo == null)
            {
                CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault();
            }
        }

        protected override void OnCurrentDataSourceInfoChanged(LiveDataSourceInfo e)
        {
            Logger.WriteLineInfo("ChangeDevice audit - OnCurrentDataSourceInfoChanged begin");
            var value = e.Id;

            // Saving the Id and the type here lets the next RefreshDataSource restore this same
            // source.
            _terminalParameter.Value = value;
            _terminalLiveDataSourceType.Value = e.LiveDataSourceType.ToString();
            DataSource.DeviceId = value;
            // The source type decides the model: a camera is pushed by _pusher and a terminal
            // stream is played by _player, and ChangeDevice later relies on this choice.
            if (e.LiveDataSourceType == LiveDataSourceType.VideoInputDevice)
            {
                DataSource.LiveModel = _pusher;
            }

            if (e.LiveDataSourceType == LiveDataSourceType.TerminalLive)
            {
                DataSource.LiveModel = _player;
            }
            Logger.WriteLineInfo("ChangeDevice audit - OnCurrentDataSourceInfoChanged end");
            // The base handler runs only after DeviceId and LiveModel have been updated.
            base.OnCurrentDataSourceInfoChanged(e);
        }
    }
}
