/*
 * Exam image held locally, tagged with the exam record it belongs to.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LocalExamImage : ImageModel
    {
        public string ExamRecordId { get; }

        /// <summary>
        /// Builds the Id from the data id, a dash, fourteen local date-time digits and three
        /// millisecond digits, so "d1" at millisecond 42 ends in "042".
        /// </summary>
        public LocalExamImage(byte[] imageBytes, string examRecordId,string examDataId)
        {
            ImageBytes = imageBytes;
            ExamRecordId = examRecordId;
            var curNow = DateTime.Now;
            this.Id = $"{examDataId}-{curNow:yyyyMMddHHmmss}{curNow.Millisecond:d3}";
        }

        public LocalExamImage(string id, byte[] imageBytes, string examRecordId)
        {
            Id = id;
            ImageBytes = imageBytes;
            ExamRecordId = examRecordId;
        }
    }
}
