/*
 * Binds a Java log listener class, derived from TRTCLogListener, that overrides onLog(String, int,
 * String) and adds setCallback(long). Managed calls convert strings into Java string references,
 * invoke the Java method by JNI signature through _members, and delete those references
 * afterwards. When Java calls either method on a managed subclass that overrides it, the call
 * returns through the cached handler delegates and the n_ functions, which first turn JNI strings
 * into managed strings.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Wrapper
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCLogListenerJNI']"
    [global::Android.Runtime.Register("com/tencent/liteav/trtc/wrapper/TRTCLogListenerJNI", DoNotGenerateAcw=true)]
    public class TRTCLogListenerJNI : global::Com.Tencent.Trtc.TRTCCloudListener.TRTCLogListener
    {
        /// <summary>
        /// Delegates created on first use by their Get...Handler and reused afterwards.
        /// </summary>
        static Delegate cb_onLog_Ljava_lang_String_ILjava_lang_String_;
        static Delegate cb_setCallback_J;
#pragma warning disable 0169
        /// <summary>
        /// The marshal type lists reference, int and reference in Java parameter order, so the int
        /// arrives as a plain value between the two strings.
        /// </summary>
        static Delegate GetOnLog_Ljava_lang_String_ILjava_lang_String_Handler ()
        {
            if (cb_onLog_Ljava_lang_String_ILjava_lang_String_ == null)
                cb_onLog_Ljava_lang_String_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_OnLog_Ljava_lang_String_ILjava_lang_String_);
            return cb_onLog_Ljava_lang_String_ILjava_lang_String_;
        }

        /// <summary>
        /// p1 is a Java int copied by value, so only the two string references need converting.
        /// </summary>
        static void n_OnLog_Ljava_lang_String_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCLogListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Each string is copied into a managed string while its JNI reference stays owned by
            // the caller, so no reference is deleted here.
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.OnLog (p0, p1, p2);
        }
#pragma warning restore 0169

#pragma warning disable 0169
        static Delegate GetSetCallback_JHandler ()
        {
            if (cb_setCallback_J == null)
                cb_setCallback_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_SetCallback_J);
            return cb_setCallback_J;
        }

        static void n_SetCallback_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            // Forwards the long unchanged to the possibly overridden SetCallback.
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCLogListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.SetCallback (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// JNI class handle for this Java class from _members, hiding the parent's class_ref.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (TRTCLogListenerJNI); }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that has no managed peer yet.
        /// </summary>
        protected TRTCLogListenerJNI (IntPtr javaReference, JniHandleOwnership transfer) : 
                base (javaReference, transfer)
        {}

        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers("com/tencent/liteav/trtc/wrapper/TRTCLogListenerJNI", typeof (global::Com.Tencent.Liteav.Trtc.Wrapper.TRTCLogListenerJNI));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCLogListenerJNI']/constructor[@name='TRTCLogListenerJNI' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe TRTCLogListenerJNI () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early only if base construction already attached a handle. Otherwise the
            // Java object is made below, with its handle attached before FinishCreateInstance so
            // construction-time callbacks find this object.
            if (Handle != IntPtr.Zero)
                return;

            try {
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCLogListenerJNI']/method[@name='onLog' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("onLog", "(Ljava/lang/String;ILjava/lang/String;)V", "GetOnLog_Ljava_lang_String_ILjava_lang_String_Handler")]
        public override unsafe void OnLog (string? p0, int p1, string? p2)
        {
            // Java copies of both strings are made before the call and released in the finally.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (p1);
                __args [2] = new JniArgumentValue (native_p2);
                // Although OnLog overrides the parent's method, the lookup uses this class's
                // member table and signature, with the same virtual or non-virtual rule as the
                // other calls.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onLog.(Ljava/lang/String;ILjava/lang/String;)V", this, __args);
            } finally {
                // Both local references are deleted even if the Java call throws, so repeated log
                // calls do not fill the JNI local reference table.
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCLogListenerJNI']/method[@name='setCallback' and count(parameter)=1 and parameter[1][@type='long']]"
        [global::Android.Runtime.Register ("setCallback", "(J)V", "GetSetCallback_JHandler")]
        public virtual unsafe void SetCallback (long p0)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                // p0 goes to Java as a long with no check. The call is virtual for this exact type
                // and non-virtual from a managed subclass.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setCallback.(J)V", this, __args);
            } finally {
            }
        }

    }
}
