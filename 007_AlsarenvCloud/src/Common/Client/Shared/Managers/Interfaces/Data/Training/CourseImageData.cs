/*
 * Storable image record holding an Id, raw image bytes and a path, with no logic.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    internal class CourseImageData : IFileStorage
    {
        public string Id { get; set; }
        public byte[] ImageDatas { get; set; }
        public string Path { get; set; }
    }
}
