/*
 * Lets C# code use a Java class of option constants and the Java parameter classes nested in it,
 * all through JNI. The outer class holds only int and string constants plus the peer plumbing.
 * Each nested class wraps one Java object, and its properties read and write that object's fields
 * through a static JniPeerMembers table. Nothing is cached, so every get and set goes to the Java
 * field. Public constructors create the Java instance with StartCreateInstance, bind it with
 * SetHandle and complete it with FinishCreateInstance. The protected handle constructors wrap Java
 * objects that already exist.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Trtc {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']"
	[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef", DoNotGenerateAcw=true)]
	public class TRTCCloudDef : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_APP_SCENE_AUDIOCALL']"
		[Register ("TRTC_APP_SCENE_AUDIOCALL")]
		public const int TrtcAppSceneAudiocall = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_APP_SCENE_LIVE']"
		[Register ("TRTC_APP_SCENE_LIVE")]
		public const int TrtcAppSceneLive = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_APP_SCENE_VIDEOCALL']"
		[Register ("TRTC_APP_SCENE_VIDEOCALL")]
		public const int TrtcAppSceneVideocall = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_APP_SCENE_VOICE_CHATROOM']"
		[Register ("TRTC_APP_SCENE_VOICE_CHATROOM")]
		public const int TrtcAppSceneVoiceChatroom = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_AUDIO_FRAME_FORMAT_PCM']"
		[Register ("TRTC_AUDIO_FRAME_FORMAT_PCM")]
		public const int TrtcAudioFrameFormatPcm = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_AUDIO_QUALITY_DEFAULT']"
		[Register ("TRTC_AUDIO_QUALITY_DEFAULT")]
		public const int TrtcAudioQualityDefault = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_AUDIO_QUALITY_MUSIC']"
		[Register ("TRTC_AUDIO_QUALITY_MUSIC")]
		public const int TrtcAudioQualityMusic = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_AUDIO_QUALITY_SPEECH']"
		[Register ("TRTC_AUDIO_QUALITY_SPEECH")]
		public const int TrtcAudioQualitySpeech = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_AUDIO_ROUTE_EARPIECE']"
		[Register ("TRTC_AUDIO_ROUTE_EARPIECE")]
		public const int TrtcAudioRouteEarpiece = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_AUDIO_ROUTE_SPEAKER']"
		[Register ("TRTC_AUDIO_ROUTE_SPEAKER")]
		public const int TrtcAudioRouteSpeaker = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_BEAUTY_STYLE_NATURE']"
		[Register ("TRTC_BEAUTY_STYLE_NATURE")]
		public const int TrtcBeautyStyleNature = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_BEAUTY_STYLE_PITU']"
		[Register ("TRTC_BEAUTY_STYLE_PITU")]
		public const int TrtcBeautyStylePitu = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_BEAUTY_STYLE_SMOOTH']"
		[Register ("TRTC_BEAUTY_STYLE_SMOOTH")]
		public const int TrtcBeautyStyleSmooth = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_DEBUG_VIEW_LEVEL_ALL']"
		[Register ("TRTC_DEBUG_VIEW_LEVEL_ALL")]
		public const int TrtcDebugViewLevelAll = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_DEBUG_VIEW_LEVEL_GONE']"
		[Register ("TRTC_DEBUG_VIEW_LEVEL_GONE")]
		public const int TrtcDebugViewLevelGone = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_DEBUG_VIEW_LEVEL_STATUS']"
		[Register ("TRTC_DEBUG_VIEW_LEVEL_STATUS")]
		public const int TrtcDebugViewLevelStatus = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_GSENSOR_MODE_DISABLE']"
		[Register ("TRTC_GSENSOR_MODE_DISABLE")]
		public const int TrtcGsensorModeDisable = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_GSENSOR_MODE_UIAUTOLAYOUT']"
		[Register ("TRTC_GSENSOR_MODE_UIAUTOLAYOUT")]
		public const int TrtcGsensorModeUiautolayout = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_GSENSOR_MODE_UIFIXLAYOUT']"
		[Register ("TRTC_GSENSOR_MODE_UIFIXLAYOUT")]
		public const int TrtcGsensorModeUifixlayout = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_LOG_LEVEL_DEBUG']"
		[Register ("TRTC_LOG_LEVEL_DEBUG")]
		public const int TrtcLogLevelDebug = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_LOG_LEVEL_ERROR']"
		[Register ("TRTC_LOG_LEVEL_ERROR")]
		public const int TrtcLogLevelError = (int) (4);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_LOG_LEVEL_FATAL']"
		[Register ("TRTC_LOG_LEVEL_FATAL")]
		public const int TrtcLogLevelFatal = (int) (5);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_LOG_LEVEL_INFO']"
		[Register ("TRTC_LOG_LEVEL_INFO")]
		public const int TrtcLogLevelInfo = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_LOG_LEVEL_NULL']"
		[Register ("TRTC_LOG_LEVEL_NULL")]
		public const int TrtcLogLevelNull = (int) (6);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_LOG_LEVEL_VERBOSE']"
		[Register ("TRTC_LOG_LEVEL_VERBOSE")]
		public const int TrtcLogLevelVerbose = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_LOG_LEVEL_WARN']"
		[Register ("TRTC_LOG_LEVEL_WARN")]
		public const int TrtcLogLevelWarn = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_MixInputType_AudioVideo']"
		[Register ("TRTC_MixInputType_AudioVideo")]
		public const int TRTCMixInputTypeAudioVideo = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_MixInputType_PureAudio']"
		[Register ("TRTC_MixInputType_PureAudio")]
		public const int TRTCMixInputTypePureAudio = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_MixInputType_PureVideo']"
		[Register ("TRTC_MixInputType_PureVideo")]
		public const int TRTCMixInputTypePureVideo = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_MixInputType_Undefined']"
		[Register ("TRTC_MixInputType_Undefined")]
		public const int TRTCMixInputTypeUndefined = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_QUALITY_Bad']"
		[Register ("TRTC_QUALITY_Bad")]
		public const int TRTCQUALITYBad = (int) (4);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_QUALITY_Down']"
		[Register ("TRTC_QUALITY_Down")]
		public const int TRTCQUALITYDown = (int) (6);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_QUALITY_Excellent']"
		[Register ("TRTC_QUALITY_Excellent")]
		public const int TRTCQUALITYExcellent = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_QUALITY_Good']"
		[Register ("TRTC_QUALITY_Good")]
		public const int TRTCQUALITYGood = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_QUALITY_Poor']"
		[Register ("TRTC_QUALITY_Poor")]
		public const int TRTCQUALITYPoor = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_QUALITY_UNKNOWN']"
		[Register ("TRTC_QUALITY_UNKNOWN")]
		public const int TrtcQualityUnknown = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_QUALITY_Vbad']"
		[Register ("TRTC_QUALITY_Vbad")]
		public const int TRTCQUALITYVbad = (int) (5);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_RECORD_TYPE_AUDIO']"
		[Register ("TRTC_RECORD_TYPE_AUDIO")]
		public const int TrtcRecordTypeAudio = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_RECORD_TYPE_BOTH']"
		[Register ("TRTC_RECORD_TYPE_BOTH")]
		public const int TrtcRecordTypeBoth = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_RECORD_TYPE_VIDEO']"
		[Register ("TRTC_RECORD_TYPE_VIDEO")]
		public const int TrtcRecordTypeVideo = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_REVERB_TYPE_0']"
		[Register ("TRTC_REVERB_TYPE_0")]
		public const int TrtcReverbType0 = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_REVERB_TYPE_1']"
		[Register ("TRTC_REVERB_TYPE_1")]
		public const int TrtcReverbType1 = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_REVERB_TYPE_2']"
		[Register ("TRTC_REVERB_TYPE_2")]
		public const int TrtcReverbType2 = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_REVERB_TYPE_3']"
		[Register ("TRTC_REVERB_TYPE_3")]
		public const int TrtcReverbType3 = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_REVERB_TYPE_4']"
		[Register ("TRTC_REVERB_TYPE_4")]
		public const int TrtcReverbType4 = (int) (4);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_REVERB_TYPE_5']"
		[Register ("TRTC_REVERB_TYPE_5")]
		public const int TrtcReverbType5 = (int) (5);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_REVERB_TYPE_6']"
		[Register ("TRTC_REVERB_TYPE_6")]
		public const int TrtcReverbType6 = (int) (6);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_REVERB_TYPE_7']"
		[Register ("TRTC_REVERB_TYPE_7")]
		public const int TrtcReverbType7 = (int) (7);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_SDK_VERSION']"
		[Register ("TRTC_SDK_VERSION")]
		public const string TrtcSdkVersion = (string) ("8.5.10026");

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_TranscodingConfigMode_Manual']"
		[Register ("TRTC_TranscodingConfigMode_Manual")]
		public const int TRTCTranscodingConfigModeManual = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_TranscodingConfigMode_Template_PresetLayout']"
		[Register ("TRTC_TranscodingConfigMode_Template_PresetLayout")]
		public const int TRTCTranscodingConfigModeTemplatePresetLayout = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_TranscodingConfigMode_Template_PureAudio']"
		[Register ("TRTC_TranscodingConfigMode_Template_PureAudio")]
		public const int TRTCTranscodingConfigModeTemplatePureAudio = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_TranscodingConfigMode_Template_ScreenSharing']"
		[Register ("TRTC_TranscodingConfigMode_Template_ScreenSharing")]
		public const int TRTCTranscodingConfigModeTemplateScreenSharing = (int) (4);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_TranscodingConfigMode_Unknown']"
		[Register ("TRTC_TranscodingConfigMode_Unknown")]
		public const int TRTCTranscodingConfigModeUnknown = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_BUFFER_TYPE_BYTE_ARRAY']"
		[Register ("TRTC_VIDEO_BUFFER_TYPE_BYTE_ARRAY")]
		public const int TrtcVideoBufferTypeByteArray = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_BUFFER_TYPE_BYTE_BUFFER']"
		[Register ("TRTC_VIDEO_BUFFER_TYPE_BYTE_BUFFER")]
		public const int TrtcVideoBufferTypeByteBuffer = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_BUFFER_TYPE_TEXTURE']"
		[Register ("TRTC_VIDEO_BUFFER_TYPE_TEXTURE")]
		public const int TrtcVideoBufferTypeTexture = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_BUFFER_TYPE_UNKNOWN']"
		[Register ("TRTC_VIDEO_BUFFER_TYPE_UNKNOWN")]
		public const int TrtcVideoBufferTypeUnknown = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_MIRROR_TYPE_AUTO']"
		[Register ("TRTC_VIDEO_MIRROR_TYPE_AUTO")]
		public const int TrtcVideoMirrorTypeAuto = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_MIRROR_TYPE_DISABLE']"
		[Register ("TRTC_VIDEO_MIRROR_TYPE_DISABLE")]
		public const int TrtcVideoMirrorTypeDisable = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_MIRROR_TYPE_ENABLE']"
		[Register ("TRTC_VIDEO_MIRROR_TYPE_ENABLE")]
		public const int TrtcVideoMirrorTypeEnable = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_PIXEL_FORMAT_I420']"
		[Register ("TRTC_VIDEO_PIXEL_FORMAT_I420")]
		public const int TrtcVideoPixelFormatI420 = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_PIXEL_FORMAT_NV21']"
		[Register ("TRTC_VIDEO_PIXEL_FORMAT_NV21")]
		public const int TrtcVideoPixelFormatNv21 = (int) (4);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_PIXEL_FORMAT_RGBA']"
		[Register ("TRTC_VIDEO_PIXEL_FORMAT_RGBA")]
		public const int TrtcVideoPixelFormatRgba = (int) (5);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_PIXEL_FORMAT_TEXTURE_EXTERNAL_OES']"
		[Register ("TRTC_VIDEO_PIXEL_FORMAT_TEXTURE_EXTERNAL_OES")]
		public const int TrtcVideoPixelFormatTextureExternalOes = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_PIXEL_FORMAT_Texture_2D']"
		[Register ("TRTC_VIDEO_PIXEL_FORMAT_Texture_2D")]
		public const int TRTCVIDEOPIXELFORMATTexture2D = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_PIXEL_FORMAT_UNKNOWN']"
		[Register ("TRTC_VIDEO_PIXEL_FORMAT_UNKNOWN")]
		public const int TrtcVideoPixelFormatUnknown = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_QOS_PREFERENCE_CLEAR']"
		[Register ("TRTC_VIDEO_QOS_PREFERENCE_CLEAR")]
		public const int TrtcVideoQosPreferenceClear = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_QOS_PREFERENCE_SMOOTH']"
		[Register ("TRTC_VIDEO_QOS_PREFERENCE_SMOOTH")]
		public const int TrtcVideoQosPreferenceSmooth = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RENDER_MODE_FILL']"
		[Register ("TRTC_VIDEO_RENDER_MODE_FILL")]
		public const int TrtcVideoRenderModeFill = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RENDER_MODE_FIT']"
		[Register ("TRTC_VIDEO_RENDER_MODE_FIT")]
		public const int TrtcVideoRenderModeFit = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_120_120']"
		[Register ("TRTC_VIDEO_RESOLUTION_120_120")]
		public const int TrtcVideoResolution120120 = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_1280_720']"
		[Register ("TRTC_VIDEO_RESOLUTION_1280_720")]
		public const int TrtcVideoResolution1280720 = (int) (112);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_160_120']"
		[Register ("TRTC_VIDEO_RESOLUTION_160_120")]
		public const int TrtcVideoResolution160120 = (int) (50);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_160_160']"
		[Register ("TRTC_VIDEO_RESOLUTION_160_160")]
		public const int TrtcVideoResolution160160 = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_160_90']"
		[Register ("TRTC_VIDEO_RESOLUTION_160_90")]
		public const int TrtcVideoResolution16090 = (int) (100);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_1920_1080']"
		[Register ("TRTC_VIDEO_RESOLUTION_1920_1080")]
		public const int TrtcVideoResolution19201080 = (int) (114);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_240_180']"
		[Register ("TRTC_VIDEO_RESOLUTION_240_180")]
		public const int TrtcVideoResolution240180 = (int) (52);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_256_144']"
		[Register ("TRTC_VIDEO_RESOLUTION_256_144")]
		public const int TrtcVideoResolution256144 = (int) (102);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_270_270']"
		[Register ("TRTC_VIDEO_RESOLUTION_270_270")]
		public const int TrtcVideoResolution270270 = (int) (5);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_280_210']"
		[Register ("TRTC_VIDEO_RESOLUTION_280_210")]
		public const int TrtcVideoResolution280210 = (int) (54);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_320_180']"
		[Register ("TRTC_VIDEO_RESOLUTION_320_180")]
		public const int TrtcVideoResolution320180 = (int) (104);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_320_240']"
		[Register ("TRTC_VIDEO_RESOLUTION_320_240")]
		public const int TrtcVideoResolution320240 = (int) (56);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_400_300']"
		[Register ("TRTC_VIDEO_RESOLUTION_400_300")]
		public const int TrtcVideoResolution400300 = (int) (58);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_480_270']"
		[Register ("TRTC_VIDEO_RESOLUTION_480_270")]
		public const int TrtcVideoResolution480270 = (int) (106);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_480_360']"
		[Register ("TRTC_VIDEO_RESOLUTION_480_360")]
		public const int TrtcVideoResolution480360 = (int) (60);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_480_480']"
		[Register ("TRTC_VIDEO_RESOLUTION_480_480")]
		public const int TrtcVideoResolution480480 = (int) (7);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_640_360']"
		[Register ("TRTC_VIDEO_RESOLUTION_640_360")]
		public const int TrtcVideoResolution640360 = (int) (108);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_640_480']"
		[Register ("TRTC_VIDEO_RESOLUTION_640_480")]
		public const int TrtcVideoResolution640480 = (int) (62);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_960_540']"
		[Register ("TRTC_VIDEO_RESOLUTION_960_540")]
		public const int TrtcVideoResolution960540 = (int) (110);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_960_720']"
		[Register ("TRTC_VIDEO_RESOLUTION_960_720")]
		public const int TrtcVideoResolution960720 = (int) (64);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_MODE_LANDSCAPE']"
		[Register ("TRTC_VIDEO_RESOLUTION_MODE_LANDSCAPE")]
		public const int TrtcVideoResolutionModeLandscape = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_RESOLUTION_MODE_PORTRAIT']"
		[Register ("TRTC_VIDEO_RESOLUTION_MODE_PORTRAIT")]
		public const int TrtcVideoResolutionModePortrait = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_ROTATION_0']"
		[Register ("TRTC_VIDEO_ROTATION_0")]
		public const int TrtcVideoRotation0 = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_ROTATION_180']"
		[Register ("TRTC_VIDEO_ROTATION_180")]
		public const int TrtcVideoRotation180 = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_ROTATION_270']"
		[Register ("TRTC_VIDEO_ROTATION_270")]
		public const int TrtcVideoRotation270 = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_ROTATION_90']"
		[Register ("TRTC_VIDEO_ROTATION_90")]
		public const int TrtcVideoRotation90 = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_STREAM_TYPE_BIG']"
		[Register ("TRTC_VIDEO_STREAM_TYPE_BIG")]
		public const int TrtcVideoStreamTypeBig = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_STREAM_TYPE_SMALL']"
		[Register ("TRTC_VIDEO_STREAM_TYPE_SMALL")]
		public const int TrtcVideoStreamTypeSmall = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VIDEO_STREAM_TYPE_SUB']"
		[Register ("TRTC_VIDEO_STREAM_TYPE_SUB")]
		public const int TrtcVideoStreamTypeSub = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_0']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_0")]
		public const int TrtcVoiceChangerType0 = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_1']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_1")]
		public const int TrtcVoiceChangerType1 = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_10']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_10")]
		public const int TrtcVoiceChangerType10 = (int) (10);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_11']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_11")]
		public const int TrtcVoiceChangerType11 = (int) (11);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_2']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_2")]
		public const int TrtcVoiceChangerType2 = (int) (2);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_3']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_3")]
		public const int TrtcVoiceChangerType3 = (int) (3);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_4']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_4")]
		public const int TrtcVoiceChangerType4 = (int) (4);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_5']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_5")]
		public const int TrtcVoiceChangerType5 = (int) (5);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_6']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_6")]
		public const int TrtcVoiceChangerType6 = (int) (6);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_7']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_7")]
		public const int TrtcVoiceChangerType7 = (int) (7);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_8']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_8")]
		public const int TrtcVoiceChangerType8 = (int) (8);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTC_VOICE_CHANGER_TYPE_9']"
		[Register ("TRTC_VOICE_CHANGER_TYPE_9")]
		public const int TrtcVoiceChangerType9 = (int) (9);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='VIDEO_QOS_CONTROL_CLIENT']"
		[Register ("VIDEO_QOS_CONTROL_CLIENT")]
		public const int VideoQosControlClient = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='VIDEO_QOS_CONTROL_SERVER']"
		[Register ("VIDEO_QOS_CONTROL_SERVER")]
		public const int VideoQosControlServer = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCAudioSampleRate16000']"
		[Register ("TRTCAudioSampleRate16000")]
		public const int TRTCAudioSampleRate16000 = (int) (16000);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCAudioSampleRate32000']"
		[Register ("TRTCAudioSampleRate32000")]
		public const int TRTCAudioSampleRate32000 = (int) (32000);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCAudioSampleRate44100']"
		[Register ("TRTCAudioSampleRate44100")]
		public const int TRTCAudioSampleRate44100 = (int) (44100);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCAudioSampleRate48000']"
		[Register ("TRTCAudioSampleRate48000")]
		public const int TRTCAudioSampleRate48000 = (int) (48000);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCRoleAnchor']"
		[Register ("TRTCRoleAnchor")]
		public const int TRTCRoleAnchor = (int) (20);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCRoleAudience']"
		[Register ("TRTCRoleAudience")]
		public const int TRTCRoleAudience = (int) (21);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCSystemVolumeTypeAuto']"
		[Register ("TRTCSystemVolumeTypeAuto")]
		public const int TRTCSystemVolumeTypeAuto = (int) (0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCSystemVolumeTypeMedia']"
		[Register ("TRTCSystemVolumeTypeMedia")]
		public const int TRTCSystemVolumeTypeMedia = (int) (1);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/field[@name='TRTCSystemVolumeTypeVOIP']"
		[Register ("TRTCSystemVolumeTypeVOIP")]
		public const int TRTCSystemVolumeTypeVOIP = (int) (2);
		/// <summary>
		/// Returns the raw JNI handle of the Java class that _members found by name. The handle
		/// stays owned by _members, so callers must not delete it. The constants above are C# const
		/// values, which the compiler writes into every calling assembly. Changing one here
		/// therefore has no effect on code built against the old value until that code is rebuilt.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// These three overrides make the base Java.Lang.Object use this class's peer table instead
		/// of the one for java.lang.Object, so lookups it makes resolve against this Java class.
		/// The two attributes only hide the member from the debugger and from the editor.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the same class handle as class_ref. Together with ThresholdType, it gives the
		/// base class a bound class to compare against the instance's runtime type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is the typeof argument passed to the _members initializer, here
		/// TRTCCloudDef. A managed subclass instance therefore still reports this class, not
		/// GetType().
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. transfer tells the base
		/// class whether to take over the given reference (TransferLocalRef, TransferGlobalRef) or
		/// leave the caller's reference alone (DoNotTransfer).
		/// </summary>
		protected TRTCCloudDef (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef']/constructor[@name='TRTCCloudDef' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TRTCCloudDef () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given IntPtr.Zero, so Handle is normally still zero here.
			// It is non-zero only if a handle was attached during base construction, and returning
			// then keeps a second Java instance from being made for the same managed object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() rather than typeof(TRTCCloudDef) lets a managed subclass be
				// created as its own Java type. The null argument pointer matches the empty "()V"
				// signature.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef hands the local reference from StartCreateInstance over to this
				// object, which keeps its own lasting reference from then on. The local in __o
				// must not be used or deleted after this call.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs only after SetHandle, so creation completes on a Java instance already tied
				// to this managed object. The signature string must be the same one given to
				// StartCreateInstance, or the two halves would describe different constructors.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// One peer table per bound class, keyed by the JNI name (slashes in place of package dots)
		/// and the managed type. Every field accessor, constructor and handle property in this
		/// class resolves through it. A wrong name or type here fails at run time, not at compile
		/// time.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef", typeof (TRTCCloudDef));
		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioEffectParam']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam", DoNotGenerateAcw=true)]
		public class TRTCAudioEffectParam : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioEffectParam']/field[@name='effectId']"
			[Register ("effectId")]
			public int EffectId {
				get {
					int __v = _members.InstanceFields.GetInt32Value ("effectId.I", this);
					return __v;
				}
				// Writes the int straight into the Java field. A primitive needs no local
				// reference, so the finally block has nothing to release.
				set {
					try {
						_members.InstanceFields.SetValue ("effectId.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioEffectParam']/field[@name='loopCount']"
			[Register ("loopCount")]
			public int LoopCount {
				// Same live read as EffectId, through its own "loopCount.I" key, so the two values
				// come from two separate JNI calls.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("loopCount.I", this);
					return __v;
				}
				// No range check happens here: zero, negative and very large counts all reach the
				// Java field unchanged. For example, setting -1 stores -1.
				set {
					try {
						_members.InstanceFields.SetValue ("loopCount.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioEffectParam']/field[@name='path']"
			[Register ("path")]
			public string? Path {
				// GetObjectValue returns a local reference to the Java string. TransferLocalRef
				// makes GetString take that reference and free it once the .NET string is built,
				// so repeated reads do not pile up local references.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("path.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// NewString creates a Java string holding value and returns a local reference to
				// it. SetValue stores the string in the field, and the finally block then drops
				// the local reference, even when SetValue throws.
				set {
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("path.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Deleting the local reference does not free the string, because the Java
						// field now refers to it. Skipping this delete would fill the thread's
						// local reference table when the setter is called in a loop.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioEffectParam']/field[@name='publish']"
			[Register ("publish")]
			public bool Publish {
				// Z is the JNI descriptor for boolean, and GetBooleanValue maps the Java boolean
				// straight onto a C# bool.
				get {
					bool __v = _members.InstanceFields.GetBooleanValue ("publish.Z", this);
					return __v;
				}
				// true and false map one to one onto Java's boolean. There is no third value, so
				// this field cannot express that no choice was made.
				set {
					try {
						_members.InstanceFields.SetValue ("publish.Z", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioEffectParam']/field[@name='volume']"
			[Register ("volume")]
			public int Volume {
				// Volume is a plain int read live from the Java object. The managed property
				// neither scales nor checks it.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("volume.I", this);
					return __v;
				}
				// Written exactly as given: setting 150 stores 150, and setting -5 stores -5.
				// Nothing on the managed side clamps it.
				set {
					try {
						_members.InstanceFields.SetValue ("volume.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Each nested class has its own class_ref, read from its own _members, so this handle
			/// is the nested Java class and not the outer one.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base-class code at this nested class's peer table. Without this override,
			/// lookups made through JniPeerMembers would not reach this class's fields.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref. Paired with ThresholdType, it marks this class as the
			/// bound type the base class compares an instance's runtime type against.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Fixed by the _members initializer to typeof(TRTCCloudDef.TRTCAudioEffectParam), so a
			/// managed subclass still reports this type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used to wrap a Java instance of this class that already exists, so no new Java
			/// object is created and no Java constructor runs.
			/// </summary>
			protected TRTCAudioEffectParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioEffectParam']/constructor[@name='TRTCCloudDef.TRTCAudioEffectParam' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
			[Register (".ctor", "(ILjava/lang/String;)V", "")]
			public unsafe TRTCAudioEffectParam (int p0, string? p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// This check must stay ahead of NewString. If it came after, the early return
				// would skip the try/finally and leave the new string's local reference undeleted.
				if (Handle != IntPtr.Zero)
					return;

				// Converted before the try so that the finally block always has a reference to
				// delete. The local reference lives only as long as this constructor call.
				var __p1 = JNIEnv.NewString (p1);
				try {
					// Two slots, filled in the order of the (ILjava/lang/String;)V descriptor:
					// slot 0 takes the int p0 and slot 1 takes the string reference for p1. A
					// count or order that differs from the descriptor would hand Java mismatched
					// arguments.
					var __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (p0);
					__args [1] = new JniArgumentValue (__p1);
					// The same args block goes to both creation calls, so it must stay valid until
					// FinishCreateInstance returns. Stack memory from stackalloc lasts until this
					// constructor exits, which covers both calls.
					var __o = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;)V", GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;)V", this, __args);
				} finally {
					// Freed only after both creation calls, because the string reference in the
					// args block has to stay valid while Java runs the constructor. A Java field
					// that stored the string keeps it alive on its own.
					JNIEnv.DeleteLocalRef (__p1);
				}
			}

			/// <summary>
			/// Nested Java classes use $ in their JNI binary name, so this key is the outer class
			/// name plus "$TRTCAudioEffectParam". typeof names the managed type this table serves.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam", typeof (TRTCCloudDef.TRTCAudioEffectParam));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrame']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCAudioFrame", DoNotGenerateAcw=true)]
		public class TRTCAudioFrame : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrame']/field[@name='channel']"
			[Register ("channel")]
			public int Channel {
				// The frame's four fields are separate Java fields, each reached through its own
				// JNI call. Reading channel, data, sampleRate and timestamp one after another is
				// therefore not an atomic snapshot if Java changes the frame in between.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("channel.I", this);
					return __v;
				}
				// Stored as given, with no check that it agrees with the data length or the sample
				// rate.
				set {
					try {
						_members.InstanceFields.SetValue ("channel.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrame']/field[@name='data']"
			[Register ("data")]
			public global::System.Collections.Generic.IList<byte>? Data {
				// "[B" is the JNI descriptor for a Java byte array. FromJniHandle takes over the
				// local reference from GetObjectValue and returns the array as an IList<byte>. To
				// put new bytes into the frame, assign a whole list through the setter.
				get {
					return global::Android.Runtime.JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("data.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// ToLocalJniHandle builds a Java byte array from value and returns a local
				// reference to it. The field takes the array, so the local reference can be
				// dropped in the finally block.
				set {
					var __ev = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("data.[B", this, new JniObjectReference (__ev));
					} finally {
						// Runs even when SetValue throws, so a failed assignment still releases
						// the temporary array reference.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrame']/field[@name='sampleRate']"
			[Register ("sampleRate")]
			public int SampleRate {
				// Holds whatever int is written. The outer class names 16000, 32000, 44100 and
				// 48000 as sample-rate constants, and unlike most constants there, each value
				// equals the number in its name.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("sampleRate.I", this);
					return __v;
				}
				// No check against the sample-rate constants: 22050 would be stored just as
				// readily as 48000.
				set {
					try {
						_members.InstanceFields.SetValue ("sampleRate.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrame']/field[@name='timestamp']"
			[Register ("timestamp")]
			public long Timestamp {
				// J is the JNI descriptor for long, so the full 64-bit value crosses unchanged.
				// Values above 2147483647 would not survive being kept in an int instead.
				get {
					long __v = _members.InstanceFields.GetInt64Value ("timestamp.J", this);
					return __v;
				}
				// Writes all 64 bits. Negative values are stored as they are.
				set {
					try {
						_members.InstanceFields.SetValue ("timestamp.J", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for this frame type, taken from its own _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns this class's table, so base-class lookups resolve against the frame class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same class handle as class_ref, reported for the base class's type comparison.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed type recorded in _members for the frame class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java frame. Whether this peer owns the reference afterwards
			/// depends on transfer.
			/// </summary>
			protected TRTCAudioFrame (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrame']/constructor[@name='TRTCCloudDef.TRTCAudioFrame' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCAudioFrame () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already attached, so one managed object never
				// gets two Java frames.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Starts creating a Java frame through the no-argument signature. GetType()
					// lets a subclass map to its own Java type.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					// The new instance's local reference becomes this object's handle, and this
					// object takes ownership of it.
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation after the handle is bound; the "()V" signature matches
					// the one passed to StartCreateInstance.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the nested frame class, keyed by its $-separated JNI name.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCAudioFrame", typeof (TRTCCloudDef.TRTCAudioFrame));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrameCallbackFormat']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat", DoNotGenerateAcw=true)]
		public class TRTCAudioFrameCallbackFormat : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrameCallbackFormat']/field[@name='channel']"
			[Register ("channel")]
			public int Channel {
				// Three int fields (channel, sampleRate, samplesPerCall), each read live from the
				// Java object. The format has no byte array of its own.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("channel.I", this);
					return __v;
				}
				// Any int is accepted, including 0 and negatives; nothing checks it against the
				// other two fields.
				set {
					try {
						_members.InstanceFields.SetValue ("channel.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrameCallbackFormat']/field[@name='sampleRate']"
			[Register ("sampleRate")]
			public int SampleRate {
				// Read through its own "sampleRate.I" key. The outer class's sample-rate constants
				// equal their names, for example TRTCAudioSampleRate44100 is 44100.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("sampleRate.I", this);
					return __v;
				}
				// Written unchecked. A value other than the named sample-rate constants is stored
				// just the same.
				set {
					try {
						_members.InstanceFields.SetValue ("sampleRate.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrameCallbackFormat']/field[@name='samplesPerCall']"
			[Register ("samplesPerCall")]
			public int SamplesPerCall {
				// Plain int read live. The managed code does not derive it from the other two
				// fields.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("samplesPerCall.I", this);
					return __v;
				}
				// Stored as given. For example, 960 stays 960, with no rounding or division by the
				// channel count.
				set {
					try {
						_members.InstanceFields.SetValue ("samplesPerCall.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the callback format class, held by its own _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the base class at this class's peer table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref, used by the base class's threshold comparison.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Returns the managed type passed to _members, not the instance's runtime type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java format object that already exists. No Java constructor runs on this
			/// path.
			/// </summary>
			protected TRTCAudioFrameCallbackFormat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioFrameCallbackFormat']/constructor[@name='TRTCCloudDef.TRTCAudioFrameCallbackFormat' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCAudioFrameCallbackFormat () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Early exit so that a handle attached during base construction is not replaced by
				// a second Java instance.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation: the null argument block matches "()V".
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					// Binds the new Java instance to this object before creation completes.
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Must follow SetHandle and reuse the same signature string, or the two halves
					// of creation would not match.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the callback format class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat", typeof (TRTCCloudDef.TRTCAudioFrameCallbackFormat));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioRecordingParams']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCAudioRecordingParams", DoNotGenerateAcw=true)]
		public class TRTCAudioRecordingParams : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioRecordingParams']/field[@name='filePath']"
			[Register ("filePath")]
			public string? FilePath {
				// The only field of this class is a Java string, read through GetObjectValue and
				// turned into a .NET string. TransferLocalRef lets GetString free the local
				// reference it was handed.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("filePath.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// NewString creates the Java string and a local reference. The field keeps the
				// string itself, and only the local reference is dropped afterwards.
				set {
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("filePath.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Releases the temporary reference whether or not SetValue succeeded, so
						// repeated assignments do not grow the local reference table.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}
			/// <summary>
			/// Class handle for the recording parameters class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns this class's table so that base lookups resolve here.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same class handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type from the _members initializer.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object, with ownership of the reference decided by transfer.
			/// </summary>
			protected TRTCAudioRecordingParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCAudioRecordingParams']/constructor[@name='TRTCCloudDef.TRTCAudioRecordingParams' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCAudioRecordingParams () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a handle is already set, so no second Java object is made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Creates the Java instance through its no-argument constructor signature.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					// Takes ownership of the local reference as this object's handle.
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation after the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the recording parameters class, keyed by its $-separated JNI name.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCAudioRecordingParams", typeof (TRTCCloudDef.TRTCAudioRecordingParams));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCLocalRecordingParams']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCLocalRecordingParams", DoNotGenerateAcw=true)]
		public class TRTCLocalRecordingParams : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCLocalRecordingParams']/field[@name='filePath']"
			[Register ("filePath")]
			public string? FilePath {
				// String field read live. TransferLocalRef hands the local reference to GetString,
				// which frees it after conversion.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("filePath.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// The local reference from NewString exists only for this assignment. The field
				// holds the Java string after SetValue.
				set {
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("filePath.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Released in finally so that an exception from SetValue does not leave
						// the local reference behind.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCLocalRecordingParams']/field[@name='interval']"
			[Register ("interval")]
			public int Interval {
				// Plain int read through "interval.I". Nothing converts its unit on the managed
				// side.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("interval.I", this);
					return __v;
				}
				// No range check: 0 and negative values are written as they are.
				set {
					try {
						_members.InstanceFields.SetValue ("interval.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCLocalRecordingParams']/field[@name='recordType']"
			[Register ("recordType")]
			public int RecordType {
				// Plain int read live. The outer class's TrtcRecordType constants are 0, 1 and 2
				// (audio, video, both); this property does not limit it to them.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("recordType.I", this);
					return __v;
				}
				// Any int is stored. Setting 3, which is not one of the record-type constants,
				// still succeeds on the managed side.
				set {
					try {
						_members.InstanceFields.SetValue ("recordType.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the local recording parameters class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref, for the base class's threshold comparison.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java object that already exists instead of creating one.
			/// </summary>
			protected TRTCLocalRecordingParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCLocalRecordingParams']/constructor[@name='TRTCCloudDef.TRTCLocalRecordingParams' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCLocalRecordingParams () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Starts no-argument creation for the runtime type.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation after SetHandle has tied the instance to this object.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the local recording parameters class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCLocalRecordingParams", typeof (TRTCCloudDef.TRTCLocalRecordingParams));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCMixUser", DoNotGenerateAcw=true)]
		public class TRTCMixUser : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='height']"
			[Register ("height")]
			public int Height {
				// A mix user has ten fields: strings for the room and user, ints for position,
				// size, layer and stream, and two ways of marking input. Each property is its own
				// JNI round trip, so setting all ten makes ten separate calls.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("height.I", this);
					return __v;
				}
				// Stored as given; width and height are not checked against each other or against
				// any canvas size.
				set {
					try {
						_members.InstanceFields.SetValue ("height.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='inputType']"
			[Register ("inputType")]
			public int InputType {
				// Plain int read live. The outer class's MixInputType constants run from 0
				// (Undefined) to 3 (PureAudio); this property does not restrict it to them.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("inputType.I", this);
					return __v;
				}
				// Writing inputType does not touch pureAudio, so the two fields can hold values
				// that disagree; nothing here keeps them in step.
				set {
					try {
						_members.InstanceFields.SetValue ("inputType.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='pureAudio']"
			[Register ("pureAudio")]
			public bool PureAudio {
				// Boolean read through "pureAudio.Z", independent of the inputType field.
				get {
					bool __v = _members.InstanceFields.GetBooleanValue ("pureAudio.Z", this);
					return __v;
				}
				// Changing this does not update inputType; each setter writes only its own Java
				// field.
				set {
					try {
						_members.InstanceFields.SetValue ("pureAudio.Z", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='roomId']"
			[Register ("roomId")]
			public string? RoomId {
				// String field read through GetString, which takes over and frees the local
				// reference.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("roomId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates the Java string; the finally block drops only the temporary local
					// reference.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("roomId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Runs even if SetValue throws, so the local reference is never left
						// behind.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='streamType']"
			[Register ("streamType")]
			public int StreamType {
				// Plain int read live. The outer class names TrtcVideoStreamTypeBig 0,
				// TrtcVideoStreamTypeSmall 1 and TrtcVideoStreamTypeSub 2 for stream types.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("streamType.I", this);
					return __v;
				}
				// Any int is written, including values outside 0 to 2.
				set {
					try {
						_members.InstanceFields.SetValue ("streamType.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='userId']"
			[Register ("userId")]
			public string? UserId {
				// Reads the user string through GetObjectValue and GetString, freeing the local
				// reference on the way.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// NewString makes the Java string; the field takes it and the local reference
					// is dropped afterwards.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("userId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Keeps one local reference per assignment from piling up.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='width']"
			[Register ("width")]
			public int Width {
				// Plain int read live from "width.I".
				get {
					int __v = _members.InstanceFields.GetInt32Value ("width.I", this);
					return __v;
				}
				// No check that width is positive; 0 and negative values are stored.
				set {
					try {
						_members.InstanceFields.SetValue ("width.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='x']"
			[Register ("x")]
			public int X {
				// x, y, width and height are four independent int fields. Moving a user to x =
				// 100, y = 50 therefore takes two setter calls and two JNI writes.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("x.I", this);
					return __v;
				}
				// Written unchecked; a negative x is stored as is.
				set {
					try {
						_members.InstanceFields.SetValue ("x.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='y']"
			[Register ("y")]
			public int Y {
				// Read live through "y.I", separately from x.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("y.I", this);
					return __v;
				}
				// Stored as given, with no bounds check.
				set {
					try {
						_members.InstanceFields.SetValue ("y.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/field[@name='zOrder']"
			[Register ("zOrder")]
			public int ZOrder {
				// Plain int for layer order, read live. Duplicate values across users are not
				// detected here.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("zOrder.I", this);
					return __v;
				}
				// Any int, including duplicates and negatives, is written unchanged.
				set {
					try {
						_members.InstanceFields.SetValue ("zOrder.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the mix user class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at the mix user's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same class handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type from the _members initializer.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java mix user that already exists.
			/// </summary>
			protected TRTCMixUser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/constructor[@name='TRTCCloudDef.TRTCMixUser' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCMixUser () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early if a handle is already attached, so no second Java instance is
				// made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation: null stands for the empty argument list of "()V".
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation with the same signature once the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/constructor[@name='TRTCCloudDef.TRTCMixUser' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCMixUser']]"
			[Register (".ctor", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCMixUser;)V", "")]
			public unsafe TRTCMixUser (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCMixUser? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Early exit placed before the argument block is built, so nothing is passed to
				// Java when creation is skipped.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null p0 is sent as a Java null reference (IntPtr.Zero) rather than
					// rejected in managed code. Otherwise the peer's existing handle is passed,
					// and no new reference is created.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// The descriptor names the nested class with $, matching the Java parameter
					// type, so the JNI constructor lookup finds this overload.
					var __o = _members.InstanceMethods.StartCreateInstance ("(Lcom/tencent/trtc/TRTCCloudDef$TRTCMixUser;)V", GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/tencent/trtc/TRTCCloudDef$TRTCMixUser;)V", this, __args);
				} finally {
					// Keeps p0 reachable until both creation calls return. Otherwise a collection
					// in between could release the Java object whose raw handle sits in the args
					// block.
					global::System.GC.KeepAlive (p0);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCMixUser']/constructor[@name='TRTCCloudDef.TRTCMixUser' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int']]"
			[Register (".ctor", "(Ljava/lang/String;IIIII)V", "")]
			public unsafe TRTCMixUser (string? p0, int p1, int p2, int p3, int p4, int p5) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Must run before NewString. Returning after the string was created would skip the
				// finally and leave its local reference behind.
				if (Handle != IntPtr.Zero)
					return;

				// Created outside the try so the finally can always delete it.
				var __p0 = JNIEnv.NewString (p0);
				try {
					// Six slots in descriptor order (Ljava/lang/String;IIIII): slot 0 is the
					// string reference for p0, and slots 1 to 5 take p1 to p5 as ints.
					var __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (__p0);
					__args [1] = new JniArgumentValue (p1);
					__args [2] = new JniArgumentValue (p2);
					__args [3] = new JniArgumentValue (p3);
					__args [4] = new JniArgumentValue (p4);
					__args [5] = new JniArgumentValue (p5);
					// Passes the same six-slot block that FinishCreateInstance will receive. The
					// block lives on this constructor's stack until it returns.
					var __o = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIIII)V", GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIIII)V", this, __args);
				} finally {
					// Dropped only after creation finishes, because the Java constructor reads the
					// string through this reference.
					JNIEnv.DeleteLocalRef (__p0);
				}
			}

			/// <summary>
			/// Peer table for the mix user class; all three constructors and every field resolve
			/// through it.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCMixUser", typeof (TRTCCloudDef.TRTCMixUser));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCNetworkQosParam']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCNetworkQosParam", DoNotGenerateAcw=true)]
		public class TRTCNetworkQosParam : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCNetworkQosParam']/field[@name='controlMode']"
			[Register ("controlMode")]
			public int ControlMode {
				// Plain int read live. The outer class names VideoQosControlClient 0 and
				// VideoQosControlServer 1.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("controlMode.I", this);
					return __v;
				}
				// Any int is written, not just 0 or 1.
				set {
					try {
						_members.InstanceFields.SetValue ("controlMode.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCNetworkQosParam']/field[@name='preference']"
			[Register ("preference")]
			public int Preference {
				// Plain int read live. The outer class names TrtcVideoQosPreferenceSmooth 1 and
				// TrtcVideoQosPreferenceClear 2, so 0 matches neither.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("preference.I", this);
					return __v;
				}
				// No check against the preference constants; 0 or 7 would be stored.
				set {
					try {
						_members.InstanceFields.SetValue ("preference.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the network parameters class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref, for the base class's threshold comparison.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object instead of creating one.
			/// </summary>
			protected TRTCNetworkQosParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCNetworkQosParam']/constructor[@name='TRTCCloudDef.TRTCNetworkQosParam' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCNetworkQosParam () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation if a handle is already set.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Starts no-argument creation for GetType().
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Finishes creation after the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the network parameters class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCNetworkQosParam", typeof (TRTCCloudDef.TRTCNetworkQosParam));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCParams", DoNotGenerateAcw=true)]
		public class TRTCParams : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='businessInfo']"
			[Register ("businessInfo")]
			public string? BusinessInfo {
				// The parameters hold nine fields: five strings and four ints, among them both an
				// int roomId and a string strRoomId. Each property is read live and on its own, so
				// nothing keeps the two room fields consistent.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("businessInfo.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// The local reference from NewString lasts only for this assignment; the field
					// holds the string itself.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("businessInfo.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Released in finally whether or not SetValue succeeded.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='privateMapKey']"
			[Register ("privateMapKey")]
			public string? PrivateMapKey {
				// String read live and converted; GetString frees the local reference.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("privateMapKey.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates a Java string and stores it. The value is kept as a plain Java
					// string with no extra handling here.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("privateMapKey.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Only the temporary reference is dropped; the stored string is
						// unaffected.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='role']"
			[Register ("role")]
			public int Role {
				// Plain int read live. The outer class names TRTCRoleAnchor 20 and
				// TRTCRoleAudience 21, so 0 matches neither role.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("role.I", this);
					return __v;
				}
				// Any int is stored; writing 22 succeeds just as writing 20 does.
				set {
					try {
						_members.InstanceFields.SetValue ("role.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='roomId']"
			[Register ("roomId")]
			public int RoomId {
				// Int room field, read separately from the string room field StrRoomId.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("roomId.I", this);
					return __v;
				}
				// Writing this leaves strRoomId unchanged, so the object can carry both forms at
				// once.
				set {
					try {
						_members.InstanceFields.SetValue ("roomId.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='sdkAppId']"
			[Register ("sdkAppId")]
			public int SdkAppId {
				// Plain int read through "sdkAppId.I". Values above 2147483647 cannot be held,
				// because the Java field is an int.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("sdkAppId.I", this);
					return __v;
				}
				// Stored as given, with no check.
				set {
					try {
						_members.InstanceFields.SetValue ("sdkAppId.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='strRoomId']"
			[Register ("strRoomId")]
			public string? StrRoomId {
				// String form of the room field, read live; independent of the int RoomId.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("strRoomId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Setting this does not clear RoomId; each setter writes only its own field.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("strRoomId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Drops the temporary reference after the assignment.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='streamId']"
			[Register ("streamId")]
			public string? StreamId {
				// String read through GetObjectValue and GetString, which frees the local
				// reference.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("streamId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// NewString creates the Java string that the field will hold.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("streamId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Frees only the local reference, even on failure.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='userDefineRecordId']"
			[Register ("userDefineRecordId")]
			public string? UserDefineRecordId {
				// String read live with the usual ownership transfer.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userDefineRecordId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates and stores a Java string for this field.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("userDefineRecordId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Released in finally so the reference table does not grow.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='userId']"
			[Register ("userId")]
			public string? UserId {
				// String read live; the local reference is freed by GetString.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// The field receives the string; the local reference is temporary.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("userId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Runs even when SetValue throws.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/field[@name='userSig']"
			[Register ("userSig")]
			public string? UserSig {
				// String read live like the other string fields, with no special treatment on the
				// managed side.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userSig.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates a Java string and writes it into the field.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("userSig.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Drops the local reference once the field holds the string.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}
			/// <summary>
			/// Class handle for the parameters class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java parameters object that already exists.
			/// </summary>
			protected TRTCParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/constructor[@name='TRTCCloudDef.TRTCParams' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCParams () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation for the runtime type.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Finishes creation after SetHandle.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/constructor[@name='TRTCCloudDef.TRTCParams' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCParams']]"
			[Register (".ctor", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCParams;)V", "")]
			public unsafe TRTCParams (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCParams? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Early exit before any argument is prepared.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null p0 becomes a Java null rather than an error on the managed side.
					// Otherwise the existing handle is reused without a new reference.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __o = _members.InstanceMethods.StartCreateInstance ("(Lcom/tencent/trtc/TRTCCloudDef$TRTCParams;)V", GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/tencent/trtc/TRTCCloudDef$TRTCParams;)V", this, __args);
				} finally {
					// Keeps p0's managed peer alive until Java has finished reading its handle in
					// both creation calls.
					global::System.GC.KeepAlive (p0);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/constructor[@name='TRTCCloudDef.TRTCParams' and count(parameter)=6 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String']]"
			[Register (".ctor", "(ILjava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe TRTCParams (int p0, string? p1, string? p2, int p3, string? p4, string? p5) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Must come before the four NewString calls, since returning after them would skip
				// the finally that deletes their local references.
				if (Handle != IntPtr.Zero)
					return;

				// Four strings are converted up front, one per string slot in the descriptor. p0
				// and p3 are ints and need no conversion.
				var __p1 = JNIEnv.NewString (p1);
				var __p2 = JNIEnv.NewString (p2);
				var __p4 = JNIEnv.NewString (p4);
				var __p5 = JNIEnv.NewString (p5);
				try {
					// Slots follow the descriptor (I, String, String, I, String, String). For
					// example, TRTCParams(1, "a", "b", 2, "c", "d") binds to this overload because
					// the fourth argument is an int.
					var __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (p0);
					__args [1] = new JniArgumentValue (__p1);
					__args [2] = new JniArgumentValue (__p2);
					__args [3] = new JniArgumentValue (p3);
					__args [4] = new JniArgumentValue (__p4);
					__args [5] = new JniArgumentValue (__p5);
					// The signature string picks, among the overloads, the Java constructor whose
					// fourth parameter is an int.
					var __o = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", this, __args);
				} finally {
					// Deletes the four temporary string references after creation. Java objects
					// that stored the strings keep them on their own.
					JNIEnv.DeleteLocalRef (__p1);
					JNIEnv.DeleteLocalRef (__p2);
					JNIEnv.DeleteLocalRef (__p4);
					JNIEnv.DeleteLocalRef (__p5);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCParams']/constructor[@name='TRTCCloudDef.TRTCParams' and count(parameter)=6 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String']]"
			[Register (".ctor", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe TRTCParams (int p0, string? p1, string? p2, string? p3, string? p4, string? p5) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Early exit ahead of the five NewString calls, so no reference is made when
				// creation is skipped.
				if (Handle != IntPtr.Zero)
					return;

				// Five strings are converted because this overload takes a string in the fourth
				// position as well. Only p0 is an int.
				var __p1 = JNIEnv.NewString (p1);
				var __p2 = JNIEnv.NewString (p2);
				var __p3 = JNIEnv.NewString (p3);
				var __p4 = JNIEnv.NewString (p4);
				var __p5 = JNIEnv.NewString (p5);
				try {
					// Slots follow (I, String, String, String, String, String). TRTCParams(1, "a",
					// "b", "c", "d", "e") binds here because the fourth argument is a string.
					var __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (p0);
					__args [1] = new JniArgumentValue (__p1);
					__args [2] = new JniArgumentValue (__p2);
					__args [3] = new JniArgumentValue (__p3);
					__args [4] = new JniArgumentValue (__p4);
					__args [5] = new JniArgumentValue (__p5);
					// This descriptor differs from the other six-argument one only in its fourth
					// parameter, which is how JNI tells the two Java constructors apart.
					var __o = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
				} finally {
					// Frees all five temporary references once both creation calls have returned.
					JNIEnv.DeleteLocalRef (__p1);
					JNIEnv.DeleteLocalRef (__p2);
					JNIEnv.DeleteLocalRef (__p3);
					JNIEnv.DeleteLocalRef (__p4);
					JNIEnv.DeleteLocalRef (__p5);
				}
			}

			/// <summary>
			/// Peer table for the parameters class; all four constructors share it.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCParams", typeof (TRTCCloudDef.TRTCParams));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCPublishCDNParam']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCPublishCDNParam", DoNotGenerateAcw=true)]
		public class TRTCPublishCDNParam : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCPublishCDNParam']/field[@name='appId']"
			[Register ("appId")]
			public int AppId {
				// Three fields (two ints and a string), each read live with its own JNI call.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("appId.I", this);
					return __v;
				}
				// Stored as given, with no check.
				set {
					try {
						_members.InstanceFields.SetValue ("appId.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCPublishCDNParam']/field[@name='bizId']"
			[Register ("bizId")]
			public int BizId {
				// Plain int read live through "bizId.I".
				get {
					int __v = _members.InstanceFields.GetInt32Value ("bizId.I", this);
					return __v;
				}
				// Written unchanged, including 0 and negatives.
				set {
					try {
						_members.InstanceFields.SetValue ("bizId.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCPublishCDNParam']/field[@name='url']"
			[Register ("url")]
			public string? Url {
				// String read through GetObjectValue and GetString. The text is not parsed or
				// checked on the managed side.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("url.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Any string, well-formed or not, is stored as a Java string.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("url.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Drops the temporary reference after the assignment.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}
			/// <summary>
			/// Class handle for the publish parameters class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object.
			/// </summary>
			protected TRTCPublishCDNParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCPublishCDNParam']/constructor[@name='TRTCCloudDef.TRTCPublishCDNParam' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCPublishCDNParam () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already set.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Creates the Java instance through "()V".
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Finishes creation after the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the publish parameters class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCPublishCDNParam", typeof (TRTCCloudDef.TRTCPublishCDNParam));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCQuality']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCQuality", DoNotGenerateAcw=true)]
		public class TRTCQuality : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCQuality']/field[@name='quality']"
			[Register ("quality")]
			public int Quality {
				// Plain int read live. The outer class's quality constants run from
				// TrtcQualityUnknown 0 and TRTCQUALITYExcellent 1 up to TRTCQUALITYDown 6.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("quality.I", this);
					return __v;
				}
				// Any int is stored, even outside 0 to 6.
				set {
					try {
						_members.InstanceFields.SetValue ("quality.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCQuality']/field[@name='userId']"
			[Register ("userId")]
			public string? UserId {
				// String read live, with GetString freeing the local reference.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates the Java string that the field will hold.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("userId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Released in finally after the assignment.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}
			/// <summary>
			/// Class handle for the quality class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java quality object that already exists.
			/// </summary>
			protected TRTCQuality (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCQuality']/constructor[@name='TRTCCloudDef.TRTCQuality' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCQuality () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early if a handle is already attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation for the runtime type.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation after SetHandle.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the quality class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCQuality", typeof (TRTCCloudDef.TRTCQuality));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCRenderParams']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCRenderParams", DoNotGenerateAcw=true)]
		public class TRTCRenderParams : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCRenderParams']/field[@name='fillMode']"
			[Register ("fillMode")]
			public int FillMode {
				// Plain int read live. The outer class names TrtcVideoRenderModeFill 0 and
				// TrtcVideoRenderModeFit 1.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("fillMode.I", this);
					return __v;
				}
				// Any int is stored; 2 is accepted here though no render-mode constant has that
				// value.
				set {
					try {
						_members.InstanceFields.SetValue ("fillMode.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCRenderParams']/field[@name='mirrorType']"
			[Register ("mirrorType")]
			public int MirrorType {
				// Plain int read live. The outer class's mirror constants are Auto 0, Enable 1 and
				// Disable 2, so disabling is 2, not 0.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("mirrorType.I", this);
					return __v;
				}
				// Stored unchecked; the value is not mapped to a bool.
				set {
					try {
						_members.InstanceFields.SetValue ("mirrorType.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCRenderParams']/field[@name='rotation']"
			[Register ("rotation")]
			public int Rotation {
				// Plain int read live. The outer class's rotation constants are indexes, not
				// degrees: TrtcVideoRotation90 is 1 and TrtcVideoRotation270 is 3.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("rotation.I", this);
					return __v;
				}
				// Writing 90 stores 90, which is not equal to TrtcVideoRotation90 (1). Nothing
				// converts degrees to these indexes.
				set {
					try {
						_members.InstanceFields.SetValue ("rotation.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the render parameters class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object.
			/// </summary>
			protected TRTCRenderParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCRenderParams']/constructor[@name='TRTCCloudDef.TRTCRenderParams' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCRenderParams () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation if a handle is already set.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation for GetType().
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Finishes creation after the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the render parameters class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCRenderParams", typeof (TRTCCloudDef.TRTCRenderParams));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCScreenShareParams']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCScreenShareParams", DoNotGenerateAcw=true)]
		public class TRTCScreenShareParams : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCScreenShareParams']/field[@name='floatingView']"
			[Register ("floatingView")]
			public global::Android.Views.View? FloatingView {
				// GetObject<View> turns the local reference into a managed View and takes it over
				// through TransferLocalRef. It returns the managed peer already registered for
				// that Java view when one exists, otherwise a new wrapper.
				get {
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceFields.GetObjectValue ("floatingView.Landroid/view/View;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// ToLocalJniHandle takes a new local reference to value's Java view. The field
					// then refers to that same view object, and no new view is created.
					var __ev = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("floatingView.Landroid/view/View;", this, new JniObjectReference (__ev));
					} finally {
						// Drops the extra local reference; the view stays referenced by the field.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}
			/// <summary>
			/// Class handle for the screen share parameters class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object.
			/// </summary>
			protected TRTCScreenShareParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCScreenShareParams']/constructor[@name='TRTCCloudDef.TRTCScreenShareParams' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCScreenShareParams () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Creates the Java instance through "()V".
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation after SetHandle.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the screen share parameters class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCScreenShareParams", typeof (TRTCCloudDef.TRTCScreenShareParams));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSpeedTestResult']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCSpeedTestResult", DoNotGenerateAcw=true)]
		public class TRTCSpeedTestResult : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSpeedTestResult']/field[@name='downLostRate']"
			[Register ("downLostRate")]
			public float DownLostRate {
				// F is the JNI descriptor for a 32-bit float, so the value arrives with float
				// precision. The managed code does not scale it to or from a percentage.
				get {
					float __v = _members.InstanceFields.GetSingleValue ("downLostRate.F", this);
					return __v;
				}
				// Stored unchecked, so values below 0 or above 1 are written as given.
				set {
					try {
						_members.InstanceFields.SetValue ("downLostRate.F", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSpeedTestResult']/field[@name='ip']"
			[Register ("ip")]
			public string? Ip {
				// String read live; GetString frees the local reference it was handed. The text is
				// not parsed here.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("ip.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Any string is stored; nothing checks its form.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("ip.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Releases the temporary reference after the assignment.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSpeedTestResult']/field[@name='quality']"
			[Register ("quality")]
			public int Quality {
				// Plain int read live. It is open to the same 0 to 6 quality constants as
				// TRTCQuality.Quality.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("quality.I", this);
					return __v;
				}
				// Written unchecked.
				set {
					try {
						_members.InstanceFields.SetValue ("quality.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSpeedTestResult']/field[@name='rtt']"
			[Register ("rtt")]
			public int Rtt {
				// Plain int read live through "rtt.I"; no unit conversion happens here.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("rtt.I", this);
					return __v;
				}
				// Stored as given, including negatives.
				set {
					try {
						_members.InstanceFields.SetValue ("rtt.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSpeedTestResult']/field[@name='upLostRate']"
			[Register ("upLostRate")]
			public float UpLostRate {
				// Float read through "upLostRate.F", separate from DownLostRate.
				get {
					float __v = _members.InstanceFields.GetSingleValue ("upLostRate.F", this);
					return __v;
				}
				// Written unchecked, like DownLostRate.
				set {
					try {
						_members.InstanceFields.SetValue ("upLostRate.F", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the speed test result class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java result object.
			/// </summary>
			protected TRTCSpeedTestResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSpeedTestResult']/constructor[@name='TRTCCloudDef.TRTCSpeedTestResult' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCSpeedTestResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation if a handle is already set.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation for the runtime type.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Finishes creation after the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the speed test result class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCSpeedTestResult", typeof (TRTCCloudDef.TRTCSpeedTestResult));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSwitchRoomConfig']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCSwitchRoomConfig", DoNotGenerateAcw=true)]
		public class TRTCSwitchRoomConfig : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSwitchRoomConfig']/field[@name='privateMapKey']"
			[Register ("privateMapKey")]
			public string? PrivateMapKey {
				// Four fields that mirror part of TRTCParams: a string key, an int room, a string
				// room and a signature string. Each is read on its own, live.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("privateMapKey.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates and stores a Java string; the local reference is temporary.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("privateMapKey.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Dropped in finally even if SetValue throws.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSwitchRoomConfig']/field[@name='roomId']"
			[Register ("roomId")]
			public int RoomId {
				// Int room field, independent of StrRoomId.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("roomId.I", this);
					return __v;
				}
				// Setting this leaves strRoomId as it was.
				set {
					try {
						_members.InstanceFields.SetValue ("roomId.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSwitchRoomConfig']/field[@name='strRoomId']"
			[Register ("strRoomId")]
			public string? StrRoomId {
				// String room field read live, separate from RoomId.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("strRoomId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Writes only strRoomId; RoomId is not cleared.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("strRoomId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Releases the temporary reference.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSwitchRoomConfig']/field[@name='userSig']"
			[Register ("userSig")]
			public string? UserSig {
				// String read live with the usual ownership transfer.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userSig.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates the Java string the field will keep.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("userSig.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Frees only the local reference.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}
			/// <summary>
			/// Class handle for the room switch class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object.
			/// </summary>
			protected TRTCSwitchRoomConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCSwitchRoomConfig']/constructor[@name='TRTCCloudDef.TRTCSwitchRoomConfig' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCSwitchRoomConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Creates the Java instance through "()V".
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation after SetHandle.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the room switch class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCSwitchRoomConfig", typeof (TRTCCloudDef.TRTCSwitchRoomConfig));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTexture']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCTexture", DoNotGenerateAcw=true)]
		public class TRTCTexture : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTexture']/field[@name='eglContext10']"
			[Register ("eglContext10")]
			public global::Javax.Microedition.Khronos.Egl.EGLContext? EglContext10 {
				// Two context fields cover the two Android EGL APIs:
				// javax.microedition.khronos.egl here and android.opengl in EglContext14. Each
				// property reads and writes only its own field, so setting one leaves the other as
				// it was.
				get {
					return global::Java.Lang.Object.GetObject<global::Javax.Microedition.Khronos.Egl.EGLContext> (_members.InstanceFields.GetObjectValue ("eglContext10.Ljavax/microedition/khronos/egl/EGLContext;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// ToLocalJniHandle takes a local reference to value's Java context object, so
					// the field refers to that same context; no context is created or copied.
					var __ev = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("eglContext10.Ljavax/microedition/khronos/egl/EGLContext;", this, new JniObjectReference (__ev));
					} finally {
						// Drops the extra local reference; the context stays referenced by the
						// field.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTexture']/field[@name='eglContext14']"
			[Register ("eglContext14")]
			public global::Android.Opengl.EGLContext? EglContext14 {
				// Reads the android.opengl context through GetObject, which returns an existing
				// managed peer when one is registered.
				get {
					return global::Java.Lang.Object.GetObject<global::Android.Opengl.EGLContext> (_members.InstanceFields.GetObjectValue ("eglContext14.Landroid/opengl/EGLContext;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Writes a reference to value's Java context into the field.
					var __ev = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("eglContext14.Landroid/opengl/EGLContext;", this, new JniObjectReference (__ev));
					} finally {
						// Releases the temporary reference once the field holds the context.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTexture']/field[@name='textureId']"
			[Register ("textureId")]
			public int TextureId {
				// Plain int read live. No graphics call is made here, so the id is not checked
				// against either context.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("textureId.I", this);
					return __v;
				}
				// Stored as given.
				set {
					try {
						_members.InstanceFields.SetValue ("textureId.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the texture class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java texture object.
			/// </summary>
			protected TRTCTexture (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTexture']/constructor[@name='TRTCCloudDef.TRTCTexture' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCTexture () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation if a handle is already set.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation for GetType().
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Finishes creation after the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the texture class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCTexture", typeof (TRTCCloudDef.TRTCTexture));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCTranscodingConfig", DoNotGenerateAcw=true)]
		public class TRTCTranscodingConfig : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='appId']"
			[Register ("appId")]
			public int AppId {
				// Fifteen fields describe one mixed output. Each property is its own JNI round
				// trip, so filling the whole object takes fifteen separate writes.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("appId.I", this);
					return __v;
				}
				// Stored as given.
				set {
					try {
						_members.InstanceFields.SetValue ("appId.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='audioBitrate']"
			[Register ("audioBitrate")]
			public int AudioBitrate {
				// Plain int read live; nothing converts its unit.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("audioBitrate.I", this);
					return __v;
				}
				// Written unchecked; 0 is stored as 0.
				set {
					try {
						_members.InstanceFields.SetValue ("audioBitrate.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='audioChannels']"
			[Register ("audioChannels")]
			public int AudioChannels {
				// Plain int read live.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("audioChannels.I", this);
					return __v;
				}
				// Any int is accepted; it is not limited to 1 or 2.
				set {
					try {
						_members.InstanceFields.SetValue ("audioChannels.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='audioSampleRate']"
			[Register ("audioSampleRate")]
			public int AudioSampleRate {
				// Plain int read live. The outer class's sample-rate constants equal their values,
				// for example 48000.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("audioSampleRate.I", this);
					return __v;
				}
				// Stored unchecked; 22050 is written just as readily as a named rate.
				set {
					try {
						_members.InstanceFields.SetValue ("audioSampleRate.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='backgroundColor']"
			[Register ("backgroundColor")]
			public int BackgroundColor {
				// A single int read live. The managed side does not convert it from or to any
				// color type.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("backgroundColor.I", this);
					return __v;
				}
				// Written as is, with no packing or unpacking.
				set {
					try {
						_members.InstanceFields.SetValue ("backgroundColor.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='backgroundImage']"
			[Register ("backgroundImage")]
			public string? BackgroundImage {
				// String read live; GetString frees the local reference.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("backgroundImage.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates the Java string the field will hold.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("backgroundImage.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Releases the temporary reference.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='bizId']"
			[Register ("bizId")]
			public int BizId {
				// Plain int read live through "bizId.I".
				get {
					int __v = _members.InstanceFields.GetInt32Value ("bizId.I", this);
					return __v;
				}
				// Stored unchecked.
				set {
					try {
						_members.InstanceFields.SetValue ("bizId.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='mixUsers']"
			[Register ("mixUsers")]
			public System.Collections.IList? MixUsers {
				// The descriptor names java.util.ArrayList. FromJniHandle takes the local
				// reference and returns a non-generic IList, so element types are not checked on
				// the managed side; the items are meant to be TRTCMixUser objects.
				get {
					return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("mixUsers.Ljava/util/ArrayList;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// ToLocalJniHandle builds a Java list for value and returns a local reference.
					// The field then holds that list.
					var __ev = JavaList.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("mixUsers.Ljava/util/ArrayList;", this, new JniObjectReference (__ev));
					} finally {
						// Drops only the local reference; the list stays referenced by the field.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='mode']"
			[Register ("mode")]
			public int Mode {
				// Plain int read live. The outer class's transcoding mode constants run from
				// Unknown 0 to Template_ScreenSharing 4.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("mode.I", this);
					return __v;
				}
				// Any int is stored, including values outside 0 to 4.
				set {
					try {
						_members.InstanceFields.SetValue ("mode.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='streamId']"
			[Register ("streamId")]
			public string? StreamId {
				// String read live with ownership transfer to GetString.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("streamId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates and stores a Java string.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("streamId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Released in finally.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='videoBitrate']"
			[Register ("videoBitrate")]
			public int VideoBitrate {
				// Plain int read live.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoBitrate.I", this);
					return __v;
				}
				// Stored unchecked.
				set {
					try {
						_members.InstanceFields.SetValue ("videoBitrate.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='videoFramerate']"
			[Register ("videoFramerate")]
			public int VideoFramerate {
				// Plain int read live.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoFramerate.I", this);
					return __v;
				}
				// Written as given; 0 and negatives are not rejected.
				set {
					try {
						_members.InstanceFields.SetValue ("videoFramerate.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='videoGOP']"
			[Register ("videoGOP")]
			public int VideoGOP {
				// Plain int read live through "videoGOP.I".
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoGOP.I", this);
					return __v;
				}
				// Stored unchecked.
				set {
					try {
						_members.InstanceFields.SetValue ("videoGOP.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='videoHeight']"
			[Register ("videoHeight")]
			public int VideoHeight {
				// Plain int read live; not tied to the resolution constants.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoHeight.I", this);
					return __v;
				}
				// Stored as given; height is not checked against width.
				set {
					try {
						_members.InstanceFields.SetValue ("videoHeight.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/field[@name='videoWidth']"
			[Register ("videoWidth")]
			public int VideoWidth {
				// Plain int read live.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoWidth.I", this);
					return __v;
				}
				// Written unchecked.
				set {
					try {
						_members.InstanceFields.SetValue ("videoWidth.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the transcoding configuration class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java configuration object.
			/// </summary>
			protected TRTCTranscodingConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/constructor[@name='TRTCCloudDef.TRTCTranscodingConfig' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCTranscodingConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Creates the Java instance through "()V".
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation after SetHandle.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCTranscodingConfig']/constructor[@name='TRTCCloudDef.TRTCTranscodingConfig' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCTranscodingConfig']]"
			[Register (".ctor", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCTranscodingConfig;)V", "")]
			public unsafe TRTCTranscodingConfig (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCTranscodingConfig? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Early exit ahead of building the argument block.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null p0 is sent as a Java null; otherwise the existing handle is passed
					// without a new reference.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __o = _members.InstanceMethods.StartCreateInstance ("(Lcom/tencent/trtc/TRTCCloudDef$TRTCTranscodingConfig;)V", GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/tencent/trtc/TRTCCloudDef$TRTCTranscodingConfig;)V", this, __args);
				} finally {
					// Keeps p0's peer alive until Java has used its handle in both creation calls.
					global::System.GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// Peer table for the transcoding configuration class; both constructors share it.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCTranscodingConfig", typeof (TRTCCloudDef.TRTCTranscodingConfig));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoEncParam']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam", DoNotGenerateAcw=true)]
		public class TRTCVideoEncParam : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoEncParam']/field[@name='enableAdjustRes']"
			[Register ("enableAdjustRes")]
			public bool EnableAdjustRes {
				// Boolean read through "enableAdjustRes.Z", with one JNI call per read.
				get {
					bool __v = _members.InstanceFields.GetBooleanValue ("enableAdjustRes.Z", this);
					return __v;
				}
				// Maps true and false directly onto the Java boolean.
				set {
					try {
						_members.InstanceFields.SetValue ("enableAdjustRes.Z", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoEncParam']/field[@name='minVideoBitrate']"
			[Register ("minVideoBitrate")]
			public int MinVideoBitrate {
				// Plain int read live, independent of VideoBitrate.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("minVideoBitrate.I", this);
					return __v;
				}
				// Not compared with VideoBitrate, so a minimum above the main bitrate is stored
				// without complaint.
				set {
					try {
						_members.InstanceFields.SetValue ("minVideoBitrate.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoEncParam']/field[@name='videoBitrate']"
			[Register ("videoBitrate")]
			public int VideoBitrate {
				// Plain int read live.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoBitrate.I", this);
					return __v;
				}
				// Stored unchecked.
				set {
					try {
						_members.InstanceFields.SetValue ("videoBitrate.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoEncParam']/field[@name='videoFps']"
			[Register ("videoFps")]
			public int VideoFps {
				// Plain int read live.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoFps.I", this);
					return __v;
				}
				// Written as given; 0 is stored.
				set {
					try {
						_members.InstanceFields.SetValue ("videoFps.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoEncParam']/field[@name='videoResolution']"
			[Register ("videoResolution")]
			public int VideoResolution {
				// Plain int read live. The resolution constants in the outer class are codes, not
				// pixel counts: TrtcVideoResolution1280720 is 112 and TrtcVideoResolution640360 is
				// 108.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoResolution.I", this);
					return __v;
				}
				// Writing 1280 stores 1280, which matches none of the resolution constants;
				// nothing converts sizes to codes.
				set {
					try {
						_members.InstanceFields.SetValue ("videoResolution.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoEncParam']/field[@name='videoResolutionMode']"
			[Register ("videoResolutionMode")]
			public int VideoResolutionMode {
				// Plain int read live. The outer class names TrtcVideoResolutionModeLandscape 0
				// and TrtcVideoResolutionModePortrait 1.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("videoResolutionMode.I", this);
					return __v;
				}
				// Any int is stored, not only 0 or 1.
				set {
					try {
						_members.InstanceFields.SetValue ("videoResolutionMode.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the encoder parameters class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object.
			/// </summary>
			protected TRTCVideoEncParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoEncParam']/constructor[@name='TRTCCloudDef.TRTCVideoEncParam' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCVideoEncParam () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation if a handle is already set.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation for the runtime type.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Finishes creation after the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the encoder parameters class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam", typeof (TRTCCloudDef.TRTCVideoEncParam));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCVideoFrame", DoNotGenerateAcw=true)]
		public class TRTCVideoFrame : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='buffer']"
			[Register ("buffer")]
			public global::Java.Nio.ByteBuffer? Buffer {
				// A frame can carry pixels in three fields: buffer, data or texture. These setters
				// do not coordinate, so setting Buffer leaves BufferType, Data and Texture
				// unchanged.
				get {
					return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (_members.InstanceFields.GetObjectValue ("buffer.Ljava/nio/ByteBuffer;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Takes a local reference to value's Java buffer, so the field refers to that
					// same buffer object and no pixels are copied by this setter.
					var __ev = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("buffer.Ljava/nio/ByteBuffer;", this, new JniObjectReference (__ev));
					} finally {
						// Drops the extra local reference; the buffer stays referenced by the
						// field.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='bufferType']"
			[Register ("bufferType")]
			public int BufferType {
				// Plain int read live. The outer class names buffer types Unknown 0, ByteBuffer 1,
				// ByteArray 2 and Texture 3.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("bufferType.I", this);
					return __v;
				}
				// Written unchecked; it is not derived from which of the three pixel fields is
				// set.
				set {
					try {
						_members.InstanceFields.SetValue ("bufferType.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='data']"
			[Register ("data")]
			public global::System.Collections.Generic.IList<byte>? Data {
				// Byte array read through "[B"; FromJniHandle takes the local reference and
				// returns an IList<byte>.
				get {
					return global::Android.Runtime.JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("data.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Builds a Java byte array from value, and the field takes it. Its length is
					// not checked against width and height.
					var __ev = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("data.[B", this, new JniObjectReference (__ev));
					} finally {
						// Releases the temporary array reference, even on failure.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='height']"
			[Register ("height")]
			public int Height {
				// Plain int read live.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("height.I", this);
					return __v;
				}
				// Stored as given.
				set {
					try {
						_members.InstanceFields.SetValue ("height.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='pixelFormat']"
			[Register ("pixelFormat")]
			public int PixelFormat {
				// Plain int read live. The outer class's pixel format constants run from Unknown 0
				// through I420 1, Texture_2D 2, TextureExternalOes 3 and NV21 4 to RGBA 5.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("pixelFormat.I", this);
					return __v;
				}
				// Any int is stored; it is not checked against the buffer type.
				set {
					try {
						_members.InstanceFields.SetValue ("pixelFormat.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='rotation']"
			[Register ("rotation")]
			public int Rotation {
				// Plain int read live, open to the same 0 to 3 rotation indexes as
				// TRTCRenderParams.Rotation.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("rotation.I", this);
					return __v;
				}
				// Writing 180 stores 180, not TrtcVideoRotation180 (2).
				set {
					try {
						_members.InstanceFields.SetValue ("rotation.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='texture']"
			[Register ("texture")]
			public global::Com.Tencent.Trtc.TRTCCloudDef.TRTCTexture? Texture {
				// Reads the nested texture through GetObject, which returns an existing
				// TRTCTexture peer when one is registered for that Java object.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCTexture> (_members.InstanceFields.GetObjectValue ("texture.Lcom/tencent/trtc/TRTCCloudDef$TRTCTexture;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Stores a reference to value's Java texture, so later changes to that texture
					// object are seen through this frame as well.
					var __ev = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("texture.Lcom/tencent/trtc/TRTCCloudDef$TRTCTexture;", this, new JniObjectReference (__ev));
					} finally {
						// Drops the temporary reference; the texture stays referenced by the
						// field.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='timestamp']"
			[Register ("timestamp")]
			public long Timestamp {
				// J descriptor: the full 64-bit value is read.
				get {
					long __v = _members.InstanceFields.GetInt64Value ("timestamp.J", this);
					return __v;
				}
				// Stores all 64 bits unchanged.
				set {
					try {
						_members.InstanceFields.SetValue ("timestamp.J", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/field[@name='width']"
			[Register ("width")]
			public int Width {
				// Plain int read live.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("width.I", this);
					return __v;
				}
				// Stored unchecked.
				set {
					try {
						_members.InstanceFields.SetValue ("width.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the video frame class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java frame.
			/// </summary>
			protected TRTCVideoFrame (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVideoFrame']/constructor[@name='TRTCCloudDef.TRTCVideoFrame' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCVideoFrame () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Creates the Java instance through "()V".
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes creation after SetHandle.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the video frame class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCVideoFrame", typeof (TRTCCloudDef.TRTCVideoFrame));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVolumeInfo']"
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloudDef$TRTCVolumeInfo", DoNotGenerateAcw=true)]
		public class TRTCVolumeInfo : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVolumeInfo']/field[@name='userId']"
			[Register ("userId")]
			public string? UserId {
				// A string and an int for one entry. Each is read live through its own key.
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates and stores the Java string; the local reference is temporary.
					var __ev = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("userId.Ljava/lang/String;", this, new JniObjectReference (__ev));
					} finally {
						// Released in finally.
						JNIEnv.DeleteLocalRef (__ev);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVolumeInfo']/field[@name='volume']"
			[Register ("volume")]
			public int Volume {
				// Plain int read live, with no scaling.
				get {
					int __v = _members.InstanceFields.GetInt32Value ("volume.I", this);
					return __v;
				}
				// Stored as given; no clamp is applied.
				set {
					try {
						_members.InstanceFields.SetValue ("volume.I", this, value);
					} finally {
					}
				}
			}
			/// <summary>
			/// Class handle for the volume entry class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points base lookups at this class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same handle as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in _members.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java volume entry.
			/// </summary>
			protected TRTCVolumeInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloudDef.TRTCVolumeInfo']/constructor[@name='TRTCCloudDef.TRTCVolumeInfo' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TRTCVolumeInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation if a handle is already set.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument creation for GetType().
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Finishes creation after the handle is bound.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Peer table for the volume entry class, the last of the nested classes.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/trtc/TRTCCloudDef$TRTCVolumeInfo", typeof (TRTCCloudDef.TRTCVolumeInfo));
		}
	}
}
