/*
 * Exposes a Java audio-frame listener class to .NET and routes calls both ways through JNI.
 * Managed calls to the five frame methods and to SetCallback pack their arguments into a
 * JniArgumentValue array. They then invoke the matching Java method by its JNI signature through
 * the shared _members table. When Java calls a method that a managed subclass overrides, the call
 * arrives through a static n_ function. The runtime finds that function through the handler name
 * in the method's Register attribute and the delegate its Get...Handler returns. The n_ function
 * resolves the managed peer and the argument wrappers before calling the virtual method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Wrapper
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCAudioFrameListenerJNI']"
    [global::Android.Runtime.Register("com/tencent/liteav/trtc/wrapper/TRTCAudioFrameListenerJNI", DoNotGenerateAcw=true)]
    public class TRTCAudioFrameListenerJNI : global::Java.Lang.Object, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener
    {
        /// <summary>
        /// One cached delegate per Java callback. Each stays null until its Get...Handler first
        /// runs and is then reused, since nothing shown resets it.
        /// </summary>
        static Delegate cb_onCapturedRawAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        static Delegate cb_onLocalProcessedAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        static Delegate cb_onMixedAllAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        static Delegate cb_onMixedPlayAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        /// <summary>
        /// Unlike the four single-frame callbacks, this one carries a second JNI reference
        /// argument, so its delegate uses the two-reference marshal type.
        /// </summary>
        static Delegate cb_onRemoteUserAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Ljava_lang_String_;
        /// <summary>
        /// Holds the delegate for setCallback, whose only argument is a Java long rather than an
        /// object reference.
        /// </summary>
        static Delegate cb_setCallback_J;
#pragma warning disable 0169
        /// <summary>
        /// Lazily builds the delegate the runtime binds as the native body of
        /// onCapturedRawAudioFrame. Nothing in C# calls this method directly; the Register
        /// attribute names it by string. The null check takes no lock, so two threads racing on
        /// first use may each build a delegate and the last assignment wins; both forward to the
        /// same static method.
        /// </summary>
        static Delegate GetOnCapturedRawAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler ()
        {
            if (cb_onCapturedRawAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ == null)
                cb_onCapturedRawAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCapturedRawAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_);
            return cb_onCapturedRawAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        }

        /// <summary>
        /// Entry point when Java calls onCapturedRawAudioFrame on an object whose managed class
        /// overrides OnCapturedRawAudioFrame. jnienv, native__this and native_p0 are borrowed JNI
        /// references.
        /// </summary>
        static void n_OnCapturedRawAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // DoNotTransfer leaves the reference owned by the caller. GetObject returns the
            // managed peer already tied to this Java object, or wraps it through the protected
            // (IntPtr, JniHandleOwnership) constructor; the null-forgiving operator assumes a
            // result.
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCAudioFrameListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A zero frame handle yields a null p0, which is passed on unchanged, matching the
            // nullable parameter of the virtual method.
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnCapturedRawAudioFrame (p0);
        }
#pragma warning restore 0169

#pragma warning disable 0169
        static Delegate GetOnLocalProcessedAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler ()
        {
            if (cb_onLocalProcessedAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ == null)
                cb_onLocalProcessedAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnLocalProcessedAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_);
            return cb_onLocalProcessedAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        }

        static void n_OnLocalProcessedAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCAudioFrameListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnLocalProcessedAudioFrame (p0);
        }
#pragma warning restore 0169

#pragma warning disable 0169
        static Delegate GetOnMixedAllAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler ()
        {
            if (cb_onMixedAllAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ == null)
                cb_onMixedAllAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnMixedAllAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_);
            return cb_onMixedAllAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        }

        static void n_OnMixedAllAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCAudioFrameListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnMixedAllAudioFrame (p0);
        }
#pragma warning restore 0169

#pragma warning disable 0169
        static Delegate GetOnMixedPlayAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler ()
        {
            if (cb_onMixedPlayAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ == null)
                cb_onMixedPlayAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnMixedPlayAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_);
            return cb_onMixedPlayAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        }

        static void n_OnMixedPlayAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCAudioFrameListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnMixedPlayAudioFrame (p0);
        }
#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// Casts to the two-reference marshal delegate type because the Java method takes a frame
        /// and a string.
        /// </summary>
        static Delegate GetOnRemoteUserAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Ljava_lang_String_Handler ()
        {
            if (cb_onRemoteUserAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Ljava_lang_String_ == null)
                cb_onRemoteUserAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnRemoteUserAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Ljava_lang_String_);
            return cb_onRemoteUserAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Ljava_lang_String_;
        }

        /// <summary>
        /// Same path as the single-frame entry points, with native_p1 as a borrowed reference to
        /// the Java string argument.
        /// </summary>
        static void n_OnRemoteUserAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCAudioFrameListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Copies the Java string's characters into a new managed string. The Java reference
            // stays owned by the caller and is not deleted here.
            var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.OnRemoteUserAudioFrame (p0, p1);
        }
#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// Same lazy caching as the frame handlers, but the delegate's third parameter is a raw
        /// 64-bit value instead of an object handle.
        /// </summary>
        static Delegate GetSetCallback_JHandler ()
        {
            if (cb_setCallback_J == null)
                cb_setCallback_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_SetCallback_J);
            return cb_setCallback_J;
        }

        /// <summary>
        /// The long arrives by value, so only the peer lookup is needed before SetCallback runs.
        /// </summary>
        static void n_SetCallback_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCAudioFrameListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.SetCallback (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Hides the parent's class_ref with the JNI class handle of this Java class, taken from
        /// the peer type held by _members.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the Java.Lang.Object base which class this binding
        /// stands for, so it can tell an instance of exactly this type from a managed subclass.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (TRTCAudioFrameListenerJNI); }
        }

        /// <summary>
        /// Returning this class's own member table makes method and constructor lookups resolve
        /// against this Java class rather than a parent.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
         {
            get { return _members; }
         }

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java object, for example when
        /// GetObject in an n_ method meets an instance with no managed peer yet. The transfer
        /// argument says whether the wrapper takes ownership of javaReference.
        /// </summary>
        protected TRTCAudioFrameListenerJNI (IntPtr javaReference, JniHandleOwnership transfer) : 
                base (javaReference, transfer)
        {}

        /// <summary>
        /// Single table shared by all instances. It ties the JNI class name to this managed type
        /// and caches the method IDs selected by the signature strings used below.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers("com/tencent/liteav/trtc/wrapper/TRTCAudioFrameListenerJNI", typeof (global::Com.Tencent.Liteav.Trtc.Wrapper.TRTCAudioFrameListenerJNI));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCAudioFrameListenerJNI']/constructor[@name='TRTCAudioFrameListenerJNI' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe TRTCAudioFrameListenerJNI () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base constructor receives a zero handle, so this returns early only if a handle
            // was already attached during base construction. Otherwise a new Java object is
            // created below.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Passing this.GetType() makes a managed subclass instantiate its own Java peer
                // class, so Java calls to overridden methods reach the n_ entry points. For this
                // exact type, the bound Java class itself is instantiated.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                // The handle is attached before FinishCreateInstance runs the Java constructor, so
                // a callback made during construction already maps back to this object.
                // TransferLocalRef makes this object take ownership of the local reference.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCAudioFrameListenerJNI']/method[@name='onCapturedRawAudioFrame' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrame']]"
        [global::Android.Runtime.Register ("onCapturedRawAudioFrame", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetOnCapturedRawAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
        public virtual unsafe void OnCapturedRawAudioFrame (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame? p0)
        {
            try {
                // One stack slot per Java parameter; stackalloc avoids a heap allocation on every
                // frame.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null frame is sent as a zero handle, which Java receives as null.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The key joins the Java method name to its JNI signature and selects a cached
                // method ID. The call is virtual for this exact type and non-virtual from a
                // managed subclass, so an override that calls base reaches the Java code instead
                // of looping back into itself.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onCapturedRawAudioFrame.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", this, __args);
            } finally {
                // Keeps the frame wrapper reachable until the Java call returns, so its handle is
                // not released while Java is still using it.
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCAudioFrameListenerJNI']/method[@name='onLocalProcessedAudioFrame' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrame']]"
        [global::Android.Runtime.Register ("onLocalProcessedAudioFrame", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetOnLocalProcessedAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
        public virtual unsafe void OnLocalProcessedAudioFrame (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame? p0)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onLocalProcessedAudioFrame.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCAudioFrameListenerJNI']/method[@name='onMixedAllAudioFrame' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrame']]"
        [global::Android.Runtime.Register ("onMixedAllAudioFrame", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetOnMixedAllAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
        public virtual unsafe void OnMixedAllAudioFrame (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame? p0)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onMixedAllAudioFrame.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCAudioFrameListenerJNI']/method[@name='onMixedPlayAudioFrame' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrame']]"
        [global::Android.Runtime.Register ("onMixedPlayAudioFrame", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetOnMixedPlayAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
        public virtual unsafe void OnMixedPlayAudioFrame (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame? p0)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onMixedPlayAudioFrame.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCAudioFrameListenerJNI']/method[@name='onRemoteUserAudioFrame' and count(parameter)=2 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrame'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("onRemoteUserAudioFrame", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;Ljava/lang/String;)V", "GetOnRemoteUserAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Ljava_lang_String_Handler")]
        public virtual unsafe void OnRemoteUserAudioFrame (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame? p0, string? p1)
        {
            // Makes a Java copy of p1 before the try block; the finally below releases it.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The string travels as a raw JNI reference in the second slot, after the frame.
                __args [1] = new JniArgumentValue (native_p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onRemoteUserAudioFrame.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;Ljava/lang/String;)V", this, __args);
            } finally {
                // Deleting the local reference right after each call keeps frequent frames from
                // filling the JNI local reference table. The frame's handle is not deleted because
                // its wrapper owns it.
                JNIEnv.DeleteLocalRef (native_p1);
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCAudioFrameListenerJNI']/method[@name='setCallback' and count(parameter)=1 and parameter[1][@type='long']]"
        [global::Android.Runtime.Register ("setCallback", "(J)V", "GetSetCallback_JHandler")]
        public virtual unsafe void SetCallback (long p0)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // p0 goes to Java as a long exactly as given, with no check on its value.
                __args [0] = new JniArgumentValue (p0);
                // Uses the same virtual or non-virtual dispatch rule as the frame methods.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setCallback.(J)V", this, __args);
            } finally {
            }
        }

    }
}
