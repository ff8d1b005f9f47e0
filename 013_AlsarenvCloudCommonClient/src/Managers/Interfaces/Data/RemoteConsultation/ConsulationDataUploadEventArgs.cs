/*
 * Event data giving the consultation, the data item and whether that item is currently uploading.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    public class ConsulationDataUploadEventArgs : EventArgs
    {
        public string ConsulationId { get; }

        public string DataId { get; }

        public bool IsUploading { get; }

        public ConsulationDataUploadEventArgs(string consulationId, string dataId, bool isUploading)
        {
            ConsulationId = consulationId;
            DataId = dataId;
            IsUploading = isUploading;
        }
    }
}
