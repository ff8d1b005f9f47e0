using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// An exam paper of the front page (answer contest or agent exam) with its subjects.
    /// </summary>
    public class ExamInfo : LocalDbModelBase
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime CreateTime { get; set; }
        public double PassScore { get; set; }
        public bool HasPassScore { get; set; }
        public int LimitCount { get; set; }
        public double TotalScore { get; set; }
        public int TotalCount { get; set; }
        public string ExamResult { get; set; }
        public bool IsDisplayAnswer { get; set; }
        [CustomIgnore]
        public IList<SubjectInfo> Subjects { get; set; }
    }
}
