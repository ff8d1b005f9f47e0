/*
 * Internal file-storage entry pairing an Id and a FilePath with a public ImageDatas byte array.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    internal class TerminalImageData : IFileStorage
    {
        public string Id { get; set; }
        public string FilePath { get; set; }
        public byte[] ImageDatas;
    }
}
