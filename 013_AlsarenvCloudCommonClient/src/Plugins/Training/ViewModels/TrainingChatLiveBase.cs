/*
 * Base view model for a training chat live session. The constructor looks up the training, UI,
 * platform and client managers from AppManager and keeps the training manager's chat room for
 * subclasses. IsChatting raises SpeakerChanged with the new value only when the value actually
 * changes. IsConnected reads the client manager's connection state on each access.
 * TrainingChatHangup hangs up the chat room in the teacher role on a worker thread.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class TrainingChatLiveBase : ViewModel
    {
        private IvCloudClientManager _vcloudClientManager;
        public Action<bool> SpeakerChanged;

        private bool _isChatting;
        public bool IsChatting
        {
            get { return _isChatting; }
            set
            {
                // Assigning the current value again is ignored, so listeners are not notified
                // twice for the same state.
                if (_isChatting != value)
                {
                    _isChatting = value;
                    SpeakerChanged?.Invoke(_isChatting);
                }
            }
        }

        protected ITrainingManager TrainingManager { get; }
        protected IUIManager UiManager { get; }
        protected IPlatformManager PlatformManager { get; }
        protected TrainingChatRoom TrainingChatRoom { get; }

        public TrainingChatLiveBase()
        {
            TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The chat room is read once here and kept in a get-only property, so this instance
            // keeps the room it saw at construction.
            TrainingChatRoom = TrainingManager.TrainingChatRoom;
            _vcloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        protected bool IsConnected => _vcloudClientManager.IsConnected;

        protected override void DoDispose()
        {
            base.DoDispose();
        }

        public virtual async void TrainingChatHangup()
        {
            Logger.WriteLineInfo($"TrainingChatLiveBase DisconnectChat");
            await Task.Run(() =>
            {
                TrainingChatRoom.TrainingChatLiveHangup(TrainningRoleTypeInChatting.Teacher);
            });

            // Because of the await, this end line is logged only after the hangup call has
            // returned.
            Logger.WriteLineInfo($"TrainingChatLiveBase DisconnectChat end");
        }
    }
}
