/*
 * Download result holding a finished flag and the file path; it does not derive from EventArgs.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class PackageDownloadArgs
    {
        public bool Finished { get; }
        public string FilePath { get; }

        public PackageDownloadArgs(bool finished, string filePath)
        {
            Finished = finished;
            FilePath = filePath;
        }
    }
}
