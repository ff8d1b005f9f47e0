/*
 * Immutable description of one raw camera frame: an unmanaged buffer address plus row stride and
 * pixel size. Holding the IntPtr does not keep that buffer alive.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class CameraDatas
    {
        public IntPtr BaseAddress { get; }
        public int BytesPerRow { get; }
        public int Width { get; }
        public int Height { get; }

        public CameraDatas(IntPtr baseAddress, int bytesPerRow, int width, int height)
        {
            BaseAddress = baseAddress;
            BytesPerRow = bytesPerRow;
            Width = width;
            Height = height;
        }
    }
}
