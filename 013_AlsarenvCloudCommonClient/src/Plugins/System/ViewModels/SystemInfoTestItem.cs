/*
 * Watches CPU and memory usage through the platform's SystemTestHelper and rates the system from
 * the latest samples. StartTest registers both monitors under one cancellation source, and
 * StopTest cancels it to end both. Each sample is marshalled to the main dispatcher before it
 * updates the bound properties. Quality and its text are recalculated only when a CPU sample
 * arrives, using whatever memory value is current at that moment.
 */
using System;
using System.Threading;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    /// <summary>
    /// 系统状态检测项
    /// <para>如CPU，内存等</para>
    /// </summary>
    public class SystemInfoTestItem : ViewModel, ITestItem
    {
        #region Variables
        private IPlatformManager _platformManager;

        /// <summary>
        /// A single source is shared by both monitors, so one Cancel stops CPU and memory sampling
        /// together.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        private int _memoryPer;
        private int _cpuPer;
        private Quality _quality;
        private string _testResult;
        #endregion

        #region Properties

        /// <summary>
        /// 内存使用率
        /// </summary>
        public int MemoryPer
        {
            get { return _memoryPer; }
            set 
            {
                if (_memoryPer != value)
                {
                    _memoryPer = value;
                    OnPropertyChanged(() => MemoryPer);
                }
            }
        }

        /// <summary>
        /// CPU使用率
        /// </summary>
        public int CPUPer
        {
            get { return _cpuPer; }
            set 
            {
                if (_cpuPer != value) 
                {
                    _cpuPer = value;
                    OnPropertyChanged(() => CPUPer);
                }
            }
        }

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
        /// 测试结果
        /// </summary>
        public string TestResult
        {
            get { return _testResult; }
            set 
            {
                if (_testResult != value) 
                {
                    _testResult = value;
                    OnPropertyChanged(() => TestResult);
                }
            }
        }

        public string TestItemName => TranslateHelper.Translate("SystemInfoTest");

        /// <summary>
        /// 自动检测索引
        /// </summary>
        public int Index { get; set;}

        public bool IsGuide { get; }

        #endregion

        #region Constructors

        public SystemInfoTestItem(bool isGuide, int index)
        {
            IsGuide = isGuide;
            Index = index;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Shows a "testing" text until the first CPU sample replaces it.
            TestResult = TranslateHelper.Translate("SystemTesting");
        } 

        #endregion

        #region Methods

        /// <summary>
        /// 开始测试
        /// </summary>
        public void StartTest()
        {
            try
            {
                // Quality stays None until the first CPU sample arrives.
                Quality = Quality.None;

                // The previous monitors are cancelled before new ones are registered, so two sets
                // of callbacks do not feed the same properties.
                if (_tokenSource != null && !_tokenSource.IsCancellationRequested)
                {
                    _tokenSource.Cancel();
                }
                _tokenSource = new CancellationTokenSource();
                _platformManager.SystemTestHelper.CPUMonitor(OnCpuMonitor, _tokenSource);
                _platformManager.SystemTestHelper.MemoryMonitor(OnMemoryMonitor, _tokenSource);
            }
            catch(Exception ex)
            {
                // If registering either monitor fails, the error is logged and Quality stays None.
                Alsaren.IUS.Common.Log.Logger.WriteLineError(string.Format("SystemInfoTest Error:{0}",ex));
            }
        }

        /// <summary>
        /// 停止测试
        /// </summary>
        public void StopTest()
        {
            _tokenSource?.Cancel();
        }

        private void OnMemoryMonitor(float obj)
        {
            _platformManager.MainDispatcher.Invoke(new Action(() =>
            {
                // The cast truncates the fraction, so 80.9 becomes 80.
                MemoryPer = (int)(obj);
            }));
        }

        private void OnCpuMonitor(float obj)
        {
            _platformManager.MainDispatcher.Invoke(new Action(() =>
            {
                // The cast truncates the fraction, so 80.9 becomes 80, which still counts as
                // acceptable in UpdateSystemStatus.
                CPUPer = (int)obj;
                // Only CPU samples trigger a re-rating, so a memory change shows up in Quality at
                // the next CPU sample. MemoryPer is 0 until its first sample arrives.
                UpdateSystemStatus();

            }));
        }

        private void UpdateSystemStatus()
        {
            // The limit is strict: 80% on both gives High, while 81% on either gives Low.
            if (MemoryPer > 80 || CPUPer > 80)
            {
                Quality = Quality.Low;
            }
            else
            {
                Quality = Quality.High;
            }

            // The result text follows Quality, so it is always the "works well" text or the "works
            // badly" text once a CPU sample has arrived.
            TestResult = Quality == Quality.High ? TranslateHelper.Translate("SystemWorkWell") : TranslateHelper.Translate("SystemWorkBad");
        }
        #endregion
    }
}
