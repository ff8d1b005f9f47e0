/*
 * Base view model for a named item with a timed processing countdown. DoProcessAction starts a
 * background loop that lowers LeftTime in fixed steps and ends on its own after a set number of
 * countdowns. StopProcessAction ends it early through the shared ManualResetEvent. Subclasses hook
 * name validation and name-change handling through the two virtual methods.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class ApplicationItemViewModel : ViewModel
    {
        public string Name
        {
            get => _name;
            set
            {
                // A new name is stored only if it differs and IsNameValid accepts it;
                // OnNameChanged runs before the change notification.
                if (_name != value && IsNameValid(value))
                {
                    _name = value;
                    OnNameChanged();
                    OnPropertyChanged(() => Name);
                }
            }
        }

        public double DelayTime => 2000;

        public double LeftTime
        {
            get => _leftTime;
            protected set
            {
                if (_leftTime != value)
                {
                    _leftTime = value;
                    OnPropertyChanged(() => LeftTime);
                }
            }
        }

        public bool IsProcessing
        {
            get => _isProcessing;
            set
            {
                if (_isProcessing != value)
                {
                    _isProcessing = value;
                    OnPropertyChanged(() => IsProcessing);
                }
            }
        }

        private readonly double _interval;
        private double _leftTime;
        private bool _isProcessing;
        private int _waitCounter;
        private string _name;
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        public ApplicationItemViewModel()
        {
            _waitCounter = 5;
            // Tick length in milliseconds: 2000 / 50 = 40.
            _interval = DelayTime / 50;
        }

        public void StopProcessAction()
        {
            // Setting the event makes the pending WaitOne return true, which ends the background
            // loop.
            _waitEvent.Set();
            IsProcessing = false;
        }

        public void DoProcessAction()
        {
            // A second call while a countdown runs is ignored, so only one loop runs at a time.
            if (IsProcessing)
            {
                return;
            }

            _waitCounter = 5;
            IsProcessing = true;
            LeftTime = DelayTime;
            // The event is reset before the task starts; otherwise a Set left over from the
            // previous stop would end the new loop at once.
            _waitEvent.Reset();
            Task.Run(() =>
            {
                // Each pass waits up to 40 ms. Trace: LeftTime falls 2000, 1960, ..., 40, 0. On
                // the next tick the code sees 0, lowers the counter and restarts at 2000. The
                // fifth time this happens the counter reaches 0, and the loop stops itself with
                // LeftTime back at 2000.
                while (!_waitEvent.WaitOne((int)_interval))
                {
                    try
                    {
                        if (LeftTime == 0)
                        {
                            _waitCounter--;
                            LeftTime = DelayTime;
                            if (_waitCounter == 0)
                            {
                                _waitEvent.Set();
                                IsProcessing = false;
                                return;
                            }
                        }

                        LeftTime -= _interval;
                        // Clamps a remainder smaller than one tick to 0 so that the zero check
                        // above fires on the next pass.
                        if (LeftTime < _interval)
                        {
                            LeftTime = 0;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"ToggleAction DoDelayAction error:{e}");
                    }
                }
            });
        }

        protected virtual void OnNameChanged()
        {
        }

        protected virtual bool IsNameValid(string newName)
        {
            return true;
        }
    }
}
