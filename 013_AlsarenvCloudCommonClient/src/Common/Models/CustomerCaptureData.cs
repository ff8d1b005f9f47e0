/*
 * Holds one capture: width, height, data size and an IntPtr to the YUV data rather than the bytes
 * themselves.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Models
{
    public struct CustomerCaptureData
    {
        public int Width;
        public int Height;
        public int DataSize;
        public IntPtr YuvData;
    }
}
