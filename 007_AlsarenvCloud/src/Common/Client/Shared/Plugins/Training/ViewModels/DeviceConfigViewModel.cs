/*
 * Drives a device setup wizard: an introduction with Skip and Start, then audio, camera and
 * terminal steps, moved through by Next and Previous. SelectedSettingViewModel holds the current
 * step. Setting it refreshes audio devices for the audio step and video devices for the others.
 * Next and Previous branch on the type of the current step, start the matching preview, and set
 * the Previous button's visibility and the Next caption ("Next" or "Finish"). Skip and the final
 * Next hide the view, and Refresh shows the introduction again. The three step view models are
 * created once and disposed together with this one.
 */
using Newtonsoft.Json;
using Alsaren.IUS.Common.Util.Logger;
using Alsaren.vCloud.Common.Client.Shared.Common;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Models;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    using Interfaces;
    using IUS.Common.Client.ViewModels;
    using IUS.Common.Args;
    using IUS.Common.Setting.Shared.ConfigModel;
    using IUS.Common.Setting.Shared.ConfigModel.Parameters;
    using Managers;
    using Managers.Interfaces;



    public class DeviceConfigViewModel : ViewModel
    {
        readonly IDeviceManager _deviceManager;
        bool _isIntroduceVisibile;

        public ButtonCommand SkipDeviceConfigCommand { get; }
        public ButtonCommand StartDeviceConfigCommand { get; }

        public bool IsIntroduceVisibile
        {
            get => _isIntroduceVisibile;
            set
            {
                if (_isIntroduceVisibile != value)
                {
                    _isIntroduceVisibile = value;
                    OnPropertyChanged(()=>IsIntroduceVisibile);
                }
            }
        }

        public AudioSettingViewModel AudioSettingViewModel { get; }
        public CameraSettingViewModel CameraSettingViewModel { get; }
        public TerminalSettingViewModel TerminalSettingViewModel { get; }
        /// <summary>
        /// This stays null until the Start command first runs. Afterwards it keeps the last step,
        /// even when the view is hidden.
        /// </summary>
        DeviceSettingViewModel _selectedSettingViewModel;

        public DeviceSettingViewModel SelectedSettingViewModel
        {
            get => _selectedSettingViewModel;
            private set
            {
                if (_selectedSettingViewModel != value)
                {
                    _selectedSettingViewModel = value;
                    // Any step that is not audio (camera or terminal) uses the video device list.
                    if (_selectedSettingViewModel is AudioSettingViewModel)
                    {
                        _deviceManager.RefreshAudioDevices(true);
                    }
                    else
                    {
                        _deviceManager.RefreshVideoDevices();
                    }
                    OnPropertyChanged(() => SelectedSettingViewModel);                                                                                      
                }
            }
        }

        public ButtonCommand NextConfigCommand { get; }

        public ButtonCommand PreviousConfigCommand { get; }

        public DeviceConfigViewModel()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;
            IsIntroduceVisibile = true;
            TerminalSettingViewModel = new TerminalSettingViewModel();
            CameraSettingViewModel = new CameraSettingViewModel();
            AudioSettingViewModel = new AudioSettingViewModel();
            SkipDeviceConfigCommand = new ButtonCommand(OnExecuteSkip, "Skip");
            // The lambda reads PreviousConfigCommand and NextConfigCommand, which are assigned
            // below. It works because the lambda only runs when the command executes, after the
            // constructor has finished. The Next caption is reset because Finish leaves it reading
            // "Finish" from an earlier pass.
            StartDeviceConfigCommand = new ButtonCommand(o =>
              {
                  IsIntroduceVisibile = false;
                  SelectedSettingViewModel = AudioSettingViewModel;
                  PreviousConfigCommand.IsVisible = false;
                  NextConfigCommand.Description = "Next";
                  _deviceManager.StartPlayMic(MicPlaySource.Training);

              }, "StartDeviceConfig");
            NextConfigCommand = new ButtonCommand(GotoNextConfig, "Next");
            PreviousConfigCommand = new ButtonCommand(GotoPreviousConfig, "Previous") { IsVisible = false };
            
        }

        /// <summary>
        /// Skip hides the wizard and reports configuration as finished to the teacher live session.
        /// Like Start, it also starts mic playback for training.
        /// </summary>
        private void OnExecuteSkip(object obj)
        {
            IsVisible = false;
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            trainingManager.TeacherLive.ConfigFinished();
           _deviceManager.StartPlayMic(MicPlaySource.Training);
        }

        /// <summary>
        /// The three step view models are owned here, so they are disposed after the base disposal.
        /// </summary>
        protected override void DoDispose()
        {

            base.DoDispose();
            AudioSettingViewModel.Dispose();
            CameraSettingViewModel.Dispose();
            TerminalSettingViewModel.Dispose();
        }

        /// <summary>
        /// Audio goes to camera and shows Previous. Camera calls CameraSettingViewModel.Next, moves
        /// to terminal and changes the caption to "Finish". Terminal finishes and hides the view
        /// but leaves the terminal step selected; Start later resets it to audio.
        /// </summary>
        void GotoNextConfig(object obj)
        {
            if (SelectedSettingViewModel is AudioSettingViewModel)
            {
                SelectedSettingViewModel = CameraSettingViewModel;
                CameraSettingViewModel.StartPreview();
                PreviousConfigCommand.IsVisible = true;
            }
            else if (SelectedSettingViewModel is CameraSettingViewModel)
            {
                CameraSettingViewModel.Next();
                SelectedSettingViewModel = TerminalSettingViewModel;
                TerminalSettingViewModel.StartPreview();
                NextConfigCommand.Description = "Finish";
            }
            else if (SelectedSettingViewModel is TerminalSettingViewModel )
            {
                TerminalSettingViewModel.Finish();
                IsVisible = false;
            }

        }

        /// <summary>
        /// Terminal goes back to camera, restores the "Next" caption and restarts the camera
        /// preview. Camera goes back to audio and hides Previous. On the audio step this does
        /// nothing.
        /// </summary>
        void GotoPreviousConfig(object obj)
        {
            if (SelectedSettingViewModel is TerminalSettingViewModel)
            {
                TerminalSettingViewModel.Previous();
                NextConfigCommand.Description = "Next";
                SelectedSettingViewModel = CameraSettingViewModel;
                CameraSettingViewModel.StartPreview();
            }
            else if (SelectedSettingViewModel is  CameraSettingViewModel)
            {
                SelectedSettingViewModel = AudioSettingViewModel;
                CameraSettingViewModel.Previous();
                PreviousConfigCommand.IsVisible = false;
            }
        }

        /// <summary>
        /// This only shows the introduction again. The step and the captions are reset when Start
        /// runs.
        /// </summary>
        public void Refresh()
        {
            IsVisible = true;
            IsIntroduceVisibile = true;
        }
    }

}
