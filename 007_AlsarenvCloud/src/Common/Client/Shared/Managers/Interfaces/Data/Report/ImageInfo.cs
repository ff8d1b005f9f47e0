/*
 * Data contract describing a report image by name, exam data id and type, with an in-memory image
 * buffer that is excluded from serialization.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    using Alsaren.IUS.Common.IO;
    using Alsaren.vCloud.Protocol.Infrastructures;
    using System.Runtime.Serialization;

    [DataContract]
    public class ImageInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ExamDataId { get; set; }

        [DataMember]
        public ImageType Type { get; set; }

        /// <summary>
        /// 图片缓存
        /// </summary>
        [IgnoreDataMember]
        public IBuffer ImageBuffer { get; set; }
    }
}
