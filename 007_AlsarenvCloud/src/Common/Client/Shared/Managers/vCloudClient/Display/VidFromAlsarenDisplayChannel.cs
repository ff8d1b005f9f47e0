/*
 * Wraps a display channel as a plugin channel. It copies frame rate, exam data and extended data
 * once at construction and forwards image reads, download requests and image-achieved
 * notifications to the wrapped channel. Image count and quality are read live from that channel.
 * Disposing the wrapper detaches its handler and disposes the wrapped channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using DisplayPlugin.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    /// <inheritdoc cref="IVidDisplayChannel"/>
    public class VidFromAlsarenDisplayChannel : IVidDisplayChannel, IDisposable
    {
        /// <summary>
        /// 检查数据
        /// </summary>
        private readonly VidExamData _vidExamData;

        /// <summary>
        /// vcloudclient库的影像类
        /// </summary>
        private readonly IDisplayChannel _displayChannel;

        ///<inheritdoc cref="IVidDisplayChannel.ExamData"/>
        public VidExamData ExamData => _vidExamData;

        /// <summary>
        /// Copied once from the channel at construction; stays null if the channel had none then.
        /// </summary>
        public byte[] ExtendedData { get; }

        public double FrameRate { get; }

        /// <summary>
        /// Read from the wrapped channel on each access.
        /// </summary>
        public int ImageCount => _displayChannel.ImageCount;

        public VidImageQuality ImageQuality => this.GetVidImageQuality();

        public event EventHandler<int> ImageAchieved;

        /// <summary>
        /// 构造函数
        /// </summary>
        public VidFromAlsarenDisplayChannel(IDisplayChannel displayChannel)
        {
            _displayChannel = displayChannel;

            // Falls back to 15 when there is no probe or the rate is not positive. A reported rate
            // of 0 becomes 15.
            FrameRate = _displayChannel.AlsarenProbe?.FrameRate ?? 15;
            if (FrameRate <= 0)
                FrameRate = 15;
            // Detached again in Dispose before the channel is disposed.
            _displayChannel.ImageAchieved += DisplayChannel_ImageAchieved;
            // Exam data is built once here; later changes to the channel's exam data are not
            // reflected.
            _vidExamData = GetVidExamData();

            if (_displayChannel.ExtendedData != null)
            {
                ExtendedData = _displayChannel.ExtendedData;
            }
        }

        /// <summary>
        /// 获取影像质量设置
        /// </summary>
        private VidImageQuality GetVidImageQuality()
        {
            // Only BestQuality maps to QualityPriority; PoorQuality and any other value give
            // SpeedPriority.
            var quality = this._displayChannel.ImageQuality;
            switch (quality)
            {
                case ImageQuality.BestQuality:
                    return VidImageQuality.QualityPriority;

                case ImageQuality.PoorQuality:
                    return VidImageQuality.SpeedPriority;
            }
            return VidImageQuality.SpeedPriority;
        }

        private VidExamData GetVidExamData()
        {
            var examData = _displayChannel.ExamData;
            // Takes the file name of the file with the lowest ImageQuality value after ascending
            // ordering; the name is null when the exam has no files.
            var vidExamData = new VidExamData(examData.Id, examData.ExamRecordId, examData.IsMovie, _displayChannel.ExamData.Files.OrderBy(f => f.ImageQuality).FirstOrDefault()?.FileToken.FileName);
            return vidExamData;
        }

        ///<inheritdoc cref="IVidDisplayChannel.GetImageData(int)"/>
        public byte[] GetImageData(int index)
        {
            return _displayChannel.GetImageData(index);
        }

        ///<inheritdoc cref="IVidDisplayChannel.DownloadImageData(int, bool)"/>
        public void DownloadImageData(int index, bool force)
        {
            _displayChannel.DownloadImageData(index, force);
        }

        ///<inheritdoc cref="IVidDisplayChannel.DownloadImageDatas()"/>
        public void DownloadImageDatas()
        {
            _displayChannel.DownloadImageDatas();
        }

        ///<inheritdoc cref="IVidDisplayChannel.DownloadImageDatas(IEnumerable{int})"/>
        public void DownloadImageDatas(IEnumerable<int> indexes)
        {
            _displayChannel.DownloadImageDatas(indexes);
        }

        /// <summary>
        /// Forwards only the index from the channel's event args, with this wrapper as the sender.
        /// </summary>
        private void DisplayChannel_ImageAchieved(object sender, DownloadImageIndexArgs e)
        {
            OnImageAchieved(e.Index);
        }

        /// <inheritdoc cref="IVidDisplayChannel.ImageAchieved"/>
        protected virtual void OnImageAchieved(int e)
        {
            ImageAchieved?.Invoke(this, e);
        }

        /// <summary>
        /// The wrapper owns the channel, so disposing it disposes the wrapped display channel too.
        /// </summary>
        public void Dispose()
        {
            if (_displayChannel != null)
            {
                _displayChannel.ImageAchieved -= DisplayChannel_ImageAchieved;
                _displayChannel.Dispose();
            }
        }
    }
}
