using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// The user's answer to one subject of an exam.
    /// </summary>
    public class AnswerInfo : LocalDbModelBase
    {
        public string ExamId { get; set; }
        public string SubjectId { get; set; }
        public string ItemId { get; set; }
    }
}
