using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.DownloadArgs
{
    /// <summary>
    /// The surface file of a carotid 3D model is on disk.
    /// </summary>
    public class SurfaceDownloadArgs : Download3DArgsBase
    {
        public string FilePath { get; }
        public SurfaceDownloadArgs(string examDataId, string filePath) : base(examDataId)
        {
            FilePath = filePath;
        }
    }
}
