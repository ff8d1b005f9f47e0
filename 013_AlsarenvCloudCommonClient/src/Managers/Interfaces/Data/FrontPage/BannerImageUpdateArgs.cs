using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// A banner image finished downloading.
    /// </summary>
    public class BannerImageUpdateArgs : EventArgs
    {
        public string Id { get; }
        public byte[] ImageData { get; }
        public BannerImageUpdateArgs(string id, byte[] imageData)
        {
            Id = id;
            ImageData = imageData;
        }
    }
}
