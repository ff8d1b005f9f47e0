/*
 * Wraps another display channel and forwards every call and property read to it. ImageAchieved
 * events from the inner channel are raised again with this wrapper as sender. FrameRate is copied
 * once at construction, while the other properties read the inner channel on each access. Dispose
 * only detaches the handler and does not dispose the inner channel.
 */
using System;
using System.Collections.Generic;
using DisplayPlugin.Common.Managers.Interfaces;
using DisplayPlugin.Managers.Interfaces.Data;

namespace DisplayPlugin.Managers.Channel
{
    /// <summary>
    /// 給各廠業者使用的VidDisplayChannel
    /// 是IVidDisplayChannel的Wrapper
    /// </summary>
    public sealed class VidDisplayChannel : IVidDisplayChannel
    {
        private readonly IVidDisplayChannel _internalDisplayChannel;

        public event EventHandler<int> ImageAchieved;

        public byte[] ExtendedData => _internalDisplayChannel.ExtendedData;
        public int ImageCount => _internalDisplayChannel.ImageCount;

        /// <summary>
        /// Fixed at construction, so a later change to the inner channel's rate is not seen here.
        /// </summary>
        public double FrameRate { get; }

        public VidExamData ExamData => _internalDisplayChannel.ExamData;

        public VidDisplayChannel(IVidDisplayChannel internalDisplayChannel)
        {
            // A null inner channel throws NullReferenceException here, before any field is set.
            this.FrameRate = internalDisplayChannel.FrameRate;
            _internalDisplayChannel = internalDisplayChannel;
            // This subscription makes the inner channel hold a reference to the wrapper until
            // Dispose removes it.
            internalDisplayChannel.ImageAchieved += InternalDisplayChannel_ImageAchieved;
        }

        public byte[] GetImageData(int index)
        {
            return _internalDisplayChannel.GetImageData(index);
        }

        public void DownloadImageData(int index, bool force)
        {
            _internalDisplayChannel.DownloadImageData(index, force);
        }

        public void DownloadImageDatas()
        {
            _internalDisplayChannel.DownloadImageDatas();
        }

        public void DownloadImageDatas(IEnumerable<int> indexes)
        {
            _internalDisplayChannel.DownloadImageDatas(indexes);
        }

        private void InternalDisplayChannel_ImageAchieved(object sender, int e)
        {
            OnImageAchieved(e);
        }

        private void OnImageAchieved(int e)
        {
            // Subscribers receive the wrapper as sender, never the inner channel, together with
            // the same image index.
            ImageAchieved?.Invoke(this, e);
        }

        public void Dispose()
        {
            if (_internalDisplayChannel != null)
            {
                _internalDisplayChannel.ImageAchieved -= InternalDisplayChannel_ImageAchieved;
            }

            GC.SuppressFinalize(this);
        }
    }
}
