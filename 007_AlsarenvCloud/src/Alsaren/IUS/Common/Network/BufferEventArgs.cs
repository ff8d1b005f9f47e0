/*
 * Event argument carrying a single IBuffer, set once at construction with no later setter.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network
{
    public class BufferEventArgs:EventArgs
    {
        public IBuffer Buffer { get; }

        public BufferEventArgs(IBuffer buffer)
        {
            Buffer = buffer;
        }
    }
}
