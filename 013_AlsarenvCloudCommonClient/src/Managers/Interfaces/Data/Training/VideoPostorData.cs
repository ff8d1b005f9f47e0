/*
 * Holds image bytes with an Id and a path as an internal IFileStorage item.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    internal class VideoPostorData : IFileStorage
    {
        public string Id { get; set; }
        public byte[] ImageDatas { get; set; }
        public string Path { get; set; }

    }
}
