/*
 * A microphone check that shows a device selector and a volume slider, both bound to stored system
 * parameters, and takes part in a sequence of checks through ITestItem. StartTest clears the
 * quality and asks the device manager to rescan audio devices. StopTest and the test button both
 * persist the current option values through SaveSetting. This class resets Quality to None but
 * never sets it to High or Low itself, so any verdict has to come from outside.
 */
using System;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    /// <summary>
    /// MIC测试
    /// </summary>
    public class MicTestItem : DeviceSettingViewModel, ITestItem
    {
        #region Variables
        /// <summary>
        /// Backing field for Quality; the setter raises a change notification only when the value
        /// actually differs.
        /// </summary>
        private Quality _quality;
        private IDeviceManager _deviceManager; 
        #endregion

        #region Properties
        public string TestItemName => TranslateHelper.Translate("MicTest");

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
        public ICommand TestCommand { get; }

        public bool IsGuide { get; set; }
        #endregion

        #region Ctors
        public MicTestItem(bool isGuide, int index)
        {
            IsGuide = isGuide;
            Index = index;
            // The device manager is resolved once here and reused by every StartTest call.
            _deviceManager = AppManager.Instance.GetManager<IPlatformManager>().DeviceManager;
            // Options are added in display order: the microphone selector first, then the volume
            // range shown through the "{0}" format.
            Options.Add(new MicOptionViewModel(SystemManager.GetParameter<EnumStringParameter>("SystemMIC")));
            Options.Add(new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemMICVolume"),"{0}"));
            TestCommand = new ButtonCommand(OnTest, "");
        }

        private void OnTest(object obj)
        {
            SaveSetting();
        } 
        #endregion

        #region Methods

        /// <summary>
        /// 开始检测
        /// </summary>
        public void StartTest()
        {
            // Quality is cleared before the rescan, so a verdict from an earlier run is not shown
            // against a device list that may have changed.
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
