/*
 * Lets managed code create a second Java subclass of TXIStreamDownloader. It offers only a Context
 * constructor and the start and stop calls. As in TXCFLVDownloader, a per-class peer-member table
 * resolves every member by JNI signature. Start and stop each pair a forwarding override with a
 * static callback and a lazily cached delegate, so Java calls can reach managed overrides.
 */
using Android.Content;
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Tencent.Liteav.Network
{
    
    [Register("com/tencent/liteav/network/TXCRTMPDownloader", DoNotGenerateAcw = true)]
    public class TXCRTMPDownloader : TXIStreamDownloader
    {
        /// <summary>
        /// Peer-member table for this JNI class. It is separate from the base class's table, so
        /// lookups resolve against this subclass.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/tencent/liteav/network/TXCRTMPDownloader", typeof(TXCRTMPDownloader));

        /// <summary>
        /// Delegates cached by the two connectors; each is null until its connector first runs.
        /// </summary>
        static Delegate cb_startDownload_Ljava_util_Vector_ZZZZ;
        static Delegate cb_stopDownload;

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

        protected TXCRTMPDownloader(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe TXCRTMPDownloader(Context p0)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Landroid/content/Context;)V";

            // A non-zero handle means a Java object is already bound to this peer, so construction
            // is skipped.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                // The handle must be set before FinishCreateInstance runs the Java constructor on
                // the newly allocated object.
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // Keeps the Context wrapper reachable until the JNI call is done with its handle.
                GC.KeepAlive(p0);
            }
        }

        static Delegate GetStartDownload_Ljava_util_Vector_ZZZZHandler()
        {
            if (cb_startDownload_Ljava_util_Vector_ZZZZ == null)
                cb_startDownload_Ljava_util_Vector_ZZZZ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLZZZZ_V(n_StartDownload_Ljava_util_Vector_ZZZZ));
            return cb_startDownload_Ljava_util_Vector_ZZZZ;
        }

        static void n_StartDownload_Ljava_util_Vector_ZZZZ(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, bool p2, bool p3, bool p4)
        {
            var self = Java.Lang.Object.GetObject<TXCRTMPDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Vector is wrapped without taking ownership, since the Java caller keeps its
            // reference.
            var urls = Java.Lang.Object.GetObject<Java.Util.Vector>(native_p0, JniHandleOwnership.DoNotTransfer);
            self.StartDownload(urls, p1, p2, p3, p4);
        }

        [Register("startDownload", "(Ljava/util/Vector;ZZZZ)V", "GetStartDownload_Ljava_util_Vector_ZZZZHandler")]
        public override unsafe void StartDownload(Java.Util.Vector p0, bool p1, bool p2, bool p3, bool p4)
        {
            const string id = "startDownload.(Ljava/util/Vector;ZZZZ)V";
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[5];
                // A null Vector becomes a null Java reference; the four flags follow in signature
                // order.
                args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                args[1] = new JniArgumentValue(p1);
                args[2] = new JniArgumentValue(p2);
                args[3] = new JniArgumentValue(p3);
                args[4] = new JniArgumentValue(p4);
                _members.InstanceMethods.InvokeVirtualVoidMethod(id, this, args);
            }
            finally
            {
                GC.KeepAlive(p0);
            }
        }

        static Delegate GetStopDownloadHandler()
        {
            // Builds the JNI-callable delegate on first use and returns the cached one after that.
            if (cb_stopDownload == null)
                cb_stopDownload = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_StopDownload));
            return cb_stopDownload;
        }

        static void n_StopDownload(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<TXCRTMPDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.StopDownload();
        }

        [Register("stopDownload", "()V", "GetStopDownloadHandler")]
        public override unsafe void StopDownload()
        {
            const string id = "stopDownload.()V";
            // No parameters, so a null argument pointer is passed.
            _members.InstanceMethods.InvokeVirtualVoidMethod(id, this, null);
        }
    }
}
