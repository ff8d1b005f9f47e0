// Stands in for the Android head's device helpers (vCloud/Android/Utilities and Renderers): keyboard, contacts,
// camera, ringtone, audio routing and playback, the RTMP player/pusher SDKs and the TRTC room, and the toast.
// This machine has none of these devices: each keeps the state the app sets and raises what the app waits for;
// the camera takes its pictures from files (the host's `camera FILE` command).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using SkiaSharp;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Infrastructures;

#pragma warning disable CS0067 // events of devices this machine lacks are never raised
namespace Stubs.Host.Mobile
{
    public class HintMessageIndicator : IHintMessageIndicator
    {
        public static event Action<string> Shown;

        public void Show(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                Shown?.Invoke(TranslateHelper.Translate(message));
            }
        }
    }

    public class KeyboardHelper : IKeyboardHelper
    {
        public event EventHandler<double> KeyBoardHeightChanged;
        public SoftInputMode InputMode { get; private set; }
        public void HideKeyboard() => NotifyKeyBoardHeightChanged(0);
        public void ShowKeyboard() { }
        public void SetInputMode(SoftInputMode mode) => InputMode = mode;
        public void NotifyKeyBoardHeightChanged(double keyboardHeight) => KeyBoardHeightChanged?.Invoke(this, keyboardHeight);
    }

    public class ContactsHelper : IContactsHelper
    {
        public Task<IEnumerable<ContactInfo>> GetContacts() => Task.FromResult<IEnumerable<ContactInfo>>(new List<ContactInfo>());
    }

    public class CameraHelper : ICameraHelper
    {
        public static CameraHelper Current { get; private set; }
        public event EventHandler<CameraDatas> ImageCaptured;
        public int PreviewWidth { get; private set; }
        public int PreviewHeight { get; private set; }

        public CameraHelper()
        {
            Current = this;
        }

        public void Init(object view, int width, int height)
        {
            PreviewWidth = width;
            PreviewHeight = height;
        }

        public void SwitchCamera() { }

        // Hands the picture in the file to whoever listens, as BGRA rows like the device camera's frames.
        public bool Capture(string file)
        {
            using (var bitmap = SKBitmap.Decode(file)?.Copy(SKColorType.Bgra8888))
            {
                if (bitmap == null)
                {
                    return false;
                }

                var pixels = bitmap.Bytes;
                var handle = GCHandle.Alloc(pixels, GCHandleType.Pinned);
                try
                {
                    ImageCaptured?.Invoke(this, new CameraDatas(handle.AddrOfPinnedObject(), bitmap.RowBytes, bitmap.Width, bitmap.Height));
                }
                finally
                {
                    handle.Free();
                }

                return true;
            }
        }

        public void Dispose() { }
    }

    public class MediaHelper : IMediaHelper
    {
        public bool Playing { get; set; }
        public void PlaySound() => Playing = true;
        public void StopSound() => Playing = false;
    }

    public class AudioPlayHelper : IAudioPlayHelper
    {
        public bool IsSpeakerPlay { get; private set; } = true;
        public void SwitchPlayDevice() => IsSpeakerPlay = !IsSpeakerPlay;
        public void Dispose() { }
    }

    // No sound device: a voice message "plays" at once to its end.
    public class AudioPlayer : IAudioPlayer
    {
        public event EventHandler<string> AudioPlayCompletion;
        public event EventHandler<string> AudioPlayError;
        public event EventHandler<string> AudioStartPlay;
        public event EventHandler<string> AudioStopPlay;

        public void Play(string audioFilePath)
        {
            if (!System.IO.File.Exists(audioFilePath))
            {
                AudioPlayError?.Invoke(this, audioFilePath);
                return;
            }

            AudioStartPlay?.Invoke(this, audioFilePath);
            AudioPlayCompletion?.Invoke(this, audioFilePath);
        }

        public void Stop() => AudioStopPlay?.Invoke(this, null);
        public void Dispose() { }
    }

    public class PushHelper : IPushHelper
    {
        public ILivePusher CreatePusher(SmartPushConfiguration currentPushConfiguration, string screenLivePushUrl) => new LivePusher();
    }

    public class LivePlayManager : ILivePlayManager
    {
        public ILiveVideoPlayer ApplyPlayer(string liveVideoUrl) => new LiveVideoPlayer(liveVideoUrl);

        public ILivePusher CreatePusher(string url, string videoDeviceId, int audioDeviceId, AudioMode audioMode,
            LiveTalkingMode liveTalkingMode = LiveTalkingMode.Speech) => new LivePusher();

        public IRtcRoom CreateRtcRoom() => new RtcRoom();

        // As on Android: desktop-only pushers.
        public ILivePusher CreatWindowPusher(string url, int audioDeviceId, IntPtr windoAddress) => throw new NotSupportedException();
        public ILivePusher CreateScreenPusher(string url, int audioDeviceId) => throw new NotSupportedException();
        public ILivePusher CreateRecorderPusher(string url, int audioDeviceId, IntPtr windoAddress) => throw new NotSupportedException();
    }

    // No decoder here: playing is reaching the stream's address (a connection to its host and port, 1935 for RTMP
    // when the address names none) and reading the stream stand-in's raw frames (width, height, RGBA pixels): Connected
    // and each frame as it arrives, Disconnected when the stream ends, ConnectionFail when the address can't be reached,
    // Stop on stop.
    public class LiveVideoPlayer : ILiveVideoPlayer
    {
        private readonly string _url;
        private TcpClient _connection;
        public LiveVideoPlayer(string url) => _url = url;
        public ScreenStatus Orientation { get; set; }
        public PlayType PlayType { get; set; }
        public bool IsMute { get; set; }
        public bool IsPlaying { get; set; }
        public int Buffer { get; set; }
        public event EventHandler<LiveStatusData> StatusChanged;
        public event EventHandler<VideoFrameData> VideoFrameReceived;

        public void Play()
        {
            IsPlaying = true;
            var connection = _connection = new TcpClient();
            Task.Run(async () =>
            {
                var connected = false;
                try
                {
                    var address = new Uri(_url);
                    await connection.ConnectAsync(address.Host, address.Port > 0 ? address.Port : 1935);
                    var stream = connection.GetStream();
                    while (true)
                    {
                        var frame = await ReadFrameAsync(stream);
                        if (!connected)
                            Report(connection, LiveStatus.Connected);
                        connected = true;
                        if (connection == _connection)
                            VideoFrameReceived?.Invoke(this, frame);
                    }
                }
                catch (Exception)
                {
                    Report(connection, connected ? LiveStatus.Disconnected : LiveStatus.ConnectionFail);
                }
            });
        }

        /// <summary>Reads a raw frame of the stream stand-ins: width, height, RGBA pixels.</summary>
        internal static async Task<VideoFrameData> ReadFrameAsync(NetworkStream stream)
        {
            var size = new byte[8];
            await stream.ReadExactlyAsync(size);
            int width = BitConverter.ToInt32(size, 0), height = BitConverter.ToInt32(size, 4);
            var pixels = new byte[width * height * 4];
            await stream.ReadExactlyAsync(pixels);
            return new VideoFrameData(width, height, pixels, null);
        }

        // Only the connection playing now reports.
        private void Report(TcpClient connection, LiveStatus status)
        {
            if (connection == _connection)
                StatusChanged?.Invoke(this, new LiveStatusData(status, _url));
        }

        public void Stop()
        {
            IsPlaying = false;
            _connection?.Dispose();
            _connection = null;
            StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.Stop, _url));
        }

        public void SwitchUrl(string url) { }
        public void SetRecordParameter(string recordingDirectory, int maxFileSize, string filePrefix, bool attachDateTime, bool autoRecord = true) { }
        public void SetPublisher(ILivePusher pusher) { }
        public void Record() { }
        public void StopRecord() { }
        public void Dispose() => Stop();
    }

    public class LivePusher : ILivePusher
    {
        public bool EnablePreview { get; set; }
        public bool EnableScreen { get; set; }
        public bool EnableWindow { get; set; }
        public bool IsMute { get; set; }
        public event EventHandler<VideoFrameData> PreviewImageReceived;
        public event EventHandler<LiveStatusData> StatusChanged;
        public void Start() { }
        public void AddImageData(object buffer, int width, int height, int bytesPerRow) { }
        public void SwitchCamera() { }
        public void SetRecordParameter(string recordingDirectory, int maxFileSize, string filePrefix, bool attachDateTime) { }
        public void Record() { }
        public void PauseRecord(bool isPause) { }
        public void StopRecord() { }
        public void Dispose() { }
    }

    // A call's room on the server's RTC service, on the server's host (the phone's server setting) at the port the server
    // names as the call's app id: entering names the room and the signature; once the call's other member is in the
    // room too, the service sends that member's id and, in a video call, its camera's raw frames, each reported as that
    // member's remote frame; the room's end reports the member's leaving.
    public class RtcRoom : IRtcRoom
    {
        private TcpClient _connection;
        public event EventHandler<VideoFrameData> LocalVideoFrameArrived;
        public event EventHandler<VideoFrameData> LocalVideoScreenFrameArrived;
        public event EventHandler<RemoteVideoFrameData> RemoteVideoFrameArrived;
        public event EventHandler<RemoteVideoFrameData> RemoteVideoScreenFrameArrived;
        public event EventHandler<TRTCRoomErrorEnum> OnTRTCRoomEnterError;
        public event Action<string, int> RemoteUserLeaveRoomArrived;
        public event Action TryToReconnect;

        public void Enter(string accountId, bool isChat, int integerRoomId, LiveTalkingMode mode, string userSign, int appId)
        {
            var connection = _connection = new TcpClient();
            Task.Run(async () =>
            {
                string other = null;
                try
                {
                    var server = AppManager.Instance.GetManager<IClientServerConfigManager>().ServerConfig.DedaultServerUrl.ServerAddress;
                    await connection.ConnectAsync(server.Split(':')[0], appId);
                    var stream = connection.GetStream();
                    await stream.WriteAsync(Encoding.UTF8.GetBytes($"{integerRoomId} {userSign}\n"));
                    var id = new List<byte>();
                    for (var b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
                        id.Add(b >= 0 ? (byte)b : throw new EndOfStreamException());
                    other = Encoding.UTF8.GetString(id.ToArray());
                    while (true)
                        RemoteVideoFrameArrived?.Invoke(this, new RemoteVideoFrameData(other) { Data = await LiveVideoPlayer.ReadFrameAsync(stream) });
                }
                catch (Exception) { }
                if (other != null && connection == _connection)
                    RemoteUserLeaveRoomArrived?.Invoke(other, 0);
            });
        }

        public void ShareScreen() { }
        public void EndShareScreen() { }

        public void Exit()
        {
            var connection = _connection;
            _connection = null;
            connection?.Dispose();
        }

        public void ConnectRoom(uint roomId, string terminalId) { }
        public void SwitchCamera() { }
        public void Mute(string userId, bool isMute) { }
        public void DisConnectRoom() { }
        public void MuteVideo(bool mute) { }
    }
}
