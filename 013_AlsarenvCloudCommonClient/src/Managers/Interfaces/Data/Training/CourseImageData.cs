/*
 * Keeps a course image's raw bytes and path under an Id as an IFileStorage record.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseImageData : IFileStorage
    {
        public string Id { get; set; }

        public byte[] ImageDatas { get; set; }

        public string Path { get; set; }
    }
}
