/*
 * Drives a modal dialog that turns speech into text. The constructor starts recording through the
 * platform's audio manager and subscribes to its text messages. Each message is handled through
 * the main dispatcher and either acts as a marker that closes the dialog, suspends or resumes
 * insertion, or is inserted at the caret. Every change to the text is passed to the caller's
 * callback. The pause command's Description string doubles as the recording state: "PauseAudio"
 * means text is accepted and "StartAudio" means it is dropped. Closing stops recording and
 * unsubscribes, and disposing also unsubscribes.
 */
using System;

using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.AudioInput
{
    public class AudioInputDialogViewModel : ModalPageViewModel, IAudioInputDialogViewModel
    {
        #region Private Fields

        private IInteligentAudioManager _audioInputMananer;
        private String _audioInputText;
        private Action<string> _audioInputCallback;
        /// <summary>
        /// Raised through the main dispatcher after every incoming message is handled, whether or
        /// not text was inserted.
        /// </summary>
        public  Action AudioInputUpdate;
        /// <summary>
        /// Raised just before recognised text is inserted into AudioInputText.
        /// </summary>
        public Action AudioInputUpdating;
        private IPlatformManager _platformManager;
        public bool IsReport;
        #endregion Private Fields

        #region Public Constructors

        public AudioInputDialogViewModel(string audioInputUnitTitle, string content, AudioToTextMode textMode, Action<string> audioInputCallback,bool isReport = false)
        {
            IsReport = isReport;
            // The command starts in the PauseAudio state, so text is accepted as soon as recording
            // begins.
            PauseCommand = new ButtonCommand(OnExecutePauseCommand,"PauseAudio");
            // Joins the translated window label and the translated unit title with a hyphen.
            AudioInputUnitTitle = $"{TranslateHelper.Translate("AudioInputWindow")}-{TranslateHelper.Translate(audioInputUnitTitle)}";
            // Assigned while _audioInputCallback is still null, so the initial content is not
            // reported back to the caller.
            AudioInputText = content;

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _audioInputMananer = _platformManager.InteligentAudioManager;

            _audioInputMananer.StartRecord(textMode);
            _audioInputMananer.TextMessageArrived += OnTextMessageArrived;

            _audioInputCallback = audioInputCallback;
        }

        #endregion Public Constructors

        #region Public Properties

        public ButtonCommand PauseCommand { get; }

        public string AudioInputUnitTitle { get; }

        public String AudioInputText
        {
            get => _audioInputText;
            set
            {
                // Only a real change notifies bindings and the callback; assigning the same text
                // does nothing.
                if(_audioInputText != value)
                {
                    _audioInputText = value;
                    OnPropertyChanged(()=>AudioInputText);
                   
                    OnAudioInputChanged();
                }
            }
        }

        /// <summary>
        /// Insertion point for recognised text. It advances past each insert so consecutive
        /// fragments follow one another; e.g. caret 3 and fragment "abc" give caret 6.
        /// </summary>
        public int CaretIndex { get; set; }

        private void OnAudioInputChanged()
        {
            _audioInputCallback?.Invoke(_audioInputText);
        }
        #endregion Public Properties

        #region Private Methods

        public void OnAudioInputUpdate()
        {
        
            _platformManager.MainDispatcher.Invoke(() =>
            {
                AudioInputUpdate?.Invoke();
            });

        }

        private void OnTextMessageArrived(object sender, string e)
        {
            // All handling runs through the main dispatcher, so property and command changes are
            // made there.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // A message ending with this marker appends a translated full stop and closes the
                // dialog, and closing also stops recording.
                if(e.EndsWith("结束录音"))
                {
                    AudioInputText += TranslateHelper.Translate("FullStop");
                    OnClosedRequest();
                    return;
                }
                // These two markers only switch the command state; their message text is never
                // inserted.
                if(e.EndsWith("暂停录音"))
                {
                    PauseCommand.Description = "StartAudio";
                    return;
                }
                if(e.EndsWith("开始录音"))
                {
                    PauseCommand.Description = "PauseAudio";
                    return;
                }

                // Ordinary text is inserted only in the accepting state. While paused it is
                // dropped, but listeners are still notified below.
                if(PauseCommand.Description == "PauseAudio")
                {
                    AudioInputUpdating?.Invoke();

                    // Inserts at the caret rather than appending; e.g. text "ab", caret 1 and
                    // fragment "X" give "aXb" and caret 2. Null text stays null.
                    AudioInputText = AudioInputText?.Insert(CaretIndex, e);

                    CaretIndex += e.Length;
                }

                OnAudioInputUpdate();
            });
        }

        protected override void OnClosedRequest()
        {
            // Recording is stopped and the handler is removed before the base raises the close
            // request.
            _audioInputMananer.StopRecord();
            _audioInputMananer.TextMessageArrived -= OnTextMessageArrived;
            base.OnClosedRequest();
        }

        private void OnExecutePauseCommand(object obj)
        {
            // Toggles between the two known states; any other Description is left unchanged.
            if(PauseCommand.Description == "PauseAudio")
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    PauseCommand.Description = "StartAudio";
                });
                return;
            }

            if(PauseCommand.Description == "StartAudio")
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    PauseCommand.Description = "PauseAudio";
                });
                return;
            }
        }

        protected override void DoDispose()
        {
            // Disposal also detaches the handler, which covers a dialog that is disposed without a
            // close request; recording is not stopped here.
            _audioInputMananer.TextMessageArrived -= OnTextMessageArrived;
            base.DoDispose();
        }
        #endregion Private Methods
    }
}
