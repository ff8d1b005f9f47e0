using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.DownloadArgs
{
    /// <summary>
    /// The model file of a carotid 3D model is on disk.
    /// </summary>
    public class MdlDownloadArgs : Download3DArgsBase
    {
        public string FilePath { get; }
        public MdlDownloadArgs(string examDataId, string filePath) : base(examDataId)
        {
            FilePath = filePath;
        }
    }
}
