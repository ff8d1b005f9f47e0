using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.DownloadArgs
{
    /// <summary>
    /// Download progress (0 to 1) of a carotid 3D file of an exam datum.
    /// </summary>
    public class Carotid3DDownloadProgressArgs : EventArgs
    {
        public string ExamDataId { get; }
        public double Progress { get; }
        public Carotid3DDownloadProgressArgs(string examDataId, double progress)
        {
            ExamDataId = examDataId;
            Progress = progress;
        }
    }
}
