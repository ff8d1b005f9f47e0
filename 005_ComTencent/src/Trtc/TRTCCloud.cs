/*
 * Exposes the Java class com.tencent.trtc.TRTCCloud to .NET for Android as an abstract C# class
 * whose members are all abstract, so calls go through a concrete subclass. Each property accessor
 * and method carries a Register attribute with three parts: the Java method name, its JNI type
 * descriptor, and a connector name built as "Get" plus the Java name plus a parameter code plus
 * "Handler". The static Delegate fields are named from the same Java name and parameter code. That
 * code is what keeps overloads such as startLocalAudio () and startLocalAudio (I) on separate
 * fields. No member has a body, so the behaviour sits on the Java side.
 */
using Android.Runtime;
using System;

namespace Com.Tencent.Trtc
{
	[Register ("com/tencent/trtc/TRTCCloud", DoNotGenerateAcw=true)]
	public abstract partial class TRTCCloud : Java.Lang.Object
	{
		static Delegate cb_getAudioCaptureVolume;
		/// <summary>
		/// Setter half of the AudioCaptureVolume property. The descriptor (I)V takes one JNI int,
		/// which maps to a 32-bit C# int and gives the suffix _I, and V means void. The get/set
		/// prefix, not the suffix, tells this field apart from cb_getAudioCaptureVolume.
		/// </summary>
		static Delegate cb_setAudioCaptureVolume_I;
		/// <summary>
		/// Named for getAudioEffectManager, with descriptor
		/// ()Lcom/tencent/liteav/audio/TXAudioEffectManager;. An object return type still adds no
		/// suffix, because only parameters are encoded.
		/// </summary>
		static Delegate cb_getAudioEffectManager;
		/// <summary>
		/// Getter half of AudioPlayoutVolume, descriptor ()I. It has the same shape as
		/// cb_getAudioCaptureVolume, so the two fields differ only in the Java name they carry.
		/// </summary>
		static Delegate cb_getAudioPlayoutVolume;
		/// <summary>
		/// Setter half of AudioPlayoutVolume, descriptor (I)V. The C# property hides the fact that
		/// two Java methods back it, but two fields still exist here, one per Java method.
		/// </summary>
		static Delegate cb_setAudioPlayoutVolume_I;
		/// <summary>
		/// Named for getDeviceManager, ()Lcom/tencent/liteav/device/TXDeviceManager;. Only a getter
		/// is registered for it, so the DeviceManager property is read-only and has no matching
		/// cb_set field.
		/// </summary>
		static Delegate cb_getDeviceManager;
		/// <summary>
		/// isCameraAutoFocusFaceModeSupported has the descriptor ()Z. Z is the JNI boolean and maps
		/// to C# bool, and the Java "is" prefix stays in both the field and the C# property name.
		/// </summary>
		static Delegate cb_isCameraAutoFocusFaceModeSupported;
		/// <summary>
		/// isCameraFocusPositionInPreviewSupported, ()Z. A no-argument boolean query with no
		/// setter, so it binds as a get-only bool property.
		/// </summary>
		static Delegate cb_isCameraFocusPositionInPreviewSupported;
		/// <summary>
		/// isCameraTorchSupported, ()Z. Its Register line lists only a getter, so assigning the C#
		/// property is a compile error.
		/// </summary>
		static Delegate cb_isCameraTorchSupported;
		/// <summary>
		/// isCameraZoomSupported, ()Z. It is the last of four get-only bool properties that share
		/// this shape.
		/// </summary>
		static Delegate cb_isCameraZoomSupported;
		/// <summary>
		/// The Java name here starts with a capital letter, and the field keeps it unchanged. The
		/// suffix comes from (Ljava/lang/String;)V by turning '/' and ';' into '_'. That makes
		/// Ljava/lang/String; become _Ljava_lang_String_, and the Java String is passed as a C#
		/// string.
		/// </summary>
		static Delegate cb_ConnectOtherRoom_Ljava_lang_String_;
		/// <summary>
		/// DisconnectOtherRoom, ()V, also capitalised on the Java side. It has no parameters, so no
		/// suffix.
		/// </summary>
		static Delegate cb_DisconnectOtherRoom;
		/// <summary>
		/// callExperimentalAPI carries the same _Ljava_lang_String_ suffix as cb_ConnectOtherRoom.
		/// Only the Java name separates the two fields.
		/// </summary>
		static Delegate cb_callExperimentalAPI_Ljava_lang_String_;
		/// <summary>
		/// createSubCloud, ()Lcom/tencent/trtc/TRTCCloud;. It returns the same Java class this type
		/// binds, so the C# method returns TRTCCloud.
		/// </summary>
		static Delegate cb_createSubCloud;
		/// <summary>
		/// destroySubCloud, (Lcom/tencent/trtc/TRTCCloud;)V, gives the suffix
		/// _Lcom_tencent_trtc_TRTCCloud_. Its single parameter has the same type that
		/// createSubCloud returns.
		/// </summary>
		static Delegate cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_;
		/// <summary>
		/// enableAudioEarMonitoring, (Z)V. One boolean parameter gives the suffix _Z.
		/// </summary>
		static Delegate cb_enableAudioEarMonitoring_Z;
		/// <summary>
		/// enableAudioVolumeEvaluation, (I)V. One int parameter gives _I.
		/// </summary>
		static Delegate cb_enableAudioVolumeEvaluation_I;
		/// <summary>
		/// enableCustomAudioCapture, (Z)V. It has the same suffix as cb_enableAudioEarMonitoring,
		/// told apart only by name.
		/// </summary>
		static Delegate cb_enableCustomAudioCapture_Z;
		/// <summary>
		/// First overload of enableCustomVideoCapture, (Z)V. Without the _Z code this field would
		/// collide with the (IZ) overload on the next line.
		/// </summary>
		static Delegate cb_enableCustomVideoCapture_Z;
		/// <summary>
		/// Second overload of enableCustomVideoCapture, (IZ)V. The letters follow parameter order,
		/// an int then a bool, matching EnableCustomVideoCapture (int p0, bool p1).
		/// </summary>
		static Delegate cb_enableCustomVideoCapture_IZ;
		/// <summary>
		/// enableEncSmallVideoStream, (ZLcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;)I. '$'
		/// marks the nested class TRTCVideoEncParam inside TRTCCloudDef and is also turned into
		/// '_'. The C# side names it TRTCCloudDef.TRTCVideoEncParam, and the int result is left out
		/// of the name.
		/// </summary>
		static Delegate cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
		/// <summary>
		/// enableMixExternalAudioFrame, (ZZ)V. ZZ is two booleans in order, mapped to p0 and p1.
		/// </summary>
		static Delegate cb_enableMixExternalAudioFrame_ZZ;
		/// <summary>
		/// enableTorch, (Z)Z, returns a boolean. The name looks just like a void one-bool method
		/// such as cb_enableAudioEarMonitoring_Z, so only the descriptor shows the result.
		/// </summary>
		static Delegate cb_enableTorch_Z;
		static Delegate cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I;
		/// <summary>
		/// exitRoom, ()V. No parameters and no result.
		/// </summary>
		static Delegate cb_exitRoom;
		/// <summary>
		/// generateCustomPTS, ()J. J is the JNI 64-bit long and maps to C# long.
		/// </summary>
		static Delegate cb_generateCustomPTS;
		/// <summary>
		/// getBGMDuration, (Ljava/lang/String;)I. Because it takes an argument, the Java getter
		/// binds as the method GetBGMDuration rather than as a property like the ones above.
		/// </summary>
		static Delegate cb_getBGMDuration_Ljava_lang_String_;
		/// <summary>
		/// mixExternalAudioFrame, (Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V. It takes the
		/// nested TRTCAudioFrame class.
		/// </summary>
		static Delegate cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
		/// <summary>
		/// muteAllRemoteAudio, (Z)V. It takes one bool.
		/// </summary>
		static Delegate cb_muteAllRemoteAudio_Z;
		/// <summary>
		/// muteAllRemoteVideoStreams, (Z)V. Same parameter code as the line above.
		/// </summary>
		static Delegate cb_muteAllRemoteVideoStreams_Z;
		/// <summary>
		/// muteLocalAudio, (Z)V.
		/// </summary>
		static Delegate cb_muteLocalAudio_Z;
		/// <summary>
		/// muteLocalVideo, (Z)V.
		/// </summary>
		static Delegate cb_muteLocalVideo_Z;
		/// <summary>
		/// muteRemoteAudio, (Ljava/lang/String;Z)V. The suffix _Ljava_lang_String_Z encodes a
		/// string and then a bool.
		/// </summary>
		static Delegate cb_muteRemoteAudio_Ljava_lang_String_Z;
		/// <summary>
		/// muteRemoteVideoStream, (Ljava/lang/String;Z)V. It has the same parameter code as
		/// cb_muteRemoteAudio.
		/// </summary>
		static Delegate cb_muteRemoteVideoStream_Ljava_lang_String_Z;
		/// <summary>
		/// pauseAudioEffect, (I)V. It takes a single int.
		/// </summary>
		static Delegate cb_pauseAudioEffect_I;
		/// <summary>
		/// pauseBGM, ()V.
		/// </summary>
		static Delegate cb_pauseBGM;
		/// <summary>
		/// pauseScreenCapture, ()V.
		/// </summary>
		static Delegate cb_pauseScreenCapture;
		/// <summary>
		/// playAudioEffect, (Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam;)V. It takes one
		/// nested-class parameter.
		/// </summary>
		static Delegate cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_;
		/// <summary>
		/// playBGM, (Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$BGMNotify;)V. The Java type
		/// BGMNotify, nested in TRTCCloud, appears in C# as the interface TRTCCloud.IBGMNotify. The
		/// field keeps the Java spelling without the I.
		/// </summary>
		static Delegate cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_;
		/// <summary>
		/// resumeAudioEffect, (I)V. It mirrors cb_pauseAudioEffect_I.
		/// </summary>
		static Delegate cb_resumeAudioEffect_I;
		/// <summary>
		/// resumeBGM, ()V.
		/// </summary>
		static Delegate cb_resumeBGM;
		/// <summary>
		/// resumeScreenCapture, ()V.
		/// </summary>
		static Delegate cb_resumeScreenCapture;
		/// <summary>
		/// selectMotionTmpl, (Ljava/lang/String;)V. It takes one string.
		/// </summary>
		static Delegate cb_selectMotionTmpl_Ljava_lang_String_;
		/// <summary>
		/// sendCustomAudioData, (Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V. It has the same
		/// parameter code as cb_mixExternalAudioFrame, and only the Java name differs.
		/// </summary>
		static Delegate cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
		/// <summary>
		/// sendCustomCmdMsg, (I[BZZ)Z. The JNI array code [B, a byte array, is spelled "arrayB" in
		/// the suffix. So IarrayBZZ reads as int, byte[], bool, bool, and the method returns a
		/// bool.
		/// </summary>
		static Delegate cb_sendCustomCmdMsg_IarrayBZZ;
		/// <summary>
		/// First sendCustomVideoData overload, (Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V,
		/// taking only the frame.
		/// </summary>
		static Delegate cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
		/// <summary>
		/// Second sendCustomVideoData overload, (ILcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V.
		/// The leading _I is all that separates it from the field above.
		/// </summary>
		static Delegate cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
		/// <summary>
		/// sendSEIMsg, ([BI)Z. arrayBI is a byte[] followed by an int, and the result is a bool.
		/// </summary>
		static Delegate cb_sendSEIMsg_arrayBI;
		/// <summary>
		/// setAllAudioEffectsVolume, (I)V.
		/// </summary>
		static Delegate cb_setAllAudioEffectsVolume_I;
		/// <summary>
		/// setAudioEffectVolume, (II)V. II is two ints, in the order p0 then p1.
		/// </summary>
		static Delegate cb_setAudioEffectVolume_II;
		/// <summary>
		/// setAudioFrameListener, (Lcom/tencent/trtc/TRTCCloudListener$TRTCAudioFrameListener;)V.
		/// Its C# parameter is the interface TRTCCloudListener.ITRTCAudioFrameListener. This is
		/// also the name the weak_implementor field below is built from.
		/// </summary>
		static Delegate cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_;
		/// <summary>
		/// setAudioQuality, (I)V.
		/// </summary>
		static Delegate cb_setAudioQuality_I;
		/// <summary>
		/// setAudioRoute, (I)V.
		/// </summary>
		static Delegate cb_setAudioRoute_I;
		/// <summary>
		/// setBGMPlayoutVolume, (I)V.
		/// </summary>
		static Delegate cb_setBGMPlayoutVolume_I;
		/// <summary>
		/// setBGMPosition, (I)I. It returns an int, unlike the void BGM volume setters around it,
		/// though the names look alike.
		/// </summary>
		static Delegate cb_setBGMPosition_I;
		/// <summary>
		/// setBGMPublishVolume, (I)V.
		/// </summary>
		static Delegate cb_setBGMPublishVolume_I;
		/// <summary>
		/// setBGMVolume, (I)V.
		/// </summary>
		static Delegate cb_setBGMVolume_I;
		static Delegate cb_setBeautyStyle_IIII;
		/// <summary>
		/// setCapturedRawAudioFrameCallbackFormat,
		/// (Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat;)I. It returns an int and
		/// shares its parameter type with two other setters further down.
		/// </summary>
		static Delegate cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
		/// <summary>
		/// setChinLevel, (I)V.
		/// </summary>
		static Delegate cb_setChinLevel_I;
		static Delegate cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_;
		/// <summary>
		/// setDefaultStreamRecvMode, (ZZ)V. It takes two bools.
		/// </summary>
		static Delegate cb_setDefaultStreamRecvMode_ZZ;
		/// <summary>
		/// setEyeScaleLevel, (I)V.
		/// </summary>
		static Delegate cb_setEyeScaleLevel_I;
		/// <summary>
		/// setFaceShortLevel, (I)V.
		/// </summary>
		static Delegate cb_setFaceShortLevel_I;
		/// <summary>
		/// setFaceSlimLevel, (I)V.
		/// </summary>
		static Delegate cb_setFaceSlimLevel_I;
		/// <summary>
		/// setFaceVLevel, (I)V.
		/// </summary>
		static Delegate cb_setFaceVLevel_I;
		/// <summary>
		/// setFilter, (Landroid/graphics/Bitmap;)V. The Android framework Bitmap is passed as
		/// global::Android.Graphics.Bitmap.
		/// </summary>
		static Delegate cb_setFilter_Landroid_graphics_Bitmap_;
		/// <summary>
		/// setFilterConcentration, (F)V. F is the JNI 32-bit float and maps to C# float.
		/// </summary>
		static Delegate cb_setFilterConcentration_F;
		/// <summary>
		/// setFocusPosition, (II)V. It takes two ints.
		/// </summary>
		static Delegate cb_setFocusPosition_II;
		/// <summary>
		/// setGSensorMode, (I)V.
		/// </summary>
		static Delegate cb_setGSensorMode_I;
		/// <summary>
		/// setGreenScreenFile, (Ljava/lang/String;)Z. It takes a string and returns a bool.
		/// </summary>
		static Delegate cb_setGreenScreenFile_Ljava_lang_String_;
		/// <summary>
		/// setListener, (Lcom/tencent/trtc/TRTCCloudListener;)V. It takes the top-level
		/// TRTCCloudListener class itself, not one of its nested listener interfaces.
		/// </summary>
		static Delegate cb_setListener_Lcom_tencent_trtc_TRTCCloudListener_;
		/// <summary>
		/// setListenerHandler, (Landroid/os/Handler;)V, mapped to Android.OS.Handler. Its connector
		/// ends in "_Handler_Handler" because the parameter type Handler is followed by the usual
		/// "Handler" ending.
		/// </summary>
		static Delegate cb_setListenerHandler_Landroid_os_Handler_;
		/// <summary>
		/// setLocalProcessedAudioFrameCallbackFormat. It has the same TRTCAudioFrameCallbackFormat
		/// parameter and int result as cb_setCapturedRawAudioFrameCallbackFormat.
		/// </summary>
		static Delegate cb_setLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
		/// <summary>
		/// setLocalRenderParams, (Lcom/tencent/trtc/TRTCCloudDef$TRTCRenderParams;)V.
		/// </summary>
		static Delegate cb_setLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_;
		/// <summary>
		/// setLocalVideoProcessListener,
		/// (IILcom/tencent/trtc/TRTCCloudListener$TRTCVideoFrameListener;)I. It takes two ints,
		/// then an ITRTCVideoFrameListener, and returns an int.
		/// </summary>
		static Delegate cb_setLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_;
		/// <summary>
		/// setLocalVideoRenderListener,
		/// (IILcom/tencent/trtc/TRTCCloudListener$TRTCVideoRenderListener;)I. Its shape matches the
		/// line above except for the listener type.
		/// </summary>
		static Delegate cb_setLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_;
		/// <summary>
		/// setLocalViewFillMode, (I)V.
		/// </summary>
		static Delegate cb_setLocalViewFillMode_I;
		/// <summary>
		/// setLocalViewMirror, (I)V. It takes an int, not a bool, unlike
		/// cb_setVideoEncoderMirror_Z.
		/// </summary>
		static Delegate cb_setLocalViewMirror_I;
		/// <summary>
		/// setLocalViewRotation, (I)V.
		/// </summary>
		static Delegate cb_setLocalViewRotation_I;
		/// <summary>
		/// setMicVolumeOnMixing, (I)V.
		/// </summary>
		static Delegate cb_setMicVolumeOnMixing_I;
		/// <summary>
		/// setMixTranscodingConfig, (Lcom/tencent/trtc/TRTCCloudDef$TRTCTranscodingConfig;)V.
		/// </summary>
		static Delegate cb_setMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_;
		/// <summary>
		/// setMixedPlayAudioFrameCallbackFormat. It is the third setter taking
		/// TRTCAudioFrameCallbackFormat and returning an int.
		/// </summary>
		static Delegate cb_setMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
		/// <summary>
		/// setMotionMute, (Z)V.
		/// </summary>
		static Delegate cb_setMotionMute_Z;
		/// <summary>
		/// setNetworkQosParam, (Lcom/tencent/trtc/TRTCCloudDef$TRTCNetworkQosParam;)V.
		/// </summary>
		static Delegate cb_setNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_;
		/// <summary>
		/// setNoseSlimLevel, (I)V.
		/// </summary>
		static Delegate cb_setNoseSlimLevel_I;
		/// <summary>
		/// setPriorRemoteVideoStreamType, (I)I. It takes an int and returns an int.
		/// </summary>
		static Delegate cb_setPriorRemoteVideoStreamType_I;
		/// <summary>
		/// setRemoteAudioVolume, (Ljava/lang/String;I)V. It takes a string, then an int.
		/// </summary>
		static Delegate cb_setRemoteAudioVolume_Ljava_lang_String_I;
		/// <summary>
		/// setRemoteRenderParams,
		/// (Ljava/lang/String;ILcom/tencent/trtc/TRTCCloudDef$TRTCRenderParams;)V. The suffix runs
		/// string code, I, then the nested class code, in parameter order.
		/// </summary>
		static Delegate cb_setRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_;
		/// <summary>
		/// setRemoteSubStreamViewFillMode, (Ljava/lang/String;I)V.
		/// </summary>
		static Delegate cb_setRemoteSubStreamViewFillMode_Ljava_lang_String_I;
		/// <summary>
		/// setRemoteSubStreamViewRotation, (Ljava/lang/String;I)V.
		/// </summary>
		static Delegate cb_setRemoteSubStreamViewRotation_Ljava_lang_String_I;
		/// <summary>
		/// setRemoteVideoRenderListener,
		/// (Ljava/lang/String;IILcom/tencent/trtc/TRTCCloudListener$TRTCVideoRenderListener;)I. It
		/// has four parameters and an int result, and uses the same listener type as
		/// cb_setLocalVideoRenderListener with a leading string added.
		/// </summary>
		static Delegate cb_setRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_;
		/// <summary>
		/// setRemoteVideoStreamType, (Ljava/lang/String;I)I. It has the same parameters as the view
		/// setters around it but returns an int.
		/// </summary>
		static Delegate cb_setRemoteVideoStreamType_Ljava_lang_String_I;
		/// <summary>
		/// setRemoteViewFillMode, (Ljava/lang/String;I)V.
		/// </summary>
		static Delegate cb_setRemoteViewFillMode_Ljava_lang_String_I;
		/// <summary>
		/// setRemoteViewRotation, (Ljava/lang/String;I)V.
		/// </summary>
		static Delegate cb_setRemoteViewRotation_Ljava_lang_String_I;
		/// <summary>
		/// setReverbType, (I)V.
		/// </summary>
		static Delegate cb_setReverbType_I;
		/// <summary>
		/// setSubStreamEncoderParam, (Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;)V. It
		/// shares its parameter type with cb_setVideoEncoderParam.
		/// </summary>
		static Delegate cb_setSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
		/// <summary>
		/// setSystemVolumeType, (I)V.
		/// </summary>
		static Delegate cb_setSystemVolumeType_I;
		/// <summary>
		/// setVideoEncoderMirror, (Z)V.
		/// </summary>
		static Delegate cb_setVideoEncoderMirror_Z;
		/// <summary>
		/// setVideoEncoderParam, (Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;)V.
		/// </summary>
		static Delegate cb_setVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
		/// <summary>
		/// setVideoEncoderRotation, (I)V.
		/// </summary>
		static Delegate cb_setVideoEncoderRotation_I;
		/// <summary>
		/// setVideoMuteImage, (Landroid/graphics/Bitmap;I)V. It takes a Bitmap, then an int.
		/// </summary>
		static Delegate cb_setVideoMuteImage_Landroid_graphics_Bitmap_I;
		/// <summary>
		/// setVoiceChangerType, (I)Z. It takes an int and returns a bool.
		/// </summary>
		static Delegate cb_setVoiceChangerType_I;
		/// <summary>
		/// setWatermark, (Landroid/graphics/Bitmap;IFFF)V. After the Bitmap comes one int and three
		/// floats, so the suffix ends in IFFF, matching p1 to p4.
		/// </summary>
		static Delegate cb_setWatermark_Landroid_graphics_Bitmap_IFFF;
		/// <summary>
		/// setZoom, (I)V.
		/// </summary>
		static Delegate cb_setZoom_I;
		/// <summary>
		/// showDebugView, (I)V.
		/// </summary>
		static Delegate cb_showDebugView_I;
		/// <summary>
		/// snapshotVideo,
		/// (Ljava/lang/String;ILcom/tencent/trtc/TRTCCloudListener$TRTCSnapshotListener;)V. Its
		/// last parameter is the C# interface ITRTCSnapshotListener.
		/// </summary>
		static Delegate cb_snapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_;
		/// <summary>
		/// startAudioRecording, (Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioRecordingParams;)I. It
		/// returns an int, while its stop counterpart returns nothing.
		/// </summary>
		static Delegate cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_;
		/// <summary>
		/// No-argument overload of startLocalAudio, ()V. The missing suffix is what separates it
		/// from the next line.
		/// </summary>
		static Delegate cb_startLocalAudio;
		/// <summary>
		/// One-int overload of startLocalAudio, (I)V.
		/// </summary>
		static Delegate cb_startLocalAudio_I;
		/// <summary>
		/// startLocalPreview, (ZLcom/tencent/rtmp/ui/TXCloudVideoView;)V. The view type comes from
		/// the com.tencent.rtmp.ui package and is bound as Com.Tencent.Rtmp.UI.TXCloudVideoView.
		/// </summary>
		static Delegate cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_;
		/// <summary>
		/// startLocalRecording, (Lcom/tencent/trtc/TRTCCloudDef$TRTCLocalRecordingParams;)V.
		/// </summary>
		static Delegate cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_;
		/// <summary>
		/// startPublishCDNStream, (Lcom/tencent/trtc/TRTCCloudDef$TRTCPublishCDNParam;)V.
		/// </summary>
		static Delegate cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_;
		/// <summary>
		/// startPublishing, (Ljava/lang/String;I)V.
		/// </summary>
		static Delegate cb_startPublishing_Ljava_lang_String_I;
		/// <summary>
		/// startRemoteSubStreamView, (Ljava/lang/String;Lcom/tencent/rtmp/ui/TXCloudVideoView;)V.
		/// </summary>
		static Delegate cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
		/// <summary>
		/// Two-parameter startRemoteView, a string then a TXCloudVideoView.
		/// </summary>
		static Delegate cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
		static Delegate cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_;
		/// <summary>
		/// startScreenCapture,
		/// (Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;Lcom/tencent/trtc/TRTCCloudDef$TRTCScreenShareParams;)V.
		/// The two nested-class codes are simply joined, which gives the longest name here.
		/// </summary>
		static Delegate cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_;
		/// <summary>
		/// startSpeedTest, (ILjava/lang/String;Ljava/lang/String;)V. It takes an int, then two
		/// strings.
		/// </summary>
		static Delegate cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// stopAllAudioEffects, ()V.
		/// </summary>
		static Delegate cb_stopAllAudioEffects;
		/// <summary>
		/// stopAllRemoteView, ()V.
		/// </summary>
		static Delegate cb_stopAllRemoteView;
		/// <summary>
		/// stopAudioEffect, (I)V.
		/// </summary>
		static Delegate cb_stopAudioEffect_I;
		/// <summary>
		/// stopAudioRecording, ()V.
		/// </summary>
		static Delegate cb_stopAudioRecording;
		/// <summary>
		/// stopBGM, ()V.
		/// </summary>
		static Delegate cb_stopBGM;
		/// <summary>
		/// stopLocalAudio, ()V. There is one stop method for both startLocalAudio overloads.
		/// </summary>
		static Delegate cb_stopLocalAudio;
		/// <summary>
		/// stopLocalPreview, ()V.
		/// </summary>
		static Delegate cb_stopLocalPreview;
		/// <summary>
		/// stopLocalRecording, ()V.
		/// </summary>
		static Delegate cb_stopLocalRecording;
		/// <summary>
		/// stopPublishCDNStream, ()V.
		/// </summary>
		static Delegate cb_stopPublishCDNStream;
		/// <summary>
		/// stopPublishing, ()V.
		/// </summary>
		static Delegate cb_stopPublishing;
		/// <summary>
		/// stopRemoteSubStreamView, (Ljava/lang/String;)V.
		/// </summary>
		static Delegate cb_stopRemoteSubStreamView_Ljava_lang_String_;
		/// <summary>
		/// One-string overload of stopRemoteView.
		/// </summary>
		static Delegate cb_stopRemoteView_Ljava_lang_String_;
		/// <summary>
		/// String-plus-int overload of stopRemoteView, (Ljava/lang/String;I)V.
		/// </summary>
		static Delegate cb_stopRemoteView_Ljava_lang_String_I;
		/// <summary>
		/// stopScreenCapture, ()V.
		/// </summary>
		static Delegate cb_stopScreenCapture;
		/// <summary>
		/// stopSpeedTest, ()V.
		/// </summary>
		static Delegate cb_stopSpeedTest;
		/// <summary>
		/// switchCamera, ()V.
		/// </summary>
		static Delegate cb_switchCamera;
		/// <summary>
		/// switchRole, (I)V.
		/// </summary>
		static Delegate cb_switchRole_I;
		/// <summary>
		/// switchRoom, (Lcom/tencent/trtc/TRTCCloudDef$TRTCSwitchRoomConfig;)V.
		/// </summary>
		static Delegate cb_switchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_;
		/// <summary>
		/// This is the only instance field here; the rest are static. Its name uses the C# method
		/// name SetAudioFrameListener rather than the Java spelling. As a WeakReference it does not
		/// keep its referent alive, so Target can read as null once that object has been collected,
		/// and a reader must check for that.
		/// </summary>
		WeakReference weak_implementor_SetAudioFrameListener;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='getAudioCaptureVolume' and count(parameter)=0]"
		public abstract int AudioCaptureVolume {
			// Reading AudioCaptureVolume maps to the Java getAudioCaptureVolume, ()I. The
			// connector name GetGetAudioCaptureVolumeHandler is "Get" plus the Java name plus
			// "Handler", which is why "Get" appears twice.
			[Register ("getAudioCaptureVolume", "()I", "GetGetAudioCaptureVolumeHandler")] get;
			// Assigning AudioCaptureVolume maps to setAudioCaptureVolume, (I)V. Its connector name
			// carries the _I parameter code, the same as its Delegate field. A subclass must
			// implement both accessors, because the property is abstract.
			[Register ("setAudioCaptureVolume", "(I)V", "GetSetAudioCaptureVolume_IHandler")] set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='getAudioEffectManager' and count(parameter)=0]"
		public abstract Com.Tencent.Liteav.Audio.ITXAudioEffectManager AudioEffectManager {
			// Only a getter is registered, so AudioEffectManager is read-only. The descriptor
			// names the Java class TXAudioEffectManager, while the C# type is the interface
			// Com.Tencent.Liteav.Audio.ITXAudioEffectManager.
			[Register ("getAudioEffectManager", "()Lcom/tencent/liteav/audio/TXAudioEffectManager;", "GetGetAudioEffectManagerHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='getAudioPlayoutVolume' and count(parameter)=0]"
		public abstract int AudioPlayoutVolume {
			// Reading AudioPlayoutVolume maps to getAudioPlayoutVolume, ()I, and returns a C# int.
			[Register ("getAudioPlayoutVolume", "()I", "GetGetAudioPlayoutVolumeHandler")] get;
			// Assigning AudioPlayoutVolume maps to setAudioPlayoutVolume, (I)V. It pairs with the
			// getter above to make one read-write property.
			[Register ("setAudioPlayoutVolume", "(I)V", "GetSetAudioPlayoutVolume_IHandler")] set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='getDeviceManager' and count(parameter)=0]"
		public abstract Com.Tencent.Liteav.Device.ITXDeviceManager DeviceManager {
			// DeviceManager is get-only. Its Java return type TXDeviceManager appears as the
			// interface Com.Tencent.Liteav.Device.ITXDeviceManager.
			[Register ("getDeviceManager", "()Lcom/tencent/liteav/device/TXDeviceManager;", "GetGetDeviceManagerHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='isCameraAutoFocusFaceModeSupported' and count(parameter)=0]"
		public abstract bool IsCameraAutoFocusFaceModeSupported {
			// Maps to isCameraAutoFocusFaceModeSupported, ()Z. The JNI boolean result becomes a C#
			// bool.
			[Register ("isCameraAutoFocusFaceModeSupported", "()Z", "GetIsCameraAutoFocusFaceModeSupportedHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='isCameraFocusPositionInPreviewSupported' and count(parameter)=0]"
		public abstract bool IsCameraFocusPositionInPreviewSupported {
			// Maps to isCameraFocusPositionInPreviewSupported, ()Z. It is a get-only bool
			// property.
			[Register ("isCameraFocusPositionInPreviewSupported", "()Z", "GetIsCameraFocusPositionInPreviewSupportedHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='isCameraTorchSupported' and count(parameter)=0]"
		public abstract bool IsCameraTorchSupported {
			// Maps to isCameraTorchSupported, ()Z. It is get-only, like the other Is properties.
			[Register ("isCameraTorchSupported", "()Z", "GetIsCameraTorchSupportedHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='isCameraZoomSupported' and count(parameter)=0]"
		public abstract bool IsCameraZoomSupported {
			// Maps to isCameraZoomSupported, ()Z. Its connector follows the same "Get" plus Java
			// name plus "Handler" pattern as the others.
			[Register ("isCameraZoomSupported", "()Z", "GetIsCameraZoomSupportedHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='ConnectOtherRoom' and count(parameter)=1]"
		[Register ("ConnectOtherRoom", "(Ljava/lang/String;)V", "GetConnectOtherRoom_Ljava_lang_String_Handler")]
		public abstract void ConnectOtherRoom (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='DisconnectOtherRoom' and count(parameter)=0]"
		[Register ("DisconnectOtherRoom", "()V", "GetDisconnectOtherRoomHandler")]
		public abstract void DisconnectOtherRoom ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='callExperimentalAPI' and count(parameter)=1]"
		[Register ("callExperimentalAPI", "(Ljava/lang/String;)V", "GetCallExperimentalAPI_Ljava_lang_String_Handler")]
		public abstract void CallExperimentalAPI (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='createSubCloud' and count(parameter)=0]"
		[Register ("createSubCloud", "()Lcom/tencent/trtc/TRTCCloud;", "GetCreateSubCloudHandler")]
		public abstract TRTCCloud CreateSubCloud ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='destroySubCloud' and count(parameter)=1]"
		[Register ("destroySubCloud", "(Lcom/tencent/trtc/TRTCCloud;)V", "GetDestroySubCloud_Lcom_tencent_trtc_TRTCCloud_Handler")]
		public abstract void DestroySubCloud (TRTCCloud p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enableAudioEarMonitoring' and count(parameter)=1]"
		[Register ("enableAudioEarMonitoring", "(Z)V", "GetEnableAudioEarMonitoring_ZHandler")]
		public abstract void EnableAudioEarMonitoring (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enableAudioVolumeEvaluation' and count(parameter)=1]"
		[Register ("enableAudioVolumeEvaluation", "(I)V", "GetEnableAudioVolumeEvaluation_IHandler")]
		public abstract void EnableAudioVolumeEvaluation (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enableCustomAudioCapture' and count(parameter)=1]"
		[Register ("enableCustomAudioCapture", "(Z)V", "GetEnableCustomAudioCapture_ZHandler")]
		public abstract void EnableCustomAudioCapture (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enableCustomVideoCapture' and count(parameter)=1]"
		[Register ("enableCustomVideoCapture", "(Z)V", "GetEnableCustomVideoCapture_ZHandler")]
		public abstract void EnableCustomVideoCapture (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enableCustomVideoCapture' and count(parameter)=2]"
		[Register ("enableCustomVideoCapture", "(IZ)V", "GetEnableCustomVideoCapture_IZHandler")]
		public abstract void EnableCustomVideoCapture (int p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enableEncSmallVideoStream' and count(parameter)=2]"
		[Register ("enableEncSmallVideoStream", "(ZLcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;)I", "GetEnableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Handler")]
		public abstract int EnableEncSmallVideoStream (bool p0, TRTCCloudDef.TRTCVideoEncParam p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enableMixExternalAudioFrame' and count(parameter)=2]"
		[Register ("enableMixExternalAudioFrame", "(ZZ)V", "GetEnableMixExternalAudioFrame_ZZHandler")]
		public abstract void EnableMixExternalAudioFrame (bool p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enableTorch' and count(parameter)=1]"
		[Register ("enableTorch", "(Z)Z", "GetEnableTorch_ZHandler")]
		public abstract bool EnableTorch (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='enterRoom' and count(parameter)=2]"
		[Register ("enterRoom", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCParams;I)V", "GetEnterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_IHandler")]
		public abstract void EnterRoom (TRTCCloudDef.TRTCParams p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='exitRoom' and count(parameter)=0]"
		[Register ("exitRoom", "()V", "GetExitRoomHandler")]
		public abstract void ExitRoom ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='generateCustomPTS' and count(parameter)=0]"
		[Register ("generateCustomPTS", "()J", "GetGenerateCustomPTSHandler")]
		public abstract long GenerateCustomPTS ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='getBGMDuration' and count(parameter)=1]"
		[Register ("getBGMDuration", "(Ljava/lang/String;)I", "GetGetBGMDuration_Ljava_lang_String_Handler")]
		public abstract int GetBGMDuration (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='mixExternalAudioFrame' and count(parameter)=1]"
		[Register ("mixExternalAudioFrame", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetMixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
		public abstract void MixExternalAudioFrame (TRTCCloudDef.TRTCAudioFrame p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='muteAllRemoteAudio' and count(parameter)=1]"
		[Register ("muteAllRemoteAudio", "(Z)V", "GetMuteAllRemoteAudio_ZHandler")]
		public abstract void MuteAllRemoteAudio (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='muteAllRemoteVideoStreams' and count(parameter)=1]"
		[Register ("muteAllRemoteVideoStreams", "(Z)V", "GetMuteAllRemoteVideoStreams_ZHandler")]
		public abstract void MuteAllRemoteVideoStreams (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='muteLocalAudio' and count(parameter)=1]"
		[Register ("muteLocalAudio", "(Z)V", "GetMuteLocalAudio_ZHandler")]
		public abstract void MuteLocalAudio (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='muteLocalVideo' and count(parameter)=1]"
		[Register ("muteLocalVideo", "(Z)V", "GetMuteLocalVideo_ZHandler")]
		public abstract void MuteLocalVideo (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='muteRemoteAudio' and count(parameter)=2]"
		[Register ("muteRemoteAudio", "(Ljava/lang/String;Z)V", "GetMuteRemoteAudio_Ljava_lang_String_ZHandler")]
		public abstract void MuteRemoteAudio (string p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='muteRemoteVideoStream' and count(parameter)=2]"
		[Register ("muteRemoteVideoStream", "(Ljava/lang/String;Z)V", "GetMuteRemoteVideoStream_Ljava_lang_String_ZHandler")]
		public abstract void MuteRemoteVideoStream (string p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='pauseAudioEffect' and count(parameter)=1]"
		[Register ("pauseAudioEffect", "(I)V", "GetPauseAudioEffect_IHandler")]
		public abstract void PauseAudioEffect (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='pauseBGM' and count(parameter)=0]"
		[Register ("pauseBGM", "()V", "GetPauseBGMHandler")]
		public abstract void PauseBGM ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='pauseScreenCapture' and count(parameter)=0]"
		[Register ("pauseScreenCapture", "()V", "GetPauseScreenCaptureHandler")]
		public abstract void PauseScreenCapture ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='playAudioEffect' and count(parameter)=1]"
		[Register ("playAudioEffect", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam;)V", "GetPlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_Handler")]
		public abstract void PlayAudioEffect (TRTCCloudDef.TRTCAudioEffectParam p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='playBGM' and count(parameter)=2]"
		[Register ("playBGM", "(Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$BGMNotify;)V", "GetPlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_Handler")]
		public abstract void PlayBGM (string p0, TRTCCloud.IBGMNotify p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='resumeAudioEffect' and count(parameter)=1]"
		[Register ("resumeAudioEffect", "(I)V", "GetResumeAudioEffect_IHandler")]
		public abstract void ResumeAudioEffect (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='resumeBGM' and count(parameter)=0]"
		[Register ("resumeBGM", "()V", "GetResumeBGMHandler")]
		public abstract void ResumeBGM ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='resumeScreenCapture' and count(parameter)=0]"
		[Register ("resumeScreenCapture", "()V", "GetResumeScreenCaptureHandler")]
		public abstract void ResumeScreenCapture ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='selectMotionTmpl' and count(parameter)=1]"
		[Register ("selectMotionTmpl", "(Ljava/lang/String;)V", "GetSelectMotionTmpl_Ljava_lang_String_Handler")]
		public abstract void SelectMotionTmpl (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendCustomAudioData' and count(parameter)=1]"
		[Register ("sendCustomAudioData", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetSendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
		public abstract void SendCustomAudioData (TRTCCloudDef.TRTCAudioFrame p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendCustomCmdMsg' and count(parameter)=4]"
		[Register ("sendCustomCmdMsg", "(I[BZZ)Z", "GetSendCustomCmdMsg_IarrayBZZHandler")]
		public abstract bool SendCustomCmdMsg (int p0, byte[] p1, bool p2, bool p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendCustomVideoData' and count(parameter)=1]"
		[Register ("sendCustomVideoData", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", "GetSendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler")]
		public abstract void SendCustomVideoData (TRTCCloudDef.TRTCVideoFrame p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendCustomVideoData' and count(parameter)=2]"
		[Register ("sendCustomVideoData", "(ILcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", "GetSendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler")]
		public abstract void SendCustomVideoData (int p0, TRTCCloudDef.TRTCVideoFrame p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendSEIMsg' and count(parameter)=2]"
		[Register ("sendSEIMsg", "([BI)Z", "GetSendSEIMsg_arrayBIHandler")]
		public abstract bool SendSEIMsg (byte[] p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAllAudioEffectsVolume' and count(parameter)=1]"
		[Register ("setAllAudioEffectsVolume", "(I)V", "GetSetAllAudioEffectsVolume_IHandler")]
		public abstract void SetAllAudioEffectsVolume (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAudioEffectVolume' and count(parameter)=2]"
		[Register ("setAudioEffectVolume", "(II)V", "GetSetAudioEffectVolume_IIHandler")]
		public abstract void SetAudioEffectVolume (int p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAudioFrameListener' and count(parameter)=1]"
		[Register ("setAudioFrameListener", "(Lcom/tencent/trtc/TRTCCloudListener$TRTCAudioFrameListener;)V", "GetSetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_Handler")]
		public abstract void SetAudioFrameListener (TRTCCloudListener.ITRTCAudioFrameListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAudioQuality' and count(parameter)=1]"
		[Register ("setAudioQuality", "(I)V", "GetSetAudioQuality_IHandler")]
		public abstract void SetAudioQuality (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAudioRoute' and count(parameter)=1]"
		[Register ("setAudioRoute", "(I)V", "GetSetAudioRoute_IHandler")]
		public abstract void SetAudioRoute (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBGMPlayoutVolume' and count(parameter)=1]"
		[Register ("setBGMPlayoutVolume", "(I)V", "GetSetBGMPlayoutVolume_IHandler")]
		public abstract void SetBGMPlayoutVolume (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBGMPosition' and count(parameter)=1]"
		[Register ("setBGMPosition", "(I)I", "GetSetBGMPosition_IHandler")]
		public abstract int SetBGMPosition (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBGMPublishVolume' and count(parameter)=1]"
		[Register ("setBGMPublishVolume", "(I)V", "GetSetBGMPublishVolume_IHandler")]
		public abstract void SetBGMPublishVolume (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBGMVolume' and count(parameter)=1]"
		[Register ("setBGMVolume", "(I)V", "GetSetBGMVolume_IHandler")]
		public abstract void SetBGMVolume (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBeautyStyle' and count(parameter)=4]"
		[Register ("setBeautyStyle", "(IIII)V", "GetSetBeautyStyle_IIIIHandler")]
		public abstract void SetBeautyStyle (int p0, int p1, int p2, int p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setCapturedRawAudioFrameCallbackFormat' and count(parameter)=1]"
		[Register ("setCapturedRawAudioFrameCallbackFormat", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat;)I", "GetSetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler")]
		public abstract int SetCapturedRawAudioFrameCallbackFormat (TRTCCloudDef.TRTCAudioFrameCallbackFormat p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setChinLevel' and count(parameter)=1]"
		[Register ("setChinLevel", "(I)V", "GetSetChinLevel_IHandler")]
		public abstract void SetChinLevel (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setDebugViewMargin' and count(parameter)=2]"
		[Register ("setDebugViewMargin", "(Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$TRTCViewMargin;)V", "GetSetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_Handler")]
		public abstract void SetDebugViewMargin (string p0, TRTCCloud.TRTCViewMargin p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setDefaultStreamRecvMode' and count(parameter)=2]"
		[Register ("setDefaultStreamRecvMode", "(ZZ)V", "GetSetDefaultStreamRecvMode_ZZHandler")]
		public abstract void SetDefaultStreamRecvMode (bool p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setEyeScaleLevel' and count(parameter)=1]"
		[Register ("setEyeScaleLevel", "(I)V", "GetSetEyeScaleLevel_IHandler")]
		public abstract void SetEyeScaleLevel (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFaceShortLevel' and count(parameter)=1]"
		[Register ("setFaceShortLevel", "(I)V", "GetSetFaceShortLevel_IHandler")]
		public abstract void SetFaceShortLevel (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFaceSlimLevel' and count(parameter)=1]"
		[Register ("setFaceSlimLevel", "(I)V", "GetSetFaceSlimLevel_IHandler")]
		public abstract void SetFaceSlimLevel (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFaceVLevel' and count(parameter)=1]"
		[Register ("setFaceVLevel", "(I)V", "GetSetFaceVLevel_IHandler")]
		public abstract void SetFaceVLevel (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFilter' and count(parameter)=1]"
		[Register ("setFilter", "(Landroid/graphics/Bitmap;)V", "GetSetFilter_Landroid_graphics_Bitmap_Handler")]
		public abstract void SetFilter (global::Android.Graphics.Bitmap p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFilterConcentration' and count(parameter)=1]"
		[Register ("setFilterConcentration", "(F)V", "GetSetFilterConcentration_FHandler")]
		public abstract void SetFilterConcentration (float p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFocusPosition' and count(parameter)=2]"
		[Register ("setFocusPosition", "(II)V", "GetSetFocusPosition_IIHandler")]
		public abstract void SetFocusPosition (int p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setGSensorMode' and count(parameter)=1]"
		[Register ("setGSensorMode", "(I)V", "GetSetGSensorMode_IHandler")]
		public abstract void SetGSensorMode (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setGreenScreenFile' and count(parameter)=1]"
		[Register ("setGreenScreenFile", "(Ljava/lang/String;)Z", "GetSetGreenScreenFile_Ljava_lang_String_Handler")]
		public abstract bool SetGreenScreenFile (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setListener' and count(parameter)=1]"
		[Register ("setListener", "(Lcom/tencent/trtc/TRTCCloudListener;)V", "GetSetListener_Lcom_tencent_trtc_TRTCCloudListener_Handler")]
		public abstract void SetListener (TRTCCloudListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setListenerHandler' and count(parameter)=1]"
		[Register ("setListenerHandler", "(Landroid/os/Handler;)V", "GetSetListenerHandler_Landroid_os_Handler_Handler")]
		public abstract void SetListenerHandler (global::Android.OS.Handler p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setLocalProcessedAudioFrameCallbackFormat' and count(parameter)=1]"
		[Register ("setLocalProcessedAudioFrameCallbackFormat", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat;)I", "GetSetLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler")]
		public abstract int SetLocalProcessedAudioFrameCallbackFormat (TRTCCloudDef.TRTCAudioFrameCallbackFormat p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setLocalRenderParams' and count(parameter)=1]"
		[Register ("setLocalRenderParams", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCRenderParams;)V", "GetSetLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_Handler")]
		public abstract void SetLocalRenderParams (TRTCCloudDef.TRTCRenderParams p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setLocalVideoProcessListener' and count(parameter)=3]"
		[Register ("setLocalVideoProcessListener", "(IILcom/tencent/trtc/TRTCCloudListener$TRTCVideoFrameListener;)I", "GetSetLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_Handler")]
		public abstract int SetLocalVideoProcessListener (int p0, int p1, TRTCCloudListener.ITRTCVideoFrameListener p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setLocalVideoRenderListener' and count(parameter)=3]"
		[Register ("setLocalVideoRenderListener", "(IILcom/tencent/trtc/TRTCCloudListener$TRTCVideoRenderListener;)I", "GetSetLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_Handler")]
		public abstract int SetLocalVideoRenderListener (int p0, int p1, TRTCCloudListener.ITRTCVideoRenderListener p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setLocalViewFillMode' and count(parameter)=1]"
		[Register ("setLocalViewFillMode", "(I)V", "GetSetLocalViewFillMode_IHandler")]
		public abstract void SetLocalViewFillMode (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setLocalViewMirror' and count(parameter)=1]"
		[Register ("setLocalViewMirror", "(I)V", "GetSetLocalViewMirror_IHandler")]
		public abstract void SetLocalViewMirror (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setLocalViewRotation' and count(parameter)=1]"
		[Register ("setLocalViewRotation", "(I)V", "GetSetLocalViewRotation_IHandler")]
		public abstract void SetLocalViewRotation (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setMicVolumeOnMixing' and count(parameter)=1]"
		[Register ("setMicVolumeOnMixing", "(I)V", "GetSetMicVolumeOnMixing_IHandler")]
		public abstract void SetMicVolumeOnMixing (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setMixTranscodingConfig' and count(parameter)=1]"
		[Register ("setMixTranscodingConfig", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCTranscodingConfig;)V", "GetSetMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_Handler")]
		public abstract void SetMixTranscodingConfig (TRTCCloudDef.TRTCTranscodingConfig p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setMixedPlayAudioFrameCallbackFormat' and count(parameter)=1]"
		[Register ("setMixedPlayAudioFrameCallbackFormat", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat;)I", "GetSetMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler")]
		public abstract int SetMixedPlayAudioFrameCallbackFormat (TRTCCloudDef.TRTCAudioFrameCallbackFormat p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setMotionMute' and count(parameter)=1]"
		[Register ("setMotionMute", "(Z)V", "GetSetMotionMute_ZHandler")]
		public abstract void SetMotionMute (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setNetworkQosParam' and count(parameter)=1]"
		[Register ("setNetworkQosParam", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCNetworkQosParam;)V", "GetSetNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_Handler")]
		public abstract void SetNetworkQosParam (TRTCCloudDef.TRTCNetworkQosParam p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setNoseSlimLevel' and count(parameter)=1]"
		[Register ("setNoseSlimLevel", "(I)V", "GetSetNoseSlimLevel_IHandler")]
		public abstract void SetNoseSlimLevel (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setPriorRemoteVideoStreamType' and count(parameter)=1]"
		[Register ("setPriorRemoteVideoStreamType", "(I)I", "GetSetPriorRemoteVideoStreamType_IHandler")]
		public abstract int SetPriorRemoteVideoStreamType (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setRemoteAudioVolume' and count(parameter)=2]"
		[Register ("setRemoteAudioVolume", "(Ljava/lang/String;I)V", "GetSetRemoteAudioVolume_Ljava_lang_String_IHandler")]
		public abstract void SetRemoteAudioVolume (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setRemoteRenderParams' and count(parameter)=3]"
		[Register ("setRemoteRenderParams", "(Ljava/lang/String;ILcom/tencent/trtc/TRTCCloudDef$TRTCRenderParams;)V", "GetSetRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_Handler")]
		public abstract void SetRemoteRenderParams (string p0, int p1, TRTCCloudDef.TRTCRenderParams p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setRemoteSubStreamViewFillMode' and count(parameter)=2]"
		[Register ("setRemoteSubStreamViewFillMode", "(Ljava/lang/String;I)V", "GetSetRemoteSubStreamViewFillMode_Ljava_lang_String_IHandler")]
		public abstract void SetRemoteSubStreamViewFillMode (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setRemoteSubStreamViewRotation' and count(parameter)=2]"
		[Register ("setRemoteSubStreamViewRotation", "(Ljava/lang/String;I)V", "GetSetRemoteSubStreamViewRotation_Ljava_lang_String_IHandler")]
		public abstract void SetRemoteSubStreamViewRotation (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setRemoteVideoRenderListener' and count(parameter)=4]"
		[Register ("setRemoteVideoRenderListener", "(Ljava/lang/String;IILcom/tencent/trtc/TRTCCloudListener$TRTCVideoRenderListener;)I", "GetSetRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_Handler")]
		public abstract int SetRemoteVideoRenderListener (string p0, int p1, int p2, TRTCCloudListener.ITRTCVideoRenderListener p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setRemoteVideoStreamType' and count(parameter)=2]"
		[Register ("setRemoteVideoStreamType", "(Ljava/lang/String;I)I", "GetSetRemoteVideoStreamType_Ljava_lang_String_IHandler")]
		public abstract int SetRemoteVideoStreamType (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setRemoteViewFillMode' and count(parameter)=2]"
		[Register ("setRemoteViewFillMode", "(Ljava/lang/String;I)V", "GetSetRemoteViewFillMode_Ljava_lang_String_IHandler")]
		public abstract void SetRemoteViewFillMode (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setRemoteViewRotation' and count(parameter)=2]"
		[Register ("setRemoteViewRotation", "(Ljava/lang/String;I)V", "GetSetRemoteViewRotation_Ljava_lang_String_IHandler")]
		public abstract void SetRemoteViewRotation (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setReverbType' and count(parameter)=1]"
		[Register ("setReverbType", "(I)V", "GetSetReverbType_IHandler")]
		public abstract void SetReverbType (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setSubStreamEncoderParam' and count(parameter)=1]"
		[Register ("setSubStreamEncoderParam", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;)V", "GetSetSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Handler")]
		public abstract void SetSubStreamEncoderParam (TRTCCloudDef.TRTCVideoEncParam p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setSystemVolumeType' and count(parameter)=1]"
		[Register ("setSystemVolumeType", "(I)V", "GetSetSystemVolumeType_IHandler")]
		public abstract void SetSystemVolumeType (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setVideoEncoderMirror' and count(parameter)=1]"
		[Register ("setVideoEncoderMirror", "(Z)V", "GetSetVideoEncoderMirror_ZHandler")]
		public abstract void SetVideoEncoderMirror (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setVideoEncoderParam' and count(parameter)=1]"
		[Register ("setVideoEncoderParam", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;)V", "GetSetVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Handler")]
		public abstract void SetVideoEncoderParam (TRTCCloudDef.TRTCVideoEncParam p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setVideoEncoderRotation' and count(parameter)=1]"
		[Register ("setVideoEncoderRotation", "(I)V", "GetSetVideoEncoderRotation_IHandler")]
		public abstract void SetVideoEncoderRotation (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setVideoMuteImage' and count(parameter)=2]"
		[Register ("setVideoMuteImage", "(Landroid/graphics/Bitmap;I)V", "GetSetVideoMuteImage_Landroid_graphics_Bitmap_IHandler")]
		public abstract void SetVideoMuteImage (global::Android.Graphics.Bitmap p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setVoiceChangerType' and count(parameter)=1]"
		[Register ("setVoiceChangerType", "(I)Z", "GetSetVoiceChangerType_IHandler")]
		public abstract bool SetVoiceChangerType (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setWatermark' and count(parameter)=5]"
		[Register ("setWatermark", "(Landroid/graphics/Bitmap;IFFF)V", "GetSetWatermark_Landroid_graphics_Bitmap_IFFFHandler")]
		public abstract void SetWatermark (global::Android.Graphics.Bitmap p0, int p1, float p2, float p3, float p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setZoom' and count(parameter)=1]"
		[Register ("setZoom", "(I)V", "GetSetZoom_IHandler")]
		public abstract void SetZoom (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='showDebugView' and count(parameter)=1]"
		[Register ("showDebugView", "(I)V", "GetShowDebugView_IHandler")]
		public abstract void ShowDebugView (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='snapshotVideo' and count(parameter)=3]"
		[Register ("snapshotVideo", "(Ljava/lang/String;ILcom/tencent/trtc/TRTCCloudListener$TRTCSnapshotListener;)V", "GetSnapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_Handler")]
		public abstract void SnapshotVideo (string p0, int p1, TRTCCloudListener.ITRTCSnapshotListener p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startAudioRecording' and count(parameter)=1]"
		[Register ("startAudioRecording", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioRecordingParams;)I", "GetStartAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_Handler")]
		public abstract int StartAudioRecording (TRTCCloudDef.TRTCAudioRecordingParams p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startLocalAudio' and count(parameter)=0]"
		[Register ("startLocalAudio", "()V", "GetStartLocalAudioHandler")]
		public abstract void StartLocalAudio ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startLocalAudio' and count(parameter)=1]"
		[Register ("startLocalAudio", "(I)V", "GetStartLocalAudio_IHandler")]
		public abstract void StartLocalAudio (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startLocalPreview' and count(parameter)=2]"
		[Register ("startLocalPreview", "(ZLcom/tencent/rtmp/ui/TXCloudVideoView;)V", "GetStartLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_Handler")]
		public abstract void StartLocalPreview (bool p0, Com.Tencent.Rtmp.UI.TXCloudVideoView p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startLocalRecording' and count(parameter)=1]"
		[Register ("startLocalRecording", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCLocalRecordingParams;)V", "GetStartLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_Handler")]
		public abstract void StartLocalRecording (TRTCCloudDef.TRTCLocalRecordingParams p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startPublishCDNStream' and count(parameter)=1]"
		[Register ("startPublishCDNStream", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCPublishCDNParam;)V", "GetStartPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_Handler")]
		public abstract void StartPublishCDNStream (TRTCCloudDef.TRTCPublishCDNParam p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startPublishing' and count(parameter)=2]"
		[Register ("startPublishing", "(Ljava/lang/String;I)V", "GetStartPublishing_Ljava_lang_String_IHandler")]
		public abstract void StartPublishing (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startRemoteSubStreamView' and count(parameter)=2]"
		[Register ("startRemoteSubStreamView", "(Ljava/lang/String;Lcom/tencent/rtmp/ui/TXCloudVideoView;)V", "GetStartRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_Handler")]
		public abstract void StartRemoteSubStreamView (string p0, Com.Tencent.Rtmp.UI.TXCloudVideoView p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startRemoteView' and count(parameter)=2]"
		[Register ("startRemoteView", "(Ljava/lang/String;Lcom/tencent/rtmp/ui/TXCloudVideoView;)V", "GetStartRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_Handler")]
		public abstract void StartRemoteView (string p0, Com.Tencent.Rtmp.UI.TXCloudVideoView p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startRemoteView' and count(parameter)=3]"
		[Register ("startRemoteView", "(Ljava/lang/String;ILcom/tencent/rtmp/ui/TXCloudVideoView;)V", "GetStartRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_Handler")]
		public abstract void StartRemoteView (string p0, int p1, Com.Tencent.Rtmp.UI.TXCloudVideoView p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startScreenCapture' and count(parameter)=2]"
		[Register ("startScreenCapture", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;Lcom/tencent/trtc/TRTCCloudDef$TRTCScreenShareParams;)V", "GetStartScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_Handler")]
		public abstract void StartScreenCapture (TRTCCloudDef.TRTCVideoEncParam p0, TRTCCloudDef.TRTCScreenShareParams p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='startSpeedTest' and count(parameter)=3]"
		[Register ("startSpeedTest", "(ILjava/lang/String;Ljava/lang/String;)V", "GetStartSpeedTest_ILjava_lang_String_Ljava_lang_String_Handler")]
		public abstract void StartSpeedTest (int p0, string p1, string p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopAllAudioEffects' and count(parameter)=0]"
		[Register ("stopAllAudioEffects", "()V", "GetStopAllAudioEffectsHandler")]
		public abstract void StopAllAudioEffects ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopAllRemoteView' and count(parameter)=0]"
		[Register ("stopAllRemoteView", "()V", "GetStopAllRemoteViewHandler")]
		public abstract void StopAllRemoteView ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopAudioEffect' and count(parameter)=1]"
		[Register ("stopAudioEffect", "(I)V", "GetStopAudioEffect_IHandler")]
		public abstract void StopAudioEffect (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopAudioRecording' and count(parameter)=0]"
		[Register ("stopAudioRecording", "()V", "GetStopAudioRecordingHandler")]
		public abstract void StopAudioRecording ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopBGM' and count(parameter)=0]"
		[Register ("stopBGM", "()V", "GetStopBGMHandler")]
		public abstract void StopBGM ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopLocalAudio' and count(parameter)=0]"
		[Register ("stopLocalAudio", "()V", "GetStopLocalAudioHandler")]
		public abstract void StopLocalAudio ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopLocalPreview' and count(parameter)=0]"
		[Register ("stopLocalPreview", "()V", "GetStopLocalPreviewHandler")]
		public abstract void StopLocalPreview ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopLocalRecording' and count(parameter)=0]"
		[Register ("stopLocalRecording", "()V", "GetStopLocalRecordingHandler")]
		public abstract void StopLocalRecording ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopPublishCDNStream' and count(parameter)=0]"
		[Register ("stopPublishCDNStream", "()V", "GetStopPublishCDNStreamHandler")]
		public abstract void StopPublishCDNStream ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopPublishing' and count(parameter)=0]"
		[Register ("stopPublishing", "()V", "GetStopPublishingHandler")]
		public abstract void StopPublishing ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopRemoteSubStreamView' and count(parameter)=1]"
		[Register ("stopRemoteSubStreamView", "(Ljava/lang/String;)V", "GetStopRemoteSubStreamView_Ljava_lang_String_Handler")]
		public abstract void StopRemoteSubStreamView (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopRemoteView' and count(parameter)=1]"
		[Register ("stopRemoteView", "(Ljava/lang/String;)V", "GetStopRemoteView_Ljava_lang_String_Handler")]
		public abstract void StopRemoteView (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopRemoteView' and count(parameter)=2]"
		[Register ("stopRemoteView", "(Ljava/lang/String;I)V", "GetStopRemoteView_Ljava_lang_String_IHandler")]
		public abstract void StopRemoteView (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopScreenCapture' and count(parameter)=0]"
		[Register ("stopScreenCapture", "()V", "GetStopScreenCaptureHandler")]
		public abstract void StopScreenCapture ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='stopSpeedTest' and count(parameter)=0]"
		[Register ("stopSpeedTest", "()V", "GetStopSpeedTestHandler")]
		public abstract void StopSpeedTest ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='switchCamera' and count(parameter)=0]"
		[Register ("switchCamera", "()V", "GetSwitchCameraHandler")]
		public abstract void SwitchCamera ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='switchRole' and count(parameter)=1]"
		[Register ("switchRole", "(I)V", "GetSwitchRole_IHandler")]
		public abstract void SwitchRole (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='switchRoom' and count(parameter)=1]"
		[Register ("switchRoom", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCSwitchRoomConfig;)V", "GetSwitchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_Handler")]
		public abstract void SwitchRoom (TRTCCloudDef.TRTCSwitchRoomConfig p0);
	} // Com.Tencent.Trtc.TRTCCloud
} // Com.Tencent.Trtc
