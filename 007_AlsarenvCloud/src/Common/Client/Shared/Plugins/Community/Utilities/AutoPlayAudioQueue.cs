/*
 * Plays audio messages one after another through a single sequential executor owned by the
 * process-wide instance. Messages are accepted only between Start and Cancel, and Cancel also
 * cancels what the executor still holds.
 */
using System;
using System.Collections.Concurrent;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.IUS.Common.Utilities.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities
{
    internal class AutoPlayAudioQueue
    {
        private static AutoPlayAudioQueue _instance;

        public bool IsStarting { get; private set; }

        public static AutoPlayAudioQueue Instance => _instance ?? (_instance = new AutoPlayAudioQueue());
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
            // Messages enqueued before Start or after Cancel are dropped without notice.
            if (IsStarting)
                _queue.Add(Execute, viewModel);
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
                // Playback runs the message's touch command with true. Any failure is logged, and
                // the method still returns true.
                arg.TouchCommand.Execute(true);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Auto play audio failed {e}");
            }
            return true;
        }

        private readonly SequenceExecutor<OtherAudioMessageViewModel> _queue;
    }
}
