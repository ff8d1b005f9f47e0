/*
 * Grades an RTC live test over a 13-second window. GetLiveInfo asks the live manager for RTC test
 * info. CalQuality reads the "quality" and "rtt" properties from each result object by reflection,
 * and the reported text is the average rtt in ms.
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
    public class RtcNetworkQualityTestItem : LiveNetworkQualityTestItem
    {
        public RtcNetworkQualityTestItem() : base("LiveQuality", 13 * 1000) { }
        protected override ILiveTestInfo GetLiveInfo()
        {
            return AppManager.Instance.GetManager<ILiveUSManager>().GetRtcTestInfo();
        }

        protected override Tuple<Quality, string> CalQuality(IList<object> speedResults)
        {
            var qualityList = new List<int>();
            var rttList = new List<float>();
            foreach (var result in speedResults)
            {
                // Each result must have "quality" and "rtt" properties whose text parses as int
                // and float; otherwise this throws and the base class returns Low with the warning
                // text.
                var ret = result.GetType().GetProperty("quality").GetValue(result).ToString();
                qualityList.Add(int.Parse(ret));
                var rtt = result.GetType().GetProperty("rtt").GetValue(result).ToString();
                rttList.Add(float.Parse(rtt));
            }
            var avageRtt = rttList.AvageQuality(0);
            Logger.WriteLineInfo($"{TranslateHelper.Translate("LiveQuality")}:{avageRtt}ms");
            // High needs more than 60% of results with quality 1 or 2. For example, 7 of 10 gives
            // 7 > 6, so High; 6 of 10 gives Low; no results gives 0 > 0, so Low.
            if (qualityList.Count(c => c == 1 || c == 2) > speedResults.Count * 0.6)
                return new Tuple<Quality, string>(Quality.High, $"{TranslateHelper.Translate("LiveQuality")}:{avageRtt}ms");
            return new Tuple<Quality, string>(Quality.Low, $"{TranslateHelper.Translate("LiveQuality")}:{avageRtt}ms");
        }
    }
}
