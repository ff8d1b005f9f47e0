/*
 * Pairs exam data with carotid info in public fields; the sequences are stored as given, so a lazy
 * query would run again on each enumeration.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class ExamDataIncludeCarotidInfos
    {
        public IEnumerable<ExamData> ExamDatas;

        public IEnumerable<CarotidInfo> CarotidInfos;

        public ExamDataIncludeCarotidInfos(IEnumerable<ExamData> examDatas, IEnumerable<CarotidInfo> carotidInfos)
        {
            this.ExamDatas = examDatas;
            this.CarotidInfos = carotidInfos;
        }
    }
}
