/*
 * Measures download throughput to the configured server and grades it as High or Low. The
 * platform's DownloadTest reports speed strings through DownloadCallBack, which keeps the parsable
 * values. When DownloadTest returns, MiddleQuality of the collected values gives the result: 0
 * gives a warning text, at least 15 Mbps is High, and anything lower is Low.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class DownloadSpeedTestItem : INetworkSpeedTestItem
    {
        public string Description => "DownloadSpeed";
        private string _serverAddress;
        /// <summary>
        /// Fallback used when the "ServerPort" parameter is missing.
        /// </summary>
        private int Port = 9108;
        private const int Interval = 5;

        private List<float> _speedList = new List<float>();

        public DownloadSpeedTestItem()
        {
            var serverConfigManager = AppManager.Instance.GetManager<IClientServerConfigManager>();
            _serverAddress = serverConfigManager.ServerAddress;
            var parameter = AppManager.Instance.GetManager<ISystemManager>().GetParameter<IntParameter>("ServerPort");
            Port = parameter?.Value ?? 9108;
        }
        public Tuple<Quality, string> TestNetworkQuality(CancellationTokenSource token)
        {
            try
            {
                // Cleared so samples from an earlier run are not mixed in; only values the
                // callback delivered before DownloadTest returned are counted.
                _speedList.Clear();
                AppManager.Instance.GetManager<IPlatformManager>().SpeedTestHelper.DownloadTest(_serverAddress, Port, Interval, DownloadCallBack);
                var middle = _speedList.MiddleQuality();
                Logger.WriteLineInfo($"Download Speed:{middle}Mbps");
                // For example, a middle value of 20 gives High with text "…:20Mbps", 8 gives Low,
                // and 0 is caught next and gets the warning text instead of a speed.
                var quality = middle >= 15 ? Quality.High : Quality.Low;
                if (middle == 0) return new Tuple<Quality, string>(Quality.Low, TranslateHelper.Translate("NetWarn"));
                return new Tuple<Quality, string>(quality, TranslateHelper.Translate("DownloadSpeed") + ":" + $"{middle:N0}Mbps");
            }
            catch (Exception e)
            {
                // Any failure ends here and falls through to Low with the warning text.
                Logger.WriteLineError($"Test Download speed Error:{e}");
            }

            return new Tuple<Quality, string>(Quality.Low, TranslateHelper.Translate("NetWarn"));
        }

        private void DownloadCallBack(string speed)
        {
            // Strings that do not parse as float are dropped.
            if (float.TryParse(speed, out float result))
            {
                _speedList.Add(result);
            }
        }
    }
}
