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
    }
}
