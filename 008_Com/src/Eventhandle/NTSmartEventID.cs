/*
 * Exposes the Java class NTSmartEventID to managed code. It holds integer event ID constants plus
 * the JNI plumbing needed to create the Java object. The constants are C# const values, so reading
 * them never touches JNI, and their values are copied into calling assemblies at compile time;
 * callers must be rebuilt if a value here changes. In the shown code, EventIxnovelCommonSdk is 0.
 * The player IDs run from 16777216 (EventIxnovelPlayerSdk) to 16777361, and the publisher IDs from
 * 33554432 (EventIxnovelPublisherSdk) to 33554445. All class lookups go through the static
 * _members, which class_ref, ThresholdClass and ThresholdType read. The public constructor uses it
 * to allocate a Java instance and bind it to the new managed object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;


namespace Com.Eventhandle {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']"
	[Register ("com/eventhandle/NTSmartEventID", DoNotGenerateAcw=true)]
	public class NTSmartEventID : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_COMMON_SDK']"
		[Register ("EVENT_IXNOVEL_COMMON_SDK")]
		public const int EventIxnovelCommonSdk = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_BUFFERING']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_BUFFERING")]
		public const int EventIxnovelErcPlayerBuffering = (int) 16777346;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_CAPTURE_IMAGE']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_CAPTURE_IMAGE")]
		public const int EventIxnovelErcPlayerCaptureImage = (int) 16777226;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_CONNECTED']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_CONNECTED")]
		public const int EventIxnovelErcPlayerConnected = (int) 16777220;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_CONNECTING']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_CONNECTING")]
		public const int EventIxnovelErcPlayerConnecting = (int) 16777218;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_CONNECTION_FAILED']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_CONNECTION_FAILED")]
		public const int EventIxnovelErcPlayerConnectionFailed = (int) 16777219;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_DISCONNECTED']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_DISCONNECTED")]
		public const int EventIxnovelErcPlayerDisconnected = (int) 16777221;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_DOWNLOAD_SPEED']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_DOWNLOAD_SPEED")]
		public const int EventIxnovelErcPlayerDownloadSpeed = (int) 16777361;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_KEY_ERROR']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_KEY_ERROR")]
		public const int EventIxnovelErcPlayerKeyError = (int) 16777229;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_NEED_KEY']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_NEED_KEY")]
		public const int EventIxnovelErcPlayerNeedKey = (int) 16777228;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_NO_MEDIADATA_RECEIVED']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_NO_MEDIADATA_RECEIVED")]
		public const int EventIxnovelErcPlayerNoMediadataReceived = (int) 16777224;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_ONE_RECORDER_FILE_FINISHED']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_ONE_RECORDER_FILE_FINISHED")]
		public const int EventIxnovelErcPlayerOneRecorderFileFinished = (int) 16777250;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_RECORDER_START_NEW_FILE']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_RECORDER_START_NEW_FILE")]
		public const int EventIxnovelErcPlayerRecorderStartNewFile = (int) 16777249;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_RESOLUTION_INFO']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_RESOLUTION_INFO")]
		public const int EventIxnovelErcPlayerResolutionInfo = (int) 16777223;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_RTSP_STATUS_CODE']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_RTSP_STATUS_CODE")]
		public const int EventIxnovelErcPlayerRtspStatusCode = (int) 16777227;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_STARTED']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_STARTED")]
		public const int EventIxnovelErcPlayerStarted = (int) 16777217;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_START_BUFFERING']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_START_BUFFERING")]
		public const int EventIxnovelErcPlayerStartBuffering = (int) 16777345;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_STOP']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_STOP")]
		public const int EventIxnovelErcPlayerStop = (int) 16777222;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_STOP_BUFFERING']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_STOP_BUFFERING")]
		public const int EventIxnovelErcPlayerStopBuffering = (int) 16777347;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PLAYER_SWITCH_URL']"
		[Register ("EVENT_IXNOVEL_ERC_PLAYER_SWITCH_URL")]
		public const int EventIxnovelErcPlayerSwitchUrl = (int) 16777225;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_CAPTURE_IMAGE']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_CAPTURE_IMAGE")]
		public const int EventIxnovelErcPublisherCaptureImage = (int) 33554442;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_CONNECTED']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_CONNECTED")]
		public const int EventIxnovelErcPublisherConnected = (int) 33554436;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_CONNECTING']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_CONNECTING")]
		public const int EventIxnovelErcPublisherConnecting = (int) 33554434;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_CONNECTION_FAILED']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_CONNECTION_FAILED")]
		public const int EventIxnovelErcPublisherConnectionFailed = (int) 33554435;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_DISCONNECTED']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_DISCONNECTED")]
		public const int EventIxnovelErcPublisherDisconnected = (int) 33554437;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_ONE_RECORDER_FILE_FINISHED']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_ONE_RECORDER_FILE_FINISHED")]
		public const int EventIxnovelErcPublisherOneRecorderFileFinished = (int) 33554440;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_RECORDER_START_NEW_FILE']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_RECORDER_START_NEW_FILE")]
		public const int EventIxnovelErcPublisherRecorderStartNewFile = (int) 33554439;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_RTSP_URL']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_RTSP_URL")]
		public const int EventIxnovelErcPublisherRtspUrl = (int) 33554443;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_SEND_DELAY']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_SEND_DELAY")]
		public const int EventIxnovelErcPublisherSendDelay = (int) 33554441;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_STARTED']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_STARTED")]
		public const int EventIxnovelErcPublisherStarted = (int) 33554433;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUBLISHER_STOP']"
		[Register ("EVENT_IXNOVEL_ERC_PUBLISHER_STOP")]
		public const int EventIxnovelErcPublisherStop = (int) 33554438;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUSH_RTSP_SERVER_NOT_SUPPORT']"
		[Register ("EVENT_IXNOVEL_ERC_PUSH_RTSP_SERVER_NOT_SUPPORT")]
		public const int EventIxnovelErcPushRtspServerNotSupport = (int) 33554445;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_ERC_PUSH_RTSP_SERVER_RESPONSE_STATUS_CODE']"
		[Register ("EVENT_IXNOVEL_ERC_PUSH_RTSP_SERVER_RESPONSE_STATUS_CODE")]
		public const int EventIxnovelErcPushRtspServerResponseStatusCode = (int) 33554444;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_PLAYER_SDK']"
		[Register ("EVENT_IXNOVEL_PLAYER_SDK")]
		public const int EventIxnovelPlayerSdk = (int) 16777216;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/field[@name='EVENT_IXNOVEL_PUBLISHER_SDK']"
		[Register ("EVENT_IXNOVEL_PUBLISHER_SDK")]
		public const int EventIxnovelPublisherSdk = (int) 33554432;

		/// <summary>
		/// Static JNI class handle for NTSmartEventID, read from the shared _members; it yields the
		/// same handle as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared static _members to the Java.Interop runtime, which uses it for
		/// constructor and member lookups on this type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members come from _members, so they describe the NTSmartEventID Java
		/// class and managed type rather than the runtime type of a subclass instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Same value as class_ref, read directly from _members.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type registered with _members, which is typeof(NTSmartEventID).
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; no Java constructor runs, and
		/// transfer decides whether this wrapper takes over the given reference.
		/// </summary>
		protected NTSmartEventID (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Created once when the type is initialized and pairs the JNI class name with the managed
		/// type; every class lookup and the public constructor depend on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/eventhandle/NTSmartEventID", typeof (NTSmartEventID));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.eventhandle']/class[@name='NTSmartEventID']/method[@name='NTSmartEventID' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NTSmartEventID () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so Handle is normally zero here. If it is already
			// set, the object is bound to a Java instance, and returning skips creating a second
			// one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance allocates the Java object for the no-argument signature
				// "()V"; passing GetType() instead of typeof(NTSmartEventID) lets the runtime type
				// of this object take part in choosing the Java class.
				JniObjectReference r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef gives this object ownership of the local reference returned
				// above, so it must not be deleted separately afterwards.
				SetHandle (r.Handle, JniHandleOwnership.TransferLocalRef);
				// The handle is bound before the Java constructor runs, so the Java object already
				// has its managed peer during construction; FinishCreateInstance then invokes that
				// "()V" constructor.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}

}
