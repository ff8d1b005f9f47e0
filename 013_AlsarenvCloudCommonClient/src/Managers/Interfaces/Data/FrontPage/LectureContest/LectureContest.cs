using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// A lecture contest: its period, result link, entries and the professions its entries belong to.
    /// </summary>
    public class LectureContest
    {
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Result { get; set; }
        public int TotalCount { get; set; }
        public List<LectureContestInfo> LectureContestInfos { get; set; } = new List<LectureContestInfo>();
        public List<string> Professionals { get; set; } = new List<string>();
    }
}
