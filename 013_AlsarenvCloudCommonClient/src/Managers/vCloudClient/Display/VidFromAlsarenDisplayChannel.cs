/*
 * Adapts an IDisplayChannel to the display plugin's IVidDisplayChannel. Image count, image data
 * and download calls pass straight through to the wrapped channel. Its ImageAchieved events are
 * re-raised carrying only the index. Exam data, frame rate and extended data are captured once in
 * the constructor and do not follow later changes. Dispose unhooks the handler and disposes the
 * wrapped channel, so this wrapper owns that channel's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DisplayPlugin.Managers.Interfaces.Data;
using Newtonsoft.Json;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    /// <inheritdoc />
    public class VidFromAlsarenDisplayChannel : DisplayPlugin.Common.Managers.Interfaces.IVidDisplayChannel, IDisposable
    {
        private readonly VidExamData _vidExamData;
        private readonly IDisplayChannel _displayChannel;

        public VidExamData ExamData
        {
            get
            {
                return _vidExamData;
            }
        }

        public byte[] ExtendedData { get; }

        public double FrameRate { get; }

        public int ImageCount
        {
            get
            {
                return _displayChannel.ImageCount;
            }
        }

        public VidFromAlsarenDisplayChannel(IDisplayChannel displayChannel)
        {
            _displayChannel = displayChannel;
            // A missing probe or a non-positive rate falls back to 15. For example, no probe gives
            // 15, a rate of 0 gives 15, and a rate of 25 stays 25.
            FrameRate = _displayChannel.AlsarenProbe?.FrameRate ?? 15;
            if (FrameRate <= 0)
            {
                FrameRate = 15; //默认帧率为15;
            }
            // Subscribed here and removed in Dispose; without Dispose the channel keeps this
            // wrapper reachable.
            _displayChannel.ImageAchieved += DisplayChannel_ImageAchieved;
            _vidExamData = GetVidExamData();
            if (_displayChannel.ExtendedData != null)
            {
                ExtendedData = _displayChannel.ExtendedData;
            }
        }



        private VidExamData GetVidExamData()
        {
            var examData = _displayChannel.ExamData;
            var aiResult = string.Empty;
            // If there are no AI results, the serialized string stays empty rather than becoming
            // the JSON text "null".
            if (examData.AIDiagResults != null)
            {
                aiResult = JsonConvert.SerializeObject(examData.AIDiagResults);
            }
            // Sorting by ImageQuality ascending takes the file with the lowest value. With no
            // files the token is null.
            return new VidExamData(examData.Id, examData.ExamRecordId,
                examData.IsMovie, examData.Files.OrderBy(f => f.ImageQuality).FirstOrDefault()?.FileTokenString,
                aiResult, (int)examData.AIDiagnosisStatus);
        }

        public byte[] GetImageData(int index)
        {
            return _displayChannel.GetImageData(index);
        }

        public void DownloadImageData(int index, bool force)
        {
            _displayChannel.DownloadImageData(index, force);
        }

        public void DownloadImageDatas()
        {
            _displayChannel.DownloadImageDatas();
        }

        public void DownloadImageDatas(IEnumerable<int> indexes)
        {
            _displayChannel.DownloadImageDatas(indexes);
        }

        /// <inheritdoc />
        public event EventHandler<int> ImageAchieved;
        private void DisplayChannel_ImageAchieved(object sender, DownloadImageIndexArgs e)
        {
            // Only the index is forwarded, with this wrapper as the sender.
            OnImageAchieved(e.Index);
        }
        protected virtual void OnImageAchieved(int e)
        {
            ImageAchieved?.Invoke(this, e);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Unhooking comes before disposal, so no further image events reach this wrapper.
            if (_displayChannel != null)
            {
                _displayChannel.ImageAchieved -= DisplayChannel_ImageAchieved;
                _displayChannel.Dispose();
            }
        }
    }
}
