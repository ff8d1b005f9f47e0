/*
 * Network test item whose test takes a cancellation source and returns a quality paired with a
 * string.
 */
using System;
using System.Threading;

namespace Alsaren.vCloud.Common.Client.Plugins.System.Interfaces
{
    public interface INetworkSpeedTestItem
    {
        string Description { get; }

        Tuple<Quality, string> TestNetworkQuality(CancellationTokenSource tokenSource);
    }
}
