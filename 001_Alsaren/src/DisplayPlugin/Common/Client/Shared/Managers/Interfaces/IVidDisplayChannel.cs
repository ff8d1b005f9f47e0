using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using System;
using System.Collections.Generic;

using Alsaren.IUS.Common.Log;

namespace DisplayPlugin.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Source of one exam's images; dispose it when the display closes.
    /// </summary>
    public interface IVidDisplayChannel : IDisposable
    {
        VidImageQuality ImageQuality { get; }

        VidExamData ExamData { get; }

        byte[] ExtendedData { get; }

        int ImageCount { get; }

        double FrameRate { get; }

        /// <summary>
        /// Index is zero-based and should stay below ImageCount.
        /// </summary>
        byte[] GetImageData(int index);

        /// <summary>
        /// Completion is reported through ImageAchieved with the downloaded index.
        /// </summary>
        void DownloadImageData(int index, bool force);
        void DownloadImageDatas();
        void DownloadImageDatas(IEnumerable<int> indexes);

        /// <summary>
        /// Event for any changes of the index.
        /// This event is triggered when an Image has been achieved.
        /// </summary>
        event EventHandler<int> ImageAchieved;
    }
}
