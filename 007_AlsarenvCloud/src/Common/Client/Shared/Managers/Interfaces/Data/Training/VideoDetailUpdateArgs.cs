/*
 * Event data listing updated detail items for one video; the sequence is stored as passed, not
 * copied.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class VideoDetailUpdateArgs : EventArgs
    {
        public string VideoId { get; }
        public IEnumerable<VideoDetailItem> Items { get; }

        public VideoDetailUpdateArgs(string videoId, IEnumerable<VideoDetailItem> items)
        {
            VideoId = videoId;
            Items = items;
        }
    }
}
