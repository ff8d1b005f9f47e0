/*
 * Collects repeated up and down clicks into one API call. Each click moves a counter within -20 to
 * 20 and restarts a countdown that runs on a background task. When no click arrives for about
 * DelayTime, DelayAction sends the increase or decrease argument with the click count through
 * TaskHelper and resets the counter. The shared TaskHelper.ExecuteLocked flag is held from the
 * first click until that call, so other instances ignore clicks in the meantime.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions
{
    public class UpdownActionViewModel : ActionViewModel
    {
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        private volatile bool _stopped;
        private readonly double _interval;
        private readonly object _increaseArg;
        private readonly object _decreaseArg;
        private readonly int _minClickTimes = -20;
        private readonly int _maxClickTimes = 20;
        private int _clickTimes;
        private bool _lockedByMe;
        private bool _isProgressVisible;

        /// <summary>
        /// 点击增量按钮command
        /// </summary>
        public ButtonCommand IncreaseCommand { get; private set; }

        /// <summary>
        /// 点击减量按钮command
        /// </summary>
        public ButtonCommand DecreaseCommand { get; private set; }

        /// <summary>
        /// Values outside -20..20 are ignored, so a further increase at 20 leaves the counter at 20
        /// and raises no change notification.
        /// </summary>
        public int ClickTimes
        {
            get { return _clickTimes; }
            private set
            {
                if (_clickTimes != value && value >= _minClickTimes && value <= _maxClickTimes)
                {
                    _clickTimes = value;
                    OnPropertyChanged(() => ClickTimes);
                    OnPropertyChanged(() => ClickTimesStr);
                }
            }
        }

        public string ClickTimesStr
        {
            // The format "+#;-#;0" shows 3 as "+3", -2 as "-2" and 0 as "0".
            get { return ClickTimes.ToString("+#;-#;0"); }
        }

        public bool IsProgressVisible
        {
            get { return _isProgressVisible; }
            set
            {
                if (_isProgressVisible != value)
                {
                    _isProgressVisible = value;
                    OnPropertyChanged(() => IsProgressVisible);
                }
            }
        }

        public string DisplayValue { get; private set; }

        /// <summary>
        /// valuesMap must contain "Increase" and "Decrease" entries, or the indexer throws
        /// KeyNotFoundException. _interval is fixed here from DelayTime: a DelayTime of 1000 gives
        /// 20.
        /// </summary>
        public UpdownActionViewModel(ApiInfoViewModel parent, System.Collections.Generic.Dictionary<string, object> valuesMap) : base(parent, valuesMap)
        {
            _increaseArg = valuesMap["Increase"];
            _decreaseArg = valuesMap["Decrease"];
            DisplayValue = parent.DisplayValue;
            _stopped = true;
            _interval = DelayTime / 50d;

            IncreaseCommand = new ButtonCommand(OnIncreaseCommandExecute, "Increase");

            DecreaseCommand = new ButtonCommand(OnDecreaseCommandExecute, "Decrease");
        }

        public override void Update()
        {
            base.Update();

            DisplayValue = Parent.DisplayValue;
        }

        /// <summary>
        /// Starts the loop only when none is running. Reset re-arms the event that StopDelayAction
        /// sets, so later waits time out instead of returning at once.
        /// </summary>
        private void StartDelayAction()
        {
            if (_stopped)
            {
                IsProgressVisible = true;
                _stopped = false;
                _waitEvent.Reset();
                DoDelayAction();
            }
        }

        /// <summary>
        /// Each pass lowers LeftTime by _interval and then waits _interval milliseconds. With a
        /// DelayTime of 1000, LeftTime goes 980, 960 and so on, and DelayAction fires once it drops
        /// below 20: about 50 passes, or one second without clicks. DelayAction and its property
        /// notifications therefore run on this background thread.
        /// </summary>
        private void DoDelayAction()
        {
            Task.Run(() =>
            {
                while (!_stopped)
                {
                    try
                    {
                        LeftTime -= _interval;
                        if (LeftTime < _interval)
                        {
                            DelayAction();
                        }

                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(String.Format("DoDelayAction error:{0}", ex));
                    }

                    // StopDelayAction sets the event, which ends this wait early so the loop sees
                    // _stopped and exits promptly.
                    _waitEvent.WaitOne((int)_interval);
                }
            });
        }

        private void StopDelayAction()
        {
            LeftTime = 0;
            IsProgressVisible = false;
            _stopped = true;
            _waitEvent.Set();
        }

        private void OnIncreaseCommandExecute(object obj)
        {
           
            // Ignored while another instance holds the shared lock. This instance keeps accepting
            // clicks because _lockedByMe stays true until DelayAction releases it.
            if (!_lockedByMe && TaskHelper.ExecuteLocked) return;
            // Resetting LeftTime restarts the countdown, so clicking continuously keeps postponing
            // the call.
            LeftTime = DelayTime;
            _lockedByMe = true;
            TaskHelper.ExecuteLocked = true;

            ClickTimes++;
            StartDelayAction();
        }

        private void OnDecreaseCommandExecute(object obj)
        {
            // Same lock and countdown handling as the increase command, but it lowers the counter.
            if (!_lockedByMe && TaskHelper.ExecuteLocked) return;
            LeftTime = DelayTime;
            _lockedByMe = true;
            TaskHelper.ExecuteLocked = true;

            ClickTimes--;
            StartDelayAction();
        }

        /// <summary>
        /// Releases the lock before sending. The sign of the counter picks the argument and its
        /// magnitude gives the count: -3 sends the decrease argument with 3. When the counter is 0,
        /// nothing is sent.
        /// </summary>
        private void DelayAction()
        {
            StopDelayAction();
            _lockedByMe = false;
            TaskHelper.ExecuteLocked = false;
            object arg = null;
            if (ClickTimes > 0)
            {
                arg = _increaseArg;
            }
            else if (ClickTimes < 0)
            {
                arg = _decreaseArg;
            }

            if (arg != null)
            {
                TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, arg, Math.Abs(ClickTimes)));
                ClickTimes = 0;
            }
        }
    }
}
