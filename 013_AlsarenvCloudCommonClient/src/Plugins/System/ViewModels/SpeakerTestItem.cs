/*
 * A speaker check in which the user judges the outcome. StartTest clears the quality and rescans
 * the audio devices. ResultCommand records the user's verdict as High or Low. StopTest and the
 * test button persist the speaker settings through SaveSetting.
 */
using System;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    /// <summary>
    /// 扬声器测试
    /// </summary>
    public class SpeakerTestItem : SpeakerSettingViewModel, ITestItem
    {
        #region Properties
        private IDeviceManager _deviceManager;
        /// <summary>
        /// The platform manager is kept only to reach its device manager.
        /// </summary>
        private IPlatformManager _platformManger;

        private Quality _quality;

        public string TestItemName => TranslateHelper.Translate("SpeakerTest");

        public int Index { get; set; }

        public Quality Quality
        {
            get { return _quality; }
            set
            {
                if (_quality != value)
                {
                    _quality = value;
                    OnPropertyChanged(() => Quality);
                }
            }
        }
        /// <summary>
        /// The command parameter carries the user's verdict, parsed by OnTestResult.
        /// </summary>
        public ICommand ResultCommand { get; }
        public ICommand TestCommand { get; }

        public bool IsGuide { get; set; }

        #endregion

        #region Constructor
        public SpeakerTestItem(bool isGuide, int index)
        {
            IsGuide = isGuide;
            Index = index;
            _platformManger = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = _platformManger.DeviceManager;

            TestCommand = new ButtonCommand(OnTest, "");

            ResultCommand = new ButtonCommand(OnTestResult, "");
        }

        private void OnTest(object obj)
        {
            SaveSetting();
        }

        private void OnTestResult(object obj)
        {
            // The parameter must be non-null because ToString is called on it. For example, "1"
            // gives High, "0" or "2" gives Low, and non-numeric text such as "yes" leaves Quality
            // unchanged.
            if (int.TryParse(obj.ToString(), out var quality))
            {
                Quality = (quality == 1) ? Quality.High : Quality.Low;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// 开始检测
        /// </summary>
        public void StartTest()
        {
            // Quality is cleared so the user has to judge again after the devices are rescanned.
            Quality = Quality.None;
            _deviceManager.RefreshAudioDevices(true);
        }

        /// <summary>
        /// 停止检测
        /// </summary>
        public void StopTest()
        {
            SaveSetting();
        }
        #endregion
    }
}
