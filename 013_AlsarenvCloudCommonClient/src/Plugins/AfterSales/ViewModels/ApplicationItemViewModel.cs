/*
 * Runs a cancellable countdown on a background task and exposes a name that subclasses can
 * validate and react to. DoProcessAction starts the loop, which lowers LeftTime by a fixed step on
 * each tick and refills it a set number of times before clearing IsProcessing. StopProcessAction
 * signals the shared wait event to end the loop early.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ApplicationItemViewModel : ViewModel
    {
        #region Fields
        private readonly double _interval;
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        private double _leftTime;
        private bool _isProcessing;
        private int _waitCounter;
        private string _name;
        #endregion

        #region Public Properties
        public string Name
        {
            get => _name;
            set
            {
                // A value rejected by IsNameValid is dropped silently: the name stays unchanged
                // and no notification is raised.
                if (_name != value && IsNameValid(value))
                {
                    _name = value;

                    // The hook runs before the notification, so Name listeners see its effects
                    // already applied.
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
        #endregion

        #region Constructors
        public ApplicationItemViewModel()
        {
            _waitCounter = 5;
            // With DelayTime 2000 the tick is 40 ms, so one countdown from 2000 to 0 takes about
            // 50 ticks.
            _interval = DelayTime / 50;
        }
        #endregion

        #region Public Methods
        public void StopProcessAction()
        {
            // Wakes the worker's WaitOne, which then returns true and ends the loop.
            _waitEvent.Set();
            IsProcessing = false;
        }

        public void DoProcessAction()
        {
            // A second call while a countdown runs starts no further loop.
            if (IsProcessing)
            {
                return;
            }

            _waitCounter = 5;
            IsProcessing = true;
            LeftTime = DelayTime;
            _waitEvent.Reset();
            Task.Run(() =>
            {
                // WaitOne returns false on each 40 ms timeout, which runs one tick. A Set on the
                // event makes it return true and the loop exits.
                while (!_waitEvent.WaitOne((int) _interval))
                {
                    try
                    {
                        // When a countdown has reached 0, the next tick spends one of five
                        // refills. When the counter hits 0 the loop stops, so a run lasts about
                        // five countdowns of 2000 ms.
                        if (LeftTime == 0)
                        {
                            _waitCounter--;
                            LeftTime = DelayTime;

                            if (_waitCounter == 0)
                            {
                                _waitEvent.Set();
                                IsProcessing = false;
                                break;
                            }
                        }

                        LeftTime -= _interval;

                        // A remainder below one step snaps to 0, so the zero check above fires on
                        // the next tick even when the step does not divide DelayTime evenly.
                        if (LeftTime < _interval)
                        {
                            LeftTime = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and the loop keeps ticking.
                        Logger.WriteLineError($"ToggleAction DoDelayAction error:{ex}");
                    }
                }
            });
        }
        #endregion

        #region Virtual Methods
        protected virtual void OnNameChanged()
        {

        }
        protected virtual bool IsNameValid(string newName)
        {
            return true;
        }
        #endregion
    }
}
