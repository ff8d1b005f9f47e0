/*
 * Counts increase and decrease clicks within -20 to 20. Once no click has arrived for DelayTime,
 * it raises one API execute event carrying the increase or decrease argument and the absolute
 * count. Each click resets LeftTime to DelayTime and starts a background countdown if none is
 * running. The countdown subtracts one interval per tick and fires when LeftTime drops below one
 * interval. The shared TaskHelper.ExecuteLocked flag, with _lockedByMe, stops other instances from
 * accepting clicks until this one's action fires.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions
{
    public class UpdownActionViewModel : ActionViewModel
    {
        /// <summary>
        /// Volatile because it is written on the calling thread and read by the background
        /// countdown loop.
        /// </summary>
        private volatile bool _stopped;
        /// <summary>
        /// Set on stop so the loop's wait returns at once instead of sleeping out the interval.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        private readonly double _interval;
        private readonly object _increaseArg;
        private readonly object _decreaseArg;
        /// <summary>
        /// Counts outside these bounds are silently ignored by the ClickTimes setter.
        /// </summary>
        private readonly int _minClickTimes = -20;
        private readonly int _maxClickTimes = 20;
        private int _clickTimes;
        private bool _lockedByMe;

        public ButtonCommand IncreaseCommand { get; private set; }
        public ButtonCommand DecreaseCommand { get; private set; }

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
            // The custom format gives, for example, 3 as "+3", -2 as "-2" and 0 as "0".
            get { return ClickTimes.ToString("+#;-#;0"); }
        }

        private bool _isProgressVisible;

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

        public UpdownActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap) : base(parent, valuesMap)
        {
            _increaseArg = valuesMap["Increase"];
            _decreaseArg = valuesMap["Decrease"];
            DisplayValue = parent.DisplayValue;
            _stopped = true;
            // For example, DelayTime 2000 gives an interval of 40; WaitOne treats the
            // int-truncated interval as milliseconds, so the countdown takes about 50 ticks.
            _interval = DelayTime/50d;
            IncreaseCommand = new ButtonCommand(OnIncreaseCommandExecute, "Increase");
            DecreaseCommand = new ButtonCommand(OnDecreaseCommandExecute, "Decrease");
        }

        public override void Update()
        {
            base.Update();
            DisplayValue = Parent.DisplayValue;
        }

        private void StartDelayAction()
        {
            // Only one loop runs at a time; clicks while it runs just reset LeftTime.
            if (!_stopped)
                return;
            IsProgressVisible = true;
            _stopped = false;
            _waitEvent.Reset();
            DoDelayAction();
        }

        private void DoDelayAction()
        {
            Task.Run(() =>
            {
                while (!_stopped)
                {
                    try
                    {
                        LeftTime -= _interval;
                        // With DelayTime 2000, LeftTime reaches 40 after 49 ticks, which is not
                        // below 40, so the action fires on the 50th tick at 0.
                        if (LeftTime < _interval)
                        {
                            // This runs on the background thread; it sets _stopped, so the loop
                            // exits after the wait returns.
                            DelayAction();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format("DoDelayAction error:{0}", ex));
                    }
                    _waitEvent.WaitOne((int)_interval);
                }
                return;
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
            // A click is ignored while another holder has the shared lock.
            if (!_lockedByMe && TaskHelper.ExecuteLocked)
                return;
            LeftTime = DelayTime;
            _lockedByMe = true;
            TaskHelper.ExecuteLocked = true;
            ClickTimes = ClickTimes + 1;
            StartDelayAction();
        }

        private void OnDecreaseCommandExecute(object obj)
        {
            if (!_lockedByMe && TaskHelper.ExecuteLocked)
                return;
            LeftTime = DelayTime;
            _lockedByMe = true;
            TaskHelper.ExecuteLocked = true;
            ClickTimes = ClickTimes - 1;
            StartDelayAction();
        }

        /// <summary>
        /// The lock is released before the event is raised. A net count of zero raises nothing and
        /// leaves the count at zero. Otherwise the count is reset after the event.
        /// </summary>
        private void DelayAction()
        {
            StopDelayAction();
            TaskHelper.ExecuteLocked = false;
            _lockedByMe = false;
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
                TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, arg,Math.Abs(ClickTimes)));
                ClickTimes = 0;
            }
        }
    }
}
