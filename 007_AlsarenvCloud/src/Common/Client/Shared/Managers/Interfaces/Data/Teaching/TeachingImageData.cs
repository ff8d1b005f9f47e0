/*
 * Defines two internal IFileStorage records of the same shape, each holding an id, raw image bytes
 * and a path; they differ only in type name.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    class TeachingImageData : IFileStorage
    {
        public string Id { get; set; }

        public byte[] ImageDatas { get; set; }

        public string Path { get; set; }
        public TeachingImageData()
        {
        }
    }

    class TeachingImagePreviewData : IFileStorage
    {
        public string Id { get; set; }

        public byte[] ImageDatas { get; set; }

        public string Path { get; set; }

        public TeachingImagePreviewData()
        {
        }
    }
}
