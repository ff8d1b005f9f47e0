/*
 * Hold-to-talk button that records a voice message while it is pressed. A long click checks
 * permission and live-chat state, starts the recorder, shows the dialog and starts a background
 * loop that times the take and pushes volume levels to the dialog. Moving the finger switches
 * _state between Record and Cancel by its position. Lifting the finger sends the file, discards
 * it, or warns that it was too short. An incoming chat request, a live chat during the gesture, or
 * a take over 59 seconds also ends recording; _stopEvent stops the loop.
 */
using System;
using Android.Content;
using Android.Widget;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using System.Threading.Tasks;
using System.IO;
using Android.Views;
using vCloud.Android.Utilities;
using System.Threading;
using Android.Media;
using Log = Alsaren.IUS.Common.Log;

namespace vCloud.Android.Renderers.Audio
{
    internal class RecordAudioButton : Button
    {
        /// <summary>
        /// These pixels are subtracted from the button height to get the y line above which a move
        /// counts as cancel; see IsYReadyToCancel.
        /// </summary>
        const int YCancelOffset = -200;
        readonly AudioDialog _audioDialog;
        readonly AudioMediaRecorder _audioMediaRecorder;
        readonly IMessageManager _messageManager;
        /// <summary>
        /// Signalled to end the timing loop in DetectVolumeChange. TouchUp, CancelRecording and
        /// OnAccept set it.
        /// </summary>
        readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);
        /// <summary>
        /// Summed on the background loop and read on the UI thread by TouchUp and Finish.
        /// </summary>
        float _durationInSeconds;
        /// <summary>
        /// Reset means no take is in progress. Move events and TouchUp do nothing in that state.
        /// </summary>
        RecordAudioStatus _state = RecordAudioStatus.Reset;
        readonly IChatLiveManager _chatLiveManager;
        readonly IUIManager _uiManager;
        readonly IPlatformManager _platformManager;
        readonly Context _context;

        public AudioMediaRecorder AudioMediaRecorder => _audioMediaRecorder;

        public RecordAudioButton(Context context) : base(context)
        {
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            LongClick += RecordAudioLongClicked;
            _audioDialog = new AudioDialog(Context);
            _audioMediaRecorder = new AudioMediaRecorder();
            Text = TranslateHelper.Translate("HoldToTalk");
            // A chat request that arrives mid-recording cancels the take through OnAccept.
            _chatLiveManager.Recipient.ChatRequestArrived += OnAccept;
            _context = context;
        }

        void OnAccept(object sender, ChatInitiatorInfo e)
        {
            _stopEvent.Set();
            _state = RecordAudioStatus.Reset;
            _audioMediaRecorder.Cancel();
            _audioDialog.Dismiss();
        }

        async void RecordAudioLongClicked(object sender, View.LongClickEventArgs e)
        {
            var hasPermission = PermissionUtil.HasPermission(_context, global::Android.Manifest.Permission.RecordAudio);

            if (hasPermission == false)
            {
                // After asking for permission, the gesture is abandoned and the UI is reset, so
                // the user must long-press again.
                await _platformManager.PermissionsHelper.RequestPermissionsRecordAudio();
                CancelRecording();
                return;
            }

            if (_chatLiveManager.IsChatting)
            {
                _uiManager.ShowHintMessage("CanNotUseWhenLiveCalling");
                return;
            }
            // Any audio playback is stopped before recording starts.
            AudioPlayer.Instance.Stop();

            if (_audioMediaRecorder.Start())
            {
                Text = TranslateHelper.Translate("ReleaseToSend");
                SetBackgroundResource(Resource.Mipmap.BtnMainAudioPress);
                _audioDialog.Show();
                SetRecordAudioStatus(RecordAudioStatus.Record);
                // The dialog is already shown here, so the volume updates from the loop find a
                // showing dialog.
                DetectVolumeChange();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {

            var upX = (int)e.GetX();
            var upY = (int)e.GetY();
            
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    if (_chatLiveManager.IsChatting)
                    {
                        _uiManager.ShowHintMessage("CanNotUseWhenLiveCalling");
                        break;
                    }
                    break;
                case MotionEventActions.Move:
                    if (_chatLiveManager.IsChatting)
                    {
                        CancelRecording();
                        break;
                    }
                    if (_state == RecordAudioStatus.Reset)
                    {
                        break;
                    }
                    // Coordinates are relative to the button, so leaving it sideways or sliding
                    // far enough up selects Cancel.
                    var status = IsReadyToCancel(upX, upY) ? RecordAudioStatus.Cancel : RecordAudioStatus.Record;
                    Text = TranslateHelper.Translate(status == RecordAudioStatus.Cancel ? "ReleaseToCancel" : "ReleaseToSend");
                    SetRecordAudioStatus(status);
                    break;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    if (_chatLiveManager.IsChatting)
                    {
                        CancelRecording();
                        break;
                    }
                    Text = TranslateHelper.Translate("HoldToTalk");
                    SetBackgroundResource(Resource.Mipmap.BtnMainAudio);
                    // This also runs on Up when no recording was started. In that case _state is
                    // Reset, because TouchUp and CancelRecording reset it, so TouchUp does nothing.
                    TouchUp();
                    break;
            }

            // The base handler still runs for every event, and that is what raises LongClick on a
            // held press.
            return base.OnTouchEvent(e);
        }

        private void CancelRecording()
        {
            Text = TranslateHelper.Translate("HoldToTalk");
            SetBackgroundResource(Resource.Mipmap.BtnMainAudio);
            _stopEvent.Set();
            _state = RecordAudioStatus.Reset;
            _audioMediaRecorder.Cancel();
            _audioDialog.Dismiss();
        }

        async void TouchUp()
        {
            _stopEvent.Set();
            // The state is read and reset before any await, so a repeated Up finds Reset and does
            // nothing.
            var state = _state;
            _state = RecordAudioStatus.Reset;

            switch (state)
            {
                case RecordAudioStatus.Record:
                    if (IsAudioTimeTooShort())
                    {
                        // The warning shows for 800 ms and closes the dialog, and only then is the
                        // short file deleted.
                        await _audioDialog.UpdateDialogStatus(AudioDialogStatus.TooShort);

                        _audioMediaRecorder.Cancel();
                    }
                    else
                    {
                        Finish();
                    }
                    break;
                case RecordAudioStatus.Cancel:
                    _audioMediaRecorder.Cancel();
                    _audioDialog.Dismiss();
                    break;
            }
        }

        async void Finish()
        {
            _audioDialog.Dismiss();
            // The path is read before the recorder's Finish runs, because that call clears
            // AudioPath.
            var audioPath = _audioMediaRecorder.AudioPath;
            // Stopping the recorder runs on a worker thread; the file check and the event follow
            // after it completes.
            await Task.Run(() => _audioMediaRecorder.Finish());
            if (File.Exists(audioPath) && !string.IsNullOrWhiteSpace(_messageManager.CurrentTableId))
            {
                // The event is sent only when the file exists and a table is current. The duration
                // is rounded up, so 3.2 s is reported as 4.
                _messageManager.OnRecordAudioFinished(new RecordAudioEventArgs(
                    _messageManager.CurrentTableId,
                    (int)Math.Ceiling(_durationInSeconds),
                    audioPath
                ));
            }
            else
            {
                Log.Logger.WriteLineError($"Audio path is null or not exist:{audioPath}");
            }
        }

        void DetectVolumeChange()
        {
            // Set followed by Reset leaves the event unsignalled, so the new loop runs until the
            // next Set.
            _stopEvent.Set();
            _stopEvent.Reset();
            _durationInSeconds = 0;
            Task.Run(() =>
            {
                var stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();
                // Each pass waits up to 10 ms for a stop and adds the measured stopwatch time, so
                // the duration tracks real time rather than the number of passes.
                while (!_stopEvent.WaitOne(TimeSpan.FromMilliseconds(10)))
                {
                    var time = stopWatch.ElapsedMilliseconds / 1000.0f;
                    _durationInSeconds += time;
                    stopWatch.Restart();

                    if (IsAudioTimeTooLong())
                    {
                        // On the main thread, the state becomes Reset so the user's later Up does
                        // nothing. The TooLong warning then shows for 800 ms, and Finish sends the
                        // file.
                        _platformManager.MainDispatcher.Invoke(async () =>
                        {
                            SetRecordAudioStatus(RecordAudioStatus.Reset);
                            await _audioDialog.UpdateDialogStatus(AudioDialogStatus.TooLong);

                            Finish();
                        });
                        return;
                    }

                    // The volume is read and the dialog is updated on the main thread for each
                    // pass.
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        _audioDialog.UpdateVolume(_audioMediaRecorder.GetVolume());
                    });
                }
                stopWatch.Stop();
            });
        }

        async void SetRecordAudioStatus(RecordAudioStatus status)
        {
            // The state is set before any await, so callers see the new value at once.
            _state = status;
            switch (status)
            {
                case RecordAudioStatus.Reset:
                    SetBackgroundResource(Resource.Mipmap.BtnMainAudio);
                    break;
                case RecordAudioStatus.Record:
                    SetBackgroundResource(Resource.Mipmap.BtnMainAudioPress);
                    await _audioDialog.UpdateDialogStatus(AudioDialogStatus.Normal);
                    break;
                case RecordAudioStatus.Cancel:
                    SetBackgroundResource(Resource.Mipmap.BtnMainAudioPress);
                    await _audioDialog.UpdateDialogStatus(AudioDialogStatus.NotReadyToCancel);
                    break;
            }
        }

        private bool IsAudioTimeTooLong()
        {
            // Over 59 s of accumulated time ends the take inside DetectVolumeChange.
            return _durationInSeconds > 59;
        }

        private bool IsAudioTimeTooShort()
        {
            // Less than 0.6 s at release counts as too short, and the file is discarded.
            return _durationInSeconds < 0.6f;
        }

        private bool IsReadyToCancel(int x, int y)
        {
            return IsXReadyToCancel(x) || IsYReadyToCancel(y);
        }

        /// <summary>
        /// 检查是否移出录音按钮
        /// </summary>
        /// <param name="x">相对录音按钮的位置 x</param>
        /// <returns>true:移出</returns>
        private bool IsXReadyToCancel(int x)
        {
            return x < 0 || x > Width;
        }

        /// <summary>
        /// 检查是否上滑手势
        /// </summary>
        /// <param name="y">相对录音按钮的位置 y</param>
        /// <returns>true:取消发送</returns>
        private bool IsYReadyToCancel(int y)
        {
            // For example, a Height of 120 gives y < -80, so the finger must be more than 80 px
            // above the button's top.
            return y < Height + YCancelOffset;
        }
    }
}
