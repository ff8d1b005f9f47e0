/*
 * Declares upload and download tests against an address and port, each reporting string results
 * through a callback.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface ISpeedTestHelper
    {
        void UploadTest(string address, int port, int interval, Action<string> callback);

        void DownloadTest(string address, int port, int interval, Action<string> callback);
    }
}
