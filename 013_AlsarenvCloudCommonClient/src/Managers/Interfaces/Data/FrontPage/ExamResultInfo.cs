using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// The user's result of an exam with the ranking.
    /// </summary>
    public class ExamResultInfo : LocalDbModelBase
    {
        public string UserId { get; set; }
        public string ExamId { get; set; }
        public double CurrentScore { get; set; }
        public double TotalScore { get; set; }
        public int TotalCount { get; set; }
        public int CorrectCount { get; set; }
        public int SubmitCount { get; set; }
        public int Ranking { get; set; }
        public Alsaren.vCloud.Protocol.Infrastructures.ExamState ExamState { get; set; }
        [CustomIgnore]
        public List<RankInfo> RankInfoes { get; set; }
        [CustomIgnore]
        public ExamInfo ExamInfo { get; set; }
    }
}
