// stubs/Host — the Android head's hold-to-talk part (HoldToTalkButtonRenderer with its RecordAudioButton) on the text
// screen, and the recorder stand-in it hands the button (the phone's microphone, which hears silence: the clip is a
// WAV file of silence as long as the button was held). `press N` starts recording, `release N` sends a clip of 0.6 to
// 59 seconds to the open chat (IMessageManager.OnRecordAudioFinished) or drops a shorter one; at 59 seconds the clip
// is sent by itself.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Mobile.Interface.Audio;
using Alsaren.vCloud.Mobile.View.Controls.Chat;
using Xamarin.Forms;

namespace Stubs.Host.Mobile
{
    public class AudioMediaRecorder : IAudioMediaRecorder
    {
        const int SampleRate = 8000;
        readonly Stopwatch _watch = new Stopwatch();

        public string AudioPath { get; private set; }

        public bool Start()
        {
            AudioPath = AudioPathHelper.GetAudioOutputPath(AudioType.wav);
            if (string.IsNullOrWhiteSpace(AudioPath))
                throw new DataException("Can't get store audio path.");
            _watch.Restart();
            return true;
        }

        /// <summary>Stops recording: the clip (16-bit mono PCM silence) is written to AudioPath.</summary>
        public void Finish()
        {
            if (string.IsNullOrEmpty(AudioPath))
                return;
            var samples = (int)(_watch.Elapsed.TotalSeconds * SampleRate);
            using (var writer = new BinaryWriter(File.Create(AudioPath)))
            {
                writer.Write("RIFF".ToCharArray()); writer.Write(36 + samples * 2); writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(16); writer.Write((short)1); writer.Write((short)1); writer.Write(SampleRate); writer.Write(SampleRate * 2);
                writer.Write((short)2); writer.Write((short)16); writer.Write("data".ToCharArray()); writer.Write(samples * 2);
                writer.Write(new byte[samples * 2]);
            }
            AudioPath = string.Empty;
        }

        public void Cancel()
        {
            var path = AudioPath;
            AudioPath = string.Empty;
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    public class HoldToTalk
    {
        readonly HoldToTalkButton _button;
        readonly AudioMediaRecorder _recorder = new AudioMediaRecorder();
        readonly Stopwatch _held = new Stopwatch();
        CancellationTokenSource _tooLong;
        bool _recording;

        HoldToTalk(HoldToTalkButton button)
        {
            _button = button;
            button.Text = TranslateHelper.Translate("HoldToTalk");
            button.AudioMediaRecorder = _recorder;
            // An incoming live chat request ends a recording and drops its clip.
            AppManager.Instance.GetManager<IChatLiveManager>().Recipient.ChatRequestArrived += (s, e) => Cancel();
        }

        /// <summary>The renderer's part: the button (with its recorder the first time it shows) as a screen item.</summary>
        public static IEnumerable<ScreenItem> Render(Xamarin.Forms.View view)
        {
            var button = (HoldToTalkButton)view;
            var holder = Holders.GetValue(button, b => new HoldToTalk(b));
            yield return new ScreenItem { Text = "button: " + button.Text + " (press N / release N)", Press = holder.Press, Release = holder.Release };
        }

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<HoldToTalkButton, HoldToTalk> Holders =
            new System.Runtime.CompilerServices.ConditionalWeakTable<HoldToTalkButton, HoldToTalk>();

        static bool IsChatting => AppManager.Instance.GetManager<IChatLiveManager>().IsChatting;

        void Press()
        {
            if (IsChatting)
            {
                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("CanNotUseWhenLiveCalling");
                return;
            }
            // A playing voice message stops, so the microphone does not hear it.
            AppManager.Instance.GetManager<IPlatformManager>().AudioPlayer.Stop();
            if (!_recorder.Start())
                return;
            _recording = true;
            _button.Text = TranslateHelper.Translate("ReleaseToSend");
            TextScreen.Status = TranslateHelper.Translate("SlideUpToCancel");
            _held.Restart();
            _tooLong = new CancellationTokenSource();
            Task.Delay(TimeSpan.FromSeconds(59), _tooLong.Token).ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
            {
                if (!_recording)
                    return;
                _recording = false;
                TextScreen.Status = TranslateHelper.Translate("AudioTimeTooLong");
                Finish();
            }), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        async void Release()
        {
            if (IsChatting)
            {
                Cancel();
                return;
            }
            _button.Text = TranslateHelper.Translate("HoldToTalk");
            if (!_recording)
                return;
            _recording = false;
            _tooLong.Cancel();
            if (_held.Elapsed.TotalSeconds < 0.6)
            {
                TextScreen.Status = TranslateHelper.Translate("AudioTimeTooShort");
                await Task.Delay(800);
                TextScreen.Status = null;
                _recorder.Cancel();
            }
            else
                Finish();
        }

        void Cancel()
        {
            _recording = false;
            _tooLong?.Cancel();
            _button.Text = TranslateHelper.Translate("HoldToTalk");
            TextScreen.Status = null;
            _recorder.Cancel();
        }

        async void Finish()
        {
            TextScreen.Status = null;
            var seconds = _held.Elapsed.TotalSeconds;
            var audioPath = _recorder.AudioPath;
            await Task.Run(() => _recorder.Finish());
            var messageManager = AppManager.Instance.GetManager<IMessageManager>();
            if (File.Exists(audioPath) && !string.IsNullOrWhiteSpace(messageManager.CurrentTableId))
                messageManager.OnRecordAudioFinished(new RecordAudioEventArgs(messageManager.CurrentTableId, (int)Math.Ceiling(seconds), audioPath));
            else
                Logger.WriteLineError($"Audio path is null or not exist:{audioPath}");
        }
    }
}
