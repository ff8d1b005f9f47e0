/*
 * Feature that returns a terminal live-status watcher for a given feature source; the terminal id
 * defaults to an empty string.
 */
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public interface ILiveWatcher: IFeature
    {
        TerminalLiveStatusWatcher GetWatcher(FeatureSource featureSource, string terminalId = "");
    }
}
