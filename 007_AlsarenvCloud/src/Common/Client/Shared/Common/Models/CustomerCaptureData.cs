using System.Runtime.InteropServices;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Models
{
    /// <summary>
    /// A structure to hold customer capture data
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct CustomerCaptureData
    {
        /// <summary>
        /// The layout is sequential so the struct can cross native interop. YuvData points to
        /// DataSize bytes of YUV pixels for a Width by Height frame.
        /// </summary>
        public int Width;

        public int Height;

        public int DataSize;

        public nint YuvData;
    }
}
