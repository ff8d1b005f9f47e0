/*
 * Lets managed code create a Java object through JNI and drive it. Through it, C# reads and writes
 * the object's TAG string field and calls its frame-push, receive, start and stop methods. Every
 * call goes through the shared _members table, which resolves fields, constructors and methods by
 * JNI name and signature. Each virtual method is paired with a static n_ callback and a lazily
 * cached delegate. The connector named in the method's Register attribute hands that delegate to
 * the runtime, so a Java call can reach a managed override. Byte arrays are copied across in both
 * directions so that edits made on either side survive the call.
 */
using Android.Content;
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Tencent.Liteav.Network
{
    
    [Register("com/tencent/liteav/network/TXCFLVDownloader", DoNotGenerateAcw = true)]
    public class TXCFLVDownloader : TXIStreamDownloader
    {
        /// <summary>
        /// Peer-member table keyed by the JNI class name. Every field, constructor and method
        /// lookup below goes through it, and the JniPeerMembers override returns it so the runtime
        /// uses this class's table rather than the base class's.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/tencent/liteav/network/TXCFLVDownloader", typeof(TXCFLVDownloader));

        /// <summary>
        /// Delegates cached by the Get...Handler connectors, one per overridable method. Each stays
        /// null until its connector first runs and is reused after that.
        /// </summary>
        static Delegate cb_nativePushAudioFrame_JarrayBIJI;
        static Delegate cb_nativePushVideoFrame_JarrayBIJJI;
        static Delegate cb_recvData_Z;
        static Delegate cb_startDownload_Ljava_util_Vector_ZZZZ;
        static Delegate cb_stopDownload;

        [Register("TAG")]
        public string Tag
        {
            get
            {
                // The id is the field name and its JNI type signature joined by a dot; the setter
                // uses the same id.
                const string fieldId = "TAG.Ljava/lang/String;";
                var fieldValue = _members.InstanceFields.GetObjectValue(fieldId, this);
                // TransferLocalRef lets GetString release the local reference once the characters
                // are copied into a managed string.
                return JNIEnv.GetString(fieldValue.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                const string fieldId = "TAG.Ljava/lang/String;";
                // NewString returns a local reference to a new Java string, which must be freed
                // after the field has been set.
                IntPtr nativeValue = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue(fieldId, this, new JniObjectReference(nativeValue));
                }
                finally
                {
                    // Freed in finally so the local reference is released even if setting the
                    // field throws. The Java field keeps its own reference to the string object.
                    JNIEnv.DeleteLocalRef(nativeValue);
                }
            }
        }

        /// <summary>
        /// Raw JNI class handle for this type, taken from the peer-member table.
        /// </summary>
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

        /// <summary>
        /// These report this class's own JNI class and managed type. The runtime compares them with
        /// the instance's actual type when it decides how to dispatch a call.
        /// </summary>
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
        /// Used when the runtime wraps a Java object that already exists; transfer says whether
        /// this wrapper takes over the given reference.
        /// </summary>
        protected TXCFLVDownloader(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe TXCFLVDownloader(Context p0)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Landroid/content/Context;)V";

            // A non-zero handle here means a Java object already exists and this managed peer is
            // being attached to it, so no second Java instance is created.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                // StartCreateInstance allocates the Java object and SetHandle binds it to this
                // wrapper. Only then does FinishCreateInstance run the Java constructor on that
                // same object, so the handle must be set before it.
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // Keeps the Context wrapper reachable until the JNI call has finished using its
                // handle.
                GC.KeepAlive(p0);
            }
        }

        [Register(".ctor", "(Landroid/content/Context;Lcom/tencent/liteav/network/TXCFLVDownloader;)V", "")]
        public unsafe TXCFLVDownloader(Context p0, TXCFLVDownloader p1)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Landroid/content/Context;Lcom/tencent/liteav/network/TXCFLVDownloader;)V";

            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                // A null p1 is sent as a null Java reference rather than throwing.
                args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : p1.Handle);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                GC.KeepAlive(p0);
                GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Connector named in the Register attribute of NativePushAudioFrame. It builds the
        /// JNI-callable delegate on first use and returns the cached one afterwards.
        /// </summary>
        static Delegate GetNativePushAudioFrame_JarrayBIJIHandler()
        {
            if (cb_nativePushAudioFrame_JarrayBIJI == null)
                cb_nativePushAudioFrame_JarrayBIJI = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJLIJI_V(n_NativePushAudioFrame_JarrayBIJI));
            return cb_nativePushAudioFrame_JarrayBIJI;
        }

        /// <summary>
        /// Runs when Java calls nativePushAudioFrame on an object with a managed override. It finds
        /// the managed peer without taking ownership, copies the Java byte array into a new managed
        /// array, and calls the virtual method.
        /// </summary>
        static void n_NativePushAudioFrame_JarrayBIJI(IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2, long p3, int p4)
        {
            var self = Java.Lang.Object.GetObject<TXCFLVDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var frame = (byte[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(byte));
            self.NativePushAudioFrame(p0, frame, p2, p3, p4);
            // Copies the managed array back so that changes made by the override show up in the
            // caller's Java array; this is skipped when no array was passed.
            if (frame != null)
                JNIEnv.CopyArray(frame, native_p1);
        }

        [Register("nativePushAudioFrame", "(J[BIJI)V", "GetNativePushAudioFrame_JarrayBIJIHandler")]
        public virtual unsafe void NativePushAudioFrame(long p0, byte[] p1, int p2, long p3, int p4)
        {
            // The signature (J[BIJI)V reads as long, byte array, int, long, int, returning void,
            // which matches the five argument slots below in order.
            const string id = "nativePushAudioFrame.(J[BIJI)V";
            // Copies the managed bytes into a new Java array, so the Java method works on a copy
            // rather than on p1 itself.
            IntPtr native_p1 = JNIEnv.NewArray(p1);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[5];
                args[0] = new JniArgumentValue(p0);
                args[1] = new JniArgumentValue(native_p1);
                args[2] = new JniArgumentValue(p2);
                args[3] = new JniArgumentValue(p3);
                args[4] = new JniArgumentValue(p4);
                _members.InstanceMethods.InvokeVirtualVoidMethod(id, this, args);
            }
            finally
            {
                // After the call, the Java array is copied back into p1 so changes made on the
                // Java side reach the caller, and then its local reference is freed.
                if (p1 != null)
                {
                    JNIEnv.CopyArray(native_p1, p1);
                    JNIEnv.DeleteLocalRef(native_p1);
                }
                GC.KeepAlive(p1);
            }
        }

        static Delegate GetNativePushVideoFrame_JarrayBIJJIHandler()
        {
            if (cb_nativePushVideoFrame_JarrayBIJJI == null)
                cb_nativePushVideoFrame_JarrayBIJJI = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJLIJJI_V(n_NativePushVideoFrame_JarrayBIJJI));
            return cb_nativePushVideoFrame_JarrayBIJJI;
        }

        /// <summary>
        /// Follows the same flow as the audio callback but carries one more long argument; the
        /// array is copied in, passed to the override, then copied back.
        /// </summary>
        static void n_NativePushVideoFrame_JarrayBIJJI(IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2, long p3, long p4, int p5)
        {
            var self = Java.Lang.Object.GetObject<TXCFLVDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var frame = (byte[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(byte));
            self.NativePushVideoFrame(p0, frame, p2, p3, p4, p5);
            if (frame != null)
                JNIEnv.CopyArray(frame, native_p1);
        }

        [Register("nativePushVideoFrame", "(J[BIJJI)V", "GetNativePushVideoFrame_JarrayBIJJIHandler")]
        public virtual unsafe void NativePushVideoFrame(long p0, byte[] p1, int p2, long p3, long p4, int p5)
        {
            // The signature (J[BIJJI)V adds a second long before the final int, giving six
            // argument slots instead of the audio method's five.
            const string id = "nativePushVideoFrame.(J[BIJJI)V";
            IntPtr native_p1 = JNIEnv.NewArray(p1);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[6];
                args[0] = new JniArgumentValue(p0);
                args[1] = new JniArgumentValue(native_p1);
                args[2] = new JniArgumentValue(p2);
                args[3] = new JniArgumentValue(p3);
                args[4] = new JniArgumentValue(p4);
                args[5] = new JniArgumentValue(p5);
                _members.InstanceMethods.InvokeVirtualVoidMethod(id, this, args);
            }
            finally
            {
                // Copies the Java array back into p1 and frees its local reference, as in the
                // audio method.
                if (p1 != null)
                {
                    JNIEnv.CopyArray(native_p1, p1);
                    JNIEnv.DeleteLocalRef(native_p1);
                }
                GC.KeepAlive(p1);
            }
        }

        static Delegate GetRecvData_ZHandler()
        {
            if (cb_recvData_Z == null)
                cb_recvData_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_V(n_RecvData_Z));
            return cb_recvData_Z;
        }

        /// <summary>
        /// Resolves the managed peer and forwards the boolean to the virtual RecvData, so a managed
        /// override receives Java's call.
        /// </summary>
        static void n_RecvData_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var self = Java.Lang.Object.GetObject<TXCFLVDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.RecvData(p0);
        }

        [Register("recvData", "(Z)V", "GetRecvData_ZHandler")]
        public virtual unsafe void RecvData(bool p0)
        {
            // Only a boolean is passed, so no references are created and nothing needs freeing or
            // keeping alive.
            const string id = "recvData.(Z)V";
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod(id, this, args);
        }

        static Delegate GetStartDownload_Ljava_util_Vector_ZZZZHandler()
        {
            if (cb_startDownload_Ljava_util_Vector_ZZZZ == null)
                cb_startDownload_Ljava_util_Vector_ZZZZ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLZZZZ_V(n_StartDownload_Ljava_util_Vector_ZZZZ));
            return cb_startDownload_Ljava_util_Vector_ZZZZ;
        }

        /// <summary>
        /// Wraps the Vector without taking ownership, because the Java caller still owns that
        /// reference.
        /// </summary>
        static void n_StartDownload_Ljava_util_Vector_ZZZZ(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, bool p2, bool p3, bool p4)
        {
            var self = Java.Lang.Object.GetObject<TXCFLVDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var urls = Java.Lang.Object.GetObject<Java.Util.Vector>(native_p0, JniHandleOwnership.DoNotTransfer);
            self.StartDownload(urls, p1, p2, p3, p4);
        }

        [Register("startDownload", "(Ljava/util/Vector;ZZZZ)V", "GetStartDownload_Ljava_util_Vector_ZZZZHandler")]
        public override unsafe void StartDownload(Java.Util.Vector p0, bool p1, bool p2, bool p3, bool p4)
        {
            // Overrides the base downloader method. A null Vector is sent as a null Java
            // reference, and the four flags are passed through unchanged.
            const string id = "startDownload.(Ljava/util/Vector;ZZZZ)V";
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[5];
                args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                args[1] = new JniArgumentValue(p1);
                args[2] = new JniArgumentValue(p2);
                args[3] = new JniArgumentValue(p3);
                args[4] = new JniArgumentValue(p4);
                _members.InstanceMethods.InvokeVirtualVoidMethod(id, this, args);
            }
            finally
            {
                // Keeps the Vector wrapper alive until the JNI call has used its handle.
                GC.KeepAlive(p0);
            }
        }

        static Delegate GetStopDownloadHandler()
        {
            if (cb_stopDownload == null)
                cb_stopDownload = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_StopDownload));
            return cb_stopDownload;
        }

        static void n_StopDownload(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<TXCFLVDownloader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.StopDownload();
        }

        [Register("stopDownload", "()V", "GetStopDownloadHandler")]
        public override unsafe void StopDownload()
        {
            const string id = "stopDownload.()V";
            // The method takes no parameters, so a null argument pointer is passed.
            _members.InstanceMethods.InvokeVirtualVoidMethod(id, this, null);
        }
    }
}
