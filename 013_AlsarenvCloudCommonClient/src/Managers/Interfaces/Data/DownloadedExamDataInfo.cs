/*
 * Mutable IFileStorage record linking exam data and exam record ids to a local file path; Id is
 * not generated here.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class DownloadedExamDataInfo : IFileStorage
    {
        public string Id { get; set; }

        public string ExamDataId { get; set; }

        public string ExamRecordId { get; set; }

        public string FilePath { get; set; }
    }
}
