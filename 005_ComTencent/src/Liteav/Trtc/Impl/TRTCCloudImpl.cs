using Android.Runtime;
using System.Collections;
using Com.Tencent.Trtc;
using System;
using Java.Interop;
using Com.Tencent.Liteav.Trtc.Impl;

namespace Com.Tencent.Liteav.Trtc.Impl
{
    [Register("com/tencent/liteav/trtc/impl/TRTCCloudImpl", DoNotGenerateAcw = true)]
    public partial class TRTCCloudImpl : TRTCCloud, Android.Views.ISurfaceHolderCallback
    {
        /// <summary>
        /// Register maps this constant to the Java static field ROOM_STATE_ENTRING; because it is a
        /// C# const, the value 1 is compiled into each caller and does not follow any later change
        /// made on the Java side.
        /// </summary>
        [Register("ROOM_STATE_ENTRING")]
        protected const int RoomStateEntring = 1;

        /// <summary>
        /// Mapped to ROOM_STATE_OUT with value 0; this and RoomStateEntring are the only room-state
        /// constants declared in this class, and, being const, both are fixed at compile time.
        /// </summary>
        [Register("ROOM_STATE_OUT")]
        protected const int RoomStateOut = 0;

        /// <summary>
        /// Static delegate slots, one per Java method signature and shared by every instance; each
        /// name is cb_ plus the Java method name plus its JNI parameter types, so
        /// getAudioCaptureVolume takes nothing while setAudioCaptureVolume_I takes one int.
        /// </summary>
        private static Delegate cb_getAudioCaptureVolume;
        private static Delegate cb_setAudioCaptureVolume_I;
        private static Delegate cb_getAudioEffectManager;
        private static Delegate cb_getAudioPlayoutVolume;
        private static Delegate cb_setAudioPlayoutVolume_I;
        private static Delegate cb_getDeviceManager;
        private static Delegate cb_isCameraAutoFocusFaceModeSupported;
        private static Delegate cb_isCameraFocusPositionInPreviewSupported;
        private static Delegate cb_isCameraTorchSupported;
        private static Delegate cb_isCameraZoomSupported;
        private static Delegate cb_getNetworkContext;
        private static Delegate cb_getUploadStreamInfo;
        private static Delegate cb_ConnectOtherRoom_Ljava_lang_String_;
        private static Delegate cb_DisconnectOtherRoom;
        private static Delegate cb_apiLog_Ljava_lang_String_;
        /// <summary>
        /// The suffix encodes a String followed by an Object[] (arrayLjava_lang_Object_), so this
        /// slot is a different signature from the single-String apiLog slot above.
        /// </summary>
        private static Delegate cb_apiLog_Ljava_lang_String_arrayLjava_lang_Object_;
        private static Delegate cb_apiOnlineLog_Ljava_lang_String_;
        private static Delegate cb_apiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_;
        private static Delegate cb_callExperimentalAPI_Ljava_lang_String_;
        private static Delegate cb_checkDashBoard;
        private static Delegate cb_checkUserState_Ljava_lang_String_JII;
        private static Delegate cb_clearRemoteMuteStates;
        private static Delegate cb_createSubCloud;
        private static Delegate cb_destroy;
        private static Delegate cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_;
        private static Delegate cb_enableAudioEarMonitoring_Z;
        private static Delegate cb_enableAudioStream_Z;
        private static Delegate cb_enableAudioVolumeEvaluation_I;
        private static Delegate cb_enableCustomAudioCapture_Z;
        private static Delegate cb_enableCustomVideoCapture_Z;
        /// <summary>
        /// enableCustomVideoCapture has two overloads, (boolean) and (int, boolean); distinct JNI
        /// signatures need distinct slots, which is why the names differ only by suffix.
        /// </summary>
        private static Delegate cb_enableCustomVideoCapture_IZ;
        private static Delegate cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
        private static Delegate cb_enableMixExternalAudioFrame_ZZ;
        private static Delegate cb_enableNetworkBlackStream_Z;
        private static Delegate cb_enableNetworkSmallStream_Z;
        private static Delegate cb_enableTorch_Z;
        private static Delegate cb_enableVideoStream_Z;
        private static Delegate cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I;
        private static Delegate cb_exitRoom;
        private static Delegate cb_exitRoomInternal_ZLjava_lang_String_;
        private static Delegate cb_finalize;
        private static Delegate cb_generateCustomPTS;
        private static Delegate cb_getBGMDuration_Ljava_lang_String_;
        private static Delegate cb_getNetworkQuality_II;
        /// <summary>
        /// A parameter of this class's own type is spelled
        /// Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_: slashes of the descriptor become
        /// underscores and the trailing underscore stands for the descriptor's semicolon.
        /// </summary>
        private static Delegate cb_isPublishingInCloud_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I;
        private static Delegate cb_makeStreamsEffectiveAfterNetworkInited;
        private static Delegate cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        private static Delegate cb_muteAllRemoteAudio_Z;
        private static Delegate cb_muteAllRemoteVideoStreams_Z;
        private static Delegate cb_muteLocalAudio_Z;
        private static Delegate cb_muteLocalAudio_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_;
        private static Delegate cb_muteLocalVideo_Z;
        private static Delegate cb_muteLocalVideo_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_;
        private static Delegate cb_muteRemoteAudio_Ljava_lang_String_Z;
        private static Delegate cb_muteRemoteAudioInSpeaker_Lorg_json_JSONObject_;
        private static Delegate cb_muteRemoteVideoStream_Ljava_lang_String_Z;
        private static Delegate cb_nativeAddUpstream_JI;
        private static Delegate cb_nativeCreateContext_III;
        private static Delegate cb_nativeDestroyContext_J;
        /// <summary>
        /// Decoded in order: two longs, three Strings, five ints, two Strings, one int, two Strings
        /// and a final int, fifteen parameters in all.
        /// </summary>
        private static Delegate cb_nativeEnterRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIIILjava_lang_String_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_I;
        private static Delegate cb_nativeExitRoom_J;
        /// <summary>
        /// Parameters: a long, an int, two Strings, then arrayB for a byte[].
        /// </summary>
        private static Delegate cb_nativeInit_JILjava_lang_String_Ljava_lang_String_arrayB;
        private static Delegate cb_nativeSetMixTranscodingConfig_JLcom_tencent_liteav_trtc_impl_TRTCTranscodingConfigInner_;
        private static Delegate cb_nativeSetPriorRemoteVideoStreamType_JI;
        private static Delegate cb_nativeSwitchRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        private static Delegate cb_notifyEvent_Ljava_lang_String_ILandroid_os_Bundle_;
        private static Delegate cb_onAVMemberEnter_JLjava_lang_String_II;
        private static Delegate cb_onAVMemberExit_JLjava_lang_String_II;
        private static Delegate cb_onAudioJitterBufferError_Ljava_lang_String_ILjava_lang_String_;
        private static Delegate cb_onAudioJitterBufferNotify_Ljava_lang_String_ILjava_lang_String_;
        /// <summary>
        /// Parameters: a String, a byte[], a long and two ints.
        /// </summary>
        private static Delegate cb_onAudioPlayPcmData_Ljava_lang_String_arrayBJII;
        /// <summary>
        /// One onAudioQosChanged overload takes a TRTCCloudImpl before three ints and the next
        /// takes only three ints; the two signatures get separate slots.
        /// </summary>
        private static Delegate cb_onAudioQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_III;
        private static Delegate cb_onAudioQosChanged_III;
        private static Delegate cb_onBackgroudPushStop;
        private static Delegate cb_onCancelTranscoding_ILjava_lang_String_;
        private static Delegate cb_onEffectPlayFinish_I;
        private static Delegate cb_onEffectPlayStart_II;
        private static Delegate cb_onEncVideo_Lcom_tencent_liteav_basic_structs_TXSNALPacket_;
        private static Delegate cb_onEncVideoFormat_Landroid_media_MediaFormat_;
        private static Delegate cb_onEnterRoom_ILjava_lang_String_;
        private static Delegate cb_onIdrFpsChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I;
        private static Delegate cb_onIdrFpsChanged_I;
        private static Delegate cb_onMixedAllData_arrayBII;
        private static Delegate cb_onNotifyEvent_ILandroid_os_Bundle_;
        private static Delegate cb_onPlayEnd_I;
        private static Delegate cb_onPlayProgress_JJ;
        private static Delegate cb_onPlayStart;
        private static Delegate cb_onRecordEncData_arrayBJIII;
        private static Delegate cb_onRecordError_ILjava_lang_String_;
        private static Delegate cb_onRecordPcmData_arrayBJIII;
        private static Delegate cb_onRecordRawPcmData_arrayBJIIIZ;
        private static Delegate cb_onRenderVideoFrame_Ljava_lang_String_ILcom_tencent_liteav_basic_structs_TXSVideoFrame_;
        private static Delegate cb_onRequestKeyFrame_Ljava_lang_String_I;
        private static Delegate cb_onScreenCapturePaused;
        private static Delegate cb_onScreenCaptureResumed;
        private static Delegate cb_onScreenCaptureStarted;
        private static Delegate cb_onScreenCaptureStopped_I;
        private static Delegate cb_onSendFirstLocalAudioFrame;
        private static Delegate cb_onSendFirstLocalVideoFrame_I;
        private static Delegate cb_onVideoConfigChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IZ;
        private static Delegate cb_onVideoConfigChanged_IZ;
        /// <summary>
        /// A TRTCCloudImpl then six ints, against seven plain ints in the overload on the next
        /// line.
        /// </summary>
        private static Delegate cb_onVideoQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIIII;
        private static Delegate cb_onVideoQosChanged_IIIIIII;
        private static Delegate cb_pauseAudioEffect_I;
        private static Delegate cb_pauseBGM;
        private static Delegate cb_pauseScreenCapture;
        private static Delegate cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_;
        /// <summary>
        /// TRTCCloud_BGMNotify_ is a nested type: the JVM writes it TRTCCloud$BGMNotify, and the
        /// slot name turns the $ into an underscore.
        /// </summary>
        private static Delegate cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_;
        private static Delegate cb_resumeAudioEffect_I;
        private static Delegate cb_resumeBGM;
        private static Delegate cb_resumeScreenCapture;
        private static Delegate cb_runOnListenerThread_Ljava_lang_Runnable_;
        private static Delegate cb_runOnMainThread_Ljava_lang_Runnable_;
        private static Delegate cb_runOnSDKThread_Ljava_lang_Runnable_;
        private static Delegate cb_selectMotionTmpl_Ljava_lang_String_;
        private static Delegate cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
        private static Delegate cb_sendCustomCmdMsg_IarrayBZZ;
        private static Delegate cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
        private static Delegate cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
        private static Delegate cb_sendJsonCmd_Lorg_json_JSONObject_Ljava_lang_String_;
        private static Delegate cb_sendSEIMsg_arrayBI;
        private static Delegate cb_setAllAudioEffectsVolume_I;
        private static Delegate cb_setAudioEffectVolume_II;
        private static Delegate cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_;
        private static Delegate cb_setAudioQuality_I;
        private static Delegate cb_setAudioRoute_I;
        private static Delegate cb_setBGMPlayoutVolume_I;
        private static Delegate cb_setBGMPosition_I;
        private static Delegate cb_setBGMPublishVolume_I;
        private static Delegate cb_setBGMVolume_I;
        /// <summary>
        /// _IIII means four int parameters.
        /// </summary>
        private static Delegate cb_setBeautyStyle_IIII;
        private static Delegate cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
        private static Delegate cb_setChinLevel_I;
        private static Delegate cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_;
        private static Delegate cb_setDefaultStreamRecvMode_ZZ;
        private static Delegate cb_setEncodedDataProcessingListener_Lorg_json_JSONObject_;
        private static Delegate cb_setEyeScaleLevel_I;
        private static Delegate cb_setFaceShortLevel_I;
        private static Delegate cb_setFaceSlimLevel_I;
        private static Delegate cb_setFaceVLevel_I;
        private static Delegate cb_setFilter_Landroid_graphics_Bitmap_;
        /// <summary>
        /// _F marks a single float parameter.
        /// </summary>
        private static Delegate cb_setFilterConcentration_F;
        private static Delegate cb_setFocusPosition_II;
        private static Delegate cb_setGSensorMode_I;
        private static Delegate cb_setGreenScreenFile_Ljava_lang_String_;
        private static Delegate cb_setListener_Lcom_tencent_trtc_TRTCCloudListener_;
        private static Delegate cb_setListenerHandler_Landroid_os_Handler_;
        private static Delegate cb_setLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
        private static Delegate cb_setLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_;
        private static Delegate cb_setLocalSurface_Landroid_view_Surface_;
        private static Delegate cb_setLocalSurfaceSize_II;
        private static Delegate cb_setLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_;
        private static Delegate cb_setLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_;
        private static Delegate cb_setLocalViewFillMode_I;
        private static Delegate cb_setLocalViewMirror_I;
        private static Delegate cb_setLocalViewRotation_I;
        private static Delegate cb_setMicVolumeOnMixing_I;
        private static Delegate cb_setMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_;
        private static Delegate cb_setMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
        private static Delegate cb_setMotionMute_Z;
        private static Delegate cb_setNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_;
        private static Delegate cb_setNoseSlimLevel_I;
        private static Delegate cb_setPerformanceMode_Lorg_json_JSONObject_;
        private static Delegate cb_setPriorRemoteVideoStreamType_I;
        private static Delegate cb_setRemoteAudioVolume_Ljava_lang_String_I;
        private static Delegate cb_setRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_;
        private static Delegate cb_setRemoteSubStreamSurface_Ljava_lang_String_Landroid_view_Surface_;
        private static Delegate cb_setRemoteSubStreamSurfaceSize_Ljava_lang_String_II;
        private static Delegate cb_setRemoteSubStreamViewFillMode_Ljava_lang_String_I;
        private static Delegate cb_setRemoteSubStreamViewRotation_Ljava_lang_String_I;
        private static Delegate cb_setRemoteSurface_Ljava_lang_String_Landroid_view_Surface_;
        private static Delegate cb_setRemoteSurfaceSize_Ljava_lang_String_II;
        private static Delegate cb_setRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_;
        private static Delegate cb_setRemoteVideoStreamType_Ljava_lang_String_I;
        private static Delegate cb_setRemoteViewFillMode_Ljava_lang_String_I;
        private static Delegate cb_setRemoteViewRotation_Ljava_lang_String_I;
        /// <summary>
        /// Four object parameters: a String, a nested RenderInfo type, a view type from another
        /// package and a nested TRTCViewMargin.
        /// </summary>
        private static Delegate cb_setRenderView_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_RenderInfo_Lcom_tencent_rtmp_ui_TXCloudVideoView_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_;
        private static Delegate cb_setReverbType_I;
        private static Delegate cb_setRoomType_Lorg_json_JSONObject_;
        private static Delegate cb_setSEIPayloadType_Lorg_json_JSONObject_;
        private static Delegate cb_setSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
        private static Delegate cb_setSystemVolumeType_I;
        private static Delegate cb_setVideoEncoderMirror_Z;
        private static Delegate cb_setVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
        private static Delegate cb_setVideoEncoderRotation_I;
        private static Delegate cb_setVideoMuteImage_Landroid_graphics_Bitmap_I;
        private static Delegate cb_setVoiceChangerType_I;
        /// <summary>
        /// A Bitmap, one int, then three floats.
        /// </summary>
        private static Delegate cb_setWatermark_Landroid_graphics_Bitmap_IFFF;
        private static Delegate cb_setZoom_I;
        private static Delegate cb_showDebugView_I;
        private static Delegate cb_snapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_;
        private static Delegate cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_;
        private static Delegate cb_startCollectStatus;
        private static Delegate cb_startLocalAudio;
        private static Delegate cb_startLocalAudio_I;
        private static Delegate cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_;
        private static Delegate cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_;
        private static Delegate cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_;
        private static Delegate cb_startPublishing_Ljava_lang_String_I;
        private static Delegate cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
        private static Delegate cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
        private static Delegate cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_;
        private static Delegate cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_;
        private static Delegate cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_;
        private static Delegate cb_startVolumeLevelCal_Z;
        private static Delegate cb_stopAllAudioEffects;
        private static Delegate cb_stopAllRemoteView;
        private static Delegate cb_stopAudioEffect_I;
        private static Delegate cb_stopAudioRecording;
        private static Delegate cb_stopBGM;
        private static Delegate cb_stopCollectStatus;
        private static Delegate cb_stopLocalAudio;
        private static Delegate cb_stopLocalPreview;
        private static Delegate cb_stopLocalRecording;
        private static Delegate cb_stopPublishCDNStream;
        private static Delegate cb_stopPublishing;
        private static Delegate cb_stopRemoteRender_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_;
        private static Delegate cb_stopRemoteSubStreamView_Ljava_lang_String_;
        private static Delegate cb_stopRemoteView_Ljava_lang_String_;
        /// <summary>
        /// stopRemoteView exists as (String) and (String, int), so two slots.
        /// </summary>
        private static Delegate cb_stopRemoteView_Ljava_lang_String_I;
        private static Delegate cb_stopScreenCapture;
        private static Delegate cb_stopSpeedTest;
        /// <summary>
        /// These three slots match the surfaceChanged, surfaceCreated and surfaceDestroyed members
        /// of the ISurfaceHolderCallback interface the class implements.
        /// </summary>
        private static Delegate cb_surfaceChanged_Landroid_view_SurfaceHolder_III;
        private static Delegate cb_surfaceCreated_Landroid_view_SurfaceHolder_;
        private static Delegate cb_surfaceDestroyed_Landroid_view_SurfaceHolder_;
        private static Delegate cb_switchCamera;
        private static Delegate cb_switchRole_I;
        private static Delegate cb_switchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_;
        private static Delegate cb_updateAppScene_I;
        private static Delegate cb_updatePrivateMapKey_Lorg_json_JSONObject_;

        /// <summary>
        /// A WeakReference does not keep its target alive, so the object it points to may be
        /// collected and Target may turn null once no strong reference remains.
        /// </summary>
        private WeakReference weak_implementor_SetAudioFrameListener;

        /// <summary>
        /// Backed by the Java int field mAppScene; the key mAppScene.I pairs the field name with
        /// descriptor I, which has to match the Java field's declared type for the lookup to
        /// succeed.
        /// </summary>
        [Register("mAppScene")]
        protected int MAppScene
        {
            get { return _members.InstanceFields.GetInt32Value("mAppScene.I", this); }
            // Writes through at once, so Java code reading mAppScene sees the new value with no
            // further call.
            set { _members.InstanceFields.SetValue("mAppScene.I", this, value); }
        }

        /// <summary>
        /// The descriptor contains $ because TRTCAudioFrameListener is nested inside
        /// TRTCCloudListener; the JVM names nested types Outer$Inner.
        /// </summary>
        [Register("mAudioFrameListener")]
        protected TRTCCloudListener.ITRTCAudioFrameListener MAudioFrameListener
        {
            get
            {
                // GetObjectValue yields a local JNI reference; TransferLocalRef hands its
                // ownership to GetObject, which is why this getter has no DeleteLocalRef while the
                // setter does.
                return Java.Lang.Object.GetObject<TRTCCloudListener.ITRTCAudioFrameListener>(_members.InstanceFields.GetObjectValue("mAudioFrameListener.Lcom/tencent/trtc/TRTCCloudListener$TRTCAudioFrameListener;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // ToLocalJniHandle gives a fresh local reference for the managed value; this
                // setter owns it and must release it.
                IntPtr handle = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    // JniObjectReferenceType.Invalid only labels the kind of the raw handle;
                    // SetValue stores the referenced object into the Java field, and the field
                    // then keeps that object reachable after the local reference is gone.
                    _members.InstanceFields.SetValue("mAudioFrameListener.Lcom/tencent/trtc/TRTCCloudListener$TRTCAudioFrameListener;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    // Runs even when SetValue throws, so a failed write still frees the local
                    // reference; local-reference slots are limited per JNI frame, and repeated
                    // sets without this release could use them up.
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        [Register("mAudioVolumeEvalInterval")]
        protected int MAudioVolumeEvalInterval
        {
            get { return _members.InstanceFields.GetInt32Value("mAudioVolumeEvalInterval.I", this); }
            set { _members.InstanceFields.SetValue("mAudioVolumeEvalInterval.I", this, value); }
        }

        /// <summary>
        /// Holds an Android Context in the Java object; get and set follow the same local-reference
        /// handling as MAudioFrameListener.
        /// </summary>
        [Register("mContext")]
        protected Android.Content.Context MContext
        {
            get
            {
                // The wrapper is built from the field's current value on each get, so a Context
                // assigned from Java shows up on the next read here.
                return Java.Lang.Object.GetObject<Android.Content.Context>(_members.InstanceFields.GetObjectValue("mContext.Landroid/content/Context;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr handle = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("mContext.Landroid/content/Context;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        /// <summary>
        /// The descriptor names java/util/HashMap, so the Java field's declared type is HashMap; it
        /// is exposed as a non-generic IDictionary, so keys and values come back as object and
        /// callers cast them.
        /// </summary>
        [Register("mCurrentPublishClouds")]
        protected System.Collections.IDictionary MCurrentPublishClouds
        {
            get
            {
                // FromJniHandle wraps the Java map itself, so lookups through the returned
                // dictionary query the live Java map rather than a snapshot taken at read time.
                return JavaDictionary.FromJniHandle(_members.InstanceFields.GetObjectValue("mCurrentPublishClouds.Ljava/util/HashMap;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // JavaDictionary.ToLocalJniHandle yields a local reference to a Java map for the
                // given dictionary; as in the other setters, it is deleted in finally after the
                // write.
                IntPtr handle = JavaDictionary.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("mCurrentPublishClouds.Ljava/util/HashMap;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        /// <summary>
        /// Int field read and written through descriptor I, with the same write-through behaviour
        /// as MAppScene.
        /// </summary>
        [Register("mCurrentRole")]
        protected int MCurrentRole
        {
            get { return _members.InstanceFields.GetInt32Value("mCurrentRole.I", this); }
            set { _members.InstanceFields.SetValue("mCurrentRole.I", this, value); }
        }

        /// <summary>
        /// Int field mDebugType, accessed the same way as the other I-typed fields.
        /// </summary>
        [Register("mDebugType")]
        protected int MDebugType
        {
            get { return _members.InstanceFields.GetInt32Value("mDebugType.I", this); }
            set { _members.InstanceFields.SetValue("mDebugType.I", this, value); }
        }

        [Register("mEnableEosMode")]
        protected bool MEnableEosMode
        {
            get { return _members.InstanceFields.GetBooleanValue("mEnableEosMode.Z", this); }
            set { _members.InstanceFields.SetValue("mEnableEosMode.Z", this, value); }
        }

        /// <summary>
        /// Boolean field mIsExitOldRoom, read fresh from the Java object on each get.
        /// </summary>
        [Register("mIsExitOldRoom")]
        protected bool MIsExitOldRoom
        {
            get { return _members.InstanceFields.GetBooleanValue("mIsExitOldRoom.Z", this); }
            set { _members.InstanceFields.SetValue("mIsExitOldRoom.Z", this, value); }
        }

        /// <summary>
        /// J marks a 64-bit Java long, so the accessor is GetInt64Value; a 32-bit accessor would
        /// not match this field.
        /// </summary>
        [Register("mLastStateTimeMs")]
        protected long MLastStateTimeMs
        {
            get { return _members.InstanceFields.GetInt64Value("mLastStateTimeMs.J", this); }
            set { _members.InstanceFields.SetValue("mLastStateTimeMs.J", this, value); }
        }

        /// <summary>
        /// Typed as plain Java.Lang.Object; a C# lock on the returned wrapper uses the .NET
        /// monitor, not the JVM monitor of the Java object, so it does not exclude Java code that
        /// synchronizes on this field.
        /// </summary>
        [Register("mNativeLock")]
        protected Java.Lang.Object MNativeLock
        {
            get
            {
                // Each get returns a wrapper for whatever object the field holds at that moment.
                return Java.Lang.Object.GetObject<Java.Lang.Object>(_members.InstanceFields.GetObjectValue("mNativeLock.Ljava/lang/Object;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr handle = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("mNativeLock.Ljava/lang/Object;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        /// <summary>
        /// Stored as a Java long (J); the 64-bit value passes through unchanged in both directions,
        /// and nothing on the managed side interprets it.
        /// </summary>
        [Register("mNativeRtcContext")]
        protected long MNativeRtcContext
        {
            get { return _members.InstanceFields.GetInt64Value("mNativeRtcContext.J", this); }
            set { _members.InstanceFields.SetValue("mNativeRtcContext.J", this, value); }
        }

        [Register("mPerformanceMode")]
        protected int MPerformanceMode
        {
            get { return _members.InstanceFields.GetInt32Value("mPerformanceMode.I", this); }
            set { _members.InstanceFields.SetValue("mPerformanceMode.I", this, value); }
        }

        /// <summary>
        /// Int field mPriorStreamType; each set goes straight to the Java object.
        /// </summary>
        [Register("mPriorStreamType")]
        protected int MPriorStreamType
        {
            get { return _members.InstanceFields.GetInt32Value("mPriorStreamType.I", this); }
            set { _members.InstanceFields.SetValue("mPriorStreamType.I", this, value); }
        }

        /// <summary>
        /// Int field mRecvMode; each get reads the Java object again, so no stale copy is kept
        /// here.
        /// </summary>
        [Register("mRecvMode")]
        protected int MRecvMode
        {
            get { return _members.InstanceFields.GetInt32Value("mRecvMode.I", this); }
            set { _members.InstanceFields.SetValue("mRecvMode.I", this, value); }
        }

        /// <summary>
        /// Another HashMap field exposed as a non-generic IDictionary, with the same live-wrapper
        /// get and local-reference set as MCurrentPublishClouds.
        /// </summary>
        [Register("mRenderListenerMap")]
        protected System.Collections.IDictionary MRenderListenerMap
        {
            get
            {
                // Reads through the wrapper reach the current Java map, so entries added on the
                // Java side are visible here.
                return JavaDictionary.FromJniHandle(_members.InstanceFields.GetObjectValue("mRenderListenerMap.Ljava/util/HashMap;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr handle = JavaDictionary.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("mRenderListenerMap.Ljava/util/HashMap;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        /// <summary>
        /// global:: names the binding type from the root namespace; the class part of the
        /// descriptor has to match the Java name TRTCRoomInfo is registered under.
        /// </summary>
        [Register("mRoomInfo")]
        protected global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo MRoomInfo
        {
            get
            {
                // The returned wrapper reflects the field at this read; if Java code later stores
                // a different TRTCRoomInfo, the next get returns that one.
                return Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo>(_members.InstanceFields.GetObjectValue("mRoomInfo.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr handle = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    // Stores the object referenced by the local handle into mRoomInfo; the finally
                    // block below frees that handle afterwards.
                    _members.InstanceFields.SetValue("mRoomInfo.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        /// <summary>
        /// Read fresh on every get, so two reads in a row can return different values when Java
        /// code changes mRoomState between them.
        /// </summary>
        [Register("mRoomState")]
        protected int MRoomState
        {
            get { return _members.InstanceFields.GetInt32Value("mRoomState.I", this); }
            // Sets the Java int field directly; no check is made on the value written.
            set { _members.InstanceFields.SetValue("mRoomState.I", this, value); }
        }
    }
}
