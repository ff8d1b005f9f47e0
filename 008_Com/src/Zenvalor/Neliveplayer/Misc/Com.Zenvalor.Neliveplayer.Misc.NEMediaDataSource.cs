/*
 * Declares the managed view of a Java media data source interface: its size as a long, a close
 * call, and a readAt call that fills a byte array.
 */
using System;
using Android.Runtime;

namespace Com.Zenvalor.Neliveplayer.Misc
{
    [Register("com/zenvalor/neliveplayer/misc/NEMediaDataSource", "", "Com.Zenvalor.Neliveplayer.Misc.INEMediaDataSourceInvoker")]
    public interface INEMediaDataSource : IJavaObject, IDisposable
    {
        long Size
        {
            // Each connector string names a handler method on INEMediaDataSourceInvoker in the
            // vCloud.AndroidPlayerLibrary assembly.
            [Register("getSize", "()J", "GetGetSizeHandler:Com.Zenvalor.Neliveplayer.Misc.INEMediaDataSourceInvoker, vCloud.AndroidPlayerLibrary")]
            get;
        }

        [Register("close", "()V", "GetCloseHandler:Com.Zenvalor.Neliveplayer.Misc.INEMediaDataSourceInvoker, vCloud.AndroidPlayerLibrary")]
        void Close();

        /// <summary>
        /// Matches the JNI signature (J[BII)I, which takes a long, a byte array and two ints and
        /// returns an int.
        /// </summary>
        [Register("readAt", "(J[BII)I", "GetReadAt_JarrayBIIHandler:Com.Zenvalor.Neliveplayer.Misc.INEMediaDataSourceInvoker, vCloud.AndroidPlayerLibrary")]
        int ReadAt(long p0, byte[] p1, int p2, int p3);
    }
}
