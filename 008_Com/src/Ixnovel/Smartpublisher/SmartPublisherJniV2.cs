/*
 * Lets managed code call a Java class through JNI and lets managed subclasses override its
 * methods. Each public virtual method puts its arguments into a stack block of JniArgumentValue,
 * invokes the Java method by name and JNI signature through _members, and returns the Java result.
 * Strings and byte arrays are first copied into Java local references, which are released after
 * the call. For the reverse direction, each method has a static Get...Handler that builds a
 * delegate once and caches it in its cb_ field. That delegate runs the matching n_ method, which
 * finds the managed object for the Java caller and calls the virtual method.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Ixnovel.Smartpublisher
{
    [global::Android.Runtime.Register("com/ixnovel/smartpublisher/SmartPublisherJniV2", DoNotGenerateAcw = true)]
    public partial class SmartPublisherJniV2 : global::Java.Lang.Object
    {
        /// <summary>
        /// Marshaling delegates, one per Java method, each filled on first request by its
        /// Get...Handler. Static fields keep each delegate reachable for the life of the process.
        /// Native code holds a function pointer into the delegate, so a collected delegate would
        /// leave Java calling into freed code. The suffix follows the JNI parameter list; for
        /// example, _JJI stands for (long, long, int).
        /// </summary>
        static Delegate? cb_AddRtspStreamServer_JJI;
        static Delegate? cb_ClearRtspStreamServer_J;
        static Delegate? cb_CloseRtspServer_J;
        static Delegate? cb_GetRtspServerClientSessionNumbers_J;
        static Delegate? cb_InitRtspServer_Ljava_lang_Object_;
        static Delegate? cb_OpenRtspServer_I;
        static Delegate? cb_SetPushRtspTransportProtocol_JI;
        static Delegate? cb_SetPushRtspURL_JLjava_lang_String_;
        static Delegate? cb_SetRtmpEncryptionAlgorithm_JLjava_lang_String_I;
        static Delegate? cb_SetRtmpEncryptionIV_JLjava_lang_String_arrayBI;
        static Delegate? cb_SetRtmpEncryptionKey_JLjava_lang_String_arrayBI;
        static Delegate? cb_SetRtmpEncryptionOption_JLjava_lang_String_II;
        static Delegate? cb_SetRtmpPublishingType_JI;
        static Delegate? cb_SetRtspServerMulticast_JI;
        static Delegate? cb_SetRtspServerMulticastAddress_JLjava_lang_String_;
        static Delegate? cb_SetRtspServerPort_JI;
        static Delegate? cb_SetRtspServerUserNamePassword_JLjava_lang_String_Ljava_lang_String_;
        static Delegate? cb_SetRtspStreamName_JLjava_lang_String_;
        static Delegate? cb_SetSmartPublisherEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_;
        static Delegate? cb_SetSmartPublisherVideoHWEncoder_JI;
        static Delegate? cb_SetSmartPublisherVideoHevcHWEncoder_JI;
        static Delegate? cb_SmartPublisherClearPostUserDataQueue_J;
        static Delegate? cb_SmartPublisherClose_J;
        static Delegate? cb_SmartPublisherCreateFileDirectory_Ljava_lang_String_;
        static Delegate? cb_SmartPublisherOnCaptureVideoABGRFlipVerticalData_JLjava_nio_ByteBuffer_III;
        static Delegate? cb_SmartPublisherOnCaptureVideoClipedRGBAData_JLjava_nio_ByteBuffer_IIIIIII;
        static Delegate? cb_SmartPublisherOnCaptureVideoData_JarrayBIII;
        static Delegate? cb_SmartPublisherOnCaptureVideoI420Data_JarrayBIIII;
        static Delegate? cb_SmartPublisherOnCaptureVideoRGB565Data_JLjava_nio_ByteBuffer_III;
        static Delegate? cb_SmartPublisherOnCaptureVideoRGBAData_JLjava_nio_ByteBuffer_III;
        static Delegate? cb_SmartPublisherOnFarEndPCMData_JLjava_nio_ByteBuffer_IIII;
        static Delegate? cb_SmartPublisherOnImageYUV420888_JIIIIIILjava_nio_ByteBuffer_ILjava_nio_ByteBuffer_Ljava_nio_ByteBuffer_IIIIIIII;
        static Delegate? cb_SmartPublisherOnMixPCMData_JILjava_nio_ByteBuffer_IIIII;
        static Delegate? cb_SmartPublisherOnMixPCMShortArray_JIarraySIIIII;
        static Delegate? cb_SmartPublisherOnNV21Data_JarrayBIIIIII;
        static Delegate? cb_SmartPublisherOnNV21DataV2_JarrayBIIIIIIII;
        static Delegate? cb_SmartPublisherOnPCMData_JLjava_nio_ByteBuffer_IIII;
        static Delegate? cb_SmartPublisherOnPCMDataV2_JLjava_nio_ByteBuffer_IIIII;
        static Delegate? cb_SmartPublisherOnPCMShortArray_JarraySIIIII;
        static Delegate? cb_SmartPublisherOnReceivingAACData_JarrayBIIJ;
        static Delegate? cb_SmartPublisherOnReceivingVideoEncodedData_JarrayBIIJ;
        static Delegate? cb_SmartPublisherOnYV12Data_JarrayBIIIIII;
        static Delegate? cb_SmartPublisherOpen_Ljava_lang_Object_IIII;
        static Delegate? cb_SmartPublisherPauseRecorder_JI;
        static Delegate? cb_SmartPublisherPostAudioEncodedData_JILjava_nio_ByteBuffer_IIJLjava_nio_ByteBuffer_I;
        static Delegate? cb_SmartPublisherPostAudioEncodedDataV2_JILjava_nio_ByteBuffer_IIIJarrayBI;
        static Delegate? cb_SmartPublisherPostAudioEncodedDataV3_JILjava_nio_ByteBuffer_IIIJarrayBIII;
        static Delegate? cb_SmartPublisherPostUserData_JarrayBII;
        static Delegate? cb_SmartPublisherPostUserUTF8StringData_JLjava_lang_String_I;
        static Delegate? cb_SmartPublisherPostVideoEncodedData_JILjava_nio_ByteBuffer_IIJJ;
        static Delegate? cb_SmartPublisherPostVideoEncodedDataV2_JILjava_nio_ByteBuffer_IIIJJarrayBIarrayBI;
        static Delegate? cb_SmartPublisherPostVideoEncodedDataV3_JILjava_nio_ByteBuffer_IIIJJarrayBIarrayBIII;
        static Delegate? cb_SmartPublisherSaveCurImage_JLjava_lang_String_;
        static Delegate? cb_SmartPublisherSaveImageFlag_JI;
        static Delegate? cb_SmartPublisherSetAGC_JI;
        static Delegate? cb_SmartPublisherSetAudioBitRate_JI;
        static Delegate? cb_SmartPublisherSetAudioCodecType_JI;
        static Delegate? cb_SmartPublisherSetAudioEncodedDataCallback_JLjava_lang_Object_;
        static Delegate? cb_SmartPublisherSetAudioMix_JI;
        static Delegate? cb_SmartPublisherSetAudioSpecificConfig_JarrayBI;
        static Delegate? cb_SmartPublisherSetClippingMode_JI;
        static Delegate? cb_SmartPublisherSetEchoCancellation_JII;
        static Delegate? cb_SmartPublisherSetFPS_JI;
        static Delegate? cb_SmartPublisherSetGopInterval_JI;
        static Delegate? cb_SmartPublisherSetInputAudioVolume_JIF;
        static Delegate? cb_SmartPublisherSetMirror_JI;
        static Delegate? cb_SmartPublisherSetMute_JI;
        static Delegate? cb_SmartPublisherSetNoiseSuppression_JI;
        static Delegate? cb_SmartPublisherSetPictureWatermark_JLjava_lang_String_IIIII;
        static Delegate? cb_SmartPublisherSetPostUserDataQueueMaxSize_JII;
        static Delegate? cb_SmartPublisherSetRecorder_JI;
        static Delegate? cb_SmartPublisherSetRecorderAudio_JI;
        static Delegate? cb_SmartPublisherSetRecorderDirectory_JLjava_lang_String_;
        static Delegate? cb_SmartPublisherSetRecorderFileMaxSize_JI;
        static Delegate? cb_SmartPublisherSetRecorderVideo_JI;
        static Delegate? cb_SmartPublisherSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_I;
        static Delegate? cb_SmartPublisherSetSWVideoBitRate_JII;
        static Delegate? cb_SmartPublisherSetSWVideoEncoderProfile_JI;
        static Delegate? cb_SmartPublisherSetSWVideoEncoderSpeed_JI;
        static Delegate? cb_SmartPublisherSetSpeexEncoderQuality_JI;
        static Delegate? cb_SmartPublisherSetSwVBRMode_JIII;
        static Delegate? cb_SmartPublisherSetTextWatermark_JLjava_lang_String_IIIII;
        static Delegate? cb_SmartPublisherSetTextWatermarkFontFileName_JLjava_lang_String_;
        static Delegate? cb_SmartPublisherSetURL_JLjava_lang_String_;
        static Delegate? cb_SmartPublisherSetVideoEncodedDataCallback_JLjava_lang_Object_;
        static Delegate? cb_SmartPublisherStartOutputEncodedData_J;
        static Delegate? cb_SmartPublisherStartPublisher_J;
        static Delegate? cb_SmartPublisherStartRecorder_J;
        static Delegate? cb_SmartPublisherStopOutputEncodedData_J;
        static Delegate? cb_SmartPublisherStopPublisher_J;
        static Delegate? cb_SmartPublisherStopRecorder_J;
        static Delegate? cb_StartPushRtsp_JI;
        static Delegate? cb_StartRtspServer_JI;
        static Delegate? cb_StartRtspStream_JI;
        static Delegate? cb_StopPushRtsp_J;
        static Delegate? cb_StopRtspServer_J;
        static Delegate? cb_StopRtspStream_J;
        static Delegate? cb_UnInitRtspServer;

        /// <summary>
        /// Returns the class handle already held by _members rather than a new reference, so the
        /// caller has nothing to release.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the runtime the same member table that every call in this class uses, so shared
        /// infrastructure resolves methods against this Java type.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// The same class handle as class_ref. Together with ThresholdType, it tells the Android
        /// runtime which Java class and managed type this binding stands for.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Reads the managed type registered with _members rather than GetType(), so an instance of
        /// a subclass still reports this binding's type.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java instance. The transfer value says whether this object takes over
        /// the passed reference or leaves it owned by the caller. The runtime uses this path when a
        /// Java object reaches managed code and needs a wrapper.
        /// </summary>
        protected SmartPublisherJniV2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Starts with no handle and creates the Java instance itself, unless a handle was attached
        /// before this body ran.
        /// </summary>
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe SmartPublisherJniV2() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means the Java object already exists, as when Java constructed a
            // managed subclass and the runtime is activating its peer. Creating a second Java
            // instance here would leave the first one unattached.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                // Passing GetType() rather than this class lets a managed subclass get an instance
                // of its own Java counterpart instead of the base Java class. The returned
                // reference is local and valid only in the current JNI frame.
                var __o = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                // TransferLocalRef makes this object take ownership of the handle. The local
                // reference is replaced by a longer-lived one and then released, so the handle
                // stays valid after the constructor returns.
                SetHandle(__o.Handle, JniHandleOwnership.TransferLocalRef);
                // Finishes construction after the handle is set. StartCreateInstance and
                // FinishCreateInstance must run in this order with the same "()V" signature.
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }
            finally
            {
            }
        }

        /// <summary>
        /// The connector named in the Register attribute on AddRtspStreamServer. When a managed
        /// subclass overrides that method, the runtime calls this connector so that Java calls are
        /// routed to n_AddRtspStreamServer_JJI. The delegate is built only on the first request and
        /// reused after that.
        /// </summary>
        private static Delegate GetAddRtspStreamServer_JJIHandler()
        {
            if (cb_AddRtspStreamServer_JJI is null)
                cb_AddRtspStreamServer_JJI = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJJI_I)n_AddRtspStreamServer_JJI);
            return cb_AddRtspStreamServer_JJI;
        }

        /// <summary>
        /// Runs when Java calls the method on an overriding subclass. jnienv and native__this come
        /// first, then the Java arguments. Longs and ints need no conversion, so they pass through
        /// unchanged.
        /// </summary>
        static int n_AddRtspStreamServer_JJI(IntPtr jnienv, IntPtr native__this, long p0, long p1, int p2)
        {
            // DoNotTransfer because native__this still belongs to the Java caller. GetObject only
            // finds or wraps the managed object for it, and the ! asserts the result is not null.
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Calling the virtual method makes the subclass override run. If the override calls
            // base, it reaches the Java implementation through AddRtspStreamServer below.
            return __this.AddRtspStreamServer(p0, p1, p2);
        }

        [global::Android.Runtime.Register("AddRtspStreamServer", "(JJI)I", "GetAddRtspStreamServer_JJIHandler")]
        public virtual unsafe int AddRtspStreamServer(long p0, long p1, int p2)
        {
            try
            {
                // stackalloc keeps the argument block off the heap. The slots must follow the Java
                // parameter order and number three, as the signature says.
                var __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(p1);
                __args[2] = new JniArgumentValue(p2);
                // The key is "name.signature", and _members resolves and caches the Java method ID
                // from it on first use. It must match the Java declaration exactly, or the lookup
                // fails when the method is called.
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("AddRtspStreamServer.(JJI)I", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        /// <summary>
        /// The same lazy connector pattern. _JniMarshal_PPJ_I describes one long returning int, a
        /// shape also used by CloseRtspServer and GetRtspServerClientSessionNumbers, though each
        /// keeps its own cached field.
        /// </summary>
        private static Delegate GetClearRtspStreamServer_JHandler()
        {
            if (cb_ClearRtspStreamServer_J is null)
                cb_ClearRtspStreamServer_J = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJ_I)n_ClearRtspStreamServer_J);
            return cb_ClearRtspStreamServer_J;
        }

        static int n_ClearRtspStreamServer_J(IntPtr jnienv, IntPtr native__this, long p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ClearRtspStreamServer(p0);
        }

        [global::Android.Runtime.Register("ClearRtspStreamServer", "(J)I", "GetClearRtspStreamServer_JHandler")]
        public virtual unsafe int ClearRtspStreamServer(long p0)
        {
            try
            {
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(p0);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("ClearRtspStreamServer.(J)I", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        private static Delegate GetCloseRtspServer_JHandler()
        {
            if (cb_CloseRtspServer_J is null)
                cb_CloseRtspServer_J = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJ_I)n_CloseRtspServer_J);
            return cb_CloseRtspServer_J;
        }

        /// <summary>
        /// Returns the override's int straight to Java, since a primitive result needs no
        /// conversion.
        /// </summary>
        static int n_CloseRtspServer_J(IntPtr jnienv, IntPtr native__this, long p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.CloseRtspServer(p0);
        }

        [global::Android.Runtime.Register("CloseRtspServer", "(J)I", "GetCloseRtspServer_JHandler")]
        public virtual unsafe int CloseRtspServer(long p0)
        {
            try
            {
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(p0);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("CloseRtspServer.(J)I", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        /// <summary>
        /// The name has Get twice because the connector name is Get plus the method name, and this
        /// method's name itself starts with Get.
        /// </summary>
        private static Delegate GetGetRtspServerClientSessionNumbers_JHandler()
        {
            if (cb_GetRtspServerClientSessionNumbers_J is null)
                cb_GetRtspServerClientSessionNumbers_J = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJ_I)n_GetRtspServerClientSessionNumbers_J);
            return cb_GetRtspServerClientSessionNumbers_J;
        }

        static int n_GetRtspServerClientSessionNumbers_J(IntPtr jnienv, IntPtr native__this, long p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.GetRtspServerClientSessionNumbers(p0);
        }

        [global::Android.Runtime.Register("GetRtspServerClientSessionNumbers", "(J)I", "GetGetRtspServerClientSessionNumbers_JHandler")]
        public virtual unsafe int GetRtspServerClientSessionNumbers(long p0)
        {
            try
            {
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(p0);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("GetRtspServerClientSessionNumbers.(J)I", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        /// <summary>
        /// In _JniMarshal_PPL_I, the single Java object argument (L) arrives as a raw IntPtr.
        /// n_InitRtspServer_Ljava_lang_Object_ wraps it before calling the override.
        /// </summary>
        private static Delegate GetInitRtspServer_Ljava_lang_Object_Handler()
        {
            if (cb_InitRtspServer_Ljava_lang_Object_ is null)
                cb_InitRtspServer_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_I)n_InitRtspServer_Ljava_lang_Object_);
            return cb_InitRtspServer_Ljava_lang_Object_;
        }

        static int n_InitRtspServer_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Wraps the caller's object reference without taking ownership, so releasing that
            // reference stays with the Java caller.
            var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(native_p0, JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.InitRtspServer(p0);
            return __ret;
        }

        [global::Android.Runtime.Register("InitRtspServer", "(Ljava/lang/Object;)I", "GetInitRtspServer_Ljava_lang_Object_Handler")]
        public virtual unsafe int InitRtspServer(global::Java.Lang.Object? p0)
        {
            try
            {
                var __args = stackalloc JniArgumentValue[1];
                // A null argument is sent as IntPtr.Zero, which JNI delivers to Java as null.
                // Otherwise the object's existing handle is passed, and no new reference is
                // created.
                __args[0] = new JniArgumentValue(p0 is null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("InitRtspServer.(Ljava/lang/Object;)I", this, __args);
                return __rm;
            }
            finally
            {
                // GC.KeepAlive keeps p0 reachable until the Java call has returned. Without it, p0
                // could be collected once its Handle had been copied out, and the reference Java
                // is still using could be released mid-call.
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// _JniMarshal_PPI_J reverses the usual shape: an int goes in and a long comes out,
        /// matching the (I)J signature.
        /// </summary>
        private static Delegate GetOpenRtspServer_IHandler()
        {
            if (cb_OpenRtspServer_I is null)
                cb_OpenRtspServer_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_J)n_OpenRtspServer_I);
            return cb_OpenRtspServer_I;
        }

        /// <summary>
        /// Returns the override's 64-bit result to Java unchanged.
        /// </summary>
        static long n_OpenRtspServer_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.OpenRtspServer(p0);
        }

        [global::Android.Runtime.Register("OpenRtspServer", "(I)J", "GetOpenRtspServer_IHandler")]
        public virtual unsafe long OpenRtspServer(int p0)
        {
            try
            {
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(p0);
                // InvokeVirtualInt64Method must agree with the J return type in the signature
                // string, because the invoke variant decides how the JNI result is read.
                var __rm = _members.InstanceMethods.InvokeVirtualInt64Method("OpenRtspServer.(I)J", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        private static Delegate GetSetPushRtspTransportProtocol_JIHandler()
        {
            if (cb_SetPushRtspTransportProtocol_JI is null)
                cb_SetPushRtspTransportProtocol_JI = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJI_I)n_SetPushRtspTransportProtocol_JI);
            return cb_SetPushRtspTransportProtocol_JI;
        }

        static int n_SetPushRtspTransportProtocol_JI(IntPtr jnienv, IntPtr native__this, long p0, int p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.SetPushRtspTransportProtocol(p0, p1);
        }

        [global::Android.Runtime.Register("SetPushRtspTransportProtocol", "(JI)I", "GetSetPushRtspTransportProtocol_JIHandler")]
        public virtual unsafe int SetPushRtspTransportProtocol(long p0, int p1)
        {
            try
            {
                var __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(p1);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("SetPushRtspTransportProtocol.(JI)I", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        /// <summary>
        /// A Java String is a reference, so the delegate shape uses L for it: PPJL_I means long,
        /// reference, returning int.
        /// </summary>
        private static Delegate GetSetPushRtspURL_JLjava_lang_String_Handler()
        {
            if (cb_SetPushRtspURL_JLjava_lang_String_ is null)
                cb_SetPushRtspURL_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJL_I)n_SetPushRtspURL_JLjava_lang_String_);
            return cb_SetPushRtspURL_JLjava_lang_String_;
        }

        static int n_SetPushRtspURL_JLjava_lang_String_(IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // GetString copies the characters into a managed string and leaves native_p1 owned by
            // the Java caller.
            string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            int __ret = __this.SetPushRtspURL(p0, p1);
            return __ret;
        }

        [global::Android.Runtime.Register("SetPushRtspURL", "(JLjava/lang/String;)I", "GetSetPushRtspURL_JLjava_lang_String_Handler")]
        public virtual unsafe int SetPushRtspURL(long p0, string? p1)
        {
            // Creates a Java String holding a copy of p1 as a local reference. This happens before
            // the try, so the finally only runs once the reference exists.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                var __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(native_p1);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("SetPushRtspURL.(JLjava/lang/String;)I", this, __args);
                return __rm;
            }
            finally
            {
                // Local references take slots in a limited per-thread table. Deleting the
                // reference here, instead of waiting for the JNI frame to end, matters on threads
                // that never return to Java. On such threads every call would otherwise leave one
                // more reference in the table.
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        /// <summary>
        /// _JniMarshal_PPJLI_I stands for long, String reference and int, returning int.
        /// </summary>
        private static Delegate GetSetRtmpEncryptionAlgorithm_JLjava_lang_String_IHandler()
        {
            if (cb_SetRtmpEncryptionAlgorithm_JLjava_lang_String_I is null)
                cb_SetRtmpEncryptionAlgorithm_JLjava_lang_String_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJLI_I)n_SetRtmpEncryptionAlgorithm_JLjava_lang_String_I);
            return cb_SetRtmpEncryptionAlgorithm_JLjava_lang_String_I;
        }

        static int n_SetRtmpEncryptionAlgorithm_JLjava_lang_String_I(IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            int __ret = __this.SetRtmpEncryptionAlgorithm(p0, p1, p2);
            return __ret;
        }

        [global::Android.Runtime.Register("SetRtmpEncryptionAlgorithm", "(JLjava/lang/String;I)I", "GetSetRtmpEncryptionAlgorithm_JLjava_lang_String_IHandler")]
        public virtual unsafe int SetRtmpEncryptionAlgorithm(long p0, string? p1, int p2)
        {
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                var __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(native_p1);
                __args[2] = new JniArgumentValue(p2);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("SetRtmpEncryptionAlgorithm.(JLjava/lang/String;I)I", this, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        /// <summary>
        /// Both the String and the byte[] are references, so the delegate shape is PPJLLI_I. In
        /// (JLjava/lang/String;[BI)I, the [B array is the second L.
        /// </summary>
        private static Delegate GetSetRtmpEncryptionIV_JLjava_lang_String_arrayBIHandler()
        {
            if (cb_SetRtmpEncryptionIV_JLjava_lang_String_arrayBI is null)
                cb_SetRtmpEncryptionIV_JLjava_lang_String_arrayBI = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJLLI_I)n_SetRtmpEncryptionIV_JLjava_lang_String_arrayBI);
            return cb_SetRtmpEncryptionIV_JLjava_lang_String_arrayBI;
        }

        static int n_SetRtmpEncryptionIV_JLjava_lang_String_arrayBI(IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, IntPtr native_p2, int p3)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            // GetArray copies the Java array into a new managed byte[], so the override works on a
            // copy rather than on the Java array itself.
            byte[]? p2 = (byte[]?)JNIEnv.GetArray(native_p2, JniHandleOwnership.DoNotTransfer, typeof(byte));
            int __ret = __this.SetRtmpEncryptionIV(p0, p1, p2, p3);
            // Writes the managed copy back after the override returns, so any bytes it changed are
            // seen by the Java caller. This step is skipped when no managed array was produced.
            if (p2 != null)
                JNIEnv.CopyArray(p2, native_p2);
            return __ret;
        }

        [global::Android.Runtime.Register("SetRtmpEncryptionIV", "(JLjava/lang/String;[BI)I", "GetSetRtmpEncryptionIV_JLjava_lang_String_arrayBIHandler")]
        public virtual unsafe int SetRtmpEncryptionIV(long p0, string? p1, byte[]? p2, int p3)
        {
            IntPtr native_p1 = JNIEnv.NewString(p1);
            // NewArray copies p2 into a new Java byte[] held as a local reference. The Java method
            // sees that copy, not p2 itself.
            IntPtr native_p2 = JNIEnv.NewArray(p2);
            try
            {
                var __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(native_p1);
                __args[2] = new JniArgumentValue(native_p2);
                __args[3] = new JniArgumentValue(p3);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("SetRtmpEncryptionIV.(JLjava/lang/String;[BI)I", this, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
                if (p2 != null)
                {
                    // Copies the Java array back into p2 before deleting its reference, because
                    // the reference is invalid once deleted. Bytes the Java method wrote therefore
                    // reach the caller, so p2 acts as an in/out buffer.
                    JNIEnv.CopyArray(native_p2, p2);
                    JNIEnv.DeleteLocalRef(native_p2);
                }
                GC.KeepAlive(p2);
            }
        }

        private static Delegate GetSetRtmpEncryptionKey_JLjava_lang_String_arrayBIHandler()
        {
            if (cb_SetRtmpEncryptionKey_JLjava_lang_String_arrayBI is null)
                cb_SetRtmpEncryptionKey_JLjava_lang_String_arrayBI = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJLLI_I)n_SetRtmpEncryptionKey_JLjava_lang_String_arrayBI);
            return cb_SetRtmpEncryptionKey_JLjava_lang_String_arrayBI;
        }

        static int n_SetRtmpEncryptionKey_JLjava_lang_String_arrayBI(IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, IntPtr native_p2, int p3)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            byte[]? p2 = (byte[]?)JNIEnv.GetArray(native_p2, JniHandleOwnership.DoNotTransfer, typeof(byte));
            int __ret = __this.SetRtmpEncryptionKey(p0, p1, p2, p3);
            if (p2 != null)
                JNIEnv.CopyArray(p2, native_p2);
            return __ret;
        }

        [global::Android.Runtime.Register("SetRtmpEncryptionKey", "(JLjava/lang/String;[BI)I", "GetSetRtmpEncryptionKey_JLjava_lang_String_arrayBIHandler")]
        public virtual unsafe int SetRtmpEncryptionKey(long p0, string? p1, byte[]? p2, int p3)
        {
            IntPtr native_p1 = JNIEnv.NewString(p1);
            IntPtr native_p2 = JNIEnv.NewArray(p2);
            try
            {
                var __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(native_p1);
                __args[2] = new JniArgumentValue(native_p2);
                __args[3] = new JniArgumentValue(p3);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("SetRtmpEncryptionKey.(JLjava/lang/String;[BI)I", this, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
                if (p2 != null)
                {
                    // Same order as in SetRtmpEncryptionIV: the contents are read back from the
                    // Java array first, and only then is its local reference released.
                    JNIEnv.CopyArray(native_p2, p2);
                    JNIEnv.DeleteLocalRef(native_p2);
                }
                GC.KeepAlive(p2);
            }
        }

        /// <summary>
        /// _JniMarshal_PPJLII_I stands for long, String reference and two ints, returning int.
        /// </summary>
        private static Delegate GetSetRtmpEncryptionOption_JLjava_lang_String_IIHandler()
        {
            if (cb_SetRtmpEncryptionOption_JLjava_lang_String_II is null)
                cb_SetRtmpEncryptionOption_JLjava_lang_String_II = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJLII_I)n_SetRtmpEncryptionOption_JLjava_lang_String_II);
            return cb_SetRtmpEncryptionOption_JLjava_lang_String_II;
        }

        /// <summary>
        /// Only the string argument needs converting. p2 and p3 pass through as ints, and the
        /// override's int result goes straight back to Java.
        /// </summary>
        static int n_SetRtmpEncryptionOption_JLjava_lang_String_II(IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2, int p3)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            int __ret = __this.SetRtmpEncryptionOption(p0, p1, p2, p3);
            return __ret;
        }
    }
}
