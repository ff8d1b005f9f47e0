/*
 * Base for live-stream quality tests whose subclasses supply the test info and the grading.
 * TestNetworkQuality creates a live tester and collects every result event object. It waits until
 * the timeout runs out or a background watcher sees cancellation, then stops the tester and passes
 * the collected objects to CalQuality. Two AutoResetEvents coordinate this: _restEvent ends the
 * wait early, and _checkRestEvent stops the watcher loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public abstract class LiveNetworkQualityTestItem : INetworkSpeedTestItem
    {
        public string Description { get; }
        private AutoResetEvent _restEvent = new AutoResetEvent(false);
        private AutoResetEvent _checkRestEvent = new AutoResetEvent(false);
        private IPlatformManager _platformManager;
        private IList<object> _speedResults = new List<object>();
        /// <summary>
        /// Milliseconds, because it is passed straight to WaitOne.
        /// </summary>
        private int _timeOut;
        public LiveNetworkQualityTestItem(string description, int timeout)
        {
            Description = description;
            _timeOut = timeout;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }
        public Tuple<Quality, string> TestNetworkQuality(CancellationTokenSource token)
        {
            try
            {
                // Cleared so results from an earlier run are not graded again.
                _speedResults.Clear();
                var liveInfo = GetLiveInfo();
                var liveTester = _platformManager.CreateLiveTester(liveInfo);
                liveTester.SpeedTestResultChanged += OnTestResultChanged;
                liveTester.StartSpeedTest();
                CheckThread(token);

                // Returns either when the timeout runs out or when the watcher sets _restEvent
                // after cancellation.
                _restEvent.WaitOne(_timeOut);
                // Wakes the watcher so its loop exits once the wait is over.
                _checkRestEvent.Set();
                liveTester.StopSpeedTest();
                // Detached after stopping, so results arriving after this are not added to the
                // list passed to CalQuality.
                liveTester.SpeedTestResultChanged -= OnTestResultChanged;
                return CalQuality(_speedResults);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LiveNetworkQuality Error:{e}");
            }

            return new Tuple<Quality, string>(Quality.Low, TranslateHelper.Translate("NetWarn"));
        }

        private void OnTestResultChanged(object sender, object e)
        {
            _speedResults.Add(e);
        }

        private void CheckThread(CancellationTokenSource token)
        {
            Task.Run(() =>
            {
                // WaitOne(1000) returns false on each one-second timeout, so the cancellation
                // token is polled about once a second until _checkRestEvent is set.
                while (!_checkRestEvent.WaitOne(1000))
                {
                    if (token.IsCancellationRequested)
                    {
                        _restEvent.Set();
                    }
                }
            });
        }

        /// <summary>
        /// 获取直播测试信息
        /// </summary>
        protected abstract ILiveTestInfo GetLiveInfo();

        /// <summary>
        /// 根据直播信息计算质量并输出结果
        /// </summary>
        protected abstract Tuple<Quality, string> CalQuality(IList<object> speedResults);
    }
}
