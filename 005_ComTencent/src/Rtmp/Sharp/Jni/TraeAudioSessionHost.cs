/*
 * Binds a Java class and its inner class to managed code through JNI so that each side can call
 * the other. Each public virtual method packs its arguments into JniArgumentValue slots and
 * invokes the same-named Java method through the static _members table. Its paired static n_
 * callback, handed out by a Get...Handler method, lets Java calls reach managed code, including
 * overrides in subclasses. SessionInfo wraps the Java inner class and reads and writes its two
 * Java fields directly. Every lookup is keyed by a "name.signature" string resolved against
 * _members, so each string must match the Java declaration exactly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Rtmp.Sharp.Jni {
    [global::Android.Runtime.RegisterAttribute("com/tencent/rtmp/sharp/jni/TraeAudioSessionHost", DoNotGenerateAcw=true)]
    public class TraeAudioSessionHost : global::Java.Lang.Object {
        /// <summary>
        /// Cached callback delegates, one per bound method; each stays null until its Get...Handler
        /// method is first called, and is then reused.
        /// </summary>
        static Delegate cb_add_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_JLandroid_content_Context_;
        static Delegate cb_find_J;
        static Delegate cb_remove_J;
        static Delegate cb_sendToAudioSessionMessage_Landroid_content_Intent_;
        /// <summary>
        /// Raw JNI handle of the Java class, taken from _members; `new` hides the base class member
        /// of the same name.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Returns this class's own table so that base-class member lookups resolve against
            // this Java class rather than java.lang.Object.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            // Same class handle as class_ref, exposed to the binding runtime through the
            // base-class override.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            // The managed type registered in _members (TraeAudioSessionHost), as opposed to the
            // runtime type of a subclass instance.
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer says whether this wrapper takes over the given
        /// reference or leaves it with the caller.
        /// </summary>
        protected TraeAudioSessionHost(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        [global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
        public unsafe TraeAudioSessionHost () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle can already be set when Java created the object first and the runtime is
            // activating its managed peer; creating a second Java object then would orphan the
            // first.
            if (Handle != IntPtr.Zero)
                return;

            try {

                // StartCreateInstance receives GetType() so that a managed subclass gets an
                // instance of its own Java type. SetHandle must run before FinishCreateInstance,
                // so the Java constructor can already find this managed peer. TransferLocalRef
                // lets the wrapper take over and release the local reference.
                var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }


        static Delegate GetAdd_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_JLandroid_content_Context_Handler ()
        {
            // Builds the delegate only on first use; JNINativeWrapper.CreateDelegate wraps n_Add
            // so it can be registered as the native implementation of Java "add".
            if (cb_add_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_JLandroid_content_Context_ == null)
                cb_add_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_JLandroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJL_V) n_Add_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_JLandroid_content_Context_);
            return cb_add_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_JLandroid_content_Context_;
        }

        static void n_Add_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_JLandroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, IntPtr native_p2)
        {
            // Looks up the existing managed peers of the Java receiver and arguments with
            // DoNotTransfer, because those JNI references belong to the calling frame. It then
            // dispatches through the virtual Add, so a managed override runs.
            global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Content.Context p2 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p2, JniHandleOwnership.DoNotTransfer)!;
            __this.Add (p0, p1, p2);
        }

        /// <summary>
        /// Ties this method to Java "add". J in the signature is a Java long, matching p1.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("add", "(Lcom/tencent/rtmp/sharp/jni/TraeAudioSession;JLandroid/content/Context;)V", "GetAdd_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_JLandroid_content_Context_Handler")]
        public virtual unsafe void Add (global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession? p0, long p1, global::Android.Content.Context? p2)
        {
            try {
                // Slot order must follow the Java signature: session, long, Context. A null
                // managed argument becomes IntPtr.Zero, which Java sees as null.
                var __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue (p1);
                __args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // A virtual invocation, so an overriding Java or managed subclass implementation
                // is the one that runs.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("add.(Lcom/tencent/rtmp/sharp/jni/TraeAudioSession;JLandroid/content/Context;)V", this, __args);
            } finally {
                // Keeps p0 and p2 reachable until the Java call has returned, since only their raw
                // handles were passed.
                GC.KeepAlive (p0);
                GC.KeepAlive (p2);
            }
        }

        static Delegate GetFind_JHandler ()
        {
            if (cb_find_J == null)
                cb_find_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_Find_J);
            return cb_find_J;
        }

        static IntPtr n_Find_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Converts the managed result into a fresh local JNI reference, which is what a JNI
            // native method must return; a null result gives a zero handle.
            return JNIEnv.ToLocalJniHandle (__this.Find (p0));
        }

        [global::Android.Runtime.RegisterAttribute ("find", "(J)Lcom/tencent/rtmp/sharp/jni/TraeAudioSessionHost$SessionInfo;", "GetFind_JHandler")]
        public virtual unsafe global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost.SessionInfo? Find (long p0)
        {
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                // The result arrives as a local reference. GetObject with TransferLocalRef takes
                // it over and wraps it, and a Java null yields null.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("find.(J)Lcom/tencent/rtmp/sharp/jni/TraeAudioSessionHost$SessionInfo;", this, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost.SessionInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        static Delegate GetRemove_JHandler ()
        {
            if (cb_remove_J == null)
                cb_remove_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_Remove_J);
            return cb_remove_J;
        }

        static void n_Remove_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The long session id is passed through unchanged; no managed objects need to be
            // resolved besides the receiver.
            __this.Remove (p0);
        }

        [global::Android.Runtime.RegisterAttribute ("remove", "(J)V", "GetRemove_JHandler")]
        public virtual unsafe void Remove (long p0)
        {
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("remove.(J)V", this, __args);
            } finally {
            }
        }

        static Delegate GetSendToAudioSessionMessage_Landroid_content_Intent_Handler ()
        {
            if (cb_sendToAudioSessionMessage_Landroid_content_Intent_ == null)
                cb_sendToAudioSessionMessage_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SendToAudioSessionMessage_Landroid_content_Intent_);
            return cb_sendToAudioSessionMessage_Landroid_content_Intent_;
        }

        static void n_SendToAudioSessionMessage_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Resolves the Java Intent to its managed wrapper without taking ownership, then
            // dispatches virtually like the other callbacks.
            global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.SendToAudioSessionMessage (p0);
        }

        [global::Android.Runtime.RegisterAttribute ("sendToAudioSessionMessage", "(Landroid/content/Intent;)V", "GetSendToAudioSessionMessage_Landroid_content_Intent_Handler")]
        public virtual unsafe void SendToAudioSessionMessage (global::Android.Content.Intent? p0)
        {
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The Intent is passed by handle only, so the KeepAlive below keeps it reachable
                // until the call ends.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("sendToAudioSessionMessage.(Landroid/content/Intent;)V", this, __args);
            } finally {
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Static per-class JNI table for the Java class of TraeAudioSessionHost. Every method and
        /// constructor signature above is resolved through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/rtmp/sharp/jni/TraeAudioSessionHost", typeof (TraeAudioSessionHost));

        /// <summary>
        /// The $ in the registered name marks a Java nested class. Its constructor takes an outer
        /// TraeAudioSessionHost, so each instance is bound to an enclosing host object.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("com/tencent/rtmp/sharp/jni/TraeAudioSessionHost$SessionInfo", DoNotGenerateAcw=true)]
        public class SessionInfo : global::Java.Lang.Object {

            [global::Android.Runtime.RegisterAttribute ("_traeAs")]
            public global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession? TraeAs {
                get {
                    // Reads the Java object field _traeAs on each access, so the value always
                    // reflects the Java side and nothing is cached. TransferLocalRef hands the
                    // returned local reference to the wrapper.
                    var __v = _members.InstanceFields.GetObjectValue ("_traeAs.Lcom/tencent/rtmp/sharp/jni/TraeAudioSession;", this);
                    return global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    // Creates a temporary local reference for value, or zero for null, so the
                    // field can be written. The finally deletes it whether or not the write
                    // succeeds, which keeps the local reference from leaking. The Java field holds
                    // its own reference to the object.
                    var native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue ("_traeAs.Lcom/tencent/rtmp/sharp/jni/TraeAudioSession;", this, new JniObjectReference (native_value));
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            [global::Android.Runtime.RegisterAttribute ("sessionId")]
            public long SessionId {
                get {
                    // Reads the 64-bit Java long field directly on every access; the setter below
                    // writes it back the same way.
                    var __v = _members.InstanceFields.GetInt64Value ("sessionId.J", this);
                    return __v;
                }
                set {
                    try {
                        _members.InstanceFields.SetValue ("sessionId.J", this, value);
                    } finally {
                    }
                }
            }
            /// <summary>
            /// JNI handle of the inner Java class, resolved through SessionInfo's own _members, not
            /// the outer class's table.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java SessionInfo, as the outer class's Find does through
            /// GetObject.
            /// </summary>
            protected SessionInfo(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            [global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/tencent/rtmp/sharp/jni/TraeAudioSessionHost;)V", "")]
            public unsafe SessionInfo (global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSessionHost? __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // For SessionInfo itself, DeclaringType is TraeAudioSessionHost, so __id is the
                // same one-argument constructor signature as in the Register attribute.
                string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";

                // As in the outer constructor, an already set handle means the Java object exists
                // and only the managed peer is being built.
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    var __args = stackalloc JniArgumentValue [1];
                    // The outer host is the constructor's single argument; a null host is passed
                    // to Java as null.
                    __args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
                    var __rm = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                    SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
                } finally {
                    // Keeps the outer host alive until the Java constructor has finished using its
                    // handle.
                    GC.KeepAlive (__self);
                }
            }


            /// <summary>
            /// Separate JNI table keyed to the inner Java class; the _traeAs and sessionId field
            /// strings resolve against this table.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/rtmp/sharp/jni/TraeAudioSessionHost$SessionInfo", typeof (SessionInfo));
        }

    }
}
