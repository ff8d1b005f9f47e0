/*
 * Declares how a client starts and stops live ultrasound video from a terminal. The first
 * RequestLive overload takes a terminal id and returns the data from opening the live session. The
 * second takes terminal info, plus optional message and room ids, and returns a player whose
 * events deliver the frames. QuitLive ends a session by terminal id, and in every method
 * featureSource defaults to Live.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Health;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS.Component;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Services;
using Alsaren.vCloud.Common.Configurations;
using Alsaren.vCloud.Common.Utilities.Extensions;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    public interface IUltrasonicMachineLive
    {
        void QuitLive(string terminalId, FeatureSource featureSource = FeatureSource.Live);
        OpenTerminalLiveResultData RequestLive(string terminalId, FeatureSource featureSource = FeatureSource.Live);
        IUsLivePlayer RequestLive(TerminalInfo currentTerminalInfo, FeatureSource featureSource = FeatureSource.Live, string messageId = "", string roomId = "");
        void Dispose();
    }
}
