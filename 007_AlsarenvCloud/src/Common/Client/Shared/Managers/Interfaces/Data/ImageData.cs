/*
 * Internal holder pairing raw image bytes with an id and a path, usable as file storage.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    class ImageData : IFileStorage
    {
        public byte[] ImageDatas;

        public string Id { get; set; }

        public string Path { get; set; }

        public ImageData()
        {
        }
    }
}
