/*
 * Exposes Java methods that stop media features, handle surface events, and switch camera, role
 * and room, and lets Java call managed overrides of them. The outbound path packs arguments into a
 * stack array of JNI values, then invokes the Java method on this object's peer by name and JNI
 * signature. The inbound path has two parts. A static Get…Handler builds and caches a delegate to
 * a static n_ method. When Java calls that method, it recovers the managed wrapper for the raw
 * handle, converts the raw arguments, and calls the virtual managed method. Reference arguments
 * are kept alive, or their local references are deleted, once the Java call returns.
 */
using System;
using Com.Tencent.Trtc;
using Android.Views;
using Android.Runtime;

namespace Com.Tencent.Liteav.Trtc.Impl
{
    public partial class TRTCCloudImpl : TRTCCloud, ISurfaceHolderCallback
    {
        /// <summary>
        /// Binds this method to Java's startVolumeLevelCal with signature (Z)V, meaning one boolean
        /// and a void return. It also names the connector used when a managed subclass overrides
        /// it. The name, the signature and the lookup string passed below must all agree.
        /// </summary>
        [Register("startVolumeLevelCal", "(Z)V", "GetStartVolumeLevelCal_ZHandler")]
        protected virtual unsafe void StartVolumeLevelCal(bool p0)
        {
            // One JNI argument slot for the single boolean. Stack-allocated memory is released
            // when the method returns, so the pointer must not be kept past the call.
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
            __args[0] = new global::Java.Interop.JniArgumentValue(p0);
            // The lookup key is the Java name and JNI signature joined by a dot. A mismatch with
            // the Java class is only found at run time, when the method lookup fails.
            _members.InstanceMethods.InvokeVirtualVoidMethod("startVolumeLevelCal.(Z)V", this, __args);
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector named in the Register attribute. It hands the runtime the delegate that Java
        /// runs for this method on instances whose managed type overrides StartVolumeLevelCal.
        /// </summary>
        static Delegate GetStartVolumeLevelCal_ZHandler()
        {
            // The delegate is built once and held in a static field, so it stays reachable while
            // native code may still call it. The null check takes no lock, so simultaneous first
            // calls may each build a delegate, and the last one stored is kept.
            if (cb_startVolumeLevelCal_Z == null)
                cb_startVolumeLevelCal_Z = JNINativeWrapper.CreateDelegate((_JniMarshal_PPZ_V)n_StartVolumeLevelCal_Z);
            // Later calls return the cached delegate without rebuilding it.
            return cb_startVolumeLevelCal_Z;
        }

        /// <summary>
        /// Entered from Java. jnienv is the calling thread's JNI environment and native__this is
        /// the Java object's handle. The boolean has already been converted to a C# bool.
        /// </summary>
        static void n_StartVolumeLevelCal_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // DoNotTransfer finds or creates the managed wrapper without taking ownership of the
            // handle, because the JNI reference still belongs to the caller.
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Dispatches virtually, so a managed subclass's override is the code that runs.
            __this.StartVolumeLevelCal(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// The signature ()V takes no arguments and returns nothing, so there is nothing to marshal
        /// or release.
        /// </summary>
        [Register("stopAllAudioEffects", "()V", "GetStopAllAudioEffectsHandler")]
        public override unsafe void StopAllAudioEffects()
        {
            // Passing null as the argument pointer is valid here because the signature declares no
            // parameters.
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopAllAudioEffects.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Supplies the delegate Java uses when StopAllAudioEffects is overridden in managed code.
        /// </summary>
        static Delegate GetStopAllAudioEffectsHandler()
        {
            if (cb_stopAllAudioEffects == null)
                cb_stopAllAudioEffects = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopAllAudioEffects);
            return cb_stopAllAudioEffects;
        }

        /// <summary>
        /// Takes only the environment and object handles, matching the empty parameter list of ()V.
        /// </summary>
        static void n_StopAllAudioEffects(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Runs the managed StopAllAudioEffects on the recovered wrapper.
            __this.StopAllAudioEffects();
        }
#pragma warning restore 0169

        /// <summary>
        /// Registered as stopAllRemoteView with no parameters and a void return.
        /// </summary>
        [Register("stopAllRemoteView", "()V", "GetStopAllRemoteViewHandler")]
        public override unsafe void StopAllRemoteView()
        {
            // Invokes the Java method on this instance's peer. Any result or failure comes from
            // the Java side.
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopAllRemoteView.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Caches the delegate for overrides of StopAllRemoteView, using the same no-argument
        /// delegate shape as the other ()V methods in this file.
        /// </summary>
        static Delegate GetStopAllRemoteViewHandler()
        {
            if (cb_stopAllRemoteView == null)
                cb_stopAllRemoteView = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopAllRemoteView);
            return cb_stopAllRemoteView;
        }

        /// <summary>
        /// Called by Java with only the two handles. The managed instance is recovered before
        /// dispatching.
        /// </summary>
        static void n_StopAllRemoteView(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopAllRemoteView();
        }
#pragma warning restore 0169

        /// <summary>
        /// The signature (I)V takes one Java int. A C# int is also 32 bits, so every value passes
        /// through unchanged.
        /// </summary>
        [Register("stopAudioEffect", "(I)V", "GetStopAudioEffect_IHandler")]
        public override unsafe void StopAudioEffect(int p0)
        {
            // A single slot holds the int argument. The slot count must match the parameter count
            // in the signature.
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
            __args[0] = new global::Java.Interop.JniArgumentValue(p0);
            // The int goes through as given. The managed side does no range checking, so any
            // value, negative or zero included, reaches Java as it is.
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopAudioEffect.(I)V", this, __args);
        }

#pragma warning disable 0169
        /// <summary>
        /// Uses a delegate shape with one extra int after the two handles, matching
        /// n_StopAudioEffect_I.
        /// </summary>
        static Delegate GetStopAudioEffect_IHandler()
        {
            if (cb_stopAudioEffect_I == null)
                cb_stopAudioEffect_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_StopAudioEffect_I);
            return cb_stopAudioEffect_I;
        }

        /// <summary>
        /// Java passes the int directly, so no conversion is needed before the managed call.
        /// </summary>
        static void n_StopAudioEffect_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopAudioEffect(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Registered as stopAudioRecording, taking no arguments and returning nothing.
        /// </summary>
        [Register("stopAudioRecording", "()V", "GetStopAudioRecordingHandler")]
        public override unsafe void StopAudioRecording()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopAudioRecording.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Lazily creates and caches the delegate for managed overrides of StopAudioRecording.
        /// </summary>
        static Delegate GetStopAudioRecordingHandler()
        {
            if (cb_stopAudioRecording == null)
                cb_stopAudioRecording = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopAudioRecording);
            return cb_stopAudioRecording;
        }

        /// <summary>
        /// Recovers the wrapper for native__this and forwards to StopAudioRecording.
        /// </summary>
        static void n_StopAudioRecording(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopAudioRecording();
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds StopBGM to Java's stopBGM with signature ()V.
        /// </summary>
        [Register("stopBGM", "()V", "GetStopBGMHandler")]
        public override unsafe void StopBGM()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopBGM.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Returns the cached delegate for n_StopBGM, creating it on first request.
        /// </summary>
        static Delegate GetStopBGMHandler()
        {
            if (cb_stopBGM == null)
                cb_stopBGM = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopBGM);
            return cb_stopBGM;
        }

        static void n_StopBGM(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopBGM();
        }
#pragma warning restore 0169

        /// <summary>
        /// Protected and virtual rather than an override. It still follows the same registration
        /// pattern, so a subclass may override it and Java will reach that override.
        /// </summary>
        [Register("stopCollectStatus", "()V", "GetStopCollectStatusHandler")]
        protected virtual unsafe void StopCollectStatus()
        {
            // Invokes Java's stopCollectStatus on the peer with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopCollectStatus.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for StopCollectStatus, which lets Java dispatch into a managed override.
        /// </summary>
        static Delegate GetStopCollectStatusHandler()
        {
            if (cb_stopCollectStatus == null)
                cb_stopCollectStatus = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopCollectStatus);
            return cb_stopCollectStatus;
        }

        /// <summary>
        /// Converts the object handle to its managed wrapper and calls StopCollectStatus.
        /// </summary>
        static void n_StopCollectStatus(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopCollectStatus();
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds StopLocalAudio to Java's stopLocalAudio with signature ()V.
        /// </summary>
        [Register("stopLocalAudio", "()V", "GetStopLocalAudioHandler")]
        public override unsafe void StopLocalAudio()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopLocalAudio.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Creates the n_StopLocalAudio delegate once and then reuses it.
        /// </summary>
        static Delegate GetStopLocalAudioHandler()
        {
            if (cb_stopLocalAudio == null)
                cb_stopLocalAudio = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopLocalAudio);
            return cb_stopLocalAudio;
        }

        static void n_StopLocalAudio(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopLocalAudio();
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds StopLocalPreview to Java's stopLocalPreview, which has no parameters.
        /// </summary>
        [Register("stopLocalPreview", "()V", "GetStopLocalPreviewHandler")]
        public override unsafe void StopLocalPreview()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopLocalPreview.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for StopLocalPreview overrides. The delegate is stored in a static field so it
        /// is not collected.
        /// </summary>
        static Delegate GetStopLocalPreviewHandler()
        {
            if (cb_stopLocalPreview == null)
                cb_stopLocalPreview = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopLocalPreview);
            return cb_stopLocalPreview;
        }

        static void n_StopLocalPreview(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopLocalPreview();
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds StopLocalRecording to Java's stopLocalRecording with signature ()V.
        /// </summary>
        [Register("stopLocalRecording", "()V", "GetStopLocalRecordingHandler")]
        public override unsafe void StopLocalRecording()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopLocalRecording.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Builds the delegate for n_StopLocalRecording on first request.
        /// </summary>
        static Delegate GetStopLocalRecordingHandler()
        {
            if (cb_stopLocalRecording == null)
                cb_stopLocalRecording = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopLocalRecording);
            return cb_stopLocalRecording;
        }

        static void n_StopLocalRecording(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopLocalRecording();
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds StopPublishCDNStream to Java's stopPublishCDNStream, which takes no arguments.
        /// </summary>
        [Register("stopPublishCDNStream", "()V", "GetStopPublishCDNStreamHandler")]
        public override unsafe void StopPublishCDNStream()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopPublishCDNStream.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Caches the delegate that routes Java calls to StopPublishCDNStream overrides.
        /// </summary>
        static Delegate GetStopPublishCDNStreamHandler()
        {
            if (cb_stopPublishCDNStream == null)
                cb_stopPublishCDNStream = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopPublishCDNStream);
            return cb_stopPublishCDNStream;
        }

        static void n_StopPublishCDNStream(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopPublishCDNStream();
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds StopPublishing to Java's stopPublishing with signature ()V.
        /// </summary>
        [Register("stopPublishing", "()V", "GetStopPublishingHandler")]
        public override unsafe void StopPublishing()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopPublishing.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for StopPublishing, using the no-argument delegate shape.
        /// </summary>
        static Delegate GetStopPublishingHandler()
        {
            if (cb_stopPublishing == null)
                cb_stopPublishing = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopPublishing);
            return cb_stopPublishing;
        }

        static void n_StopPublishing(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopPublishing();
        }
#pragma warning restore 0169

        /// <summary>
        /// In the signature, the $ marks UserInfo as a nested class of TRTCRoomInfo in JNI naming.
        /// The connector name spells the same path with underscores.
        /// </summary>
        [Register("stopRemoteRender", "(Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo;)V", "GetStopRemoteRender_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_Handler")]
        protected virtual unsafe void StopRemoteRender(global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo p0)
        {
            // The try/finally is there so the argument stays alive across the call even if Java
            // raises an exception.
            try
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                // A null p0 is sent as a null Java reference (IntPtr.Zero). Otherwise its existing
                // handle is passed, and no new reference is created.
                __args[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("stopRemoteRender.(Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo;)V", this, __args);
            }
            finally
            {
                // Keeps the wrapper reachable until Java has returned. This stops it being
                // collected, and its handle released, while the call is still using that handle.
                GC.KeepAlive(p0);
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for StopRemoteRender. Its delegate shape has one reference argument after the
        /// two handles.
        /// </summary>
        static Delegate GetStopRemoteRender_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_Handler()
        {
            if (cb_stopRemoteRender_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ == null)
                cb_stopRemoteRender_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_StopRemoteRender_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_);
            return cb_stopRemoteRender_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_;
        }

        /// <summary>
        /// native_p0 is the Java UserInfo reference. It may be a null handle.
        /// </summary>
        static void n_StopRemoteRender_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument uses the GetObject overload without jnienv. A null handle yields a null
            // wrapper, and DoNotTransfer leaves the reference with Java.
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.StopRemoteRender(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Signature (Ljava/lang/String;)V, meaning one Java string argument and no return value.
        /// </summary>
        [Register("stopRemoteSubStreamView", "(Ljava/lang/String;)V", "GetStopRemoteSubStreamView_Ljava_lang_String_Handler")]
        public override unsafe void StopRemoteSubStreamView(string p0)
        {
            // Creates a new Java string local reference from the managed string. This reference is
            // owned here and must be deleted.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                // The argument slot holds the string's local reference, not the managed string
                // itself.
                __args[0] = new global::Java.Interop.JniArgumentValue(native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod("stopRemoteSubStreamView.(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                // Deleted in finally so it is released even when the Java call throws. JNI local
                // reference tables are limited, so leaked references can build up on a
                // long-running thread.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for StopRemoteSubStreamView. It shares the single-reference delegate shape
        /// with the other one-object callbacks.
        /// </summary>
        static Delegate GetStopRemoteSubStreamView_Ljava_lang_String_Handler()
        {
            if (cb_stopRemoteSubStreamView_Ljava_lang_String_ == null)
                cb_stopRemoteSubStreamView_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_StopRemoteSubStreamView_Ljava_lang_String_);
            return cb_stopRemoteSubStreamView_Ljava_lang_String_;
        }

        /// <summary>
        /// Called from Java with the string as a raw reference.
        /// </summary>
        static void n_StopRemoteSubStreamView_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Copies the Java string into a managed string. DoNotTransfer leaves the original
            // reference for Java to release.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.StopRemoteSubStreamView(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// This overload and the next share the Java name stopRemoteView. They are told apart only
        /// by signature, and each has its own connector name.
        /// </summary>
        [Register("stopRemoteView", "(Ljava/lang/String;)V", "GetStopRemoteView_Ljava_lang_String_Handler")]
        public override unsafe void StopRemoteView(string p0)
        {
            // Creates a local reference for the user identifier, which must be released after the
            // call.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                __args[0] = new global::Java.Interop.JniArgumentValue(native_p0);
                // Calls the one-argument Java overload selected by the (Ljava/lang/String;)V key.
                _members.InstanceMethods.InvokeVirtualVoidMethod("stopRemoteView.(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                // Releases the string reference on every exit path.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Returns the delegate for the single-string stopRemoteView overload.
        /// </summary>
        static Delegate GetStopRemoteView_Ljava_lang_String_Handler()
        {
            if (cb_stopRemoteView_Ljava_lang_String_ == null)
                cb_stopRemoteView_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_StopRemoteView_Ljava_lang_String_);
            return cb_stopRemoteView_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the string handle back to managed text before calling the one-argument
        /// StopRemoteView.
        /// </summary>
        static void n_StopRemoteView_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.StopRemoteView(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Overload with signature (Ljava/lang/String;I)V: a string followed by an int.
        /// </summary>
        [Register("stopRemoteView", "(Ljava/lang/String;I)V", "GetStopRemoteView_Ljava_lang_String_IHandler")]
        public override unsafe void StopRemoteView(string p0, int p1)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                // Two slots, filled in the signature's order: the string reference first, then the
                // int.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
                __args[0] = new global::Java.Interop.JniArgumentValue(native_p0);
                // The int travels by value and needs no cleanup, unlike the string reference in
                // slot zero.
                __args[1] = new global::Java.Interop.JniArgumentValue(p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod("stopRemoteView.(Ljava/lang/String;I)V", this, __args);
            }
            finally
            {
                // Only the string created above needs deleting. The int has no reference to
                // release.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// The delegate shape here adds one reference and one int after the two handles, matching
        /// n_StopRemoteView_Ljava_lang_String_I.
        /// </summary>
        static Delegate GetStopRemoteView_Ljava_lang_String_IHandler()
        {
            if (cb_stopRemoteView_Ljava_lang_String_I == null)
                cb_stopRemoteView_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLI_V)n_StopRemoteView_Ljava_lang_String_I);
            return cb_stopRemoteView_Ljava_lang_String_I;
        }

        /// <summary>
        /// Java supplies the string as a handle and the int as a raw value.
        /// </summary>
        static void n_StopRemoteView_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // Resolves to the two-argument overload because both converted values are passed.
            __this.StopRemoteView(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds StopScreenCapture to Java's stopScreenCapture with signature ()V.
        /// </summary>
        [Register("stopScreenCapture", "()V", "GetStopScreenCaptureHandler")]
        public override unsafe void StopScreenCapture()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopScreenCapture.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for StopScreenCapture overrides, created once and cached.
        /// </summary>
        static Delegate GetStopScreenCaptureHandler()
        {
            if (cb_stopScreenCapture == null)
                cb_stopScreenCapture = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopScreenCapture);
            return cb_stopScreenCapture;
        }

        static void n_StopScreenCapture(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopScreenCapture();
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds StopSpeedTest to Java's stopSpeedTest, which has no parameters.
        /// </summary>
        [Register("stopSpeedTest", "()V", "GetStopSpeedTestHandler")]
        public override unsafe void StopSpeedTest()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("stopSpeedTest.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Builds the n_StopSpeedTest delegate on first use.
        /// </summary>
        static Delegate GetStopSpeedTestHandler()
        {
            if (cb_stopSpeedTest == null)
                cb_stopSpeedTest = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopSpeedTest);
            return cb_stopSpeedTest;
        }

        static void n_StopSpeedTest(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopSpeedTest();
        }
#pragma warning restore 0169

        /// <summary>
        /// Part of the ISurfaceHolderCallback implementation. The signature carries the holder,
        /// then three ints: the pixel format as an int, the width and the height.
        /// </summary>
        [Register("surfaceChanged", "(Landroid/view/SurfaceHolder;III)V", "GetSurfaceChanged_Landroid_view_SurfaceHolder_IIIHandler")]
        public virtual unsafe void SurfaceChanged(global::Android.Views.ISurfaceHolder p0, [global::Android.Runtime.GeneratedEnum] global::Android.Graphics.Format p1, int p2, int p3)
        {
            try
            {
                // Four slots, one per parameter, in the order the signature lists them.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[4];
                // The interface reference is cast to Java.Lang.Object to reach its handle. A
                // holder implementation not derived from that type would throw
                // InvalidCastException here. A null holder becomes IntPtr.Zero.
                __args[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                // The Format enum goes to Java as its underlying int value.
                __args[1] = new global::Java.Interop.JniArgumentValue((int)p1);
                __args[2] = new global::Java.Interop.JniArgumentValue(p2);
                __args[3] = new global::Java.Interop.JniArgumentValue(p3);
                _members.InstanceMethods.InvokeVirtualVoidMethod("surfaceChanged.(Landroid/view/SurfaceHolder;III)V", this, __args);
            }
            finally
            {
                // Keeps the holder wrapper alive until the Java call has finished with its handle.
                GC.KeepAlive(p0);
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Supplies the delegate whose parameters are two handles, a holder reference and three
        /// ints.
        /// </summary>
        static Delegate GetSurfaceChanged_Landroid_view_SurfaceHolder_IIIHandler()
        {
            if (cb_surfaceChanged_Landroid_view_SurfaceHolder_III == null)
                cb_surfaceChanged_Landroid_view_SurfaceHolder_III = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLIII_V)n_SurfaceChanged_Landroid_view_SurfaceHolder_III);
            return cb_surfaceChanged_Landroid_view_SurfaceHolder_III;
        }

        /// <summary>
        /// The format arrives as a plain int, native_p1, and is converted before the managed call.
        /// </summary>
        static void n_SurfaceChanged_Landroid_view_SurfaceHolder_III(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1, int p2, int p3)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Finds the managed wrapper for the holder without taking ownership of its reference.
            global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder>(native_p0, JniHandleOwnership.DoNotTransfer);
            // A C# enum cast does not check the value, so an int with no named Format member still
            // converts and is passed on.
            global::Android.Graphics.Format p1 = (global::Android.Graphics.Format)native_p1;
            __this.SurfaceChanged(p0, p1, p2, p3);
        }
#pragma warning restore 0169

        /// <summary>
        /// Callback for surface creation, with one SurfaceHolder argument.
        /// </summary>
        [Register("surfaceCreated", "(Landroid/view/SurfaceHolder;)V", "GetSurfaceCreated_Landroid_view_SurfaceHolder_Handler")]
        public virtual unsafe void SurfaceCreated(global::Android.Views.ISurfaceHolder p0)
        {
            try
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                // Same conversion of the holder as SurfaceChanged: a cast to Java.Lang.Object for
                // the handle, with null sent as IntPtr.Zero.
                __args[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("surfaceCreated.(Landroid/view/SurfaceHolder;)V", this, __args);
            }
            finally
            {
                // Holds the holder wrapper reachable across the Java call.
                GC.KeepAlive(p0);
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Uses the single-reference delegate shape for the holder callback.
        /// </summary>
        static Delegate GetSurfaceCreated_Landroid_view_SurfaceHolder_Handler()
        {
            if (cb_surfaceCreated_Landroid_view_SurfaceHolder_ == null)
                cb_surfaceCreated_Landroid_view_SurfaceHolder_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_SurfaceCreated_Landroid_view_SurfaceHolder_);
            return cb_surfaceCreated_Landroid_view_SurfaceHolder_;
        }

        /// <summary>
        /// Converts both handles to managed wrappers and then calls SurfaceCreated.
        /// </summary>
        static void n_SurfaceCreated_Landroid_view_SurfaceHolder_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SurfaceCreated(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Callback for surface destruction. It marshals the holder the same way as SurfaceCreated.
        /// </summary>
        [Register("surfaceDestroyed", "(Landroid/view/SurfaceHolder;)V", "GetSurfaceDestroyed_Landroid_view_SurfaceHolder_Handler")]
        public virtual unsafe void SurfaceDestroyed(global::Android.Views.ISurfaceHolder p0)
        {
            try
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                // A null holder is passed to Java as a null reference.
                __args[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("surfaceDestroyed.(Landroid/view/SurfaceHolder;)V", this, __args);
            }
            finally
            {
                // Ensures the holder is not collected before Java returns.
                GC.KeepAlive(p0);
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for SurfaceDestroyed overrides.
        /// </summary>
        static Delegate GetSurfaceDestroyed_Landroid_view_SurfaceHolder_Handler()
        {
            if (cb_surfaceDestroyed_Landroid_view_SurfaceHolder_ == null)
                cb_surfaceDestroyed_Landroid_view_SurfaceHolder_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_SurfaceDestroyed_Landroid_view_SurfaceHolder_);
            return cb_surfaceDestroyed_Landroid_view_SurfaceHolder_;
        }

        /// <summary>
        /// Wraps the holder handle and forwards it to the virtual SurfaceDestroyed.
        /// </summary>
        static void n_SurfaceDestroyed_Landroid_view_SurfaceHolder_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SurfaceDestroyed(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Binds SwitchCamera to Java's switchCamera with signature ()V.
        /// </summary>
        [Register("switchCamera", "()V", "GetSwitchCameraHandler")]
        public override unsafe void SwitchCamera()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("switchCamera.()V", this, null);
        }

#pragma warning disable 0169
        /// <summary>
        /// Caches the delegate for managed overrides of SwitchCamera.
        /// </summary>
        static Delegate GetSwitchCameraHandler()
        {
            if (cb_switchCamera == null)
                cb_switchCamera = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_SwitchCamera);
            return cb_switchCamera;
        }

        static void n_SwitchCamera(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SwitchCamera();
        }
#pragma warning restore 0169

        /// <summary>
        /// Signature (I)V: the role is passed to Java as a plain int, with no check on its value
        /// here.
        /// </summary>
        [Register("switchRole", "(I)V", "GetSwitchRole_IHandler")]
        public override unsafe void SwitchRole(int p0)
        {
            // One slot for the role value.
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
            __args[0] = new global::Java.Interop.JniArgumentValue(p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod("switchRole.(I)V", this, __args);
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for SwitchRole, using the one-int delegate shape shared with StopAudioEffect.
        /// </summary>
        static Delegate GetSwitchRole_IHandler()
        {
            if (cb_switchRole_I == null)
                cb_switchRole_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_V)n_SwitchRole_I);
            return cb_switchRole_I;
        }

        /// <summary>
        /// Java passes the role as a raw int, which goes straight to SwitchRole.
        /// </summary>
        static void n_SwitchRole_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SwitchRole(p0);
        }
#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// Connector for Java's switchRoom, which takes a TRTCSwitchRoomConfig object. It uses the
        /// one-reference delegate shape shared with the string and holder callbacks.
        /// </summary>
        static Delegate GetSwitchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_Handler()
        {
            if (cb_switchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_ == null)
                cb_switchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_SwitchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_);
            return cb_switchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_;
        }

        /// <summary>
        /// Entered from Java with the config object as a raw handle.
        /// </summary>
        static void n_SwitchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the config handle as the managed TRTCSwitchRoomConfig type without taking
            // ownership. A null handle yields null.
            global::Com.Tencent.Trtc.TRTCCloudDef.TRTCSwitchRoomConfig p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCSwitchRoomConfig>(native_p0, JniHandleOwnership.DoNotTransfer);
            // Forwards the converted config to SwitchRoom on the recovered instance.
            __this.SwitchRoom(p0);
        }
#pragma warning restore 0169
    }
}
