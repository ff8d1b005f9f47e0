/*
 * Event data that carries the UploadInfo whose upload state has changed.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    public class UploadStateChangedEventArgs : EventArgs
    {
        public UploadInfo UploadInfo { get; }

        public UploadStateChangedEventArgs(UploadInfo uploadInfo)
        {
            UploadInfo = uploadInfo;
        }
    }
}
