using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// An entry of a lecture contest as the judge sees it: its video and the scoring items.
    /// </summary>
    public class LectureContestDetailInfo
    {
        public string Id { get; set; }
        public string LectureContestId { get; set; }
        public string VideoUrl { get; set; }
        public bool IsScoreCompleted { get; set; }
        public List<LectureContestScoreItem> ScoreItems { get; set; } = new List<LectureContestScoreItem>();
    }
}
