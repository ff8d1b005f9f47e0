/*
 * Declares a disposable channel that downloads the images of one exam by index and exposes their
 * bytes together with probe, quality and exam metadata. Downloads start through the
 * DownloadImageData overloads. Progress, single-image arrival and completion are reported by the
 * three events, and the bytes are read back with GetImageData.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDisplayChannel : IDisposable
    {
        event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;

        event EventHandler<DownloadImageIndexArgs> ImageAchieved;

        bool IsConnected { get; }

        event EventHandler ImageDownloaded;

        int ImageCount { get; }

        AlsarenProbe AlsarenProbe { get; }

        ImageQuality ImageQuality { get; }

        ExamData ExamData { get; }

        byte[] GetImageData(int index);

        byte[] ExtendedData { get; }

        /// <summary>
        /// Downloads a single index and takes a force flag. The two DownloadImageDatas overloads
        /// take no indexes at all or an explicit set of indexes, and neither has the flag.
        /// </summary>
        void DownloadImageData(int index, bool force);

        void DownloadImageDatas();

        void DownloadImageDatas(IEnumerable<int> indexes);
    }
}
