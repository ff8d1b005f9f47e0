/*
 * Base for the action view models built from a values map. It holds the parent API item, a shared
 * task helper and a processing state that subclasses start with DoProcessAction when they send an
 * API call. A background loop counts LeftTime down from DelayTime in small steps and refills it up
 * to five times. IsProcessing is cleared when the rounds run out or when Update is called,
 * whichever comes first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions
{
    /// <summary>
    /// Keeps the action in processing state, counting down #DelayTime ms per round for up to five rounds.
    /// Update ends the processing state immediately.
    /// </summary>
    public class ActionViewModel : ViewModel
    {
        /// <summary>
        /// Tick length of the countdown: 2000 / 50 = 40 ms, so one full round takes about 50 ticks.
        /// </summary>
        private readonly double _interval;
        private double _leftTime;
        private bool _isProcessing;
        /// <summary>
        /// Rounds left before the countdown gives up; DoProcessAction resets it to 5 each time it
        /// starts.
        /// </summary>
        private int _waitCounter;
        protected ExApiTaskHelper TaskHelper;

        public ApiInfoViewModel Parent { get; private set; }

        public double DelayTime => 2000;

        public double LeftTime
        {
            get
            {
                return _leftTime;
            }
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
                    OnPropertyChanged(()=> IsProcessing);
                }
            }
        }

        /// <summary>
        /// Signalled by Update or by the final round; while it is unsignalled, the loop's WaitOne
        /// doubles as its 40 ms sleep.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        protected ActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap)
        {
            _waitCounter = 5;
            _interval = DelayTime / 50;
            TaskHelper = ExApiTaskHelper.GetInstance();

            Parent = parent;
        }

        /// <summary>
        /// End the processing state
        /// </summary>
        public virtual void Update()
        {
            // Setting the event ends the countdown loop at its next wait, so LeftTime stays where
            // it was.
            _waitEvent.Set();
            IsProcessing = false;
        }

        protected void DoProcessAction()
        {
            _waitCounter = 5;
            IsProcessing = true;
            LeftTime = DelayTime;

            _waitEvent.Reset();

            Task.Run(() =>
            {
                // Example: LeftTime drops 2000, 1960, …, 40 and is then clamped to 0. The next
                // tick spends a round and refills it to 2000, so five rounds last roughly 5 × 51
                // ticks × 40 ms, about ten seconds.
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
                        if (LeftTime < _interval)
                        {
                            LeftTime = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"ToggleAction DoDelayAction error:{ex}");
                    }
                }
            });
        }
    }
}
