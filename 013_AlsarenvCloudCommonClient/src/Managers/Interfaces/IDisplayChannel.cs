/*
 * Contract for one display channel holding an exam's images: it exposes the exam, the probe, the
 * image count, extended data and per-index image bytes. Images can be downloaded one at a time,
 * from a file token to a path, in bulk, or in a given index order. Progress and completion are
 * reported through events, and the channel must be disposed.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Vid2;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 显示通道对象；
    /// </summary>
    public interface IDisplayChannel : System.IDisposable
    {
        event EventHandler<Managers.Interfaces.Data.DownloadProgressEventArgs> DownloadProgressChanged;

        /// <summary>
        /// ImageAchieved carries DownloadImageIndexArgs, whereas ImageDownloaded below has no
        /// payload.
        /// </summary>
        event EventHandler<DownloadImageIndexArgs> ImageAchieved;

        bool IsConnected { get; }

        event EventHandler ImageDownloaded;

        int ImageCount { get; }

        AlsarenProbe AlsarenProbe { get; }

        ExamData ExamData { get; }

        byte[] GetImageData(int index);

        byte[] ExtendedData { get; }

        /// <summary>
        /// 统一下载图片数据（客户端下载按需下载图片数据，无视图显示客户端自动下载图片数据）;
        /// 只服务于Manager;   
        /// </summary>
        void DownloadImageData(int index, bool force);

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="fileToken">下载文件token</param>
        /// <param name="filePath">下载文件的路径</param>
        void DownloadImagesData(string fileToken, string filePath);

        /// <summary>
        /// 不规定下载顺序，直接批量下载;
        /// </summary>
        void DownloadImageDatas();

        /// <summary>
        /// 以特定顺序，下载图片数据；
        /// </summary>
        /// <param name="indexes"></param>
        void DownloadImageDatas(IEnumerable<int> indexes);
    }
}
