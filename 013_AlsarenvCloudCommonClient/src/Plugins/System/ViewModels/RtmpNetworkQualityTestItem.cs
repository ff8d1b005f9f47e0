/*
 * Grades an RTMP live test over a 10-second window. Each collected result is treated as a boxed
 * float, the values are averaged through AvageQuality(1), and 250 or more is High. Only the grade
 * is returned, with empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class RtmpNetworkQualityTestItem : LiveNetworkQualityTestItem
    {
        public RtmpNetworkQualityTestItem() : base("LiveQuality", 10 * 1000) { }
        protected override ILiveTestInfo GetLiveInfo()
        {
            return AppManager.Instance.GetManager<ILiveUSManager>().GetRtmpTestInfo();
        }

        protected override Tuple<Quality, string> CalQuality(IList<object> speedResults)
        {
            // A result that is not a boxed float makes the cast throw, and the base class then
            // returns Low with the warning text.
            var disDelayAvge = speedResults.Select(c => (float)c).ToList().AvageQuality(1);
            // For example, an average of 300 gives High and 200 gives Low.
            int quality = disDelayAvge >= 250 ? (int)Quality.High : (int)Quality.Low;
            Logger.WriteLineInfo($"{TranslateHelper.Translate("LiveQuality")}:{disDelayAvge}KB/s");
            return new Tuple<Quality, string>((Quality)quality, string.Empty);
        }
    }
}
