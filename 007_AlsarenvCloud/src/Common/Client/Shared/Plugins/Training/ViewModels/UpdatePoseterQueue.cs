/*
 * Runs course poster updates one at a time through the sequence executor of a lazily created
 * singleton. Enqueue adds a view model to the executor, and Execute calls its UpdatePoster. Cancel
 * calls the executor's Cancel only when it reports at least one worker.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    internal class UpdatePoseterQueue
    {
        private readonly SequenceExecutor<AbstractCourseViewModel> _executor;

        private static UpdatePoseterQueue _instance;

        public static UpdatePoseterQueue Instance
        {
            get => _instance ?? (_instance = new UpdatePoseterQueue());
        }

        private UpdatePoseterQueue()
        {
            this._executor = new SequenceExecutor<AbstractCourseViewModel>("update poster queue");
        }

        public void Enqueue(AbstractCourseViewModel viewModel)
        {
            this._executor.Add(this.Execute, viewModel);
        }

        public void Cancel()
        {
            if (this._executor.WorkerCount > 0)
            {
                this._executor.Cancel();
            }
        }

        /// <summary>
        /// Any exception from UpdatePoster is logged and not rethrown, and the method returns true
        /// in every case.
        /// </summary>
        private bool Execute(AbstractCourseViewModel arg)
        {
            try
            {
                arg.UpdatePoster();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"update poster queue error {e}");
            }
            return true;
        }
    }
}
