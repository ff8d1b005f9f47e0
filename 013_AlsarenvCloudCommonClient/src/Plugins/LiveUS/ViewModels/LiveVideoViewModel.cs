/*
 * Configures a live video view as the main screen in the Playing state for a chosen channel, and
 * closes its player when it is disposed.
 */
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class LiveVideoViewModel : LiveVideoViewModelBase
    {
        private ILiveUSManager _liveUsManager;

        public LiveVideoViewModel(string terminalId, string description,
            ChannelDescription channelDescription = ChannelDescription.Channel1)
        {
            ChannelDescription = channelDescription;
            Description = description;
            // Both constructors end here, so every instance starts as the main screen with the
            // status set to Playing.
            Initilaize();
        }

        public LiveVideoViewModel(ChannelDescription channelDescription = ChannelDescription.Channel1)
        {
            ChannelDescription = channelDescription;
            Initilaize();
        }

        private void Initilaize()
        {
            IsMainScreen = true;
            VideoStatus = LiveStatus.Playing;
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
        }

        protected override void DoDispose()
        {
            // The player is closed before base disposal runs.
            CloseVideoPlayer();
            base.DoDispose();
        }
    }
}
