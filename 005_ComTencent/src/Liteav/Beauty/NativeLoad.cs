/*
 * Gives managed code static access to routines of a Java class. Only a handle-wrapping constructor
 * is defined, so callers use it through its static methods. Each call is looked up in the shared
 * _members table by name and JNI signature. Methods that take a byte array copy it into a new Java
 * array, make the call, then copy the Java array back, so whatever the Java side writes ends up in
 * the caller's array. The ByteBuffer argument is passed by handle and is not copied.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Beauty
{
    [Register("com/tencent/liteav/beauty/NativeLoad", DoNotGenerateAcw = true)]
    public class NativeLoad : Java.Lang.Object
    {
        /// <summary>
        /// Shared lookup table. Keys are the name plus the JNI signature, so the casing of
        /// nativeglTexImage2D must match the Java name exactly.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/tencent/liteav/beauty/NativeLoad", typeof(NativeLoad));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The only constructor here wraps a Java object that already exists; transfer says whether
        /// this peer takes over that reference.
        /// </summary>
        protected NativeLoad(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register("OnLoadBeauty", "()V", "")]
        public static unsafe void OnLoadBeauty()
        {
            // With no arguments and no result there is nothing to marshal or release.
            _members.StaticMethods.InvokeVoidMethod("OnLoadBeauty.()V", null);
        }

        [Register("nativeClearQueue", "()V", "")]
        public static unsafe void NativeClearQueue()
        {
            _members.StaticMethods.InvokeVoidMethod("nativeClearQueue.()V", null);
        }

        [Register("nativeDeleteYuv2Yuv", "()V", "")]
        public static unsafe void NativeDeleteYuv2Yuv()
        {
            _members.StaticMethods.InvokeVoidMethod("nativeDeleteYuv2Yuv.()V", null);
        }

        [Register("nativeGlMapBufferToQueue", "(IILjava/nio/ByteBuffer;)V", "")]
        public static unsafe void NativeGlMapBufferToQueue(int p0, int p1, Java.Nio.ByteBuffer p2)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = new JniArgumentValue(p0);
                args[1] = new JniArgumentValue(p1);
                // A null buffer is sent as a Java null reference.
                args[2] = new JniArgumentValue(p2 == null ? IntPtr.Zero : p2.Handle);
                _members.StaticMethods.InvokeVoidMethod("nativeGlMapBufferToQueue.(IILjava/nio/ByteBuffer;)V", args);
            }
            finally
            {
                // Keeps the ByteBuffer wrapper reachable, with its handle valid, until the Java
                // call returns.
                GC.KeepAlive(p2);
            }
        }

        [Register("nativeGlReadPixs", "(II[B)V", "")]
        public static unsafe void NativeGlReadPixs(int p0, int p1, byte[] p2)
        {
            // Copies p2 into a new Java byte array as a local reference. The finally block copies
            // it back and deletes it.
            IntPtr nativeP2 = JNIEnv.NewArray(p2);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = new JniArgumentValue(p0);
                args[1] = new JniArgumentValue(p1);
                args[2] = new JniArgumentValue(nativeP2);
                _members.StaticMethods.InvokeVoidMethod("nativeGlReadPixs.(II[B)V", args);
            }
            finally
            {
                if (p2 != null)
                {
                    // Moves whatever Java wrote into the temporary array back into p2.
                    JNIEnv.CopyArray(nativeP2, p2);
                    JNIEnv.DeleteLocalRef(nativeP2);
                }
                GC.KeepAlive(p2);
            }
        }

        [Register("nativeGlReadPixsFromQueue", "(II[B)Z", "")]
        public static unsafe bool NativeGlReadPixsFromQueue(int p0, int p1, byte[] p2)
        {
            IntPtr nativeP2 = JNIEnv.NewArray(p2);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = new JniArgumentValue(p0);
                args[1] = new JniArgumentValue(p1);
                args[2] = new JniArgumentValue(nativeP2);
                // The copy-back in finally runs after this boolean is computed, so p2 is updated
                // whether Java returns true or false.
                return _members.StaticMethods.InvokeBooleanMethod("nativeGlReadPixsFromQueue.(II[B)Z", args);
            }
            finally
            {
                if (p2 != null)
                {
                    JNIEnv.CopyArray(nativeP2, p2);
                    JNIEnv.DeleteLocalRef(nativeP2);
                }
                GC.KeepAlive(p2);
            }
        }

        [Register("nativeGlReadPixsToQueue", "(II)V", "")]
        public static unsafe void NativeGlReadPixsToQueue(int p0, int p1)
        {
            // Only primitives are passed, so no try/finally or KeepAlive is needed.
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue(p0);
            args[1] = new JniArgumentValue(p1);
            _members.StaticMethods.InvokeVoidMethod("nativeGlReadPixsToQueue.(II)V", args);
        }

        [Register("nativeLoadGLProgram", "(I)I", "")]
        public static unsafe int NativeLoadGLProgram(int p0)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(p0);
            // The Java int result is returned as is.
            return _members.StaticMethods.InvokeInt32Method("nativeLoadGLProgram.(I)I", args);
        }

        [Register("nativeglTexImage2D", "(IIIIIIII[BI)V", "")]
        public static unsafe void NativeglTexImage2D(int p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, byte[] p8, int p9)
        {
            IntPtr nativeP8 = JNIEnv.NewArray(p8);
            try
            {
                // Ten slots filled in signature order: eight ints, the byte array in slot 8, then
                // a final int. Swapping two int slots would pass values to the wrong Java
                // parameters with no error raised.
                JniArgumentValue* args = stackalloc JniArgumentValue[10];
                args[0] = new JniArgumentValue(p0);
                args[1] = new JniArgumentValue(p1);
                args[2] = new JniArgumentValue(p2);
                args[3] = new JniArgumentValue(p3);
                args[4] = new JniArgumentValue(p4);
                args[5] = new JniArgumentValue(p5);
                args[6] = new JniArgumentValue(p6);
                args[7] = new JniArgumentValue(p7);
                args[8] = new JniArgumentValue(nativeP8);
                args[9] = new JniArgumentValue(p9);
                _members.StaticMethods.InvokeVoidMethod("nativeglTexImage2D.(IIIIIIII[BI)V", args);
            }
            finally
            {
                if (p8 != null)
                {
                    // The whole array is copied back even if Java only reads it, so each call
                    // copies p8 twice, once in each direction.
                    JNIEnv.CopyArray(nativeP8, p8);
                    JNIEnv.DeleteLocalRef(nativeP8);
                }
                GC.KeepAlive(p8);
            }
        }
    }
}
