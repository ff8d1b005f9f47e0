/*
 * Binds a Java listener class, derived from TRTCCloudListener, that adds addCallback and
 * removeCallback, each taking one long. Managed calls pack the long into a one-slot argument array
 * and invoke the Java method by signature through _members. When Java calls either method on a
 * managed subclass that overrides it, the call comes back through the cached handler delegates and
 * the n_ functions.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Wrapper
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCCloudListenerJNI']"
    [global::Android.Runtime.Register("com/tencent/liteav/trtc/wrapper/TRTCCloudListenerJNI", DoNotGenerateAcw=true)]
    public class TRTCCloudListenerJNI : global::Com.Tencent.Trtc.TRTCCloudListener
    {
        /// <summary>
        /// Delegates for the two Java methods. Each is created on first use by its Get...Handler
        /// and reused afterwards.
        /// </summary>
        static Delegate cb_addCallback_J;
        static Delegate cb_removeCallback_J;
#pragma warning disable 0169
        /// <summary>
        /// Named by string in the Register attribute on AddCallback. The unlocked null check may
        /// build the delegate twice under a race, with the same effect either way.
        /// </summary>
        static Delegate GetAddCallback_JHandler ()
        {
            if (cb_addCallback_J == null)
                cb_addCallback_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_AddCallback_J);
            return cb_addCallback_J;
        }

        static void n_AddCallback_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            // Resolves the managed peer without taking ownership of the borrowed reference. It
            // then runs the possibly overridden AddCallback with the long unchanged.
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCCloudListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.AddCallback (p0);
        }
#pragma warning restore 0169

#pragma warning disable 0169
        static Delegate GetRemoveCallback_JHandler ()
        {
            if (cb_removeCallback_J == null)
                cb_removeCallback_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_RemoveCallback_J);
            return cb_removeCallback_J;
        }

        static void n_RemoveCallback_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            // Mirrors the add entry point but dispatches to RemoveCallback.
            var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Wrapper.TRTCCloudListenerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.RemoveCallback (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// JNI class handle for this Java class, taken from _members and hiding the parent's
        /// class_ref.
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
            get { return typeof (TRTCCloudListenerJNI); }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Wrapping constructor the runtime uses for Java objects that have no managed peer yet.
        /// </summary>
        protected TRTCCloudListenerJNI (IntPtr javaReference, JniHandleOwnership transfer) : 
                base (javaReference, transfer)
        {}

        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers("com/tencent/liteav/trtc/wrapper/TRTCCloudListenerJNI", typeof (global::Com.Tencent.Liteav.Trtc.Wrapper.TRTCCloudListenerJNI));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCCloudListenerJNI']/constructor[@name='TRTCCloudListenerJNI' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe TRTCCloudListenerJNI () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns without creating a Java object only if base construction already attached a
            // handle.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // GetType() makes a subclass instantiate its own Java peer class. The handle is
                // attached before FinishCreateInstance, so callbacks during the Java constructor
                // find this object.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCCloudListenerJNI']/method[@name='addCallback' and count(parameter)=1 and parameter[1][@type='long']]"
        [global::Android.Runtime.Register ("addCallback", "(J)V", "GetAddCallback_JHandler")]
        public virtual unsafe void AddCallback (long p0)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                // Virtual for this exact type and non-virtual from a managed subclass, so an
                // override that calls base reaches the Java method.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("addCallback.(J)V", this, __args);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.wrapper']/class[@name='TRTCCloudListenerJNI']/method[@name='removeCallback' and count(parameter)=1 and parameter[1][@type='long']]"
        [global::Android.Runtime.Register ("removeCallback", "(J)V", "GetRemoveCallback_JHandler")]
        public virtual unsafe void RemoveCallback (long p0)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                // Same dispatch as AddCallback; the long is passed without any check.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("removeCallback.(J)V", this, __args);
            } finally {
            }
        }

    }
}
