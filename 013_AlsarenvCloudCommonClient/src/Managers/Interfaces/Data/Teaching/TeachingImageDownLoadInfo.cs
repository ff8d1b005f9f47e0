/*
 * Tracks the download address for one image token and notifies listeners through
 * DownloadSuccessful whenever that address changes.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class TeachingImageDownLoadInfo
    {
        private string _downloadAddress;
        public event EventHandler<string> DownloadSuccessful;

        public string ImageTokenString { get; }

        public string DownloadAddress
        {
            get { return _downloadAddress; }
            // String != compares contents, so assigning the same address again raises nothing;
            // assigning null after a value raises the event with null.
            set {
                if (_downloadAddress != value)
                {
                    this._downloadAddress = value;
                    DownloadSuccessful?.Invoke(this, _downloadAddress);
                }
            }
        }
        #region Construct
        public TeachingImageDownLoadInfo(string imageTokenString)
        {
            this.ImageTokenString = imageTokenString;
        }
        #endregion
    }
}
