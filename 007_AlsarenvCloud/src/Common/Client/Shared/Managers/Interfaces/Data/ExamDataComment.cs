/*
 * Stores one comment on a piece of exam data: its text and score beside a default text and score,
 * the creator's id, the owning exam data's id, and its creation and modification times.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ExamDataComment : LocalDbModelBase
    {
        public System.DateTime ModifyTime { get; set; }

        public System.DateTime CreateTime { get; set; }

        public string Content { get; set; }

        public double Score { get; set; }

        public string CreatorId { get; set; }

        public string ExamDataId { get; set; }

        public string DefaultContent { get; set; }

        public double DefaultScore { get; set; }
    }
}
