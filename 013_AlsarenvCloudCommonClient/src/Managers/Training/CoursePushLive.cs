/*
 * Launches a separate PushApp helper process to push a course live stream, and shuts it down when
 * the live flag turns off. Commands go to the helper as "name=value" strings over a named control
 * pipe named after the helper's process id. After each write the code waits for a short reply, and
 * start or stop replies open or close per-stream data pipes, named from this process's id, whose
 * frames are raised as events. Adapter-type terminal sources also request and quit a live session
 * through the live manager. A background task polls every three seconds for the helper, relaunches
 * it if it has vanished, and replays the enabled flags and push state. Launch and shutdown bodies
 * are queued on _pushAppExecutor and commands on _cmdExecutor, and the control pipe is guarded by
 * _messageLocker.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// 课程推流直播
    /// </summary>
    public class CoursePushLive : LiveBase
    {
        /// <summary>
        /// Held by the launch and shutdown bodies queued in Start and Stop, so a relaunch from the
        /// check task cannot run at the same time as a shutdown.
        /// </summary>
        private readonly object _pusherLocker = new object();
        /// <summary>
        /// Guards _messagePipeClient and _messagePipeDisposed, which StartMessagePipe,
        /// StopMessagePipe and every queued SendMessage body read or replace.
        /// </summary>
        private readonly object _messageLocker = new object();

        #region data member

        /// <summary>
        /// Control pipe to the helper; null until StartMessagePipe connects it and set back to null
        /// by StopMessagePipe.
        /// </summary>
        private NamedPipeClientStream _messagePipeClient;
        /// <summary>
        /// Supplies the device, audio, background, region and rate values that GetArguments writes
        /// onto the helper's command line; several methods dereference it, so SetPushConfiguration
        /// must run first.
        /// </summary>
        private SmartMixPushConfiguration _pushConfiguration;
        /// <summary>
        /// Its Value is parsed into a LiveDataSourceType on every ChangeTerminal call.
        /// </summary>
        private readonly EnumStringParameter _terminalLiveDataSourceType;

        /// <summary>
        /// 命令执行器
        /// </summary>
        private SequenceExecutor<string> _cmdExecutor;

        /// <summary>
        /// Capture card parameter whose Value is passed to ChangeTerminal when a relaunched helper
        /// has the terminal enabled.
        /// </summary>
        private readonly StringParameter _terminalParameter;
        /// <summary>
        /// Last parsed source type, also sent as /p:type at launch; it keeps its default value
        /// until ChangeTerminal first runs.
        /// </summary>
        private LiveDataSourceType _dataSourceType;
        private readonly TerminalLiveStatusWatcher _terminalLiveStatusWatcher;
        /// <summary>
        /// Runs the bodies built in Start and Stop, each passed its success callback (or null) as
        /// the argument.
        /// </summary>
        private SequenceExecutor<Action> _pushAppExecutor;
        /// <summary>
        /// Adapter device whose TerminalLive session is currently open; empty when there is none,
        /// and every path that quits that session clears it.
        /// </summary>
        private string _deviceId;
        /// <summary>
        /// Id of this process, used as the prefix of every data pipe name and passed to the helper
        /// as /p:pid.
        /// </summary>
        private int _currentProcessId;
        /// <summary>
        /// Id of the last helper launched, which also names the control pipe; 0 means stopped,
        /// which makes SendMessage drop commands and ends the check loop.
        /// </summary>
        private int _pushAppProcessId;
        /// <summary>
        /// These cached flags are only sent when their value changes, and the check task replays
        /// the true ones after a relaunch.
        /// </summary>
        private bool _enableScreen;
        private bool _enableCamera;
        private bool _enableTerminal;
        private bool _isMute;
        /// <summary>
        /// Set by StartPush and cleared by StopPush so a relaunched helper is told to push again.
        /// </summary>
        private bool _isPushing;
        /// <summary>
        /// True after StopMessagePipe and false again once a new client is created; while true,
        /// SendMessage drops commands instead of retrying them.
        /// </summary>
        private bool _messagePipeDisposed;
        /// <summary>
        /// Cancels the check task; replaced each time StartCheckThread runs.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;
        private string _guestPullUrl;
        #endregion

        #region public method
        /// <summary>
        /// 是否开启桌面
        /// </summary>
        public bool EnableScreen
        {
            get { return _enableScreen; }
            set
            {
                // Sends only on a real change, so assigning the current value causes no pipe
                // traffic; string.Format renders the bool as "True" or "False", e.g.
                // "<EnableScreen>=True".
                if (_enableScreen != value)
                {
                    SendMessage(string.Format("{0}={1}", Constants.EnableScreen, value));
                    _enableScreen = value;
                }
            }
        }

        /// <summary>
        /// 是否开启摄像头
        /// </summary>
        public bool EnableCamera
        {
            get { return _enableCamera; }
            set
            {
                if (_enableCamera != value)
                {
                    SendMessage(string.Format("{0}={1}", Constants.EnableCamera, value));
                    _enableCamera = value;
                }
            }
        }

        /// <summary>
        /// 是否开启终端
        /// </summary>
        public bool EnableTerminal
        {
            get { return _enableTerminal; }
            set
            {
                if (_enableTerminal != value)
                {
                    SendMessage(string.Format("{0}={1}", Constants.EnableTerminal, value));
                    _enableTerminal = value;
                }
            }
        }

        /// <summary>
        /// 是否静音
        /// </summary>
        public bool IsMute
        {
            get
            {
                return _isMute;
            }
            set
            {
                if (_isMute != value)
                {
                    SendMessage(string.Format("{0}={1}", Constants.IsMute, value));
                    _isMute = value;
                }
            }
        }

        /// <summary>
        /// Sends "GuestAcceptedInvitement=&lt;url&gt;|&lt;width&gt;|&lt;height&gt;", with width and
        /// height passed as the caller's strings.
        /// </summary>
        public void SetGuestPullUrl(string pullUrl ,string width,string height)
        {
            _guestPullUrl = pullUrl;
            SendMessage("GuestAcceptedInvitement="+_guestPullUrl+"|"+width+"|"+height);
        }

        /// <summary>
        /// A bare command with no "=value" part.
        /// </summary>
        public void StopGuestPullUrl()
        {
            SendMessage("StopGuestPullUrl");
        }
        #endregion

        #region event
        /// <summary>
        /// 视频预览界面
        /// </summary>
        public event EventHandler<VideoFrameData> CameraImageReceived;

        /// <summary>
        /// Raised for each frame read from the PreviewCamera data pipe.
        /// </summary>
        public event EventHandler<VideoFrameData> CameraPreviewImageReceived;

        /// <summary>
        /// Raised for each frame read from the PreviewTerminal data pipe.
        /// </summary>
        public event EventHandler<VideoFrameData> TerminalPreviewImageReceived;

        /// <summary>
        /// Raised after a launch finds the helper running and StartMessagePipe has returned, just
        /// before the check task starts.
        /// </summary>
        public event EventHandler PushAppStarted;

        #endregion

        #region constructor
        /// <summary>
        /// Reads two system parameters and the TerminalLive watcher from AppManager, so the system
        /// and client managers must be registered before an instance is built.
        /// </summary>
        public CoursePushLive()
        {
            Process currentProcess = Process.GetCurrentProcess();
            _currentProcessId = currentProcess.Id;

            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _terminalLiveDataSourceType = systemManager.GetParameter<EnumStringParameter>(Constants.TerminalLiveDataSourceType);
            _terminalParameter = systemManager.GetParameter<StringParameter>(Constants.CaptureCard);

            var ivCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _terminalLiveStatusWatcher = ivCloudClientManager.LiveWatcher.GetWatcher(FeatureSource.TerminalLive, "");

            _cmdExecutor = new SequenceExecutor<string>("CmdExecutor");
            _pushAppExecutor = new SequenceExecutor<Action>("PushAppExecutor");
        }
        #endregion

        #region public method
        /// <summary>
        /// 设置推流配置
        /// </summary>
        /// <param name="pushConfiguration"></param>
        public void SetPushConfiguration(SmartMixPushConfiguration pushConfiguration)
        {
            _pushConfiguration = pushConfiguration;
        }

        /// <summary>
        /// Changes only the stored configuration; no message is sent, so a running helper sees the
        /// change through ChangeAudioIndex or at its next launch.
        /// </summary>
        public void UpdatePushConfigurationAudioMode(bool isMix)
        {

            _pushConfiguration.SetPCSpeakerParameter(isMix);
        }
        #endregion

        #region private method

        #region Live
        /// <summary>
        /// Runs before IsLive flips. When live is about to end, the check task is cancelled first
        /// so it cannot relaunch the helper that Stop is about to kill, and then the shutdown is
        /// queued.
        /// </summary>
        protected override void OnIsLiveChanging()
        {
            try
            {
                if (IsLive)
                {
                    _cancelTokenSource?.Cancel();
                    Stop();

                }

                base.OnIsLiveChanging();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(String.Format(@"Stop live {0} error:{1}", LiveUrl, ex));
            }
        }

        /// <summary>
        /// Runs after IsLive flips. When live has just begun, the launch is queued, and its success
        /// callback raises PushAppStarted and then starts the check task.
        /// </summary>
        protected override void OnIsLiveChanged()
        {
            try
            {
                if (IsLive)
                {
                    Logger.WriteLineInfo(@"Start live " + LiveUrl);

                    Start(
                        () =>
                        {
                            PushAppStarted?.Invoke(this, EventArgs.Empty);
                            StartCheckThread();
                        });
                }

                base.OnIsLiveChanged();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(String.Format(@"Start live {0} error:{1}", LiveUrl, ex));
            }

        }

        /// <summary>
        /// 开始推流
        /// </summary>
        public void StartPush()
        {
            // The flag is set before sending, so a relaunch still replays StartPush even if this
            // command was dropped.
            _isPushing = true;
            SendMessage(Constants.StartPush);
        }

        /// <summary>
        /// 停止推流
        /// </summary>
        public void StopPush()
        {
            // Besides telling the helper to stop, this quits any open adapter TerminalLive session
            // and clears _deviceId.
            _isPushing = false;
            SendMessage(Constants.StopPush);
            CloseLive(_deviceId, FeatureSource.TerminalLive);
            _deviceId = string.Empty;
        }

        #endregion

        #region change 
        /// <summary>
        /// 切换摄像头
        /// </summary>
        /// <param name="cameraId"></param>
        public void ChangeCamera(string cameraId)
        {
            SendMessage(Constants.CameraDeviceId + "=" + cameraId);
        }

        /// <summary>
        /// 切换终端
        /// </summary>
        /// <param name="deviceId"></param>
        public void ChangeTerminal(string deviceId)
        {
            // The source type is read fresh on each call. For Adapter, a blank id quits the
            // current session, and a new id quits the old one and requests a fresh one. For
            // example, with _deviceId "A" and a call for "B", CloseLive("A") runs, then
            // RequestLive("B"), then "<TerminalInfo>=B|..." is sent. The same id again does
            // nothing.
            _dataSourceType = ParseLiveDataSourceType();

            if (_dataSourceType == LiveDataSourceType.Adapter)
            {
                if (string.IsNullOrWhiteSpace(deviceId))
                {
                    CloseLive(_deviceId, FeatureSource.TerminalLive);
                    _deviceId = string.Empty;
                }
                else if (_deviceId != deviceId)
                {
                    if (!string.IsNullOrEmpty(_deviceId))
                    {
                        CloseLive(_deviceId, FeatureSource.TerminalLive);
                    }

                    // Set before the request, so if RequestLive fails and returns empty, a repeat
                    // call with this id still does nothing.
                    _deviceId = deviceId;
                    string data = RequestLive(deviceId, FeatureSource.TerminalLive);
                    SendMessage(Constants.TerminalInfo + "=" + data);
                }
            }
            else
            {
                // Non-adapter sources are opened by the helper from the id itself, and any adapter
                // session left over is quit.
                SendMessage(Constants.TerminalDeviceId + "=" + deviceId);
                CloseLive(_deviceId, FeatureSource.TerminalLive);
                _deviceId = string.Empty;
            }
        }

        /// <summary>
        /// Only acts while an adapter session is open: it restarts the watcher, then quits and
        /// re-requests the session and sends the new description.
        /// </summary>
        public void RestartTerminal()
        {
            if (!string.IsNullOrEmpty(_deviceId))
            {
                _terminalLiveStatusWatcher.Start(false);

                CloseLive(_deviceId, FeatureSource.TerminalLive);
                string data = RequestLive(_deviceId, FeatureSource.TerminalLive);
                SendMessage(Constants.TerminalInfo + "=" + data);
            }
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        /// <param name="courseConfig"></param>
        public void InifConfig(CourseConfig courseConfig)
        {
            _pushConfiguration.SetConfig(courseConfig);
        }

        /// <summary>
        /// 输出设备改变，通知PushApp重新获取通道
        /// </summary>
        public void ChangeAudioIndex()
        {
            // Sends "<AudioIndex>=<device index>,<audio mode>" taken from the stored
            // configuration.
            SendMessage(string.Format("{0}={1},{2}", Constants.AudioIndex, _pushConfiguration.AudioDeviceIndex, _pushConfiguration.AudioMode));
        }

        /// <summary>
        /// 设置背景图片
        /// </summary>
        /// <param name="path"></param>
        public void SetBackgroundImage(string path)
        {
            // Setters in this region update the stored configuration as well as the running
            // helper, so the values survive a relaunch through GetArguments.
            _pushConfiguration.BackgroundPath = path;
            SendMessage(Constants.BackgroundPath + "=" + path);
        }

        /// <summary>
        /// 设置摄像头区域
        /// </summary>
        /// <param name="cameraRegion"></param>
        public void SetCameraRegion(CameraRegion cameraRegion)
        {
            _pushConfiguration.Region = cameraRegion;
            SendMessage(string.Format("{0}={1}", Constants.CameraRegion, cameraRegion));
        }

        /// <summary>
        /// 设置推流帧率
        /// </summary>
        /// <param name="rate"></param>
        public void SetPushImageRate(double rate)
        {
            _pushConfiguration.ImageRate = rate;
            SendMessage(string.Format("{0}={1}", Constants.ImageRate, rate));
        }
        #endregion

        #region preview
        /// <summary>
        /// 预览摄像头
        /// </summary>
        /// <param name="preview"></param>
        /// <param name="id"></param>
        public void PreviewCamera(bool preview, string id)
        {
            // Starting always sends a stop for the same id first, so a preview already open for
            // that id is restarted.
            if (preview)
            {
                SendMessage(Constants.StopPreviewCamera + "=" + id);
                SendMessage(Constants.StartPreviewCamera + "=" + id);
            }
            else
            {
                SendMessage(Constants.StopPreviewCamera + "=" + id);
            }
        }

        /// <summary>
        /// 预览终端
        /// </summary>
        /// <param name="preview"></param>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="oldDeviceId"></param>
        /// <param name="oldType"></param>
        public void PreviewTerminal(bool preview, string id, LiveDataSourceType type, string oldDeviceId, LiveDataSourceType oldType)
        {
            // Messages take the form "<cmd>=<type>,<id or description>", with the enum name as
            // type. When starting, the old preview is stopped and its adapter preview session quit
            // before the new one is opened. Adapter previews send the RequestLive description
            // instead of the bare id, and ProcessingMessage splits that description again when an
            // error reply comes back.
            if (preview)
            {
                SendMessage(string.Format("{0}={1},{2}", Constants.StopPreviewTerminal, oldType, oldDeviceId));
                if (!string.IsNullOrEmpty(oldDeviceId) && oldType == LiveDataSourceType.Adapter)
                {
                    CloseLive(oldDeviceId, FeatureSource.TerminalPreviewLive);
                }

                if (type == LiveDataSourceType.Adapter)
                {
                    string data = RequestLive(id, FeatureSource.TerminalPreviewLive);
                    SendMessage(string.Format("{0}={1},{2}", Constants.StartPreviewTerminal, type, data));
                }
                else
                {
                    SendMessage(string.Format("{0}={1},{2}", Constants.StartPreviewTerminal, type, id));

                }
            }
            else
            {
                // Stopping quits the TerminalPreviewLive session only for adapter sources; other
                // types are closed by the helper alone.
                SendMessage(string.Format("{0}={1},{2}", Constants.StopPreviewTerminal, type, id));
                if (type == LiveDataSourceType.Adapter)
                {
                    CloseLive(id, FeatureSource.TerminalPreviewLive);
                }
            }
        }
        #endregion

        public void ResetConfig()
        {
            // Passes null to SetConfig on the stored configuration.
            _pushConfiguration.SetConfig(null);
        }

        #region PushAPP

        /// <summary>
        /// 启动PushApp
        /// </summary>
        private void Start(Action successAction)
        {
            string pushAppPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PushApp.exe");
            // If the executable is missing, nothing is queued, so the success callback never runs
            // and no check task starts.
            if (!File.Exists(pushAppPath))
            {
                Logger.WriteLineError(@"Training Push App Not Found!");
                return;
            }

            PlatformManager.DeviceManager?.UpdateLiveTalkingDevices();
            _pushAppExecutor.Add((action) =>
            {
                lock (_pusherLocker)
                {
                    try
                    {
                        Logger.WriteLineInfo(@"Open PushAPP");
                        bool pushAppExist = false;
                        int count = 0;
                        // Each pass launches another helper and then checks by name, so a PushApp
                        // left from an earlier pass also counts. If none ever appears, count
                        // climbs 0 to 5 over five failed passes, and the sixth launch hits the
                        // count check and breaks, giving six launches in all.
                        do
                        {
                            string arguments = GetArguments();
                            Logger.WriteLineInfo(@"Send Arguments:" + arguments);

                            Process process = new Process
                            {
                                StartInfo =
                                {
                                    FileName = pushAppPath,
                                    CreateNoWindow = true,
                                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                                    UseShellExecute = false,
                                    WindowStyle = ProcessWindowStyle.Hidden,
                                    RedirectStandardInput = true,
                                    Arguments = arguments
                                },
                            };

                            process.Start();
                            // Overwritten on every launch, so the control pipe name follows the
                            // most recently launched process.
                            _pushAppProcessId = process.Id;
                            pushAppExist = Process.GetProcessesByName("PushApp").Any();

                            if (count >= 5)
                            {
                                
                                Logger.WriteLineError(@"Start Push App Max Retry Time,Exit!");
                                break;
                            }

                            //上一次没有启动推流工具，再次重启PushApp
                            if (!pushAppExist && count < 5)
                            {
                                count++;
                                Logger.WriteLineError(string.Format("Can not find PushApp,Retry Count:{0}", count));
                                Thread.Sleep(1000);
                            }
                        } while (!pushAppExist);

                        // Only a found helper gets a control pipe and the success callback;
                        // otherwise _pushAppProcessId keeps the id of the last launch.
                        if (pushAppExist)
                        {
                            StartMessagePipe();
                            action?.Invoke();
                            Logger.WriteLineInfo(@"Open PushAPP Success");
                        }                       

                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format(@"Start Push Error:{0}", ex));
                    }

                    return true;
                }
            }, successAction);
        }



        /// <summary>
        /// 停止PushAPP
        /// </summary>
        private void Stop()
        {
            // Order matters here. Release closes the data pipes and the terminal session, Kill is
            // queued, and then the control pipe is closed. After a one-second pause every
            // remaining PushApp process is killed. The finally block zeroes the process id, which
            // drops later commands and ends the check loop.
            _pushAppExecutor.Add((action) =>
            {
                lock (_pusherLocker)
                {
                    try
                    {
                        Logger.WriteLineInfo(@"Close PushAPP");
                        //停止管道，断开链接
                        Release();
                        SendMessage(Constants.Kill);

                        StopMessagePipe();
                        Thread.Sleep(1000);
                        KillPushApps();
                        Logger.WriteLineInfo(@"Close PushAPP Success");
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineInfo(string.Format("Stop Push Error:{0}", ex));
                    }
                    finally
                    {
                        _pushAppProcessId = 0;
                    }

                    return true;
                }
            }, null);
        }
        #endregion

        #region IPC

        /// <summary>
        /// 启动消息管道
        /// </summary>
        private void StartMessagePipe()
        {
            try
            {
                lock (_messageLocker)
                {
                    // An existing client is reused, so repeated calls after a successful connect
                    // do nothing.
                    if (_messagePipeClient == null)
                    {
                        _messagePipeDisposed = false;
                        // Pipe on the local machine, named by the helper's process id in decimal.
                        _messagePipeClient = new NamedPipeClientStream(".", _pushAppProcessId.ToString(),
                            PipeDirection.InOut, PipeOptions.WriteThrough, TokenImpersonationLevel.Impersonation);
                        _messagePipeClient.Connect(5000);
                        Logger.WriteLineInfo(@"Start Message Pipe Success!");
                    }
                }
            }
            catch (TimeoutException tex)
            {
                // A connect that exceeds 5000 ms kills every PushApp process; a running check task
                // then sees none and relaunches.
                Logger.WriteLineWarn(string.Format(@"Start Message Pipe TimeOut:{0}", tex));
                KillPushApps();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(@"Start Message Pipe Error:{0}", ex));
            }
        }

        /// <summary>
        /// 停止消息管道
        /// </summary>
        private void StopMessagePipe()
        {
            try
            {
                lock (_messageLocker)
                {
                    if (_messagePipeClient != null)
                    {
                        // The flag is set before closing so any queued SendMessage body that runs
                        // afterwards drops its command instead of retrying.
                        _messagePipeDisposed = true;
                        _messagePipeClient.Close();
                        _messagePipeClient.Dispose();
                        _messagePipeClient = null;
                        Logger.WriteLineInfo(@"Stop Message Pipe Success!");
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(@"Stop Message Pipe Error:{0}", ex));
            }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="message"></param>
        private void SendMessage(string message)
        {
            // Each command is queued on _cmdExecutor. The body runs under _messageLocker: it
            // writes the UTF-8 bytes, waits for the pipe to drain, then reads one reply of up to
            // 100 bytes and passes it, together with the command, to ProcessingMessage. Commands
            // are dropped when no helper has started or the pipe has been disposed.
            _cmdExecutor.Add((msg) =>
            {
                try
                {
                    lock (_messageLocker)
                    {
                        if (_pushAppProcessId == 0)
                        {
                            Logger.WriteLineWarn(@"Training Push App Not Started!Message:" + message);
                            return true;
                        }

                        if (_messagePipeDisposed)
                        {
                            Logger.WriteLineWarn(@"Message Pipe Has Disposed!Message:" + message);
                            return true;
                        }

                        if (_messagePipeClient != null && _messagePipeClient.IsConnected)
                        {
                            Logger.WriteLineInfo("[CMD] " + msg);
                            byte[] writeData = Encoding.UTF8.GetBytes(msg);
                            _messagePipeClient.Write(writeData, 0, writeData.Length);
                            _messagePipeClient.Flush();
                            _messagePipeClient.WaitForPipeDrain();

                            byte[] readData = new byte[100];
                            int nRead = _messagePipeClient.Read(readData, 0, readData.Length);
                            if (nRead > 0)
                            {
                                string result = Encoding.UTF8.GetString(readData, 0, nRead);
                                ProcessingMessage(result,msg);
                            }
                        }
                        else if (IsLive && !_messagePipeDisposed)
                        {
                            // Not yet connected while still live: after 500 ms the same command is
                            // queued again, repeating until the pipe connects, live ends or the
                            // pipe is disposed.
                            Logger.WriteLineWarn(@"ReSend Message:" + message);
                            Thread.Sleep(500);
                            SendMessage(message);
                        }

                    }
                }
                catch (IOException ioEx)
                {
                    Logger.WriteLineWarn(string.Format(@"Send Message Warning:{0},{1}", message, ioEx));
                    // A pipe I/O failure kills every PushApp process, leaving recovery to the
                    // check task.
                    KillPushApps();
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format(@"Send Message Error:{0},{1}", message, ex));
                }
                return true;
            }, message);
        }

        /// <summary>
        /// 处理返回消息
        /// </summary>
        /// <param name="receiveMessage"></param>
        /// <param name="sendMessage"></param>
        private void ProcessingMessage(string receiveMessage,string sendMessage)
        {
            // The first matching branch wins. Start replies carry "<cmd>=<width>|<height>" and
            // open a data pipe "<this pid>_<kind>" of that size with its frame handler, and stop
            // replies close it. Size replies resize an existing pipe, while status and error
            // replies must match exactly. A parse exception here reaches the general catch in
            // SendMessage and is logged.
            if (receiveMessage.StartsWith(Constants.StartMix))
            {
                Logger.WriteLineInfo(@"Start Mix View");
                StartPipe(_currentProcessId + "_" + Constants.Mix, receiveMessage, OnPreviewImageReceived);
            }
            else if (receiveMessage.StartsWith(Constants.StopMix))
            {
                Logger.WriteLineInfo(@"Stop Mix View");
                StopPipe(_currentProcessId + "_" + Constants.Mix, OnPreviewImageReceived);
            }
            else if (receiveMessage.StartsWith(Constants.StartCamera))
            {
                Logger.WriteLineInfo(@"Start Camera View");
                StartPipe(_currentProcessId + "_" + Constants.Camera, receiveMessage, OnCameraDataReceived);
            }
            else if (receiveMessage.StartsWith(Constants.StopCamera))
            {
                Logger.WriteLineInfo(@"Stop Preview Camera View");
                StopPipe(_currentProcessId + "_" + Constants.Camera, OnCameraDataReceived);
            }
            else if (receiveMessage.StartsWith(Constants.StartPreviewCamera))
            {
                Logger.WriteLineInfo(@"Start Preview Camera View");
                StartPipe(_currentProcessId + "_" + Constants.PreviewCamera, receiveMessage, OnPreviewCameraDataReceived);
            }
            else if (receiveMessage.StartsWith(Constants.StopPreviewCamera))
            {
                Logger.WriteLineInfo(@"Stop Preview Camera View");
                StopPipe(_currentProcessId + "_" + Constants.PreviewCamera, OnPreviewCameraDataReceived);
            }
            else if (receiveMessage.StartsWith(Constants.StartPreviewTerminal))
            {
                Logger.WriteLineInfo(@"Start Preview Terminal View");
                StartPipe(_currentProcessId + "_" + Constants.PreviewTerminal, receiveMessage, OnPreviewTerminalDataReceived);
            }
            else if (receiveMessage.StartsWith(Constants.StopPreviewTerminal))
            {
                Logger.WriteLineInfo(@"Stop Preview Terminal View");
                StopPipe(_currentProcessId + "_" + Constants.PreviewTerminal, OnPreviewTerminalDataReceived);
            }
            else if (receiveMessage.StartsWith(Constants.CameraSize))
            {
                Size size = GetSize(receiveMessage);
                Logger.WriteLineInfo(string.Format("Change Camera Size :{0}", size));
                DataPipeServerManager.Instance.Resize(_currentProcessId + "_" + Constants.Camera, size.Width, size.Height);
            }
            else if (receiveMessage.StartsWith(Constants.TerminalSize))
            {
                Size size = GetSize(receiveMessage);
                Logger.WriteLineInfo(string.Format("Change Terminal Size :{0}", size));
                DataPipeServerManager.Instance.Resize(_currentProcessId + "_" + Constants.Terminal, size.Width, size.Height);
            }
            else if (receiveMessage == Constants.TerminalStatus + "=" + Constants.True)
            {
                Logger.WriteLineInfo(@"Start Terminal Status Pipe");
                StartTerminalStatusPipe(Constants.TerminalStatus);
            }
            else if (receiveMessage == Constants.TerminalStatus + "=" + Constants.False)
            {
                Logger.WriteLineInfo(@"Stop Terminal Status Pipe");
                StopTerminalStatusPipe(Constants.TerminalStatus);
            }
            else if (receiveMessage == Constants.GuestPullStatus + "=" + Constants.True)
            {
                Logger.WriteLineInfo(@"Start GuestPull Status Pipe");
                StartTerminalStatusPipe(Constants.TerminalStatus);
            }
            else if (receiveMessage == Constants.GuestPullStatus + "=" + Constants.False)
            {
                Logger.WriteLineInfo(@"Stop GuestPull Status Pipe");
                StopTerminalStatusPipe(Constants.TerminalStatus);
            }
            else if (receiveMessage == Constants.Error)
            {
                Logger.WriteLineWarn(@"Receive Error");
                // On an error after a terminal preview start, the device id is recovered from the
                // sent command. For example, "<StartPreviewTerminal>=Adapter,D1|2|url|..." gives
                // the text after '=', then its second comma-separated item cut at '|', which is
                // "D1". The code then sends "<TerminalResolution>=D1".
                if(sendMessage.StartsWith(Constants.StartPreviewTerminal))
                {
                    Logger.WriteLineInfo(@"Get Terminal Resolution Error,Retry!");
                    string[] arrCmd = sendMessage.Split('=')[1].Split(',');
                    string data = arrCmd[1].Split('|')[0];
                    SendMessage(Constants.TerminalResolution+"="+data);
                }
            }
            else
            {
                Logger.WriteLineInfo(@"Receive Message:" + receiveMessage);
            }
        }

        /// <summary>
        /// 启动管道
        /// </summary>
        /// <param name="pipeName"></param>
        /// <param name="receiveMessage"></param>
        /// <param name="handdler"></param>
        private void StartPipe(string pipeName, string receiveMessage, EventHandler<VideoFrameData> handdler)
        {
            // Only subscribes and starts when the manager returns a pipe; a null result leaves
            // nothing to undo.
            Size size = GetSize(receiveMessage);
            var pipeLine = DataPipeServerManager.Instance.StartPipe(pipeName, size.Width, size.Height);
            if (pipeLine != null)
            {
                pipeLine.ImageDataReceived += handdler;
                pipeLine.Start();
                Logger.WriteLineInfo(@"Start Pipe " + pipeName + " Success");
            }
        }

        /// <summary>
        /// 停止管道
        /// </summary>
        /// <param name="pipeName"></param>
        /// <param name="handdler"></param>
        private void StopPipe(string pipeName, EventHandler<VideoFrameData> handdler)
        {
            // Only pipes of type ImageDataPipeLine are unsubscribed and disposed. Release calls
            // this for every kind whether open or not, and the null result simply skips.
            var pipeLine = DataPipeServerManager.Instance.StopPipe(pipeName) as ImageDataPipeLine;
            if (pipeLine != null)
            {
                pipeLine.ImageDataReceived -= handdler;
                pipeLine.Dispose();
                Logger.WriteLineInfo(@"Stop Pipe " + pipeName + " Success");
            }

        }

        /// <summary>
        /// 开启终端管道
        /// </summary>
        /// <param name="constants"></param>
        private void StartTerminalStatusPipe(string constants)
        {
            // Opens the status pipe "<this pid>_<name>". Each chunk it receives feeds the watcher
            // through OnTerminalActived, and the watcher is subscribed and started only if the
            // pipe opened.
            string pipeName = _currentProcessId + "_" + constants;
            var pipeLine = DataPipeServerManager.Instance.StartPipe(pipeName, 1);
            if (pipeLine != null)
            {
                pipeLine.DataReceived += OnTerminalActived;
                pipeLine.Start();
                Logger.WriteLineInfo(@"Start Pipe " + pipeName + " Success");
                _terminalLiveStatusWatcher.RefreshCaseHappened += OnRefreshCaseHappend;
                _terminalLiveStatusWatcher.Start(false);
            }
        }

        /// <summary>
        /// 停止终端管道
        /// </summary>
        /// <param name="constants"></param>
        private void StopTerminalStatusPipe(string constants)
        {
            // Reverses StartTerminalStatusPipe: it unsubscribes the handlers, disposes the pipe
            // and stops the watcher, but only when a pipe was returned.
            string pipeName = _currentProcessId + "_" + constants;
            var pipeLine = DataPipeServerManager.Instance.StopPipe(pipeName);
            if (pipeLine != null)
            {
                pipeLine.DataReceived -= OnTerminalActived;
                pipeLine.Dispose();
                Logger.WriteLineInfo(@"Stop Pipe " + pipeName + " Success");
                _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappend;
                _terminalLiveStatusWatcher.Stop();
            }
        }

        #endregion

        /// <summary>
        /// 收到终端数据激活检测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        private void OnTerminalActived(object sender, byte[] data)
        {
            // Each chunk read from the status pipe counts as a sign of activity for the watcher.
            _terminalLiveStatusWatcher.Watch();
        }

        private void OnPreviewCameraDataReceived(object sender, VideoFrameData e)
        {
            CameraPreviewImageReceived?.Invoke(this, e);
        }

        private void OnPreviewTerminalDataReceived(object sender, VideoFrameData e)
        {
            TerminalPreviewImageReceived?.Invoke(this, e);
        }

        private void OnCameraDataReceived(object sender, VideoFrameData e)
        {
            CameraImageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// 获取大小
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private Size GetSize(string str)
        {
            // Parses "<cmd>=<width>|<height>"; for example "X=1280|720" gives 1280 by 720. A reply
            // with no '=', no '|' or a non-numeric part throws.
            string[] arrCmd = str.Split('=')[1].Split('|');
            int width = int.Parse(arrCmd[0]);
            int height = int.Parse(arrCmd[1]);
            Logger.WriteLineInfo(String.Format(@"Receive:{0},{1}", width, height));
            return new Size(width, height);
        }

        /// <summary>
        /// 转换终端输入源
        /// </summary>
        /// <returns></returns>
        private LiveDataSourceType ParseLiveDataSourceType()
        {
            // On a failed parse the out value is the enum's default, which is returned after the
            // error is logged.
            if (!Enum.TryParse(_terminalLiveDataSourceType.Value, out LiveDataSourceType dataSourceType))
            {
                Logger.WriteLineError(@"TryParse LiveDataSourceType " + _terminalLiveDataSourceType.Value + @" error");
            }

            return dataSourceType;
        }

        /// <summary>
        /// 请求直播
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        private string RequestLive(string deviceId, FeatureSource source)
        {
            try
            {
                // On success it returns a pipe-separated description: device id, protocol as an
                // int, terminal URL, the two enabled flags, the merge flag, terminal width and
                // height, then camera width and height. A null result or an exception yields an
                // empty string, which callers still send as the value.
                var ret = AppManager.Instance.GetManager<ILiveUSManager>().UltrasonicMachineLive.RequestLive(deviceId,
                    source, string.Empty, string.Empty, true, false);
                if (ret != null)
                {
                    return
                        $@"{deviceId}|{(int)ret.LiveProtocol}|{ret.TerminalUrl}|{ret.TerminalLiveEnabled}|{ret.CameraLiveEnabled}|{ret.IsMergeChannel}|{ret.TerminalWidth}|{ret.TerminalHeight}|{ret.CameraWidth}|{ret.CameraHeight}";
                    
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(@"Request Live Error:{0}", ex));
            }

            return string.Empty;
        }

        /// <summary>
        /// 关闭直播
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="source"></param>
        private void CloseLive(string deviceId, FeatureSource source)
        {
            try
            {
                // A blank id does nothing, so callers may pass a cleared _deviceId freely.
                if (!string.IsNullOrWhiteSpace(deviceId))
                {
                    AppManager.Instance.GetManager<ILiveUSManager>().UltrasonicMachineLive.QuitLive(deviceId, source);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(@"Close Live Error:{0}", ex));
            }
        }

        /// <summary>
        /// 开启监测进程状态线程
        /// </summary>
        private void StartCheckThread()
        {
            Logger.WriteLineInfo("Start Check Push App Exist!");
            // Any earlier check task is cancelled before a new token is created, so only one loop
            // keeps polling.
            if (_cancelTokenSource != null && !_cancelTokenSource.IsCancellationRequested)
            {
                _cancelTokenSource.Cancel();
                _cancelTokenSource.Dispose();
                _cancelTokenSource = null;
                Logger.WriteLineInfo("Exist Check Thread,Cancel");
            }

            _cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancelTokenSource.Token;
            Task.Run(() =>
            {
                // The loop reads its own captured token, so after replacement a previous loop that
                // is still running stops at its next check.
                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        // Zero means Stop has run, so the loop ends instead of relaunching.
                        if (_pushAppProcessId == 0)
                        {
                            Logger.WriteLineInfo("PushApp Has Been Closed,Stop Check Thread!");
                            break;
                        }

                        var processes = Process.GetProcessesByName("PushApp");
                        // No helper found: the data pipes, terminal session and control pipe are
                        // released, then a launch is queued whose callback replays the cached
                        // state. The current loop keeps running without starting a second one.
                        if (!processes.Any())
                        {
                            Logger.WriteLineInfo(@"PushApp Not Started!Restart it!");
                            Release();
                            StopMessagePipe();                     
                            Start(() =>
                            {
                                Logger.WriteLineInfo(@"Reset Push App Config!");
                                if (EnableCamera)
                                {
                                    SendMessage(string.Format("{0}={1}", Constants.EnableCamera, true));
                                }

                                if (EnableTerminal)
                                {
                                    // Release has just cleared _deviceId, so for adapter sources
                                    // this requests a fresh session for the capture card device.
                                    ChangeTerminal(_terminalParameter.Value);
                                    SendMessage(string.Format("{0}={1}", Constants.EnableTerminal, true));
                                }
 
                                if (EnableScreen)
                                {
                                    SendMessage(string.Format("{0}={1}", Constants.EnableScreen, true));
                                }

                                if (_isPushing)
                                {
                                    StartPush();
                                }
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format(@"Check Push App Error:{0}", ex));
                    }
                    finally
                    {
                        // The pause is in finally, so errors and the break path also wait three
                        // seconds.
                        Thread.Sleep(3000);
                    }
                }
                Logger.WriteLineError(@"Check Thread Stoped");
            }, _cancelTokenSource.Token);
        }

        /// <summary>
        /// 杀死所有实例
        /// </summary>
        private void KillPushApps()
        {
            // Kills every process named PushApp, not only the one launched here, and repeats each
            // second until none remain.
            while (true)
            {
                var processes = Process.GetProcessesByName("PushApp");
                if (!processes.Any())
                {
                    break;
                }
                foreach (var process in processes)
                {
                    process.Kill();
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Closes the status pipe and all four frame pipes and quits the adapter terminal session;
        /// it runs before the control pipe is closed in both shutdown and relaunch.
        /// </summary>
        private void Release()
        {
            StopTerminalStatusPipe(Constants.TerminalStatus);
            StopPipe(_currentProcessId + "_" + Constants.Mix, OnPreviewImageReceived);
            StopPipe(_currentProcessId + "_" + Constants.Camera, OnCameraDataReceived);
            StopPipe(_currentProcessId + "_" + Constants.PreviewCamera, OnPreviewCameraDataReceived);
            StopPipe(_currentProcessId + "_" + Constants.PreviewTerminal, OnPreviewTerminalDataReceived);
            CloseLive(_deviceId, FeatureSource.TerminalLive);
            _deviceId = string.Empty;
        }

        private string GetArguments()
        {
            // Builds /p:key="value" switches from the log path, this process id, LiveUrl, the
            // stored configuration and the last parsed source type, so all of these must be set
            // before a launch.
            string logPath = Path.Combine(PlatformManager.VCloudFolder, Constants.TrainingPushAppLog);

            return
                $@"/p:plp=""{logPath}"" /p:pid=""{_currentProcessId}"" /p:pushurl=""{LiveUrl}"" /p:adp=""{
                        _pushConfiguration.AudioDeviceIndex
                    }"" /p:cid=""{_pushConfiguration.CameraDeviceId}"" /p:tid=""{_pushConfiguration.TerminalDeviceId
                    }"" /p:type=""{_dataSourceType}"" /p:mode=""{_pushConfiguration.AudioMode}"" /p:bp=""{
                        _pushConfiguration.BackgroundPath
                    }"" /p:region=""{_pushConfiguration.Region}"" /p:rate=""{_pushConfiguration.ImageRate}""";
        }
        #endregion
    }
}
