/*
 * Tracks one image token and announces its download address through DownloadSuccessful whenever
 * that address is set to a new value.
 */
using System;
using Alsaren.vCloud.Protocol.Messages.Client.TrainingShare;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    public class TeachingImageDownLoadInfo
    {
        string _downloadAddress;

        public string ImageTokenString { get; }

        public event EventHandler<string> DownloadSuccessful;

        public string DownloadAddress
        {
            get => _downloadAddress;
            set
            {
                // Strings compare by value, so setting the same address twice fires only once, and
                // setting null afterwards fires with null.
                if (_downloadAddress != value)
                {
                    _downloadAddress = value;
                    DownloadSuccessful?.Invoke(this, _downloadAddress);
                }
            }
        }

        public TeachingImageDownLoadInfo(string imageTokenString)
        {
            ImageTokenString = imageTokenString;
        }
    }
}
