/*
 * Hands poster updates for course view models to one SequenceExecutor owned by a lazily created
 * singleton, so callers can enqueue view models and cancel the queued work.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    class UpdatePoseterQueue
    {
        private readonly SequenceExecutor<AbstractCourseViewModel> _executor;
        private static UpdatePoseterQueue _instance;

        public static UpdatePoseterQueue Instance
        {
            get
            {
                // Created on first access, then reused for every later call.
                return _instance ?? (_instance = new UpdatePoseterQueue());
            }
        }

        private UpdatePoseterQueue()
        {
            _executor = new SequenceExecutor<AbstractCourseViewModel>("update poster queue");
        }

        public void Enqueue(AbstractCourseViewModel viewModel)
        {
            _executor.Add(Execute, viewModel);
        }


        public void Cancel()
        {
            // Cancel is forwarded only while the executor reports at least one worker.
            if (_executor.WorkerCount > 0)
                _executor.Cancel();
        }

        private bool Execute(AbstractCourseViewModel arg)
        {
            // Exceptions from UpdatePoster are logged and swallowed, and true is returned either
            // way.
            try
            {
                arg.UpdatePoster();
            }
            catch(Exception e)
            {
                Logger.WriteLineError($"update poster queue error {e}");
            }
            return true;
        }
    }
}
