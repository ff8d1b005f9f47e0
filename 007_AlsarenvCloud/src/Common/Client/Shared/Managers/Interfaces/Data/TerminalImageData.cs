/*
 * Holds a terminal's image bytes in a public field alongside an Id and a file path.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    class TerminalImageData : IFileStorage
    {
        public byte[] ImageDatas;
        public string Id { get; set; }

        public string FilePath { get; set; }
    }
}
