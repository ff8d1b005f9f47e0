/*
 * Event data carrying captured customer data and a Captured flag, which the constructor sets to
 * false.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Models
{
    public class CustomerCaptureDataArgs : EventArgs
    {
        public CustomerCaptureData Data { get; set; }

        public bool Captured { get; set; }

        public CustomerCaptureDataArgs()
        {
            Captured = false;
        }
    }
}
