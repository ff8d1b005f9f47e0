using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// A student's side of a course chat (AbstractCourseStudentPageViewModel only
    /// hands it to the chat area and disposes it): a student never starts a training chat, it only leaves one
    /// (TrainingChatHangup of the base).
    /// </summary>
    public class TrainingStudentChatLiveManager : TrainingChatLiveBase
    {
        public TrainingStudentChatLiveManager()
        {
            TrainingChatRoom.TrainingDisconnected += OnTrainingDisconnected;
        }

        private void OnTrainingDisconnected(object sender, DisconnectedType e)
        {
            IsChatting = false;
        }

        protected override void DoDispose()
        {
            TrainingChatRoom.TrainingDisconnected -= OnTrainingDisconnected;
            base.DoDispose();
        }
    }
}
