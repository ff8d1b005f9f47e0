/*
 * Bundles exam data with carotid information in two public, writable fields; the constructor
 * stores both sequences as given, without copying or enumerating them.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public class ExamDataIncludeCarotidInfos
    {
        public IEnumerable<ExamData> ExamDatas;
        public IEnumerable<CarotidInfo> CarotidInfos;

        public ExamDataIncludeCarotidInfos(IEnumerable<ExamData> examDatas, IEnumerable<CarotidInfo> carotidInfos)
        {
            ExamDatas = examDatas;
            CarotidInfos = carotidInfos;
        }
    }
}
