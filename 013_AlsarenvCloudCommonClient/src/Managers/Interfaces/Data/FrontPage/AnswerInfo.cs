using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// The user's answer to one subject of an exam, stored locally until the paper is submitted: the chosen item
    /// indexes (FrontPageManager.StoreSubjectAnswer, vCloudClient FrontPage sends them as SubjectAnswerInfoMessage).
    /// The local id is "examId_subjectId", so answering again replaces the stored answer.
    /// </summary>
    public class AnswerInfo : LocalDbModelBase
    {
        public AnswerInfo()
        {
            Indexs = new List<int>();
        }

        public AnswerInfo(string examId, string subjectId, IList<int> indexs)
        {
            Id = examId + "_" + subjectId;
            ExamId = examId;
            SubjectId = subjectId;
            Indexs = indexs?.ToList() ?? new List<int>();
        }

        public string ExamId { get; set; }

        public string SubjectId { get; set; }

        public string ItemId { get; set; }

        /// <summary>Indexes of the chosen items of the subject.</summary>
        public List<int> Indexs { get; set; }

        /// <summary>Replaces the chosen indexes.</summary>
        public void UpdateAnswer(IList<int> indexs)
        {
            Indexs = indexs?.ToList() ?? new List<int>();
        }
    }
}
