/*
 * Network test item that rates the latency to the configured server by pinging it up to four
 * times.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using Alsaren.vCloud.Common.Client.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class NetworkLatencyTestItem : INetworkSpeedTestItem
    {
		public string Description
		{
			get
			{
				return "NetworkLatency";
			}
		}

		/// <summary>
		/// Each ping waits at most 1000 ms and is followed by a one-second pause, and cancellation
		/// is checked before each ping. Only the round-trip times of successful replies go to
		/// AvageQuality. A result of 100 ms or less rates High and anything higher rates Low, so 80
		/// gives High and 120 gives Low. No successful reply, a negative result or an exception
		/// gives Low with the NetWarn text.
		/// </summary>
		public Tuple<Quality, string> TestNetworkQuality(CancellationTokenSource token)
		{
			try
			{
				var clientServerConfigManager = AppManager.Instance.GetManager<IClientServerConfigManager>();
				Logger.WriteLineInfo("NetworkLatency ConnectServer:" + clientServerConfigManager.ServerAddress);
				Ping pingSender = new Ping();
				var collection = new List<float>();
				for (int i = 0; i < 4; i++)
				{
					if (token.IsCancellationRequested)
						break;
					var reply = pingSender.Send(clientServerConfigManager.ServerAddress, 1000);
					if ( reply.Status == IPStatus.Success)
					{
                        Logger.WriteLineInfo($"NetworkLatency RoundtripTime:{reply.RoundtripTime}");
						collection.Add(reply.RoundtripTime);
					}
					Thread.Sleep(1000);
				}
				float latency = collection.AvageQuality(0);
				Logger.WriteLineInfo($"{TranslateHelper.Translate("NetworkLatency")}:{latency}ms");
				if (collection.Count> 0 && latency >= 0)
				{
					return new Tuple<Quality, string>(latency <= 100 ? Quality.High : Quality.Low,
						string.Format("{0}:{1}ms", TranslateHelper.Translate("NetworkLatency"), latency));
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"NetworkLatency Error:{ex}");
			}
			return new Tuple<Quality, string>(Quality.Low, TranslateHelper.Translate("NetWarn"));
		}
	}
}
