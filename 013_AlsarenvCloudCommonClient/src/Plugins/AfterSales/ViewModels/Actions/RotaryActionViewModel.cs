/*
 * Drives a control that has an on/off switch and up/down buttons. The switch sends the "Toggle"
 * value at once and starts the base busy countdown. Up and down presses are summed into
 * ClickTimes, and each press refills LeftTime to 2000. A background loop, started by the first
 * press, takes 40 ms off per tick. About 2 seconds after the last press it sends one request with
 * the "Increase" or "Decrease" value and a count of |ClickTimes|. From the first press until that
 * send, the task helper's shared ExecuteLocked flag is held, and other instances that check it
 * ignore their presses.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions
{
    public class RotaryActionViewModel : ActionViewModel
    {
        /// <summary>
        /// True while no delay loop is running; it is volatile because the UI thread sets it and
        /// the loop thread reads it.
        /// </summary>
        private volatile bool _stopped;

        private readonly object _increaseArg;

        private readonly object _decreaseArg;

        private readonly object _clickArg;

        private int _clickTimes;

        /// <summary>
        /// Records whether this instance set the shared ExecuteLocked flag, so its own further
        /// presses still go through.
        /// </summary>
        private bool _lockedByMe;

        private readonly double _interval;

        private bool _isChecked;

        private bool _isProgressVisible;

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            // The setter does not store the value: it fires the toggle command, and the field
            // follows the parent's display value only on Update.
            set
            {
                if (_isChecked != value)
                {
                    ToggleButtonCommand.Execute(null);
                    OnPropertyChanged(() => IsChecked);
                }
            }
        }

        public ToggleCommand ToggleButtonCommand { get; private set; }

        public ButtonCommand IncreaseCommand { get; private set; }

        public ButtonCommand DecreaseCommand { get; private set; }

        public int ClickTimes
        {
            get
            {
                return _clickTimes;
            }
            private set
            {
                // Values outside -20..20 are dropped silently. At 20 a further increase leaves 20,
                // yet the press still refills the timer.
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
                    OnPropertyChanged(() => IsProgressVisible);
                }
            }
        }

        /// <summary>
        /// A separate event from the base one; StopDelayAction sets it to cut short the loop's 40
        /// ms wait.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        private readonly int _minClickTimes = -20;

        private readonly int _maxClickTimes = 20;

        public RotaryActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap)
            : base(parent, valuesMap)
        {
            _clickArg = valuesMap["Toggle"];
            _increaseArg = valuesMap["Increase"];
            _decreaseArg = valuesMap["Decrease"];
            _isChecked = string.Equals(parent.DisplayValue, "Checked");
            _stopped = true;
            _interval = DelayTime / 50.0;
            // Description is set once from the initial state, and Update does not refresh it.
            ToggleButtonCommand = new ToggleCommand(OnToggleCommandExecute, null, null)
            {
                Description = (IsChecked ? "Opened" : "Closed")
            };
            IncreaseCommand = new ButtonCommand(OnIncreaseCommandExecute, "Increase", null);
            DecreaseCommand = new ButtonCommand(OnDecreaseCommandExecute, "Decrease", null);
        }

        public override void Update()
        {
            base.Update();
            _isChecked = string.Equals(Parent.DisplayValue, "Checked");
            OnPropertyChanged(() => IsChecked);
        }

        private void StartDelayAction()
        {
            // Only the first press starts a loop; later presses just refill LeftTime for the loop
            // already running.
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
            Task.Run(delegate
            {
                while (!_stopped)
                {
                    try
                    {
                        LeftTime -= _interval;
                        // LeftTime is the same property the base countdown uses. Falling under one
                        // tick means the buttons have been idle for about 2 seconds.
                        if (LeftTime < _interval)
                        {
                            DelayAction();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"DoDelayAction error:{ex}");
                    }
                    _waitEvent.WaitOne((int)_interval);
                }
            });
        }

        private void StopDelayAction()
        {
            LeftTime = 0.0;
            IsProgressVisible = false;
            _stopped = true;
            // _stopped is set before the event, so the woken loop sees it and exits.
            _waitEvent.Set();
        }

        private void OnToggleCommandExecute(object obj)
        {
            // The switch checks neither IsProcessing nor the shared lock before sending.
            DoProcessAction();
            TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, _clickArg, 1));
        }

        private void OnIncreaseCommandExecute(object obj)
        {
            // Another instance holds the shared lock, so this press is ignored.
            if (!_lockedByMe && TaskHelper.ExecuteLocked)
            {
                return;
            }
            LeftTime = DelayTime;
            _lockedByMe = true;
            TaskHelper.ExecuteLocked = true;
            ClickTimes++;
            StartDelayAction();
        }

        private void OnDecreaseCommandExecute(object obj)
        {
            if (!_lockedByMe && TaskHelper.ExecuteLocked)
            {
                return;
            }
            LeftTime = DelayTime;
            _lockedByMe = true;
            TaskHelper.ExecuteLocked = true;
            ClickTimes--;
            StartDelayAction();
        }

        private void DelayAction()
        {
            // Stops the loop and releases the lock before sending, so the next press starts a new
            // batch.
            StopDelayAction();
            _lockedByMe = false;
            TaskHelper.ExecuteLocked = false;
            object obj = null;
            // Example: three increases and one decrease leave 2, which sends the increase value
            // with count 2. Equal numbers of ups and downs leave 0, and nothing is sent.
            if (ClickTimes > 0)
            {
                obj = _increaseArg;
            }
            else if (ClickTimes < 0)
            {
                obj = _decreaseArg;
            }
            if (obj != null)
            {
                TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, obj, Math.Abs(ClickTimes)));
                ClickTimes = 0;
            }
        }
    }
}
