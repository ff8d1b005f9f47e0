/*
 * Drives a parent item that has Toggle, Increase and Decrease values. Toggling sends the toggle
 * value at once and starts the base processing countdown. Increase and Decrease clicks are summed
 * into ClickTimes, clamped to −20…20, while the task helper's shared ExecuteLocked flag refuses
 * clicks from other actions. A background loop waits until 2000 ms pass without a click, then
 * sends one call with the matching value and the net count, and releases the lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions
{
    public class RotaryActionViewModel : ActionViewModel
    {
        /// <summary>
        /// True when no delay loop is running; it is volatile because the loop reads it on a pool
        /// thread while the command handlers write it.
        /// </summary>
        private volatile bool _stopped;
        private readonly object _increaseArg;
        private readonly object _decreaseArg;
        private readonly object _clickArg;

        private int _clickTimes;
        /// <summary>
        /// Whether this instance set ExecuteLocked, which lets its own repeated clicks pass while
        /// clicks from others are refused.
        /// </summary>
        private bool _lockedByMe;
        private readonly double _interval;
        private bool _isChecked;

        private bool _isProgressVisible;

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked != value)
                {
                    // The setter does not store the value. It runs the toggle command, and
                    // _isChecked is refreshed only from the parent's DisplayValue in Update.
                    ToggleButtonCommand.Execute(null);
                    OnPropertyChanged(() => IsChecked);
                }
            }
        }

        /// <summary>
        /// ToggleBtnCommand
        /// </summary>
        public ToggleCommand ToggleButtonCommand { get; private set; }

        /// <summary>
        /// IncreaseCommand
        /// </summary>
        public ButtonCommand IncreaseCommand { get; private set; }

        /// <summary>
        /// DecreaseCommand
        /// </summary>
        public ButtonCommand DecreaseCommand { get; private set; }

        /// <summary>
        /// ClickTimes
        /// </summary>
        public int ClickTimes
        {
            get
            {
                return _clickTimes;
            }
            private set
            {
                // Values outside −20…20 are dropped without notice, so a 21st click in one
                // direction leaves the count at 20.
                if (_clickTimes != value && value >= _minClickTimes && value <= _maxClickTimes)
                {
                    _clickTimes = value;
                    OnPropertyChanged(() => ClickTimes);
                }
            }
        }

        public bool IsProgressVisible
        {
            get
            {
                return _isProgressVisible;
            }
            set
            {
                if (_isProgressVisible != value)
                {
                    _isProgressVisible = value;
                    OnPropertyChanged(()=> IsProgressVisible);
                }
            }
        }

        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        private readonly int _minClickTimes = -20;

        private readonly int _maxClickTimes = 20;

        public RotaryActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap) : base(parent, valuesMap)
        {
            _clickArg = valuesMap[ActionFactory.KeyToggle];
            _increaseArg = valuesMap[ActionFactory.KeyIncrease];
            _decreaseArg = valuesMap[ActionFactory.KeyDecrease];
            // The checked state is true only when DisplayValue equals "Checked" exactly; the
            // command's Description is set once here and Update does not change it.
            _isChecked = string.Equals(parent.DisplayValue, "Checked");
            _stopped = true;
            _interval = DelayTime / 50;
            ToggleButtonCommand = new ToggleCommand(OnToggleCommandExecute)
            {
                Description = IsChecked ? "Opened" : "Closed"
            };

            IncreaseCommand = new ButtonCommand(OnIncreaseCommandExecute, ActionFactory.KeyIncrease);
            DecreaseCommand = new ButtonCommand(OnDecreaseCommandExecute, ActionFactory.KeyDecrease);
        }

        public override void Update()
        {
            base.Update();
            _isChecked = string.Equals(Parent.DisplayValue, "Checked");
            OnPropertyChanged(()=> IsChecked);
        }

        private void StartDelayAction()
        {
            // Later clicks while the loop runs only refill LeftTime, so one loop serves the whole
            // burst of clicks.
            if (_stopped)
            {
                IsProgressVisible = true;
                _stopped = false;
                _waitEvent.Reset();
                DoDelayAction();
            }
        }

        private void DoDelayAction()
        {
            Task.Run(() =>
            {
                while (!_stopped)
                {
                    try
                    {
                        // Counts down in 40 ms steps (DelayTime / 50). Each click resets LeftTime
                        // to 2000, so the send fires about 2 s after the last click.
                        LeftTime -= _interval;
                        if (LeftTime < _interval)
                        {
                            DelayAction();
                        }
                    }
                    catch(Exception ex)
                    {
                        Logger.WriteLineError($"DoDelayAction error:{ex}");
                    }

                    // StopDelayAction sets this event, so the final wait returns at once and the
                    // loop then sees _stopped.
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

        private void OnToggleCommandExecute(object obj)
        {
            DoProcessAction();
            TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, _clickArg, 1));
        }

        private void OnIncreaseCommandExecute(object obj)
        {
            if (!_lockedByMe)
            {
                // Another action holds the lock, so this click is ignored.
                if (TaskHelper.ExecuteLocked)
                {
                    return;
                }
            }

            LeftTime = DelayTime;
            _lockedByMe = true;
            TaskHelper.ExecuteLocked = true;

            ClickTimes++;

            StartDelayAction();
        }

        private void OnDecreaseCommandExecute(object obj)
        {
            if (!_lockedByMe)
            {
                if (TaskHelper.ExecuteLocked)
                {
                    return;
                }
            }

            LeftTime = DelayTime;
            _lockedByMe = true;
            TaskHelper.ExecuteLocked = true;

            ClickTimes--;

            StartDelayAction();
        }

        private void DelayAction()
        {
            // Stopping first sets _stopped, so the loop exits after this pass instead of firing
            // again.
            StopDelayAction();

            _lockedByMe = false;
            TaskHelper.ExecuteLocked = false;
            object arg = null;

            // Example: three increases and one decrease leave ClickTimes at 2, which sends the
            // increase value with count 2. Equal numbers of each leave 0, so nothing is sent,
            // though the lock is still released.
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
