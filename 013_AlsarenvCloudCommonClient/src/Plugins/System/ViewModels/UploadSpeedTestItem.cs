/*
 * Measures upload throughput to the configured server. It follows the same steps as the download
 * test: the platform's UploadTest feeds speed strings to UploadCallBack, and parsable values are
 * kept. After UploadTest returns, MiddleQuality of the kept values decides the result: 0 gives a
 * warning text, at least 15 Mbps is High, and anything lower is Low.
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
    public class UploadSpeedTestItem : INetworkSpeedTestItem
    {
        public string Description => "UploadSpeed";
        private string _serverAddress;
        /// <summary>
        /// Replaced in the constructor when the "ServerPort" parameter exists.
        /// </summary>
        private int Port = 9108;
        private const int Interval = 5;
        private List<float> _speedList = new List<float>();

        public UploadSpeedTestItem()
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
                // Cleared so each run grades only its own samples, meaning those delivered before
                // UploadTest returns.
                _speedList.Clear();
                AppManager.Instance.GetManager<IPlatformManager>().SpeedTestHelper.UploadTest(_serverAddress, Port, Interval, UploadCallBack);
                var middle = _speedList.MiddleQuality();
                Logger.WriteLineInfo($"Upload Speed:{middle}Mbps");
                // For example, a middle value of 16 gives High with text "…:16Mbps", 12 gives Low,
                // and 0 returns the warning text on the next line.
                var quality = middle >= 15 ? Quality.High : Quality.Low;
                if (middle == 0) return new Tuple<Quality, string>(Quality.Low, TranslateHelper.Translate("NetWarn"));
                return new Tuple<Quality, string>(quality, TranslateHelper.Translate("UploadSpeed") + ":" + $"{middle:N0}Mbps");
            }
            catch (Exception e)
            {
                // Any exception ends here and leads to Low with the warning text.
                Logger.WriteLineError($"Test UploadSpeed Error:{e}");
            }
            return new Tuple<Quality, string>(Quality.Low, TranslateHelper.Translate("NetWarn"));
        }

        private void UploadCallBack(string speed)
        {
            // Values that cannot be parsed as float are skipped.
            if (float.TryParse(speed, out float result))
            {
                _speedList.Add(result);
            }
        }
    }
}
