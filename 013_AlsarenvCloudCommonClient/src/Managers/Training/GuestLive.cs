/*
 * Groups the two live roles a guest holds in a training: a push side built on the teacher live
 * logic and a pull side built on the student live logic, both for the same training.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class GuestLive
    {
        public GuestCoursePushLive GuestCoursePushLive { get; }

        public GuestCoursePullLive GuestCoursePullLive { get; }

        public GuestLive(ITraining training, TrainingManager manager)
        {
            GuestCoursePushLive = new GuestCoursePushLive(training, manager);
            GuestCoursePullLive = new GuestCoursePullLive(training);
        }
    }

    public class GuestCoursePullLive:StudentLive
    {
        public GuestCoursePullLive(ITraining training):base(training)
        {
           
        }

    }

    /// <summary>
    /// Adds nothing to TeacherLive apart from keeping its own reference to the manager.
    /// </summary>
    public class GuestCoursePushLive : TeacherLive
    {
        private TrainingManager _manager;
        public GuestCoursePushLive(ITraining training,TrainingManager manager):base(training,manager)
        {
            _manager = manager;
        }
    }
}
