/*
 * Queues audio message view models for automatic playback through one lazily created shared
 * instance: Start enables queuing, Inqueue hands each view model to a sequence executor that runs
 * Execute on it, and Cancel disables queuing and cancels the executor.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Utilities
{
    public class AutoPlayAudioQueue
    {
        private static AutoPlayAudioQueue _instance;
        private readonly SequenceExecutor<OtherAudioMessageViewModel> _queue;
        public bool IsStarting { get; private set; }

        public static AutoPlayAudioQueue Instance
        {
            get
            {
                return _instance ?? (_instance = new AutoPlayAudioQueue());
            }
        }

        private AutoPlayAudioQueue()
        {
            _queue = new SequenceExecutor<OtherAudioMessageViewModel>("Auto play audio queue");
        }

        public void Start()
        {
            IsStarting = true;
        }

        public void Inqueue(OtherAudioMessageViewModel viewModel)
        {
            // Before Start, or after Cancel, incoming view models are dropped rather than queued.
            if (IsStarting)
            {
                _queue.Add(Execute, viewModel);
            }
        }

        public void Cancel()
        {
            IsStarting = false;
            _queue.Cancel();
        }

        private bool Execute(OtherAudioMessageViewModel arg)
        {
            try
            {
                // Exceptions from the touch command are logged here and not rethrown.
                arg.TouchCommand.Execute(true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Auto play audio failed {ex}");
            }

            // Returns true even when playback threw.
            return true;
        }
    }
}
