using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// A banner of the front page; Type tells what tapping it opens (BindingId), Sort orders the banners.
    /// </summary>
    public class BannerInfo : ImageInfoBase
    {
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
        public OperationType Type { get; set; }
        public string BindingId { get; set; }
        public int Sort { get; set; }

        /// <summary>
        /// Takes the server's newer values of the same banner (same Id); the downloaded image data stays.
        /// </summary>
        public void UpdateData(BannerInfo other)
        {
            if (other == null)
            {
                return;
            }
            Name = other.Name;
            CreateTime = other.CreateTime;
            Type = other.Type;
            BindingId = other.BindingId;
            Sort = other.Sort;
            Token = other.Token;
            FirstImageToken = other.FirstImageToken;
            IsVideo = other.IsVideo;
        }
    }
}
