/*
 * Builds the ordered list of device test items and starts or stops them as a group when Active
 * changes. Which items appear depends on two flags: guide mode adds a GuideItem first, and cart
 * systems skip SystemInfoTestItem and add TerminalTestItem at the end. Each item is given its
 * position in the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class DetectionAssistantViewModel : ViewModel
    {
        private bool _isCartSystem;

        private bool _isGuide;

        private bool _active;

        public bool Active
        {
            get => _active;
            set
            {
                if (_active != value)
                {
                    _active = value;
                    OnActiveChanged(value);
                }
            }
        }

        public ObservableCollection<ITestItem> TestItems { get; }

        public DetectionAssistantViewModel(bool isCartSystem, bool isGuide)
        {
            _isCartSystem = isCartSystem;
            _isGuide = isGuide;
            TestItems = new ObservableCollection<ITestItem>();
            Initialize();
        }

        private void Initialize()
        {
            // Indices count only the items actually added. A guide on a cart system gives Guide 0,
            // Network 1, Speaker 2, Mic 3, Camera 4 and Terminal 5.
            int iItem = 0;
            if (_isGuide)
            {
                TestItems.Add(new GuideItem(_isGuide, iItem++));
            }
            TestItems.Add(new NetworkTestItem(_isGuide, iItem++));

            if (!_isCartSystem)
            {
                TestItems.Add(new SystemInfoTestItem(_isGuide, iItem++));
            }
            TestItems.Add(new SpeakerTestItem(_isGuide, iItem++));
            TestItems.Add(new MicTestItem(_isGuide, iItem++));
            TestItems.Add(new CameraTestItem(_isGuide, iItem++));
            if (_isCartSystem)
            {
                TestItems.Add(new TerminalTestItem(_isGuide, iItem++));
            }
            AppManager.Instance.GetManager<IPlatformManager>().DeviceManager.UpdateLiveTalkingDevices();
        }

        /// <summary>
        /// Runs on a pool task, so the Active setter returns at once. While active, the network
        /// item only has its Quality reset to None and every other item is started. While inactive,
        /// every item is stopped, including the network one. Errors are logged with the active
        /// flag.
        /// </summary>
        private void OnActiveChanged(bool active)
        {
            Task.Run(() =>
            {
                try
                {
                    foreach (ITestItem item in TestItems)
                    {
                        if (item is NetworkTestItem networkTestItem && Active)
                        {
                            networkTestItem.Quality = Quality.None;
                        }
                        else if (active)
                        {
                            item.StartTest();
                        }
                        else
                        {
                            item.StopTest();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Active Detection Assistant Error:{active},{ex}");
                }
            });
        }
    }
}
