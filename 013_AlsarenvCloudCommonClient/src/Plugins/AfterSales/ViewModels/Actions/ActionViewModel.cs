/*
 * Base for the action view models, holding the parent API entry, the shared API task helper and a
 * busy countdown. DoProcessAction sets IsProcessing and starts a background loop that ticks every
 * 40 ms and drains LeftTime from 2000 to 0. Each time LeftTime reaches 0 it refills and one of
 * five rounds is used up; after the fifth round the loop clears IsProcessing by itself, about 10
 * seconds later. Subclasses call Update when a fresh value arrives; it signals the event, which
 * ends the loop early and clears IsProcessing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions
{
    public class ActionViewModel : ViewModel
    {
        private readonly double _interval;

        private double _leftTime;

        private bool _isProcessing;

        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        /// <summary>
        /// Rounds left before the countdown gives up; it is reset to 5 on each start.
        /// </summary>
        private int _waitCounter;

        protected ExApiTaskHelper TaskHelper;

        public ApiInfoViewModel Parent { get; private set; }

        public double DelayTime => 2000.0;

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
            get
            {
                return _isProcessing;
            }
            set
            {
                if (_isProcessing != value)
                {
                    _isProcessing = value;
                    OnPropertyChanged(() => IsProcessing);
                }
            }
        }

        protected ActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap)
        {
            _waitCounter = 5;
            // DelayTime 2000 / 50 gives a 40 ms tick, which is also the loop's wait timeout.
            _interval = DelayTime / 50.0;
            TaskHelper = ExApiTaskHelper.GetInstance();
            Parent = parent;
        }

        public virtual void Update()
        {
            _waitEvent.Set();
            IsProcessing = false;
        }

        protected void DoProcessAction()
        {
            _waitCounter = 5;
            IsProcessing = true;
            LeftTime = DelayTime;
            // The event must be reset before the loop starts, or a signal left by an earlier
            // Update would end the new loop at once.
            _waitEvent.Reset();
            Task.Run(delegate
            {
                while (!_waitEvent.WaitOne((int)_interval))
                {
                    try
                    {
                        if (LeftTime == 0.0)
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
                        // Clamps the last step: LeftTime is 40 after 49 ticks and becomes 0 on the
                        // 50th, and the next tick treats 0 as a finished round.
                        if (LeftTime < _interval)
                        {
                            LeftTime = 0.0;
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
