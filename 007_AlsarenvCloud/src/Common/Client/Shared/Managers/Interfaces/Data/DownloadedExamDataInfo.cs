/*
 * Records where a downloaded exam data file lives on disk, linked to its exam data and record ids,
 * and usable wherever file or plain storage is expected.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class DownloadedExamDataInfo : IFileStorage, IStorage
    {
        #region properties

        public string Id { get; set; }

        public string ExamDataId { get; set; }

        public string ExamRecordId { get; set; }


        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public string FilePath { get; set; }

        #endregion

        #region ctor

        public DownloadedExamDataInfo()
        {
        }

        #endregion
    }
}
