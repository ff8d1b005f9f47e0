/*
 * Wraps a Java recording class and its nested types so that .NET code can use them. The outer
 * class holds integer and string constants for sample rates, event ids and keys, result and start
 * codes, speeds, aspect ratios, qualities, resolutions, render modes and effect types. Three
 * nested interfaces each have an invoker that forwards managed calls to a Java implementation, and
 * static handler and n_ pairs that carry Java calls to a managed one. Implementors for the
 * snapshot and record listeners turn callbacks into EventHandler calls. The result and config
 * classes read and write Java fields directly, through a static JniPeerMembers cache per type.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Ugc {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']"
	[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon", DoNotGenerateAcw=true)]
	public partial class TXRecordCommon : global::Java.Lang.Object {


		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/method[@name='<init>' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TXRecordCommon () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the runtime already attached a Java object to this peer
			// before the body ran. Returning early then avoids creating and binding a second Java
			// object. For a plain new TXRecordCommon() the handle is still zero and construction
			// continues.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Passing this.GetType() rather than a fixed type lets a managed subclass be
				// created with its own Java class. The "()V" descriptor selects the Java
				// no-argument constructor, as in the Register attribute above.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// TransferLocalRef lets the peer take over the local reference held in o, so o
				// must not be deleted or reused afterwards. The handle has to be attached here,
				// before FinishCreateInstance, which acts on this peer.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes the two-step creation with the same descriptor and runtime type, now
				// that the peer owns the Java object.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Static JNI class handle shared by all instances and resolved through _members. It is the
		/// same value that ThresholdClass returns below.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Per-type cache of class, field and method lookups, keyed by the wrapped Java class's JNI
		/// name. The constructor and the overrides here all go through it. As a static readonly
		/// field it is built once, at type initialization.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/ugc/TXRecordCommon", typeof (global::Com.Tencent.Ugc.TXRecordCommon));

		/// <summary>
		/// Returning this class's cache makes the helpers in Java.Lang.Object resolve members
		/// against the wrapped class instead of java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and the managed type this wrapper
		/// covers. The runtime compares them with an instance's actual types, so both must keep
		/// reading from this class's own cache.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the managed type recorded in the cache, which is TXRecordCommon because _members
		/// was built with typeof(TXRecordCommon).
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one. transfer tells the base whether
		/// and how to take over javaReference, and no Java constructor runs. The constants below
		/// are C# const values, which callers compile in as literals, so a change here only reaches
		/// callers once they are rebuilt.
		/// </summary>
		protected TXRecordCommon (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='AUDIO_SAMPLERATE_16000']"
		[Register ("AUDIO_SAMPLERATE_16000")]
		public const int AudioSamplerate16000 = 16000;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='AUDIO_SAMPLERATE_32000']"
		[Register ("AUDIO_SAMPLERATE_32000")]
		public const int AudioSamplerate32000 = 32000;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='AUDIO_SAMPLERATE_44100']"
		[Register ("AUDIO_SAMPLERATE_44100")]
		public const int AudioSamplerate44100 = 44100;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='AUDIO_SAMPLERATE_48000']"
		[Register ("AUDIO_SAMPLERATE_48000")]
		public const int AudioSamplerate48000 = 48000;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='AUDIO_SAMPLERATE_8000']"
		[Register ("AUDIO_SAMPLERATE_8000")]
		public const int AudioSamplerate8000 = 8000;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='EVT_CAMERA_CANNOT_USE']"
		[Register ("EVT_CAMERA_CANNOT_USE")]
		public const int EvtCameraCannotUse = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='EVT_DESCRIPTION']"
		[Register ("EVT_DESCRIPTION")]
		public const string EvtDescription = "EVT_DESCRIPTION";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='EVT_ID_PAUSE']"
		[Register ("EVT_ID_PAUSE")]
		public const int EvtIdPause = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='EVT_ID_RESUME']"
		[Register ("EVT_ID_RESUME")]
		public const int EvtIdResume = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='EVT_MIC_CANNOT_USE']"
		[Register ("EVT_MIC_CANNOT_USE")]
		public const int EvtMicCannotUse = 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='EVT_PARAM1']"
		[Register ("EVT_PARAM1")]
		public const string EvtParam1 = "EVT_PARAM1";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='EVT_PARAM2']"
		[Register ("EVT_PARAM2")]
		public const string EvtParam2 = "EVT_PARAM2";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='EVT_TIME']"
		[Register ("EVT_TIME")]
		public const string EvtTime = "EVT_TIME";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_COMPOSE_CANCEL']"
		[Register ("RECORD_RESULT_COMPOSE_CANCEL")]
		public const int RecordResultComposeCancel = -7;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_COMPOSE_INTERNAL_ERR']"
		[Register ("RECORD_RESULT_COMPOSE_INTERNAL_ERR")]
		public const int RecordResultComposeInternalErr = -9;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_COMPOSE_SET_DST_PATH_ERR']"
		[Register ("RECORD_RESULT_COMPOSE_SET_DST_PATH_ERR")]
		public const int RecordResultComposeSetDstPathErr = -5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_COMPOSE_SET_SRC_PATH_ERR']"
		[Register ("RECORD_RESULT_COMPOSE_SET_SRC_PATH_ERR")]
		public const int RecordResultComposeSetSrcPathErr = -4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_COMPOSE_START_ERR']"
		[Register ("RECORD_RESULT_COMPOSE_START_ERR")]
		public const int RecordResultComposeStartErr = -6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_COMPOSE_VERIFY_FAIL']"
		[Register ("RECORD_RESULT_COMPOSE_VERIFY_FAIL")]
		public const int RecordResultComposeVerifyFail = -8;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_FAILED']"
		[Register ("RECORD_RESULT_FAILED")]
		public const int RecordResultFailed = -1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_FILE_ERR']"
		[Register ("RECORD_RESULT_FILE_ERR")]
		public const int RecordResultFileErr = -3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_OK']"
		[Register ("RECORD_RESULT_OK")]
		public const int RecordResultOk = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_OK_LESS_THAN_MINDURATION']"
		[Register ("RECORD_RESULT_OK_LESS_THAN_MINDURATION")]
		public const int RecordResultOkLessThanMinduration = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_OK_REACHED_MAXDURATION']"
		[Register ("RECORD_RESULT_OK_REACHED_MAXDURATION")]
		public const int RecordResultOkReachedMaxduration = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_RESULT_SUSPEND_FOR_NO_TASK']"
		[Register ("RECORD_RESULT_SUSPEND_FOR_NO_TASK")]
		public const int RecordResultSuspendForNoTask = -2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_SPEED_FAST']"
		[Register ("RECORD_SPEED_FAST")]
		public const int RecordSpeedFast = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_SPEED_FASTEST']"
		[Register ("RECORD_SPEED_FASTEST")]
		public const int RecordSpeedFastest = 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_SPEED_NORMAL']"
		[Register ("RECORD_SPEED_NORMAL")]
		public const int RecordSpeedNormal = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_SPEED_SLOW']"
		[Register ("RECORD_SPEED_SLOW")]
		public const int RecordSpeedSlow = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_SPEED_SLOWEST']"
		[Register ("RECORD_SPEED_SLOWEST")]
		public const int RecordSpeedSlowest = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='RECORD_TYPE_STREAM_SOURCE']"
		[Register ("RECORD_TYPE_STREAM_SOURCE")]
		public const int RecordTypeStreamSource = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='START_RECORD_ERR_API_IS_LOWER_THAN_18']"
		[Register ("START_RECORD_ERR_API_IS_LOWER_THAN_18")]
		public const int StartRecordErrApiIsLowerThan18 = -3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='START_RECORD_ERR_IS_IN_RECORDING']"
		[Register ("START_RECORD_ERR_IS_IN_RECORDING")]
		public const int StartRecordErrIsInRecording = -1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='START_RECORD_ERR_LICENCE_VERIFICATION_FAILED']"
		[Register ("START_RECORD_ERR_LICENCE_VERIFICATION_FAILED")]
		public const int StartRecordErrLicenceVerificationFailed = -5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='START_RECORD_ERR_NOT_INIT']"
		[Register ("START_RECORD_ERR_NOT_INIT")]
		public const int StartRecordErrNotInit = -4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='START_RECORD_ERR_VIDEO_PATH_IS_EMPTY']"
		[Register ("START_RECORD_ERR_VIDEO_PATH_IS_EMPTY")]
		public const int StartRecordErrVideoPathIsEmpty = -2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='START_RECORD_OK']"
		[Register ("START_RECORD_OK")]
		public const int StartRecordOk = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_ASPECT_RATIO_16_9']"
		[Register ("VIDEO_ASPECT_RATIO_16_9")]
		public const int VideoAspectRatio169 = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_ASPECT_RATIO_1_1']"
		[Register ("VIDEO_ASPECT_RATIO_1_1")]
		public const int VideoAspectRatio11 = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_ASPECT_RATIO_3_4']"
		[Register ("VIDEO_ASPECT_RATIO_3_4")]
		public const int VideoAspectRatio34 = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_ASPECT_RATIO_4_3']"
		[Register ("VIDEO_ASPECT_RATIO_4_3")]
		public const int VideoAspectRatio43 = 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_ASPECT_RATIO_9_16']"
		[Register ("VIDEO_ASPECT_RATIO_9_16")]
		public const int VideoAspectRatio916 = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_QUALITY_HIGH']"
		[Register ("VIDEO_QUALITY_HIGH")]
		public const int VideoQualityHigh = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_QUALITY_LOW']"
		[Register ("VIDEO_QUALITY_LOW")]
		public const int VideoQualityLow = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_QUALITY_MEDIUM']"
		[Register ("VIDEO_QUALITY_MEDIUM")]
		public const int VideoQualityMedium = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_RENDER_MODE_ADJUST_RESOLUTION']"
		[Register ("VIDEO_RENDER_MODE_ADJUST_RESOLUTION")]
		public const int VideoRenderModeAdjustResolution = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_RENDER_MODE_FULL_FILL_SCREEN']"
		[Register ("VIDEO_RENDER_MODE_FULL_FILL_SCREEN")]
		public const int VideoRenderModeFullFillScreen = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_RESOLUTION_1080_1920']"
		[Register ("VIDEO_RESOLUTION_1080_1920")]
		public const int VideoResolution10801920 = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_RESOLUTION_360_640']"
		[Register ("VIDEO_RESOLUTION_360_640")]
		public const int VideoResolution360640 = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_RESOLUTION_540_960']"
		[Register ("VIDEO_RESOLUTION_540_960")]
		public const int VideoResolution540960 = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDEO_RESOLUTION_720_1280']"
		[Register ("VIDEO_RESOLUTION_720_1280")]
		public const int VideoResolution7201280 = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_REVERB_TYPE_0']"
		[Register ("VIDOE_REVERB_TYPE_0")]
		public const int VidoeReverbType0 = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_REVERB_TYPE_1']"
		[Register ("VIDOE_REVERB_TYPE_1")]
		public const int VidoeReverbType1 = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_REVERB_TYPE_2']"
		[Register ("VIDOE_REVERB_TYPE_2")]
		public const int VidoeReverbType2 = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_REVERB_TYPE_3']"
		[Register ("VIDOE_REVERB_TYPE_3")]
		public const int VidoeReverbType3 = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_REVERB_TYPE_4']"
		[Register ("VIDOE_REVERB_TYPE_4")]
		public const int VidoeReverbType4 = 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_REVERB_TYPE_5']"
		[Register ("VIDOE_REVERB_TYPE_5")]
		public const int VidoeReverbType5 = 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_REVERB_TYPE_6']"
		[Register ("VIDOE_REVERB_TYPE_6")]
		public const int VidoeReverbType6 = 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_REVERB_TYPE_7']"
		[Register ("VIDOE_REVERB_TYPE_7")]
		public const int VidoeReverbType7 = 7;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_0']"
		[Register ("VIDOE_VOICECHANGER_TYPE_0")]
		public const int VidoeVoicechangerType0 = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_1']"
		[Register ("VIDOE_VOICECHANGER_TYPE_1")]
		public const int VidoeVoicechangerType1 = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_10']"
		[Register ("VIDOE_VOICECHANGER_TYPE_10")]
		public const int VidoeVoicechangerType10 = 10;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_11']"
		[Register ("VIDOE_VOICECHANGER_TYPE_11")]
		public const int VidoeVoicechangerType11 = 11;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_2']"
		[Register ("VIDOE_VOICECHANGER_TYPE_2")]
		public const int VidoeVoicechangerType2 = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_3']"
		[Register ("VIDOE_VOICECHANGER_TYPE_3")]
		public const int VidoeVoicechangerType3 = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_4']"
		[Register ("VIDOE_VOICECHANGER_TYPE_4")]
		public const int VidoeVoicechangerType4 = 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_6']"
		[Register ("VIDOE_VOICECHANGER_TYPE_6")]
		public const int VidoeVoicechangerType6 = 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_7']"
		[Register ("VIDOE_VOICECHANGER_TYPE_7")]
		public const int VidoeVoicechangerType7 = 7;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_8']"
		[Register ("VIDOE_VOICECHANGER_TYPE_8")]
		public const int VidoeVoicechangerType8 = 8;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon']/field[@name='VIDOE_VOICECHANGER_TYPE_9']"
		[Register ("VIDOE_VOICECHANGER_TYPE_9")]
		public const int VidoeVoicechangerType9 = 9;

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXBGMNotify']"
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$ITXBGMNotify", "", "Com.Tencent.Ugc.TXRecordCommon/ITXBGMNotifyInvoker")]
		public partial interface ITXBGMNotify : IJavaObject, IDisposable, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXBGMNotify']/method[@name='onBGMComplete' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("onBGMComplete", "(I)V", "GetOnBGMComplete_IHandler:Com.Tencent.Ugc.TXRecordCommon/ITXBGMNotifyInvoker, TRTCAndroidLibrary")]
			void OnBGMComplete (int p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXBGMNotify']/method[@name='onBGMProgress' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='long']]"
			[global::Android.Runtime.Register ("onBGMProgress", "(JJ)V", "GetOnBGMProgress_JJHandler:Com.Tencent.Ugc.TXRecordCommon/ITXBGMNotifyInvoker, TRTCAndroidLibrary")]
			void OnBGMProgress (long p0, long p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXBGMNotify']/method[@name='onBGMStart' and count(parameter)=0]"
			[global::Android.Runtime.Register ("onBGMStart", "()V", "GetOnBGMStartHandler:Com.Tencent.Ugc.TXRecordCommon/ITXBGMNotifyInvoker, TRTCAndroidLibrary")]
			void OnBGMStart ();

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXSnapshotListener']"
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$ITXSnapshotListener", "", "Com.Tencent.Ugc.TXRecordCommon/ITXSnapshotListenerInvoker")]
		public partial interface ITXSnapshotListener : IJavaObject, IDisposable, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXSnapshotListener']/method[@name='onSnapshot' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
			[global::Android.Runtime.Register ("onSnapshot", "(Landroid/graphics/Bitmap;)V", "GetOnSnapshot_Landroid_graphics_Bitmap_Handler:Com.Tencent.Ugc.TXRecordCommon/ITXSnapshotListenerInvoker, TRTCAndroidLibrary")]
			void OnSnapshot (global::Android.Graphics.Bitmap p0);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXVideoRecordListener']"
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$ITXVideoRecordListener", "", "Com.Tencent.Ugc.TXRecordCommon/ITXVideoRecordListenerInvoker")]
		public partial interface ITXVideoRecordListener : IJavaObject, IDisposable, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXVideoRecordListener']/method[@name='onRecordComplete' and count(parameter)=1 and parameter[1][@type='com.tencent.ugc.TXRecordCommon.TXRecordResult']]"
			[global::Android.Runtime.Register ("onRecordComplete", "(Lcom/tencent/ugc/TXRecordCommon$TXRecordResult;)V", "GetOnRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_Handler:Com.Tencent.Ugc.TXRecordCommon/ITXVideoRecordListenerInvoker, TRTCAndroidLibrary")]
			void OnRecordComplete (global::Com.Tencent.Ugc.TXRecordCommon.TXRecordResult p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXVideoRecordListener']/method[@name='onRecordEvent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.os.Bundle']]"
			[global::Android.Runtime.Register ("onRecordEvent", "(ILandroid/os/Bundle;)V", "GetOnRecordEvent_ILandroid_os_Bundle_Handler:Com.Tencent.Ugc.TXRecordCommon/ITXVideoRecordListenerInvoker, TRTCAndroidLibrary")]
			void OnRecordEvent (int p0, global::Android.OS.Bundle p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.ITXVideoRecordListener']/method[@name='onRecordProgress' and count(parameter)=1 and parameter[1][@type='long']]"
			[global::Android.Runtime.Register ("onRecordProgress", "(J)V", "GetOnRecordProgress_JHandler:Com.Tencent.Ugc.TXRecordCommon/ITXVideoRecordListenerInvoker, TRTCAndroidLibrary")]
			void OnRecordProgress (long p0);

		}

		/// <summary>
		/// Managed proxy for a Java object that implements the BGM notify interface. Each interface
		/// method is forwarded to Java through a method ID cached per instance. The static
		/// Get...Handler and n_ pairs serve the reverse direction: they are named in the
		/// interface's Register attributes so that Java calls can reach a managed implementation.
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$ITXBGMNotify", DoNotGenerateAcw=true)]
		internal class ITXBGMNotifyInvoker : global::Java.Lang.Object, ITXBGMNotify {

		/// <summary>
		/// The interface's own Java class, taken from the static cache and used only by Validate.
		/// The instance field class_ref holds the concrete class of the wrapped object instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points the base helpers at the invoker's cache, which is declared at the end of this
			// class.
			get { return _members; }
		}

		/// <summary>
		/// Unlike the outer class, this returns the per-instance class_ref. It is therefore zero
		/// before the constructor body assigns it and again after Dispose.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// ThresholdType stays the managed invoker type from the cache, while ThresholdClass
			// above varies per wrapped object.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global JNI reference to the runtime class of the wrapped object, owned by this invoker.
		/// The constructor creates it, every GetMethodID lookup below uses it, and Dispose deletes
		/// it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Goes through the runtime's peer lookup, which may return an already registered peer
		/// rather than a new invoker. transfer decides what happens to the caller's reference. The
		/// trailing ! only silences the nullable warning and checks nothing.
		/// </summary>
		public static ITXBGMNotify GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ITXBGMNotify> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs inside the base-constructor call, so a wrong handle fails before a
			// peer is attached. For example, a handle to a java.lang.String fails IsInstanceOf,
			// and the InvalidCastException message names java.lang.String as the source type.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.tencent.ugc.TXRecordCommon.ITXBGMNotify"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the class reference before base.Dispose drops the object handle. Zeroing it
			// afterwards makes a second Dispose skip DeleteGlobalRef instead of freeing the same
			// reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITXBGMNotifyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Handle is already valid here because Validate passed and the base constructor
			// attached it. GetObjectClass returns a local reference that only lasts for the
			// current JNI frame. So it is promoted to a global one for later calls, and the local
			// copy is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Lazily built delegate for the native onBGMComplete entry. Being static, one delegate
		/// serves every implementer, and the field keeps it reachable once it has been created.
		/// </summary>
		static Delegate? cb_onBGMComplete_I;
#pragma warning disable 0169
		/// <summary>
		/// Named in the connector string of OnBGMComplete's Register attribute, which is how the
		/// runtime finds it when binding the Java method to managed code. The first call wraps
		/// n_OnBGMComplete_I with JNINativeWrapper.CreateDelegate; later calls return the cached
		/// delegate.
		/// </summary>
		static Delegate GetOnBGMComplete_IHandler ()
		{
			if (cb_onBGMComplete_I == null)
				cb_onBGMComplete_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnBGMComplete_I);
			return cb_onBGMComplete_I;
		}

		static void n_OnBGMComplete_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Reached when Java calls onBGMComplete on an object backed by managed code. The Java
			// this reference is borrowed from the JNI call, hence DoNotTransfer. The peer found
			// for it receives the int unchanged.
			global::Com.Tencent.Ugc.TXRecordCommon.ITXBGMNotify __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Ugc.TXRecordCommon.ITXBGMNotify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBGMComplete (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for the outgoing call, where IntPtr.Zero means not looked up yet. It is
		/// per instance because it is resolved against this instance's class_ref.
		/// </summary>
		IntPtr id_onBGMComplete_I;
		public unsafe void OnBGMComplete (int p0)
		{
			if (id_onBGMComplete_I == IntPtr.Zero)
				id_onBGMComplete_I = JNIEnv.GetMethodID (class_ref, "onBGMComplete", "(I)V");
			// One JValue slot per parameter, allocated on the stack. That memory lives only until
			// this method returns, which is enough because CallVoidMethod completes the Java call
			// before returning.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Invokes the Java method on the wrapped object with the packed argument. The cast
			// selects Java.Lang.Object's Handle, the reference this invoker was built around.
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onBGMComplete_I, __args);
		}

		/// <summary>
		/// Same lazy, static caching as cb_onBGMComplete_I, here for the two-long progress
		/// callback.
		/// </summary>
		static Delegate? cb_onBGMProgress_JJ;
#pragma warning disable 0169
		/// <summary>
		/// Referenced by OnBGMProgress's Register attribute. The "(JJ)V" descriptor there means two
		/// Java longs and no result, which matches the two long parameters of n_OnBGMProgress_JJ.
		/// </summary>
		static Delegate GetOnBGMProgress_JJHandler ()
		{
			if (cb_onBGMProgress_JJ == null)
				cb_onBGMProgress_JJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJJ_V) n_OnBGMProgress_JJ);
			return cb_onBGMProgress_JJ;
		}

		static void n_OnBGMProgress_JJ (IntPtr jnienv, IntPtr native__this, long p0, long p1)
		{
			// The peer is looked up from the borrowed Java this. Both longs then pass through in
			// the order they arrived, p0 first.
			global::Com.Tencent.Ugc.TXRecordCommon.ITXBGMNotify __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Ugc.TXRecordCommon.ITXBGMNotify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBGMProgress (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onBGMProgress_JJ;
		public unsafe void OnBGMProgress (long p0, long p1)
		{
			if (id_onBGMProgress_JJ == IntPtr.Zero)
				id_onBGMProgress_JJ = JNIEnv.GetMethodID (class_ref, "onBGMProgress", "(JJ)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// Slot order must follow the descriptor, slot 0 for p0 and slot 1 for p1. Swapping
			// them would silently swap the two values Java receives, since both are longs.
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onBGMProgress_JJ, __args);
		}

		/// <summary>
		/// Cached delegate for the no-argument start callback, built on first request like the two
		/// above.
		/// </summary>
		static Delegate? cb_onBGMStart;
#pragma warning disable 0169
		static Delegate GetOnBGMStartHandler ()
		{
			if (cb_onBGMStart == null)
				cb_onBGMStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnBGMStart);
			return cb_onBGMStart;
		}

		static void n_OnBGMStart (IntPtr jnienv, IntPtr native__this)
		{
			// With no arguments to convert, only the peer lookup and the dispatch remain.
			global::Com.Tencent.Ugc.TXRecordCommon.ITXBGMNotify __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Ugc.TXRecordCommon.ITXBGMNotify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBGMStart ();
		}
#pragma warning restore 0169

		IntPtr id_onBGMStart;
		public void OnBGMStart ()
		{
			// This is the only outgoing call here without an argument array. It uses the
			// CallVoidMethod overload that takes no JValue pointer, so the method needs neither
			// unsafe nor stackalloc.
			if (id_onBGMStart == IntPtr.Zero)
				id_onBGMStart = JNIEnv.GetMethodID (class_ref, "onBGMStart", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onBGMStart);
		}

		/// <summary>
		/// Cache keyed by the interface's JNI name but bound to the invoker type. It is declared
		/// last, yet as a static field initializer it runs at type initialization, before
		/// java_class_ref or JniPeerMembers can read it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/ugc/TXRecordCommon$ITXBGMNotify", typeof (ITXBGMNotifyInvoker));
	}
		/// <summary>
		/// Same proxy layout as the BGM invoker, for the single snapshot callback that carries an
		/// Android Bitmap.
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$ITXSnapshotListener", DoNotGenerateAcw=true)]
		internal class ITXSnapshotListenerInvoker : global::Java.Lang.Object, ITXSnapshotListener {

		/// <summary>
		/// Interface class used by Validate; the concrete class of each wrapped listener goes to
		/// class_ref instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Per-instance class reference, nonzero only between the constructor body and Dispose.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the concrete class of the wrapped listener, created in the
		/// constructor and freed in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static ITXSnapshotListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Runtime peer lookup for a listener handle, which may return an existing peer instead
			// of a new invoker.
			return global::Java.Lang.Object.GetObject<ITXSnapshotListener> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects handles whose Java object is not a snapshot listener. The message gives the
			// object's actual class name.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.tencent.ugc.TXRecordCommon.ITXSnapshotListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases class_ref once and clears it, then lets the base release the object handle.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITXSnapshotListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The object's class comes back as a local reference tied to the current JNI frame, so
			// it is kept as a global reference and the local one is deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate created once and shared by every managed snapshot listener.
		/// </summary>
		static Delegate? cb_onSnapshot_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
		/// <summary>
		/// Named in OnSnapshot's Register attribute. It builds the wrapper around
		/// n_OnSnapshot_Landroid_graphics_Bitmap_ on first use.
		/// </summary>
		static Delegate GetOnSnapshot_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_onSnapshot_Landroid_graphics_Bitmap_ == null)
				cb_onSnapshot_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSnapshot_Landroid_graphics_Bitmap_);
			return cb_onSnapshot_Landroid_graphics_Bitmap_;
		}

		static void n_OnSnapshot_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Ugc.TXRecordCommon.ITXSnapshotListener __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Ugc.TXRecordCommon.ITXSnapshotListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The bitmap reference is borrowed from the call, so it is wrapped with DoNotTransfer.
			// A null Java bitmap gives a null p0; the ! on the next line only hides that from the
			// compiler, so implementers can still receive null.
			global::Android.Graphics.Bitmap? p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnSnapshot (p0!);
		}
#pragma warning restore 0169

		IntPtr id_onSnapshot_Landroid_graphics_Bitmap_;
		public unsafe void OnSnapshot (global::Android.Graphics.Bitmap? p0)
		{
			// Resolved against this instance's class on the first call and reused after that.
			if (id_onSnapshot_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_onSnapshot_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "onSnapshot", "(Landroid/graphics/Bitmap;)V");
			JValue* __args = stackalloc JValue [1];
			// A null bitmap is sent as IntPtr.Zero, which JNI passes to Java as null. Otherwise
			// the bitmap's existing handle is passed directly, without making a new reference.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onSnapshot_Landroid_graphics_Bitmap_, __args);
		}

		/// <summary>
		/// Static cache for the listener interface, read by java_class_ref and JniPeerMembers.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/ugc/TXRecordCommon$ITXSnapshotListener", typeof (ITXSnapshotListenerInvoker));
	}
		public partial class TXSnapshotEventArgs : global::System.EventArgs {

			/// <summary>
			/// Keeps the bitmap exactly as the implementor received it, null included.
			/// </summary>
			public TXSnapshotEventArgs (global::Android.Graphics.Bitmap? p0)
			{
				this.p0 = p0;
			}

			/// <summary>
			/// The field holds the same Bitmap peer the callback received, so every handler sees
			/// that one object.
			/// </summary>
			global::Android.Graphics.Bitmap? p0;
			public global::Android.Graphics.Bitmap? P0 {
				get { return p0; }
			}
		}

		[global::Android.Runtime.Register ("mono/com/tencent/ugc/TXRecordCommon_ITXSnapshotListenerImplementor")]
		internal sealed partial class ITXSnapshotListenerImplementor : global::Java.Lang.Object, ITXSnapshotListener {

			/// <summary>
			/// Passed unchanged as the sender argument of each Handler invocation.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates a Java object of the class named in the Register attribute above, and the
			/// base takes over its local reference. FinishCreateInstance runs only once the handle
			/// is attached. sender is stored after the Java side exists.
			/// </summary>
			public ITXSnapshotListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/tencent/ugc/TXRecordCommon_ITXSnapshotListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			/// <summary>
			/// All subscribers live in this one multicast delegate, and null means there are none.
			/// </summary>
			public EventHandler<TXSnapshotEventArgs>? Handler;
#pragma warning disable 0169
			public void OnSnapshot (global::Android.Graphics.Bitmap? p0)
			{
				// Copying Handler into a local before the null check means a subscriber removed
				// between the check and the call cannot cause a null invocation. Each callback
				// builds a new TXSnapshotEventArgs.
				var __h = Handler;
				if (__h != null)
					__h (sender, new TXSnapshotEventArgs (p0));
			}
#pragma warning restore 0169

			internal static bool __IsEmpty (ITXSnapshotListenerImplementor value)
			{
				// True once Handler is null, meaning the last subscriber is gone. With only one
				// callback, there is only one field to test.
				return value.Handler == null;
			}
		}
		/// <summary>
		/// Proxy for a Java video-record listener with the same structure as the other invokers,
		/// but with three callbacks. One takes a result object, one an int and a Bundle, and one a
		/// long.
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$ITXVideoRecordListener", DoNotGenerateAcw=true)]
		internal class ITXVideoRecordListenerInvoker : global::Java.Lang.Object, ITXVideoRecordListener {

		/// <summary>
		/// Interface class checked by Validate before the base constructor runs.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Per-instance class reference used as ThresholdClass and for every GetMethodID below.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference owned by this invoker, from the constructor until Dispose.
		/// </summary>
		IntPtr class_ref;

		public static ITXVideoRecordListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Peer lookup that may reuse an existing peer for the same Java listener.
			return global::Java.Lang.Object.GetObject<ITXVideoRecordListener> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException, naming the actual Java class, when the handle's object
			// is not a video-record listener.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.tencent.ugc.TXRecordCommon.ITXVideoRecordListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the class reference at most once, then disposes the object handle through the
			// base.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITXVideoRecordListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Keeps a global copy of the object's class, because the local reference would expire
			// with the current JNI frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_;
#pragma warning disable 0169
		/// <summary>
		/// Named in OnRecordComplete's Register attribute. It creates the delegate for
		/// n_OnRecordComplete_... lazily and returns the same one afterwards.
		/// </summary>
		static Delegate GetOnRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_Handler ()
		{
			if (cb_onRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_ == null)
				cb_onRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_);
			return cb_onRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_;
		}

		static void n_OnRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Ugc.TXRecordCommon.ITXVideoRecordListener __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Ugc.TXRecordCommon.ITXVideoRecordListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Borrowed reference, so DoNotTransfer is used. Wrapping either reuses an existing
			// TXRecordResult peer or builds one through its (IntPtr, JniHandleOwnership)
			// constructor. A null Java result still reaches the implementer as null despite the !.
			global::Com.Tencent.Ugc.TXRecordCommon.TXRecordResult? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Ugc.TXRecordCommon.TXRecordResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnRecordComplete (p0!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache resolved once against class_ref with the TXRecordResult descriptor.
		/// </summary>
		IntPtr id_onRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_;
		public unsafe void OnRecordComplete (global::Com.Tencent.Ugc.TXRecordCommon.TXRecordResult? p0)
		{
			if (id_onRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_ == IntPtr.Zero)
				id_onRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_ = JNIEnv.GetMethodID (class_ref, "onRecordComplete", "(Lcom/tencent/ugc/TXRecordCommon$TXRecordResult;)V");
			JValue* __args = stackalloc JValue [1];
			// Sends IntPtr.Zero for a null result, otherwise the result's own handle, so Java
			// receives either null or that same object.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onRecordComplete_Lcom_tencent_ugc_TXRecordCommon_TXRecordResult_, __args);
		}

		static Delegate? cb_onRecordEvent_ILandroid_os_Bundle_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the delegate for the int-and-Bundle event callback.
		/// </summary>
		static Delegate GetOnRecordEvent_ILandroid_os_Bundle_Handler ()
		{
			if (cb_onRecordEvent_ILandroid_os_Bundle_ == null)
				cb_onRecordEvent_ILandroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnRecordEvent_ILandroid_os_Bundle_);
			return cb_onRecordEvent_ILandroid_os_Bundle_;
		}

		static void n_OnRecordEvent_ILandroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Ugc.TXRecordCommon.ITXVideoRecordListener __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Ugc.TXRecordCommon.ITXVideoRecordListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Only the Bundle needs a peer; the int event id is a plain value and passes through
			// directly.
			global::Android.OS.Bundle? p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnRecordEvent (p0, p1!);
		}
#pragma warning restore 0169

		IntPtr id_onRecordEvent_ILandroid_os_Bundle_;
		public unsafe void OnRecordEvent (int p0, global::Android.OS.Bundle? p1)
		{
			// The descriptor "(ILandroid/os/Bundle;)V" lists an int followed by a Bundle. The
			// argument slots below follow that order.
			if (id_onRecordEvent_ILandroid_os_Bundle_ == IntPtr.Zero)
				id_onRecordEvent_ILandroid_os_Bundle_ = JNIEnv.GetMethodID (class_ref, "onRecordEvent", "(ILandroid/os/Bundle;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// Example: OnRecordEvent(1, null) fills slot 0 with 1 and slot 1 with IntPtr.Zero, so
			// Java receives 1 and a null Bundle.
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onRecordEvent_ILandroid_os_Bundle_, __args);
		}

		static Delegate? cb_onRecordProgress_J;
#pragma warning disable 0169
		/// <summary>
		/// Delegate for the single-long progress callback, created on first request.
		/// </summary>
		static Delegate GetOnRecordProgress_JHandler ()
		{
			if (cb_onRecordProgress_J == null)
				cb_onRecordProgress_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnRecordProgress_J);
			return cb_onRecordProgress_J;
		}

		static void n_OnRecordProgress_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Tencent.Ugc.TXRecordCommon.ITXVideoRecordListener __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Ugc.TXRecordCommon.ITXVideoRecordListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Passes the long from Java straight to the managed listener.
			__this.OnRecordProgress (p0);
		}
#pragma warning restore 0169

		IntPtr id_onRecordProgress_J;
		public unsafe void OnRecordProgress (long p0)
		{
			if (id_onRecordProgress_J == IntPtr.Zero)
				id_onRecordProgress_J = JNIEnv.GetMethodID (class_ref, "onRecordProgress", "(J)V");
			// One slot for the single long, matching the "(J)V" descriptor.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onRecordProgress_J, __args);
		}

		/// <summary>
		/// Invoker-level cache used by java_class_ref and JniPeerMembers.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/ugc/TXRecordCommon$ITXVideoRecordListener", typeof (ITXVideoRecordListenerInvoker));
	}
		public partial class RecordCompleteEventArgs : global::System.EventArgs {

			/// <summary>
			/// Stores the result peer as delivered, which can be null, without reading any of its
			/// fields.
			/// </summary>
			public RecordCompleteEventArgs (global::Com.Tencent.Ugc.TXRecordCommon.TXRecordResult? p0)
			{
				this.p0 = p0;
			}

			global::Com.Tencent.Ugc.TXRecordCommon.TXRecordResult? p0;
			public global::Com.Tencent.Ugc.TXRecordCommon.TXRecordResult? P0 {
				get { return p0; }
			}
		}

		public partial class RecordEventEventArgs : global::System.EventArgs {

			/// <summary>
			/// Holds the int and the Bundle in callback order. The Bundle is the same peer the
			/// callback received, not a copy.
			/// </summary>
			public RecordEventEventArgs (int p0, global::Android.OS.Bundle? p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			global::Android.OS.Bundle? p1;
			public global::Android.OS.Bundle? P1 {
				get { return p1; }
			}
		}

		public partial class RecordProgressEventArgs : global::System.EventArgs {

			/// <summary>
			/// Holds the long exactly as the progress callback passed it.
			/// </summary>
			public RecordProgressEventArgs (long p0)
			{
				this.p0 = p0;
			}

			long p0;
			public long P0 {
				get { return p0; }
			}
		}

		[global::Android.Runtime.Register ("mono/com/tencent/ugc/TXRecordCommon_ITXVideoRecordListenerImplementor")]
		internal sealed partial class ITXVideoRecordListenerImplementor : global::Java.Lang.Object, ITXVideoRecordListener {

			/// <summary>
			/// Becomes the sender of every event raised by the three handlers below.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates the Java object for this implementor's Java class. Only after its handle is
			/// attached does FinishCreateInstance run and sender get stored.
			/// </summary>
			public ITXVideoRecordListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/tencent/ugc/TXRecordCommon_ITXVideoRecordListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			/// <summary>
			/// One of three independent handler fields, one per callback. A callback whose field is
			/// null is simply dropped.
			/// </summary>
			public EventHandler<RecordCompleteEventArgs>? OnRecordCompleteHandler;
#pragma warning disable 0169
			public void OnRecordComplete (global::Com.Tencent.Ugc.TXRecordCommon.TXRecordResult? p0)
			{
				// The local copy guards against the field becoming null between the check and the
				// call.
				var __h = OnRecordCompleteHandler;
				if (__h != null)
					__h (sender, new RecordCompleteEventArgs (p0));
			}
#pragma warning restore 0169

			public EventHandler<RecordEventEventArgs>? OnRecordEventHandler;
#pragma warning disable 0169
			public void OnRecordEvent (int p0, global::Android.OS.Bundle? p1)
			{
				// Same guarded call; the int and the Bundle go into one RecordEventEventArgs.
				var __h = OnRecordEventHandler;
				if (__h != null)
					__h (sender, new RecordEventEventArgs (p0, p1));
			}
#pragma warning restore 0169

			public EventHandler<RecordProgressEventArgs>? OnRecordProgressHandler;
#pragma warning disable 0169
			public void OnRecordProgress (long p0)
			{
				// Same guarded call for progress; each tick builds a new RecordProgressEventArgs.
				var __h = OnRecordProgressHandler;
				if (__h != null)
					__h (sender, new RecordProgressEventArgs (p0));
			}
#pragma warning restore 0169

			internal static bool __IsEmpty (ITXVideoRecordListenerImplementor value)
			{
				// True only when all three handlers are null. Example: with only
				// OnRecordProgressHandler set, the result is false; once it is removed as well,
				// the result is true.
				return value.OnRecordCompleteHandler == null && value.OnRecordEventHandler == null && value.OnRecordProgressHandler == null;
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXRecordResult']"
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$TXRecordResult", DoNotGenerateAcw=true)]
		public sealed partial class TXRecordResult : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXRecordResult']/field[@name='descMsg']"
			[Register ("descMsg")]
			public string? DescMsg {
				// Field ID string "descMsg.Ljava/lang/String;" is the field name, a dot, and the
				// JNI type descriptor. GetObjectValue returns a local reference, and GetString
				// turns it into a .NET string and frees it because of TransferLocalRef. A null
				// field gives null.
				get {
				const string __id = "descMsg.Ljava/lang/String;";
					try {
						var __rm = _members.InstanceFields.GetObjectValue (__id, this);
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
				// NewString builds a local Java String, zero for a null value, and the field is
				// set to it. The finally block deletes the local reference even if SetValue
				// throws. The Java field keeps its own reference, so the string stays set.
				set {
				const string __id = "descMsg.Ljava/lang/String;";
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXRecordResult']/field[@name='retCode']"
			[Register ("retCode")]
			public int RetCode {
				// Descriptor "retCode.I" uses I, the JNI code for int. Every read goes to the Java
				// field, so nothing is cached on the managed side.
				get {
				const string __id = "retCode.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				// Writes straight into the Java field with no range check, so any int such as -9
				// or 42 is stored as given.
				set {
				const string __id = "retCode.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXRecordResult']/field[@name='videoPath']"
			[Register ("videoPath")]
			public string? VideoPath {
				// Same string-field read as DescMsg, under "videoPath.Ljava/lang/String;".
				get {
				const string __id = "videoPath.Ljava/lang/String;";
					try {
						var __rm = _members.InstanceFields.GetObjectValue (__id, this);
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
				// Makes a temporary Java String, stores it in videoPath and frees the local
				// reference in finally.
				set {
				const string __id = "videoPath.Ljava/lang/String;";
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXRecordResult']/field[@name='coverPath']"
			[Register ("coverPath")]
			public string? CoverPath {
				// String read for coverPath; a null Java value comes back as null.
				get {
				const string __id = "coverPath.Ljava/lang/String;";
					try {
						var __rm = _members.InstanceFields.GetObjectValue (__id, this);
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
				// Same temporary-string write as the other two path properties.
				set {
				const string __id = "coverPath.Ljava/lang/String;";
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXRecordResult']/constructor[@name='TXRecordCommon.TXRecordResult' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TXRecordResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips Java object creation when a handle is already attached, as the outer
				// constructor does.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					// The class is sealed, so GetType() is always TXRecordResult here and the Java
					// class comes from this type's cache.
					JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
					// The peer takes over the local reference before FinishCreateInstance acts on
					// it.
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// JNI class handle of the result class, read from its own cache rather than the outer
			/// class's.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Cache keyed by the result class's JNI name, which resolves the descMsg, retCode,
			/// videoPath and coverPath field IDs used above.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/ugc/TXRecordCommon$TXRecordResult", typeof (TXRecordResult));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when an existing Java result object is wrapped, such as one handed to
			/// onRecordComplete. No Java constructor runs.
			/// </summary>
			internal TXRecordResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']"
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$TXUGCCustomConfig", DoNotGenerateAcw=true)]
		public sealed partial class TXUGCCustomConfig : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='audioSampleRate']"
			[Register ("audioSampleRate")]
			public int AudioSampleRate {
				// Int read through "audioSampleRate.I", with no managed copy kept.
				get {
				const string __id = "audioSampleRate.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				// Stores the value unchanged. For example, 22050 is written as 22050 even though
				// the outer AudioSamplerate constants are 8000, 16000, 32000, 44100 and 48000.
				set {
				const string __id = "audioSampleRate.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='isFront']"
			[Register ("isFront")]
			public bool IsFront {
				// Boolean field with descriptor Z; GetBooleanValue gives it back as a C# bool.
				get {
				const string __id = "isFront.Z";
					try {
						var __v = _members.InstanceFields.GetBooleanValue (__id, this);
						return __v;
					} finally {
					}
				}
				// Writes the bool through the boolean overload of SetValue.
				set {
				const string __id = "isFront.Z";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='maxDuration']"
			[Register ("maxDuration")]
			public int MaxDuration {
				// Int read for maxDuration. The wrapper does not relate it to MinDuration.
				get {
				const string __id = "maxDuration.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				// No ordering check here: a MinDuration above MaxDuration, for example 5000
				// against 2000, is stored as given.
				set {
				const string __id = "maxDuration.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='minDuration']"
			[Register ("minDuration")]
			public int MinDuration {
				// Int read for minDuration, straight from the Java field on every access.
				get {
				const string __id = "minDuration.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				// Stores any int, negative values included.
				set {
				const string __id = "minDuration.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='needEdit']"
			[Register ("needEdit")]
			public bool NeedEdit {
				// Boolean read with descriptor "needEdit.Z".
				get {
				const string __id = "needEdit.Z";
					try {
						var __v = _members.InstanceFields.GetBooleanValue (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "needEdit.Z";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='touchFocus']"
			[Register ("touchFocus")]
			public bool TouchFocus {
				// Boolean read with descriptor "touchFocus.Z".
				get {
				const string __id = "touchFocus.Z";
					try {
						var __v = _members.InstanceFields.GetBooleanValue (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "touchFocus.Z";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='videoBitrate']"
			[Register ("videoBitrate")]
			public int VideoBitrate {
				// Int read for videoBitrate, with no conversion on the managed side.
				get {
				const string __id = "videoBitrate.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				// The value goes to Java as given, with no scaling or clamping.
				set {
				const string __id = "videoBitrate.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='videoFps']"
			[Register ("videoFps")]
			public int VideoFps {
				// Int read for videoFps.
				get {
				const string __id = "videoFps.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "videoFps.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='videoGop']"
			[Register ("videoGop")]
			public int VideoGop {
				// Int read for videoGop.
				get {
				const string __id = "videoGop.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "videoGop.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='videoResolution']"
			[Register ("videoResolution")]
			public int VideoResolution {
				// Int read for videoResolution. The outer VideoResolution constants are 0 to 3,
				// but this property does not limit the value to them.
				get {
				const string __id = "videoResolution.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				// Stores the int as given; 7, for example, is written unchanged.
				set {
				const string __id = "videoResolution.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='watermark']"
			[Register ("watermark")]
			public global::Android.Graphics.Bitmap? Watermark {
				// GetObject with TransferLocalRef wraps the field's local reference in a Bitmap
				// peer, or finds an existing one, and takes that reference over. A null field
				// yields null.
				get {
				const string __id = "watermark.Landroid/graphics/Bitmap;";
					try {
						var __rm = _members.InstanceFields.GetObjectValue (__id, this);
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
				// ToLocalJniHandle makes a local reference to the bitmap's Java object, or zero
				// for null, so assigning null clears the field. The local reference is deleted in
				// finally, and the Java field keeps the bitmap itself.
				set {
				const string __id = "watermark.Landroid/graphics/Bitmap;";
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='watermarkX']"
			[Register ("watermarkX")]
			public int WatermarkX {
				// Int read for watermarkX, with no bounds tied to the watermark or the video size.
				get {
				const string __id = "watermarkX.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "watermarkX.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/field[@name='watermarkY']"
			[Register ("watermarkY")]
			public int WatermarkY {
				// Int read for watermarkY, handled the same way as WatermarkX.
				get {
				const string __id = "watermarkY.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "watermarkY.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCCustomConfig']/constructor[@name='TXRecordCommon.TXUGCCustomConfig' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TXUGCCustomConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early if a Java object is already attached, so only one is ever bound to
				// this peer.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					// Since the class is sealed, this always creates the config's own Java class
					// with its no-argument constructor.
					JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// JNI class handle for the custom config, from its own cache.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Cache that resolves every field ID used by the custom config properties.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/ugc/TXRecordCommon$TXUGCCustomConfig", typeof (TXUGCCustomConfig));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java config object without constructing a new one.
			/// </summary>
			internal TXUGCCustomConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']"
		[global::Android.Runtime.Register ("com/tencent/ugc/TXRecordCommon$TXUGCSimpleConfig", DoNotGenerateAcw=true)]
		public sealed partial class TXUGCSimpleConfig : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='isFront']"
			[Register ("isFront")]
			public bool IsFront {
				// Boolean read with descriptor "isFront.Z", independent of the same-named field in
				// the custom config.
				get {
				const string __id = "isFront.Z";
					try {
						var __v = _members.InstanceFields.GetBooleanValue (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "isFront.Z";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='maxDuration']"
			[Register ("maxDuration")]
			public int MaxDuration {
				// Int read for maxDuration on the simple config.
				get {
				const string __id = "maxDuration.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "maxDuration.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='minDuration']"
			[Register ("minDuration")]
			public int MinDuration {
				// Int read for minDuration; as with the custom config, it is not checked against
				// MaxDuration.
				get {
				const string __id = "minDuration.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "minDuration.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='needEdit']"
			[Register ("needEdit")]
			public bool NeedEdit {
				// Boolean read for needEdit.
				get {
				const string __id = "needEdit.Z";
					try {
						var __v = _members.InstanceFields.GetBooleanValue (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "needEdit.Z";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='touchFocus']"
			[Register ("touchFocus")]
			public bool TouchFocus {
				// Boolean read for touchFocus.
				get {
				const string __id = "touchFocus.Z";
					try {
						var __v = _members.InstanceFields.GetBooleanValue (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "touchFocus.Z";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='videoQuality']"
			[Register ("videoQuality")]
			public int VideoQuality {
				// Int read for videoQuality. The outer VideoQuality constants are 0, 1 and 2, and
				// this property does not enforce that range.
				get {
				const string __id = "videoQuality.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				// Stores the int unchanged, so a value such as 5 reaches Java as 5.
				set {
				const string __id = "videoQuality.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='watermark']"
			[Register ("watermark")]
			public global::Android.Graphics.Bitmap? Watermark {
				// Wraps the watermark field's local reference in a Bitmap peer and takes it over;
				// a null field gives null.
				get {
				const string __id = "watermark.Landroid/graphics/Bitmap;";
					try {
						var __rm = _members.InstanceFields.GetObjectValue (__id, this);
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
				// Passes a temporary local reference, or zero for null, and deletes it afterwards
				// while the Java field keeps the bitmap.
				set {
				const string __id = "watermark.Landroid/graphics/Bitmap;";
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='watermarkX']"
			[Register ("watermarkX")]
			public int WatermarkX {
				// Int read for watermarkX on the simple config.
				get {
				const string __id = "watermarkX.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "watermarkX.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/field[@name='watermarkY']"
			[Register ("watermarkY")]
			public int WatermarkY {
				// Int read for watermarkY on the simple config.
				get {
				const string __id = "watermarkY.I";
					try {
						var __v = _members.InstanceFields.GetInt32Value (__id, this);
						return __v;
					} finally {
					}
				}
				set {
				const string __id = "watermarkY.I";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.ugc']/class[@name='TXRecordCommon.TXUGCSimpleConfig']/constructor[@name='TXRecordCommon.TXUGCSimpleConfig' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe TXUGCSimpleConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a handle is already attached, the same guard as in the other
				// constructors.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					// Creates the simple config's Java object through its own cache with the "()V"
					// constructor.
					JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// JNI class handle for the simple config.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Cache keyed by the simple config's JNI name, used by all of its properties.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/ugc/TXRecordCommon$TXUGCSimpleConfig", typeof (TXUGCSimpleConfig));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java simple config; transfer decides how its reference is owned.
			/// </summary>
			internal TXUGCSimpleConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

}
}
