using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// Device settings of a course live page (of the teacher, guest and participant
    /// live pages): microphone, speaker, camera and terminal tabs, opened on the tab the caller picks. On closing it
    /// raises CameraChanged and reports whether a terminal is chosen.
    /// </summary>
    public class TeacherConfigPageViewModel : BasePageViewModel, ITeacherConfigPageViewModel, IGuestTeacherConfigPageViewModel, IParticipantTeacherConfigPageViewModel
    {
        private readonly Action<bool> _terminalEnableChanged;
        private DeviceSettingViewModel _selectedSettingViewModel;

        /// <summary>Raised when the page closes, so the live page re-checks its camera.</summary>
        public event EventHandler CameraChanged;

        /// <summary>The tabs: 0 microphone, 1 speaker, 2 camera, 3 terminal.</summary>
        public List<DeviceSettingViewModel> DeviceSettings { get; }

        public DeviceSettingViewModel SelectedSettingViewModel
        {
            get => _selectedSettingViewModel;
            set
            {
                if (_selectedSettingViewModel != value)
                {
                    _selectedSettingViewModel = value;
                    OnPropertyChanged(() => SelectedSettingViewModel);
                }
            }
        }

        /// <param name="isSmallClass">previews through the small-class managers instead of the teacher's live</param>
        /// <param name="terminalEnableChanged">told on closing whether a terminal (capture card) is chosen</param>
        public TeacherConfigPageViewModel(bool isSmallClass, Action<bool> terminalEnableChanged = null)
        {
            _terminalEnableChanged = terminalEnableChanged;
            DeviceSettings = new List<DeviceSettingViewModel>
            {
                new MicSettingViewModel(),
                new SpeakerSettingViewModel(),
                new CameraSettingViewModel(isSmallClass),
                new TerminalSettingViewModel(isSmallClass)
            };
            SelectedSettingViewModel = DeviceSettings[0];
        }

        protected override void OnClosedRequest()
        {
            DeviceSettings.ForEach(s => s.SaveSetting());
            CameraChanged?.Invoke(this, EventArgs.Empty);
            var captureCard = AppManager.Instance.GetManager<ISystemManager>().GetParameter<StringParameter>("CaptureCard");
            _terminalEnableChanged?.Invoke(!string.IsNullOrEmpty(captureCard?.Value));
            base.OnClosedRequest();
        }

        protected override void DoDispose()
        {
            DeviceSettings.ForEach(s => s.Dispose());
            base.DoDispose();
        }
    }
}
