/*
 * Exposes a Java real-time audio and video engine class to .NET and routes Java calls back into
 * managed overrides. Managed code either creates a new Java instance or wraps an existing handle,
 * and every Java call goes through one shared peer-members object that holds the class reference
 * and its method lookups. For each overridable Java method there is a cached delegate field, a
 * getter that fills it on first use, and an n_ method that the Java bridge calls through that
 * delegate. Each n_ method finds the managed object for the raw handle, converts the arguments and
 * forwards to the managed member, so its parameter and return shape must match the JNI signature
 * exactly.
 */
using System;
using Android.Runtime;

namespace Com.Tencent.Trtc
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']"
    [global::Android.Runtime.Register("com/tencent/trtc/TRTCCloud", DoNotGenerateAcw=true)]
    public abstract partial class TRTCCloud : global::Java.Lang.Object
    {
        /// <summary>
        /// Reads the raw JNI class handle from the shared peer type on every access instead of
        /// keeping a copy, so it always agrees with the reference that member lookups use.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Java.Interop resolves instance and static method IDs through this object, so every
        /// instance of this class and its subclasses shares one lookup cache.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// The base object compares the runtime type against this class handle and ThresholdType to
        /// choose between a virtual and a non-virtual Java call, which keeps a managed override
        /// from being re-entered through its own Java dispatch.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Pairs with ThresholdClass: the managed type whose Java methods are the bound ones, so a
        /// managed subclass counts as different from it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer states whether this wrapper takes over
        /// the given reference or leaves its release to the caller.
        /// </summary>
        protected TRTCCloud (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/constructor[@name='TRTCCloud' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe TRTCCloud () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java object exists and has been bound to this
            // managed object, so building a second Java instance is skipped.
            if (Handle != IntPtr.Zero)
                return;

            // Creating the Java peer takes two steps, and SetHandle must run between them so that
            // any callback during the Java constructor can already find this managed object.
            try {
                // Passes the runtime type rather than the base type, so for a managed subclass the
                // Java class created is the one that matches that subclass and not the plain bound
                // class.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                // TransferLocalRef makes this object take ownership of the local reference
                // returned by the allocation step, so the caller does not release it.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the no-argument Java constructor on the instance that is already bound; if
                // it is skipped, the object is allocated but never initialised.
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Holds the bridge delegate for the audio-capture-volume getter, built on first request
        /// and reused on every later request.
        /// </summary>
        static Delegate? cb_getAudioCaptureVolume;
#pragma warning disable 0169
        /// <summary>
        /// Builds the delegate on the first call only, wrapping n_GetAudioCaptureVolume so that a
        /// managed exception thrown during a Java call is handled by the bridge rather than
        /// crossing into native code unhandled.
        /// </summary>
        static Delegate GetGetAudioCaptureVolumeHandler ()
        {
            if (cb_getAudioCaptureVolume == null)
                cb_getAudioCaptureVolume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAudioCaptureVolume);
            return cb_getAudioCaptureVolume;
        }

        /// <summary>
        /// The Java bridge calls this with the JNI environment and the receiver handle;
        /// DoNotTransfer looks up the managed peer without taking ownership of a reference that
        /// Java still owns.
        /// </summary>
        static int n_GetAudioCaptureVolume (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // A JNI int maps directly to a C# int, so the property value goes back to Java without
            // conversion.
            return __this.AudioCaptureVolume;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached separately from the getter's delegate because the setter has its own JNI
        /// signature, one int in and void out.
        /// </summary>
        static Delegate? cb_setAudioCaptureVolume_I;
#pragma warning disable 0169
        static Delegate GetSetAudioCaptureVolume_IHandler ()
        {
            if (cb_setAudioCaptureVolume_I == null)
                cb_setAudioCaptureVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioCaptureVolume_I);
            return cb_setAudioCaptureVolume_I;
        }

        /// <summary>
        /// The int arrives already unboxed; for example a Java call that sets the volume to 80
        /// assigns 80 to the managed property, which may run a managed override.
        /// </summary>
        static void n_SetAudioCaptureVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.AudioCaptureVolume = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for the audio effect manager getter, which returns an object
        /// reference and not a primitive.
        /// </summary>
        static Delegate? cb_getAudioEffectManager;
#pragma warning disable 0169
        static Delegate GetGetAudioEffectManagerHandler ()
        {
            if (cb_getAudioEffectManager == null)
                cb_getAudioEffectManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAudioEffectManager);
            return cb_getAudioEffectManager;
        }

        /// <summary>
        /// Returns a reference that Java receives and later releases, so the managed object has to
        /// be turned into a new local handle rather than handing back its own handle.
        /// </summary>
        static IntPtr n_GetAudioEffectManager (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle creates a fresh local reference to the property's Java object; a
            // null property becomes a zero handle, which Java sees as null.
            return JNIEnv.ToLocalJniHandle (__this.AudioEffectManager);
        }
#pragma warning restore 0169

        /// <summary>
        /// Holds the bridge delegate for the playout-volume getter; it has the same shape as the
        /// capture-volume getter but a separate cache, since each Java method registers its own
        /// callback.
        /// </summary>
        static Delegate? cb_getAudioPlayoutVolume;
#pragma warning disable 0169
        static Delegate GetGetAudioPlayoutVolumeHandler ()
        {
            if (cb_getAudioPlayoutVolume == null)
                cb_getAudioPlayoutVolume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAudioPlayoutVolume);
            return cb_getAudioPlayoutVolume;
        }

        /// <summary>
        /// Reads the managed playout volume for a Java caller; any managed override of the property
        /// runs here.
        /// </summary>
        static int n_GetAudioPlayoutVolume (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.AudioPlayoutVolume;
        }
#pragma warning restore 0169

        /// <summary>
        /// Holds the bridge delegate for the playout-volume setter.
        /// </summary>
        static Delegate? cb_setAudioPlayoutVolume_I;
#pragma warning disable 0169
        static Delegate GetSetAudioPlayoutVolume_IHandler ()
        {
            if (cb_setAudioPlayoutVolume_I == null)
                cb_setAudioPlayoutVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioPlayoutVolume_I);
            return cb_setAudioPlayoutVolume_I;
        }

        /// <summary>
        /// Forwards the Java int straight to the managed setter, with no range check at this layer,
        /// so any limits are enforced by the property itself.
        /// </summary>
        static void n_SetAudioPlayoutVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.AudioPlayoutVolume = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate that lets Java fetch the device manager from a managed subclass.
        /// </summary>
        static Delegate? cb_getDeviceManager;
#pragma warning disable 0169
        static Delegate GetGetDeviceManagerHandler ()
        {
            if (cb_getDeviceManager == null)
                cb_getDeviceManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceManager);
            return cb_getDeviceManager;
        }

        /// <summary>
        /// Like the effect manager getter, converts the managed result into a new local reference
        /// that Java owns and releases.
        /// </summary>
        static IntPtr n_GetDeviceManager (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.DeviceManager);
        }
#pragma warning restore 0169

        /// <summary>
        /// One of four camera capability queries below that share the same shape: no arguments and
        /// a JNI boolean result.
        /// </summary>
        static Delegate? cb_isCameraAutoFocusFaceModeSupported;
#pragma warning disable 0169
        static Delegate GetIsCameraAutoFocusFaceModeSupportedHandler ()
        {
            if (cb_isCameraAutoFocusFaceModeSupported == null)
                cb_isCameraAutoFocusFaceModeSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCameraAutoFocusFaceModeSupported);
            return cb_isCameraAutoFocusFaceModeSupported;
        }

        /// <summary>
        /// The managed bool is marshalled back as a JNI boolean, so an override that returns true
        /// is seen by Java as true.
        /// </summary>
        static bool n_IsCameraAutoFocusFaceModeSupported (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsCameraAutoFocusFaceModeSupported;
        }
#pragma warning restore 0169

        /// <summary>
        /// Holds the bridge delegate for the query on setting a focus position in the preview.
        /// </summary>
        static Delegate? cb_isCameraFocusPositionInPreviewSupported;
#pragma warning disable 0169
        static Delegate GetIsCameraFocusPositionInPreviewSupportedHandler ()
        {
            if (cb_isCameraFocusPositionInPreviewSupported == null)
                cb_isCameraFocusPositionInPreviewSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCameraFocusPositionInPreviewSupported);
            return cb_isCameraFocusPositionInPreviewSupported;
        }

        /// <summary>
        /// Forwards to the managed property; nothing is cached here, so each Java call reads the
        /// current managed value.
        /// </summary>
        static bool n_IsCameraFocusPositionInPreviewSupported (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsCameraFocusPositionInPreviewSupported;
        }
#pragma warning restore 0169

        /// <summary>
        /// Holds the bridge delegate for the torch capability query.
        /// </summary>
        static Delegate? cb_isCameraTorchSupported;
#pragma warning disable 0169
        static Delegate GetIsCameraTorchSupportedHandler ()
        {
            if (cb_isCameraTorchSupported == null)
                cb_isCameraTorchSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCameraTorchSupported);
            return cb_isCameraTorchSupported;
        }

        /// <summary>
        /// Reports torch support from the managed side; EnableTorch further down is a separate call
        /// with its own handler.
        /// </summary>
        static bool n_IsCameraTorchSupported (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsCameraTorchSupported;
        }
#pragma warning restore 0169

        /// <summary>
        /// Holds the bridge delegate for the zoom capability query.
        /// </summary>
        static Delegate? cb_isCameraZoomSupported;
#pragma warning disable 0169
        static Delegate GetIsCameraZoomSupportedHandler ()
        {
            if (cb_isCameraZoomSupported == null)
                cb_isCameraZoomSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCameraZoomSupported);
            return cb_isCameraZoomSupported;
        }

        /// <summary>
        /// Same lookup and forward as the other capability queries, reading IsCameraZoomSupported
        /// on the managed peer.
        /// </summary>
        static bool n_IsCameraZoomSupported (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsCameraZoomSupported;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='getSDKVersion' and count(parameter)=0]"
        public static unsafe string SDKVersion {
            // Registers the getter with the Java method name and signature, a no-argument call
            // that returns a string.
            [global::Android.Runtime.Register ("getSDKVersion", "()Ljava/lang/String;", "")]
            get {
                // Static member, so no instance handle is involved and the call goes to the Java
                // class itself.
                try {
                    // The key joins the method name and JNI signature, which lets the shared
                    // members find and cache the static method ID; null means no arguments.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("getSDKVersion.()Ljava/lang/String;", null);
                    // TransferLocalRef hands the returned local reference to GetString, which
                    // converts it and releases it; a null Java string gives a null result.
                    return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Caches the delegate for connecting to another room, which takes one string argument.
        /// </summary>
        static Delegate? cb_ConnectOtherRoom_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetConnectOtherRoom_Ljava_lang_String_Handler ()
        {
            if (cb_ConnectOtherRoom_Ljava_lang_String_ == null)
                cb_ConnectOtherRoom_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ConnectOtherRoom_Ljava_lang_String_);
            return cb_ConnectOtherRoom_Ljava_lang_String_;
        }

        /// <summary>
        /// The third pointer is a Java string handle that Java still owns, which is why it is read
        /// with DoNotTransfer.
        /// </summary>
        static void n_ConnectOtherRoom_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the Java string into a .NET string; a null handle gives null, which is
            // passed on to the managed method unchanged.
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ConnectOtherRoom (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Holds the bridge delegate for leaving the other room, a call with no arguments and no
        /// result.
        /// </summary>
        static Delegate? cb_DisconnectOtherRoom;
#pragma warning disable 0169
        static Delegate GetDisconnectOtherRoomHandler ()
        {
            if (cb_DisconnectOtherRoom == null)
                cb_DisconnectOtherRoom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisconnectOtherRoom);
            return cb_DisconnectOtherRoom;
        }

        /// <summary>
        /// Only looks up the receiver and forwards; there are no arguments to convert.
        /// </summary>
        static void n_DisconnectOtherRoom (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DisconnectOtherRoom ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for the call that takes a single string argument and returns
        /// nothing.
        /// </summary>
        static Delegate? cb_callExperimentalAPI_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetCallExperimentalAPI_Ljava_lang_String_Handler ()
        {
            if (cb_callExperimentalAPI_Ljava_lang_String_ == null)
                cb_callExperimentalAPI_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CallExperimentalAPI_Ljava_lang_String_);
            return cb_callExperimentalAPI_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the string argument first, then calls CallExperimentalAPI; whatever the string
        /// holds is passed through unchanged.
        /// </summary>
        static void n_CallExperimentalAPI_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.CallExperimentalAPI (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate that lets Java ask a managed subclass to create a sub-instance.
        /// </summary>
        static Delegate? cb_createSubCloud;
#pragma warning disable 0169
        static Delegate GetCreateSubCloudHandler ()
        {
            if (cb_createSubCloud == null)
                cb_createSubCloud = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateSubCloud);
            return cb_createSubCloud;
        }

        /// <summary>
        /// The managed method returns a TRTCCloud wrapper, and its Java object goes back as a new
        /// local reference that the Java caller owns.
        /// </summary>
        static IntPtr n_CreateSubCloud (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.CreateSubCloud ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='destroySharedInstance' and count(parameter)=0]"
        [global::Android.Runtime.Register ("destroySharedInstance", "()V", "")]
        public static unsafe void DestroySharedInstance ()
        {
            try {
                // Calls the static Java method with no arguments and no result; whatever state it
                // clears lives on the Java side.
                _members.StaticMethods.InvokeVoidMethod ("destroySharedInstance.()V", null);
            } finally {
            }
        }

        /// <summary>
        /// Caches the delegate for destroying a sub-instance, the counterpart of the create handler
        /// above.
        /// </summary>
        static Delegate? cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_;
#pragma warning disable 0169
        static Delegate GetDestroySubCloud_Lcom_tencent_trtc_TRTCCloud_Handler ()
        {
            if (cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_ == null)
                cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DestroySubCloud_Lcom_tencent_trtc_TRTCCloud_);
            return cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_;
        }

        /// <summary>
        /// Receives two object handles: the receiver and the sub-instance to destroy.
        /// </summary>
        static void n_DestroySubCloud_Lcom_tencent_trtc_TRTCCloud_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // This lookup takes no environment pointer; DoNotTransfer leaves the argument
            // reference with Java, and a null handle becomes a null argument.
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.DestroySubCloud (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for switching ear monitoring on or off.
        /// </summary>
        static Delegate? cb_enableAudioEarMonitoring_Z;
#pragma warning disable 0169
        static Delegate GetEnableAudioEarMonitoring_ZHandler ()
        {
            if (cb_enableAudioEarMonitoring_Z == null)
                cb_enableAudioEarMonitoring_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableAudioEarMonitoring_Z);
            return cb_enableAudioEarMonitoring_Z;
        }

        /// <summary>
        /// The JNI boolean arrives as a C# bool and is passed on as it is.
        /// </summary>
        static void n_EnableAudioEarMonitoring_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.EnableAudioEarMonitoring (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for volume evaluation, which takes one int.
        /// </summary>
        static Delegate? cb_enableAudioVolumeEvaluation_I;
#pragma warning disable 0169
        static Delegate GetEnableAudioVolumeEvaluation_IHandler ()
        {
            if (cb_enableAudioVolumeEvaluation_I == null)
                cb_enableAudioVolumeEvaluation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_EnableAudioVolumeEvaluation_I);
            return cb_enableAudioVolumeEvaluation_I;
        }

        /// <summary>
        /// Passes the int through unchanged, so any meaning given to zero or negative values
        /// belongs to the managed implementation.
        /// </summary>
        static void n_EnableAudioVolumeEvaluation_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.EnableAudioVolumeEvaluation (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for switching custom audio capture on or off.
        /// </summary>
        static Delegate? cb_enableCustomAudioCapture_Z;
#pragma warning disable 0169
        static Delegate GetEnableCustomAudioCapture_ZHandler ()
        {
            if (cb_enableCustomAudioCapture_Z == null)
                cb_enableCustomAudioCapture_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableCustomAudioCapture_Z);
            return cb_enableCustomAudioCapture_Z;
        }

        /// <summary>
        /// Forwards the flag to the managed override; there is no other state involved.
        /// </summary>
        static void n_EnableCustomAudioCapture_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.EnableCustomAudioCapture (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// One of two EnableCustomVideoCapture overloads; each JNI signature needs its own cache
        /// field and handler.
        /// </summary>
        static Delegate? cb_enableCustomVideoCapture_Z;
#pragma warning disable 0169
        static Delegate GetEnableCustomVideoCapture_ZHandler ()
        {
            if (cb_enableCustomVideoCapture_Z == null)
                cb_enableCustomVideoCapture_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableCustomVideoCapture_Z);
            return cb_enableCustomVideoCapture_Z;
        }

        /// <summary>
        /// Handles the one-flag overload, forwarding to the single-parameter managed method.
        /// </summary>
        static void n_EnableCustomVideoCapture_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.EnableCustomVideoCapture (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for the two-argument overload, an int followed by a flag.
        /// </summary>
        static Delegate? cb_enableCustomVideoCapture_IZ;
#pragma warning disable 0169
        static Delegate GetEnableCustomVideoCapture_IZHandler ()
        {
            if (cb_enableCustomVideoCapture_IZ == null)
                cb_enableCustomVideoCapture_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_V) n_EnableCustomVideoCapture_IZ);
            return cb_enableCustomVideoCapture_IZ;
        }

        /// <summary>
        /// Keeps the Java argument order, int first and then bool, when calling the two-parameter
        /// managed overload.
        /// </summary>
        static void n_EnableCustomVideoCapture_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.EnableCustomVideoCapture (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for the call that takes a flag and an encoder parameter object and
        /// returns an int.
        /// </summary>
        static Delegate? cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
#pragma warning disable 0169
        static Delegate GetEnableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Handler ()
        {
            if (cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ == null)
                cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_I) n_EnableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_);
            return cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
        }

        /// <summary>
        /// Mixes a primitive and an object argument: the bool arrives directly, while the parameter
        /// object comes as a handle that has to be looked up.
        /// </summary>
        static int n_EnableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Finds or creates the managed wrapper for the encoder parameters; a null handle gives
            // null.
            var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam> (native_p1, JniHandleOwnership.DoNotTransfer);
            // The managed int result goes back to Java unchanged as the method's return value.
            int __ret = __this.EnableEncSmallVideoStream (p0, p1);
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for the two-flag external audio mixing switch.
        /// </summary>
        static Delegate? cb_enableMixExternalAudioFrame_ZZ;
#pragma warning disable 0169
        static Delegate GetEnableMixExternalAudioFrame_ZZHandler ()
        {
            if (cb_enableMixExternalAudioFrame_ZZ == null)
                cb_enableMixExternalAudioFrame_ZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZZ_V) n_EnableMixExternalAudioFrame_ZZ);
            return cb_enableMixExternalAudioFrame_ZZ;
        }

        /// <summary>
        /// Both flags are forwarded in their Java order; swapping them would change which setting
        /// each one controls.
        /// </summary>
        static void n_EnableMixExternalAudioFrame_ZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.EnableMixExternalAudioFrame (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for the torch switch, which, unlike the other switches, returns a
        /// result.
        /// </summary>
        static Delegate? cb_enableTorch_Z;
#pragma warning disable 0169
        static Delegate GetEnableTorch_ZHandler ()
        {
            if (cb_enableTorch_Z == null)
                cb_enableTorch_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_EnableTorch_Z);
            return cb_enableTorch_Z;
        }

        /// <summary>
        /// Returns the managed bool to Java, so a Java caller can see whether the change took
        /// effect.
        /// </summary>
        static bool n_EnableTorch_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.EnableTorch (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for entering a room, which takes a parameter object and an int.
        /// </summary>
        static Delegate? cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I;
#pragma warning disable 0169
        static Delegate GetEnterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_IHandler ()
        {
            if (cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I == null)
                cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_EnterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I);
            return cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I;
        }

        /// <summary>
        /// Wraps the parameter object and passes it, together with the int, to the managed
        /// EnterRoom.
        /// </summary>
        static void n_EnterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCParams> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.EnterRoom (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for leaving the room.
        /// </summary>
        static Delegate? cb_exitRoom;
#pragma warning disable 0169
        static Delegate GetExitRoomHandler ()
        {
            if (cb_exitRoom == null)
                cb_exitRoom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ExitRoom);
            return cb_exitRoom;
        }

        /// <summary>
        /// Forwards with no arguments; pairs with the enter-room handler above.
        /// </summary>
        static void n_ExitRoom (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ExitRoom ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for the timestamp call, whose JNI return type is a 64-bit long.
        /// </summary>
        static Delegate? cb_generateCustomPTS;
#pragma warning disable 0169
        static Delegate GetGenerateCustomPTSHandler ()
        {
            if (cb_generateCustomPTS == null)
                cb_generateCustomPTS = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GenerateCustomPTS);
            return cb_generateCustomPTS;
        }

        /// <summary>
        /// The managed long maps to a JNI long, so the full 64-bit value reaches Java without being
        /// cut to an int.
        /// </summary>
        static long n_GenerateCustomPTS (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.GenerateCustomPTS ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate that takes a string and returns an int duration.
        /// </summary>
        static Delegate? cb_getBGMDuration_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetBGMDuration_Ljava_lang_String_Handler ()
        {
            if (cb_getBGMDuration_Ljava_lang_String_ == null)
                cb_getBGMDuration_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetBGMDuration_Ljava_lang_String_);
            return cb_getBGMDuration_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the string, calls the managed method and returns its int as it is; a null
        /// string is passed through as null.
        /// </summary>
        static int n_GetBGMDuration_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            int __ret = __this.GetBGMDuration (p0);
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for mixing an external audio frame into the stream.
        /// </summary>
        static Delegate? cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
#pragma warning disable 0169
        static Delegate GetMixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler ()
        {
            if (cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ == null)
                cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_MixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_);
            return cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        }

        /// <summary>
        /// Wraps the frame handle without taking ownership, so the Java caller keeps its reference
        /// for the frame.
        /// </summary>
        static void n_MixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.MixExternalAudioFrame (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for muting all remote audio.
        /// </summary>
        static Delegate? cb_muteAllRemoteAudio_Z;
#pragma warning disable 0169
        static Delegate GetMuteAllRemoteAudio_ZHandler ()
        {
            if (cb_muteAllRemoteAudio_Z == null)
                cb_muteAllRemoteAudio_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MuteAllRemoteAudio_Z);
            return cb_muteAllRemoteAudio_Z;
        }

        /// <summary>
        /// Forwards the flag to the managed override with no added logic.
        /// </summary>
        static void n_MuteAllRemoteAudio_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MuteAllRemoteAudio (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for muting all remote video streams.
        /// </summary>
        static Delegate? cb_muteAllRemoteVideoStreams_Z;
#pragma warning disable 0169
        static Delegate GetMuteAllRemoteVideoStreams_ZHandler ()
        {
            if (cb_muteAllRemoteVideoStreams_Z == null)
                cb_muteAllRemoteVideoStreams_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MuteAllRemoteVideoStreams_Z);
            return cb_muteAllRemoteVideoStreams_Z;
        }

        /// <summary>
        /// Same forward-only shape as the remote-audio switch, but a separate callback because it
        /// is a different Java method.
        /// </summary>
        static void n_MuteAllRemoteVideoStreams_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MuteAllRemoteVideoStreams (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for muting local audio.
        /// </summary>
        static Delegate? cb_muteLocalAudio_Z;
#pragma warning disable 0169
        static Delegate GetMuteLocalAudio_ZHandler ()
        {
            if (cb_muteLocalAudio_Z == null)
                cb_muteLocalAudio_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MuteLocalAudio_Z);
            return cb_muteLocalAudio_Z;
        }

        /// <summary>
        /// Passes the flag through to MuteLocalAudio on the managed peer.
        /// </summary>
        static void n_MuteLocalAudio_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MuteLocalAudio (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for muting local video.
        /// </summary>
        static Delegate? cb_muteLocalVideo_Z;
#pragma warning disable 0169
        static Delegate GetMuteLocalVideo_ZHandler ()
        {
            if (cb_muteLocalVideo_Z == null)
                cb_muteLocalVideo_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MuteLocalVideo_Z);
            return cb_muteLocalVideo_Z;
        }

        /// <summary>
        /// Passes the flag through to MuteLocalVideo on the managed peer.
        /// </summary>
        static void n_MuteLocalVideo_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MuteLocalVideo (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for muting one remote user's audio, a string and a flag.
        /// </summary>
        static Delegate? cb_muteRemoteAudio_Ljava_lang_String_Z;
#pragma warning disable 0169
        static Delegate GetMuteRemoteAudio_Ljava_lang_String_ZHandler ()
        {
            if (cb_muteRemoteAudio_Ljava_lang_String_Z == null)
                cb_muteRemoteAudio_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_MuteRemoteAudio_Ljava_lang_String_Z);
            return cb_muteRemoteAudio_Ljava_lang_String_Z;
        }

        /// <summary>
        /// The string handle is converted, while the bool needs no conversion; both go to the
        /// managed method in Java order.
        /// </summary>
        static void n_MuteRemoteAudio_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.MuteRemoteAudio (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for muting one remote user's video stream.
        /// </summary>
        static Delegate? cb_muteRemoteVideoStream_Ljava_lang_String_Z;
#pragma warning disable 0169
        static Delegate GetMuteRemoteVideoStream_Ljava_lang_String_ZHandler ()
        {
            if (cb_muteRemoteVideoStream_Ljava_lang_String_Z == null)
                cb_muteRemoteVideoStream_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_MuteRemoteVideoStream_Ljava_lang_String_Z);
            return cb_muteRemoteVideoStream_Ljava_lang_String_Z;
        }

        /// <summary>
        /// Same string and flag handling as the remote-audio handler, forwarded to
        /// MuteRemoteVideoStream.
        /// </summary>
        static void n_MuteRemoteVideoStream_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.MuteRemoteVideoStream (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for pausing an audio effect by an int id.
        /// </summary>
        static Delegate? cb_pauseAudioEffect_I;
#pragma warning disable 0169
        static Delegate GetPauseAudioEffect_IHandler ()
        {
            if (cb_pauseAudioEffect_I == null)
                cb_pauseAudioEffect_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PauseAudioEffect_I);
            return cb_pauseAudioEffect_I;
        }

        /// <summary>
        /// The int id is passed on unchanged; whether an id that does not exist is handled is up to
        /// the managed implementation.
        /// </summary>
        static void n_PauseAudioEffect_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PauseAudioEffect (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for pausing background music.
        /// </summary>
        static Delegate? cb_pauseBGM;
#pragma warning disable 0169
        static Delegate GetPauseBGMHandler ()
        {
            if (cb_pauseBGM == null)
                cb_pauseBGM = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PauseBGM);
            return cb_pauseBGM;
        }

        /// <summary>
        /// Forwards with no arguments to the managed PauseBGM.
        /// </summary>
        static void n_PauseBGM (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PauseBGM ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for pausing screen capture, a call with no arguments that returns
        /// void.
        /// </summary>
        static Delegate? cb_pauseScreenCapture;
#pragma warning disable 0169
        /// <summary>
        /// Like every other handler getter here, builds the wrapped delegate on first use and then
        /// returns the cached instance.
        /// </summary>
        static Delegate GetPauseScreenCaptureHandler ()
        {
            if (cb_pauseScreenCapture == null)
                cb_pauseScreenCapture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PauseScreenCapture);
            return cb_pauseScreenCapture;
        }
#pragma warning restore 0169
    }
}
