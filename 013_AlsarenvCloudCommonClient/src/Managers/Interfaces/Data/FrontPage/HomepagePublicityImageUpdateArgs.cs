using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// The publicity image finished downloading.
    /// </summary>
    public class HomepagePublicityImageUpdateArgs : EventArgs
    {
        public byte[] ImageData { get; }
        public HomepagePublicityImageUpdateArgs(byte[] imageData)
        {
            ImageData = imageData;
        }
    }
}
