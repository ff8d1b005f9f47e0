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
        public List<int> Scores { get; set; } = new List<int>();
        /// <summary>The score given to the item (0 while not scored).</summary>
        public double Score { get; set; }
    }
}
