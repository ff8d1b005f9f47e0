/*
 * Describes a channel over one exam's data. It exposes extended bytes, an image count and a frame
 * rate, returns image bytes by index, starts downloads for one, some or all images, and raises
 * ImageAchieved with an image index.
 */
using System;
using System.Collections.Generic;
using DisplayPlugin.Managers.Interfaces.Data;

namespace DisplayPlugin.Common.Managers.Interfaces
{
    public interface IVidDisplayChannel : IDisposable
    {
        VidExamData ExamData { get; }

        byte[] ExtendedData { get; }

        int ImageCount { get; }

        double FrameRate { get; }

        byte[] GetImageData(int index);

        event EventHandler<int> ImageAchieved;

        void DownloadImageData(int index, bool force);

        void DownloadImageDatas();

        void DownloadImageDatas(IEnumerable<int> indexes);
    }
}
