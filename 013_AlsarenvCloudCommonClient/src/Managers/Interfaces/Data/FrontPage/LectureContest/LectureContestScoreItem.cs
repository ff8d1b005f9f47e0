using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// A scoring item of a contest entry and the scores a judge can give; Index counts from 1.
    /// </summary>
    public class LectureContestScoreItem
    {
        public string Id { get; set; }
        public string EntryId { get; set; }
        public int Index { get; set; }
        public string Content { get; set; }
        public List<double> Scores { get; set; } = new List<double>();

        /// <summary>The score the user gave this item (one of Scores; 0 while not scored).</summary>
        public double Score { get; set; }
    }
}
