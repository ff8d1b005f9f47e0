/*
 * Event data naming the video that changed and the detail items that carry its new values, both
 * fixed at construction.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class VideoDetailUpdateArgs : EventArgs
    {
        public string VideoId { get; }

        public IEnumerable<VideoDetailItem> Items { get; }

        public VideoDetailUpdateArgs(string videoId, IEnumerable<VideoDetailItem> items)
        {
            this.VideoId = videoId;
            this.Items = items;
        }
    }
}
