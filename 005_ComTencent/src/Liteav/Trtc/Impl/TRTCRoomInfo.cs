/*
 * Exposes a Java room-state class and its nested RenderInfo, TRTCRemoteMuteState, UserAction and
 * UserInfo types to C# through JNI. Field properties read and write Java instance fields by name
 * and type descriptor on every access. Methods and getters dispatch to Java methods through each
 * type's own static _members table, so all results come from the Java side. Each overridable Java
 * method also has a cached delegate and a static n_ callback, so that when a managed subclass
 * overrides it, calls made from Java reach the override. Strings and arrays that cross the
 * boundary become local JNI references that each call deletes in a finally block, and GC.KeepAlive
 * keeps argument wrappers reachable until Java returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl {
	/// <summary>
	/// Managed peer of the Java class named in the attribute. DoNotGenerateAcw is set because that
	/// Java class already exists, so no Java wrapper class is produced for it. Each instance holds
	/// a handle to one Java object, and every member below reaches that object through JNI. The
	/// constants are plain compile-time copies of the Java static finals. The STATE_ values 1, 2,
	/// 4, 8, 16, 32 and 64 are each a single distinct bit, so several can be OR-ed into one int
	/// without overlap; the NETWORK_STATUS_ values 1 to 3 are not bits.
	/// </summary>
	[global::Android.Runtime.Register ("com/tencent/liteav/trtc/impl/TRTCRoomInfo", DoNotGenerateAcw=true)]
	public class TRTCRoomInfo : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='NETWORK_STATUS_OFFLINE']"
		[Register ("NETWORK_STATUS_OFFLINE")]
		public const int NetworkStatusOffline = (int) 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='NETWORK_STATUS_ONLINE']"
		[Register ("NETWORK_STATUS_ONLINE")]
		public const int NetworkStatusOnline = (int) 3;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='NETWORK_STATUS_RECONNECTING']"
		[Register ("NETWORK_STATUS_RECONNECTING")]
		public const int NetworkStatusReconnecting = (int) 2;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='STATE_AUDIO']"
		[Register ("STATE_AUDIO")]
		public const int StateAudio = (int) 8;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='STATE_BIG_VIDEO']"
		[Register ("STATE_BIG_VIDEO")]
		public const int StateBigVideo = (int) 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='STATE_MUTE_AUDIO']"
		[Register ("STATE_MUTE_AUDIO")]
		public const int StateMuteAudio = (int) 64;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='STATE_MUTE_MAIN_VIDEO']"
		[Register ("STATE_MUTE_MAIN_VIDEO")]
		public const int StateMuteMainVideo = (int) 16;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='STATE_MUTE_SUB_VIDEO']"
		[Register ("STATE_MUTE_SUB_VIDEO")]
		public const int StateMuteSubVideo = (int) 32;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='STATE_SMALL_VIDEO']"
		[Register ("STATE_SMALL_VIDEO")]
		public const int StateSmallVideo = (int) 2;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='STATE_SUB_VIDEO']"
		[Register ("STATE_SUB_VIDEO")]
		public const int StateSubVideo = (int) 4;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='debugMargin']"
		[Register ("debugMargin")]
		public global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin DebugMargin {
			// The string passed to the field accessor is the Java field name, a dot, then its JNI
			// type descriptor. 'L...;' marks an object type, and '$' separates a nested class from
			// its outer class. A wrong descriptor makes the field lookup fail at run time, not at
			// build time.
			get {
				// The field's local reference is handed over with TransferLocalRef, so the wrapper
				// that GetObject returns takes ownership of it and this getter leaves no reference
				// behind.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin> (_members.InstanceFields.GetObjectValue ("debugMargin.Lcom/tencent/trtc/TRTCCloud$TRTCViewMargin;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Writes the Java field directly; no Java setter method runs, so any checks a Java
			// setter might make are bypassed.
			set {
				// ToLocalJniHandle makes a fresh local reference to the Java peer of value. That
				// reference belongs to this setter, hence the delete in finally.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("debugMargin.Lcom/tencent/trtc/TRTCCloud$TRTCViewMargin;", this, new JniObjectReference (native_value));
				} finally {
					// Deleting the local reference does not clear the field: once the Java field
					// is assigned, it holds its own strong reference to the object.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='decProperties']"
		[Register ("decProperties")]
		public global::Org.Json.JSONArray DecProperties {
			// Same field-access pattern as DebugMargin, for a field whose type is
			// org.json.JSONArray, a platform class.
			get {
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (_members.InstanceFields.GetObjectValue ("decProperties.Lorg/json/JSONArray;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// As with every object field here, the temporary local reference is released in
			// finally even if SetValue throws.
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("decProperties.Lorg/json/JSONArray;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='enableCustomPreprocessor']"
		[Register ("enableCustomPreprocessor")]
		public bool EnableCustomPreprocessor {
			// 'Z' is the JNI descriptor for boolean. Primitive fields are copied by value, so no
			// reference handling is needed.
			get {
				var __ret = _members.InstanceFields.GetBooleanValue ("enableCustomPreprocessor.Z", this);
				return __ret;
			}
			// The empty finally has no effect; the setter just writes the boolean field.
			set {
				try {
					_members.InstanceFields.SetValue ("enableCustomPreprocessor.Z", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='enableRestartDecoder']"
		[Register ("enableRestartDecoder")]
		public bool EnableRestartDecoder {
			// Boolean field read, using the same 'Z' descriptor pattern as
			// EnableCustomPreprocessor.
			get {
				var __ret = _members.InstanceFields.GetBooleanValue ("enableRestartDecoder.Z", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("enableRestartDecoder.Z", this, value);
				} finally {
				}
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='enterTime']"
		[Register ("enterTime")]
		public long EnterTime {
			// 'J' is the JNI descriptor for a 64-bit long, matching the C# long property type.
			get {
				var __ret = _members.InstanceFields.GetInt64Value ("enterTime.J", this);
				return __ret;
			}
			// Writes the raw long into the Java field; the value is not checked or converted.
			set {
				try {
					_members.InstanceFields.SetValue ("enterTime.J", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='localBufferType']"
		[Register ("localBufferType")]
		public int LocalBufferType {
			// 'I' is the JNI descriptor for a 32-bit int. What each int value means is decided by
			// the Java code that reads the field.
			get {
				var __ret = _members.InstanceFields.GetInt32Value ("localBufferType.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("localBufferType.I", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='localListener']"
		[Register ("localListener")]
		public global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoRenderListener LocalListener {
			// The field's type is an interface nested in the Java listener class. GetObject
			// returns an existing managed peer if there is one; otherwise it wraps the Java object
			// in an invoker for that interface.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoRenderListener> (_members.InstanceFields.GetObjectValue ("localListener.Lcom/tencent/trtc/TRTCCloudListener$TRTCVideoRenderListener;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// The listener is stored in the Java field itself, so the Java side can call it later
			// without going through this property.
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("localListener.Lcom/tencent/trtc/TRTCCloudListener$TRTCVideoRenderListener;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='localPixelFormat']"
		[Register ("localPixelFormat")]
		public int LocalPixelFormat {
			// Int field read with the 'I' descriptor; no range is enforced on either side of this
			// property.
			get {
				var __ret = _members.InstanceFields.GetInt32Value ("localPixelFormat.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("localPixelFormat.I", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='localRenderRotation']"
		[Register ("localRenderRotation")]
		public int LocalRenderRotation {
			// Int field read. Any rotation units or allowed values are defined only by the Java
			// code that uses the field.
			get {
				var __ret = _members.InstanceFields.GetInt32Value ("localRenderRotation.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("localRenderRotation.I", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='localView']"
		[Register ("localView")]
		public global::Com.Tencent.Rtmp.UI.TXCloudVideoView LocalView {
			// Reads a Java view object and returns its managed wrapper. The same Java view always
			// maps back to the same Java object, whichever wrapper is used.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (_members.InstanceFields.GetObjectValue ("localView.Lcom/tencent/rtmp/ui/TXCloudVideoView;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Stores the Java peer of the given view in the field; the managed wrapper itself is
			// not kept.
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("localView.Lcom/tencent/rtmp/ui/TXCloudVideoView;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='muteLocalAudio']"
		[Register ("muteLocalAudio")]
		public bool MuteLocalAudio {
			// Boolean field read with 'Z'. This is a plain field, separate from the per-user mute
			// state kept in MuteRemoteAudio.
			get {
				var __ret = _members.InstanceFields.GetBooleanValue ("muteLocalAudio.Z", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("muteLocalAudio.Z", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='muteLocalVideo']"
		[Register ("muteLocalVideo")]
		public bool MuteLocalVideo {
			// Boolean field read, using the same pattern as MuteLocalAudio.
			get {
				var __ret = _members.InstanceFields.GetBooleanValue ("muteLocalVideo.Z", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("muteLocalVideo.Z", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='muteRemoteAudio']"
		[Register ("muteRemoteAudio")]
		public global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState MuteRemoteAudio {
			// Reads one TRTCRemoteMuteState enum constant, wrapped as the nested managed enum
			// class, from an object field.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState> (_members.InstanceFields.GetObjectValue ("muteRemoteAudio.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Stores one of the Java enum instances, usually obtained from
			// TRTCRemoteMuteState.Mute, Unmute or Unset, by its Java reference.
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("muteRemoteAudio.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='muteRemoteVideo']"
		[Register ("muteRemoteVideo")]
		public global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState MuteRemoteVideo {
			// Same enum-typed field access as MuteRemoteAudio, for the video field.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState> (_members.InstanceFields.GetObjectValue ("muteRemoteVideo.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("muteRemoteVideo.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='networkStatus']"
		[Register ("networkStatus")]
		public int NetworkStatus {
			// Int field read. The class constants name the values 1 (offline), 2 (reconnecting)
			// and 3 (online), but the field itself accepts any int.
			get {
				var __ret = _members.InstanceFields.GetInt32Value ("networkStatus.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("networkStatus.I", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='privateMapKey']"
		[Register ("privateMapKey")]
		public string PrivateMapKey {
			// JNIEnv.GetString turns the Java string into a managed string and, because of
			// TransferLocalRef, releases the local reference it was given.
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("privateMapKey.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString creates a new Java string as a local reference; it is deleted once the
				// field holds its own reference.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("privateMapKey.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='sdkAppId']"
		[Register ("sdkAppId")]
		public int SdkAppId {
			// Int field read of the application id; the value is copied across unchanged.
			get {
				var __ret = _members.InstanceFields.GetInt32Value ("sdkAppId.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("sdkAppId.I", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='token']"
		[Register ("token")]
		public global::System.Collections.Generic.IList<byte> Token {
			// '[B' is the JNI descriptor for byte[]. JavaArray<byte> wraps the returned array
			// handle as an IList<byte>.
			get {
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("token.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// ToLocalJniHandle produces a local reference to a Java byte array built from value,
			// which the Java field then keeps.
			set {
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("token.[B", this, new JniObjectReference (native_value));
				} finally {
					// Only the temporary local reference is released; the array stays reachable
					// through the field.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/field[@name='userSig']"
		[Register ("userSig")]
		public string UserSig {
			// String field read, using the same GetString and TransferLocalRef pattern as
			// PrivateMapKey.
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userSig.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Converts the managed string to a new Java string local reference before the
				// field write.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("userSig.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Per-type JNI member cache: it resolves and keeps field and method IDs by their
		/// 'name.descriptor' keys, so each Java lookup happens once per type. Static, so every
		/// TRTCRoomInfo instance shares it.
		/// </summary>
		static readonly JniPeerMembers _members =			new XAPeerMembers ("com/tencent/liteav/trtc/impl/TRTCRoomInfo", typeof (global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo));
		/// <summary>
		/// Handle of the Java class object for this peer type, taken from the cached member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Tells the Java.Interop runtime which member table belongs to this type, so the inherited
		/// members resolve against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this lets InvokeVirtual* calls decide how to dispatch. For
		/// an instance of exactly this type they call the Java method virtually; for a managed
		/// subclass they call it non-virtually, so a managed override that calls base does not loop
		/// back into itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type that the threshold check compares against the runtime type of this.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// wrapper takes over the given reference.
		/// </summary>
		protected TRTCRoomInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/constructor[@name='TRTCRoomInfo' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TRTCRoomInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the Java object was created first and this constructor
			// runs only to attach the managed peer; creating a second Java object then would
			// orphan the first.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing this.GetType() means a managed subclass gets an instance of its own Java
				// wrapper class, not the base Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// The handle has to be bound before FinishCreateInstance, because the Java
				// constructor may call back into overridden managed members through this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object allocated by
				// StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for the isMicStard callback, created on first use and then reused for
		/// every registration.
		/// </summary>
		static Delegate cb_isMicStard;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on IsMicStard names this method. The runtime calls it when a
		/// managed subclass overrides the property, to get the native entry point that Java will
		/// call.
		/// </summary>
		static Delegate GetIsMicStardHandler ()
		{
			// The cast picks the marshal signature. PP stands for the JNIEnv pointer and the Java
			// this pointer; the code after the underscore is the return type, here Z for boolean.
			// The later signatures follow the same scheme, for example PPL_V for one object
			// argument and a void return.
			if (cb_isMicStard == null)
				cb_isMicStard = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsMicStard);
			return cb_isMicStard;
		}

		/// <summary>
		/// Entry point reached from Java. It finds the managed peer for native__this without taking
		/// ownership of the reference, then reads the possibly overridden property.
		/// </summary>
		static bool n_IsMicStard (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMicStard;
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual so a managed subclass can override it; the override is then seen by Java callers
		/// through n_IsMicStard.
		/// </summary>
		public virtual unsafe bool IsMicStard {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='isMicStard' and count(parameter)=0]"
			[Register ("isMicStard", "()Z", "GetIsMicStardHandler")]
			get {
				try {
					// Calls the Java isMicStard() method; its boolean result is returned
					// unchanged.
					var __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMicStard.()Z", this, null);
					return __ret;
				} finally {
				}
			}
		}
		/// <summary>
		/// Delegate cache for the isRoomExit callback, filled lazily by GetIsRoomExitHandler.
		/// </summary>
		static Delegate cb_isRoomExit;
#pragma warning disable 0169
		static Delegate GetIsRoomExitHandler ()
		{
			// Created once; later calls return the same delegate.
			if (cb_isRoomExit == null)
				cb_isRoomExit = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsRoomExit);
			return cb_isRoomExit;
		}

		/// <summary>
		/// Java-to-managed bridge for isRoomExit. It forwards to the virtual property on the
		/// resolved peer.
		/// </summary>
		static bool n_IsRoomExit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsRoomExit;
		}
#pragma warning restore 0169

		/// <summary>
		/// The value comes from Java. Java's setRoomExit is the member in this class that looks
		/// related, but only Java decides what is returned.
		/// </summary>
		public virtual unsafe bool IsRoomExit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='isRoomExit' and count(parameter)=0]"
			[Register ("isRoomExit", "()Z", "GetIsRoomExitHandler")]
			get {
				try {
					// Virtual JNI call with no arguments; 'Z' maps the Java boolean to a C# bool.
					var __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isRoomExit.()Z", this, null);
					return __ret;
				} finally {
				}
			}
		}
		/// <summary>
		/// Delegate cache for the getRoomElapsed callback.
		/// </summary>
		static Delegate cb_getRoomElapsed;
#pragma warning disable 0169
		static Delegate GetGetRoomElapsedHandler ()
		{
			// PP_J marks a callback that takes no arguments and returns a long.
			if (cb_getRoomElapsed == null)
				cb_getRoomElapsed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetRoomElapsed);
			return cb_getRoomElapsed;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed override's long value to Java.
		/// </summary>
		static long n_GetRoomElapsed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RoomElapsed;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only, and computed by Java on each access rather than read from a field.
		/// </summary>
		public virtual unsafe long RoomElapsed {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getRoomElapsed' and count(parameter)=0]"
			[Register ("getRoomElapsed", "()J", "GetGetRoomElapsedHandler")]
			get {
				try {
					// 'J' return, so the 64-bit value crosses without narrowing.
					var __ret = _members.InstanceMethods.InvokeVirtualInt64Method ("getRoomElapsed.()J", this, null);
					return __ret;
				} finally {
				}
			}
		}
		/// <summary>
		/// Delegate cache for the getRoomExitCode callback.
		/// </summary>
		static Delegate cb_getRoomExitCode;
#pragma warning disable 0169
		static Delegate GetGetRoomExitCodeHandler ()
		{
			// PP_I: no arguments, int result.
			if (cb_getRoomExitCode == null)
				cb_getRoomExitCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRoomExitCode);
			return cb_getRoomExitCode;
		}

		/// <summary>
		/// Java-to-managed bridge that returns the overridden exit code.
		/// </summary>
		static int n_GetRoomExitCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RoomExitCode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read asks Java again; nothing is cached in C#.
		/// </summary>
		public virtual unsafe int RoomExitCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getRoomExitCode' and count(parameter)=0]"
			[Register ("getRoomExitCode", "()I", "GetGetRoomExitCodeHandler")]
			get {
				try {
					// Virtual int call. Java's setRoomExit takes an int as its second argument,
					// but this property only reports what Java returns.
					var __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("getRoomExitCode.()I", this, null);
					return __ret;
				} finally {
				}
			}
		}
		/// <summary>
		/// Delegate cache for the getRoomId callback.
		/// </summary>
		static Delegate cb_getRoomId;
#pragma warning disable 0169
		static Delegate GetGetRoomIdHandler ()
		{
			// Created on first registration and reused afterwards.
			if (cb_getRoomId == null)
				cb_getRoomId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetRoomId);
			return cb_getRoomId;
		}

		/// <summary>
		/// Java-to-managed bridge for getRoomId; the long result is handed back as is.
		/// </summary>
		static long n_GetRoomId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RoomId;
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns a 64-bit id; Java's SetRoomId below takes a 32-bit int.
		/// </summary>
		public virtual unsafe long RoomId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getRoomId' and count(parameter)=0]"
			[Register ("getRoomId", "()J", "GetGetRoomIdHandler")]
			get {
				try {
					// Calls Java's getRoomId() and returns its long.
					var __ret = _members.InstanceMethods.InvokeVirtualInt64Method ("getRoomId.()J", this, null);
					return __ret;
				} finally {
				}
			}
		}
		/// <summary>
		/// Delegate cache for the getStrRoomId callback.
		/// </summary>
		static Delegate cb_getStrRoomId;
#pragma warning disable 0169
		static Delegate GetGetStrRoomIdHandler ()
		{
			// PP_L: no arguments, object (here string) result.
			if (cb_getStrRoomId == null)
				cb_getStrRoomId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetStrRoomId);
			return cb_getStrRoomId;
		}

		/// <summary>
		/// Java-to-managed bridge; the managed string is turned into a new Java string, which is
		/// returned to Java as a local reference.
		/// </summary>
		static IntPtr n_GetStrRoomId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNI local references returned from a native method pass to the Java caller, so this
			// one is not deleted here.
			return JNIEnv.NewString (__this.StrRoomId);
		}
#pragma warning restore 0169

		/// <summary>
		/// String form of the room id, served by a separate Java method from the numeric RoomId.
		/// </summary>
		public virtual unsafe string StrRoomId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getStrRoomId' and count(parameter)=0]"
			[Register ("getStrRoomId", "()Ljava/lang/String;", "GetGetStrRoomIdHandler")]
			get {
				try {
					var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getStrRoomId.()Ljava/lang/String;", this, null);
					// Converts the returned Java string and releases its local reference in one
					// step.
					return JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		/// <summary>
		/// Delegate cache for the getTinyId callback.
		/// </summary>
		static Delegate cb_getTinyId;
#pragma warning disable 0169
		static Delegate GetGetTinyIdHandler ()
		{
			// Lazily created and then shared by every subclass registration.
			if (cb_getTinyId == null)
				cb_getTinyId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTinyId);
			return cb_getTinyId;
		}

		/// <summary>
		/// Bridge for Java's getTinyId on a managed override; the managed result becomes a Java
		/// string.
		/// </summary>
		static IntPtr n_GetTinyId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TinyId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate cache for the setter callback; the getter and setter register independently.
		/// </summary>
		static Delegate cb_setTinyId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTinyId_Ljava_lang_String_Handler ()
		{
			// PPL_V: one object argument, void result.
			if (cb_setTinyId_Ljava_lang_String_ == null)
				cb_setTinyId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTinyId_Ljava_lang_String_);
			return cb_setTinyId_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for setTinyId. The incoming string reference belongs to the Java
		/// caller, hence DoNotTransfer.
		/// </summary>
		static void n_SetTinyId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string; the Java reference stays valid for the
			// caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TinyId = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// A string identifier read and written through Java getter and setter methods. UserInfo
		/// and RenderInfo also carry a field named tinyID, but that one is a long.
		/// </summary>
		public virtual unsafe string TinyId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getTinyId' and count(parameter)=0]"
			[Register ("getTinyId", "()Ljava/lang/String;", "GetGetTinyIdHandler")]
			get {
				try {
					// Java call with no arguments returning a string reference.
					var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getTinyId.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='setTinyId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTinyId", "(Ljava/lang/String;)V", "GetSetTinyId_Ljava_lang_String_Handler")]
			set {
				// Allocates the Java string argument; it must outlive the call and is freed in
				// finally.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// The argument array lives on the stack for the length of this call only,
					// which is why the member is unsafe.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Calls Java setTinyId(String); any validation of the value happens there.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setTinyId.(Ljava/lang/String;)V", this, __args);
				} finally {
					// Deletes the argument string even if the Java call throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Delegate cache for the getUserId callback.
		/// </summary>
		static Delegate cb_getUserId;
#pragma warning disable 0169
		static Delegate GetGetUserIdHandler ()
		{
			// Created on first use, then reused.
			if (cb_getUserId == null)
				cb_getUserId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUserId);
			return cb_getUserId;
		}

		/// <summary>
		/// Bridge for Java's getUserId into a managed override; the managed string is returned as a
		/// new Java string.
		/// </summary>
		static IntPtr n_GetUserId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.UserId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the setUserId callback.
		/// </summary>
		static Delegate cb_setUserId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetUserId_Ljava_lang_String_Handler ()
		{
			// PPL_V signature: one Java string in, nothing returned.
			if (cb_setUserId_Ljava_lang_String_ == null)
				cb_setUserId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetUserId_Ljava_lang_String_);
			return cb_setUserId_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for setUserId; the string argument is borrowed, not owned.
		/// </summary>
		static void n_SetUserId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the incoming Java string without deleting the caller's reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UserId = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// User id of the local side, kept by Java and reached through its getter and setter
		/// methods.
		/// </summary>
		public virtual unsafe string UserId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getUserId' and count(parameter)=0]"
			[Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler")]
			get {
				try {
					// Reads the id through the Java getter.
					var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getUserId.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='setUserId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setUserId", "(Ljava/lang/String;)V", "GetSetUserId_Ljava_lang_String_Handler")]
			set {
				// Builds a Java string for the argument; released in finally.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// One-argument virtual void call to Java setUserId.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setUserId.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Delegate cache for the addUserInfo callback.
		/// </summary>
		static Delegate cb_addUserInfo_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_;
#pragma warning disable 0169
		static Delegate GetAddUserInfo_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_Handler ()
		{
			// PPLL_V: two object arguments, void result.
			if (cb_addUserInfo_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ == null)
				cb_addUserInfo_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddUserInfo_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_);
			return cb_addUserInfo_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_;
		}

		/// <summary>
		/// Java-to-managed bridge for addUserInfo. Both Java arguments are borrowed references and
		/// are only wrapped, not taken over.
		/// </summary>
		static void n_AddUserInfo_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Looks up or creates the managed UserInfo wrapper for the Java object that was passed
			// in.
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AddUserInfo (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='addUserInfo' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.tencent.liteav.trtc.impl.TRTCRoomInfo.UserInfo']]"
		[Register ("addUserInfo", "(Ljava/lang/String;Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo;)V", "GetAddUserInfo_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_Handler")]
		public virtual unsafe void AddUserInfo (string p0, global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo p1)
		{
			// Only the string needs a fresh local reference; p1 is already a Java object and is
			// passed by its existing handle.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The JniArgumentValue for p1 carries that object's current handle without
				// creating a new reference.
				__args [1] = new JniArgumentValue (p1);
				// Hands the string key and the UserInfo object to Java. How duplicate keys are
				// handled is up to the Java method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addUserInfo.(Ljava/lang/String;Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p1's wrapper alive until Java has finished with its handle; otherwise the
				// collector could finalize it while the call is still running.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate cache for the clear callback.
		/// </summary>
		static Delegate cb_clear;
#pragma warning disable 0169
		static Delegate GetClearHandler ()
		{
			// PP_V: no arguments, no result.
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Clear);
			return cb_clear;
		}

		/// <summary>
		/// Java-to-managed bridge that runs the managed Clear override.
		/// </summary>
		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='clear' and count(parameter)=0]"
		[Register ("clear", "()V", "GetClearHandler")]
		public virtual unsafe void Clear ()
		{
			// The Java clear() method does all the work; what it resets is decided in Java.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("clear.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the clearUserList callback.
		/// </summary>
		static Delegate cb_clearUserList;
#pragma warning disable 0169
		static Delegate GetClearUserListHandler ()
		{
			// Created lazily, like the other handlers.
			if (cb_clearUserList == null)
				cb_clearUserList = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearUserList);
			return cb_clearUserList;
		}

		/// <summary>
		/// Java-to-managed bridge for clearUserList.
		/// </summary>
		static void n_ClearUserList (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearUserList ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='clearUserList' and count(parameter)=0]"
		[Register ("clearUserList", "()V", "GetClearUserListHandler")]
		public virtual unsafe void ClearUserList ()
		{
			// A separate Java call from clear(); it forwards with no arguments.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("clearUserList.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the forEachUser callback.
		/// </summary>
		static Delegate cb_forEachUser_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserAction_;
#pragma warning disable 0169
		static Delegate GetForEachUser_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserAction_Handler ()
		{
			// PPL_V: one object argument (the action), void result.
			if (cb_forEachUser_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserAction_ == null)
				cb_forEachUser_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ForEachUser_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserAction_);
			return cb_forEachUser_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserAction_;
		}

		/// <summary>
		/// Java-to-managed bridge. The UserAction reference is borrowed and wrapped as IUserAction,
		/// through the invoker if it has no managed peer.
		/// </summary>
		static void n_ForEachUser_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.IUserAction p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.IUserAction> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Runs the managed override with the wrapped action.
			__this.ForEachUser (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='forEachUser' and count(parameter)=1 and parameter[1][@type='com.tencent.liteav.trtc.impl.TRTCRoomInfo.UserAction']]"
		[Register ("forEachUser", "(Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserAction;)V", "GetForEachUser_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserAction_Handler")]
		public virtual unsafe void ForEachUser (global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.IUserAction p0)
		{
			// Java drives the iteration and calls p0's accept for each user. If p0 is a managed
			// implementation, those calls come back through IUserActionInvoker.n_Accept to its
			// Accept method.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Passes the action's Java handle; no new reference is made for it.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("forEachUser.(Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserAction;)V", this, __args);
			} finally {
				// Keeps the action wrapper alive until Java's iteration, and every callback it
				// makes, has returned.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for the getToken callback.
		/// </summary>
		static Delegate cb_getToken_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetToken_Landroid_content_Context_Handler ()
		{
			// PPL_L: one object argument (a Context) and an object result (the byte array).
			if (cb_getToken_Landroid_content_Context_ == null)
				cb_getToken_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetToken_Landroid_content_Context_);
			return cb_getToken_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-managed bridge; the managed byte[] result is copied into a new Java byte array
		/// and returned to Java.
		/// </summary>
		static IntPtr n_GetToken_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// NewArray copies the managed bytes into a new Java array, so later changes to the
			// managed array are not seen by Java.
			IntPtr __ret = JNIEnv.NewArray (__this.GetToken (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getToken' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getToken", "(Landroid/content/Context;)[B", "GetGetToken_Landroid_content_Context_Handler")]
		public virtual unsafe byte[] GetToken (global::Android.Content.Context p0)
		{
			// The Context is passed by its handle; only the returned array needs conversion.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getToken.(Landroid/content/Context;)[B", this, __args);
				// GetArray copies the Java bytes into a new managed byte[] and, because of
				// TransferLocalRef, releases the Java array reference.
				return (byte[]) JNIEnv.GetArray (__ret.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Keeps the Context wrapper alive while Java uses its handle.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for the getUser callback.
		/// </summary>
		static Delegate cb_getUser_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetUser_Ljava_lang_String_Handler ()
		{
			// PPL_L: a string in, an object out.
			if (cb_getUser_Ljava_lang_String_ == null)
				cb_getUser_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetUser_Ljava_lang_String_);
			return cb_getUser_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for getUser. It returns a local reference to the Java peer of the
		/// managed UserInfo result.
		/// </summary>
		static IntPtr n_GetUser_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle produces the local reference that Java receives as the method
			// result.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetUser (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getUser' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getUser", "(Ljava/lang/String;)Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo;", "GetGetUser_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo GetUser (string p0)
		{
			// Creates the lookup key as a Java string, freed in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Java finds the user for the key; this wrapper adds no caching.
				var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getUser.(Ljava/lang/String;)Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo;", this, __args);
				// Wraps the returned Java UserInfo, taking over its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the getUserIdByTinyId callback.
		/// </summary>
		static Delegate cb_getUserIdByTinyId_J;
#pragma warning disable 0169
		static Delegate GetGetUserIdByTinyId_JHandler ()
		{
			// PPJ_L: a long in, an object (string) out.
			if (cb_getUserIdByTinyId_J == null)
				cb_getUserIdByTinyId_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_GetUserIdByTinyId_J);
			return cb_getUserIdByTinyId_J;
		}

		/// <summary>
		/// The long arrives as a plain value; only the string result needs a JNI reference.
		/// </summary>
		static IntPtr n_GetUserIdByTinyId_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed result to Java as a new Java string.
			return JNIEnv.NewString (__this.GetUserIdByTinyId (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='getUserIdByTinyId' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("getUserIdByTinyId", "(J)Ljava/lang/String;", "GetGetUserIdByTinyId_JHandler")]
		public virtual unsafe string GetUserIdByTinyId (long p0)
		{
			// Looks up a user id string by a long tiny id; the long is passed as is, and the
			// lookup happens in Java.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.InstanceMethods.InvokeVirtualObjectMethod ("getUserIdByTinyId.(J)Ljava/lang/String;", this, __args);
				// Converts and releases the returned Java string.
				return JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='hasAudio' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("hasAudio", "(I)Z", "")]
		public static unsafe bool HasAudio (int p0)
		{
			// Static, with an empty connector in Register, so it cannot be overridden and has no
			// callback. The int is passed to Java unchanged. The STATE_ constants are distinct
			// bits, which suggests a state mask, but the test itself runs in Java.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.StaticMethods.InvokeBooleanMethod ("hasAudio.(I)Z", __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='hasMainVideo' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("hasMainVideo", "(I)Z", "")]
		public static unsafe bool HasMainVideo (int p0)
		{
			// Same static pattern as HasAudio; the Java hasMainVideo decides the result from the
			// int given.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.StaticMethods.InvokeBooleanMethod ("hasMainVideo.(I)Z", __args);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the hasRecvFirstIFrame callback.
		/// </summary>
		static Delegate cb_hasRecvFirstIFrame_J;
#pragma warning disable 0169
		static Delegate GetHasRecvFirstIFrame_JHandler ()
		{
			// PPJ_Z: a long in, a boolean out.
			if (cb_hasRecvFirstIFrame_J == null)
				cb_hasRecvFirstIFrame_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_Z) n_HasRecvFirstIFrame_J);
			return cb_hasRecvFirstIFrame_J;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards the long key to the override.
		/// </summary>
		static bool n_HasRecvFirstIFrame_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasRecvFirstIFrame (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='hasRecvFirstIFrame' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("hasRecvFirstIFrame", "(J)Z", "GetHasRecvFirstIFrame_JHandler")]
		public virtual unsafe bool HasRecvFirstIFrame (long p0)
		{
			// Instance query keyed by a long; Java's RecvFirstIFrame below takes the same long
			// argument.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The result comes from Java; this wrapper keeps no state of its own.
				var __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasRecvFirstIFrame.(J)Z", this, __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='hasSmallVideo' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("hasSmallVideo", "(I)Z", "")]
		public static unsafe bool HasSmallVideo (int p0)
		{
			// Static query on an int, handled entirely by Java's hasSmallVideo.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.StaticMethods.InvokeBooleanMethod ("hasSmallVideo.(I)Z", __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='hasSubVideo' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("hasSubVideo", "(I)Z", "")]
		public static unsafe bool HasSubVideo (int p0)
		{
			// Static query on an int, handled by Java's hasSubVideo.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.StaticMethods.InvokeBooleanMethod ("hasSubVideo.(I)Z", __args);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the init callback.
		/// </summary>
		static Delegate cb_init_JLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInit_JLjava_lang_String_Handler ()
		{
			// PPJL_V: a long and an object in, no result.
			if (cb_init_JLjava_lang_String_ == null)
				cb_init_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_Init_JLjava_lang_String_);
			return cb_init_JLjava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for init; p0 arrives as a value, while the string is borrowed and
		/// converted.
		/// </summary>
		static void n_Init_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Init (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='init' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String']]"
		[Register ("init", "(JLjava/lang/String;)V", "GetInit_JLjava_lang_String_Handler")]
		public virtual unsafe void Init (long p0, string p1)
		{
			// Only the string argument needs a local reference; the long goes in directly.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Calls Java init(long, String); argument order must match the
				// '(JLjava/lang/String;)V' signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("init.(JLjava/lang/String;)V", this, __args);
			} finally {
				// Frees the string argument after Java returns or throws.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='isMuteAudio' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMuteAudio", "(I)Z", "")]
		public static unsafe bool IsMuteAudio (int p0)
		{
			// Static, non-overridable query on an int, answered by Java's isMuteAudio.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.StaticMethods.InvokeBooleanMethod ("isMuteAudio.(I)Z", __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='isMuteMainVideo' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMuteMainVideo", "(I)Z", "")]
		public static unsafe bool IsMuteMainVideo (int p0)
		{
			// Static query answered by Java's isMuteMainVideo.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.StaticMethods.InvokeBooleanMethod ("isMuteMainVideo.(I)Z", __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='isMuteSubVideo' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMuteSubVideo", "(I)Z", "")]
		public static unsafe bool IsMuteSubVideo (int p0)
		{
			// Static query answered by Java's isMuteSubVideo.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.StaticMethods.InvokeBooleanMethod ("isMuteSubVideo.(I)Z", __args);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the micStart callback.
		/// </summary>
		static Delegate cb_micStart_Z;
#pragma warning disable 0169
		static Delegate GetMicStart_ZHandler ()
		{
			// PPZ_V: a boolean in, no result.
			if (cb_micStart_Z == null)
				cb_micStart_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MicStart_Z);
			return cb_micStart_Z;
		}

		/// <summary>
		/// Java-to-managed bridge; JNI has already converted the boolean, so no wrapping is needed.
		/// </summary>
		static void n_MicStart_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MicStart (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='micStart' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("micStart", "(Z)V", "GetMicStart_ZHandler")]
		public virtual unsafe void MicStart (bool p0)
		{
			// Forwards the flag to Java micStart(boolean). Java's IsMicStard getter is the member
			// here that looks related, but its value is decided in Java.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("micStart.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the recvFirstIFrame callback.
		/// </summary>
		static Delegate cb_recvFirstIFrame_J;
#pragma warning disable 0169
		static Delegate GetRecvFirstIFrame_JHandler ()
		{
			// PPJ_I: a long in, an int out.
			if (cb_recvFirstIFrame_J == null)
				cb_recvFirstIFrame_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_I) n_RecvFirstIFrame_J);
			return cb_recvFirstIFrame_J;
		}

		/// <summary>
		/// Java-to-managed bridge returning the override's int result.
		/// </summary>
		static int n_RecvFirstIFrame_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RecvFirstIFrame (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='recvFirstIFrame' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("recvFirstIFrame", "(J)I", "GetRecvFirstIFrame_JHandler")]
		public virtual unsafe int RecvFirstIFrame (long p0)
		{
			// Passes a long key to Java and returns Java's int; what the int means is defined only
			// by Java.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("recvFirstIFrame.(J)I", this, __args);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the removeRenderInfo callback.
		/// </summary>
		static Delegate cb_removeRenderInfo_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRemoveRenderInfo_Ljava_lang_String_Handler ()
		{
			// PPL_V: one string in, no result.
			if (cb_removeRenderInfo_Ljava_lang_String_ == null)
				cb_removeRenderInfo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveRenderInfo_Ljava_lang_String_);
			return cb_removeRenderInfo_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge; the string key is borrowed from Java.
		/// </summary>
		static void n_RemoveRenderInfo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveRenderInfo (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='removeRenderInfo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeRenderInfo", "(Ljava/lang/String;)V", "GetRemoveRenderInfo_Ljava_lang_String_Handler")]
		public virtual unsafe void RemoveRenderInfo (string p0)
		{
			// Creates the key string, freed in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Java removes whatever it keys on this string; an unknown key is handled by Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("removeRenderInfo.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the setRoomExit callback.
		/// </summary>
		static Delegate cb_setRoomExit_ZI;
#pragma warning disable 0169
		static Delegate GetSetRoomExit_ZIHandler ()
		{
			// PPZI_V: a boolean and an int in, no result.
			if (cb_setRoomExit_ZI == null)
				cb_setRoomExit_ZI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZI_V) n_SetRoomExit_ZI);
			return cb_setRoomExit_ZI;
		}

		/// <summary>
		/// Java-to-managed bridge; both arguments are primitives and pass straight through.
		/// </summary>
		static void n_SetRoomExit_ZI (IntPtr jnienv, IntPtr native__this, bool p0, int p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetRoomExit (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='setRoomExit' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
		[Register ("setRoomExit", "(ZI)V", "GetSetRoomExit_ZIHandler")]
		public virtual unsafe void SetRoomExit (bool p0, int p1)
		{
			// Sends the flag and the code to Java in that order, matching the '(ZI)V' signature.
			// IsRoomExit and RoomExitCode read back through their own Java getters.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setRoomExit.(ZI)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setRoomId callback.
		/// </summary>
		static Delegate cb_setRoomId_I;
#pragma warning disable 0169
		static Delegate GetSetRoomId_IHandler ()
		{
			// PPI_V: an int in, no result.
			if (cb_setRoomId_I == null)
				cb_setRoomId_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRoomId_I);
			return cb_setRoomId_I;
		}

		/// <summary>
		/// Java-to-managed bridge for setRoomId.
		/// </summary>
		static void n_SetRoomId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetRoomId (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='setRoomId' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setRoomId", "(I)V", "GetSetRoomId_IHandler")]
		public virtual unsafe void SetRoomId (int p0)
		{
			// The signature '(I)V' takes a 32-bit int, while RoomId reads back through getRoomId
			// with a 'J' long return.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setRoomId.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setToken callback.
		/// </summary>
		static Delegate cb_setToken_Landroid_content_Context_arrayB;
#pragma warning disable 0169
		static Delegate GetSetToken_Landroid_content_Context_arrayBHandler ()
		{
			// PPLL_V: a Context and a byte array in, no result.
			if (cb_setToken_Landroid_content_Context_arrayB == null)
				cb_setToken_Landroid_content_Context_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetToken_Landroid_content_Context_arrayB);
			return cb_setToken_Landroid_content_Context_arrayB;
		}

		/// <summary>
		/// Java-to-managed bridge for setToken. Because Java arrays are shared by reference, the
		/// bytes are copied out, passed to the override, then copied back.
		/// </summary>
		static void n_SetToken_Landroid_content_Context_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java byte array into a new managed byte[]; the Java reference stays with
			// the caller.
			byte[] p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetToken (p0, p1);
			// Writes any changes the override made to p1 back into the Java array, so the Java
			// caller sees them. Skipped when no array was passed.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo']/method[@name='setToken' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='byte[]']]"
		[Register ("setToken", "(Landroid/content/Context;[B)V", "GetSetToken_Landroid_content_Context_arrayBHandler")]
		public virtual unsafe void SetToken (global::Android.Content.Context p0, byte[] p1)
		{
			// NewArray copies the managed bytes into a new Java array that the Java method
			// receives.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Java may read or modify the array it receives; those changes land in the Java
				// copy, not in p1.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setToken.(Landroid/content/Context;[B)V", this, __args);
			} finally {
				// When p1 is non-null, the Java array's current contents are copied back into p1,
				// then its local reference is freed. For example, if Java overwrites byte 0 during
				// the call, p1[0] shows the new value afterwards.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);					
				}
				// Keeps the Context wrapper alive for the length of the Java call.
				GC.KeepAlive (p0);
				// Keeps the managed array reachable until the copy-back above has finished.
				GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']"
		[Register ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$RenderInfo", DoNotGenerateAcw=true)]
		public class RenderInfo : global::Java.Lang.Object, global::Android.Views.ISurfaceHolderCallback {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/field[@name='muteAudio']"
			[Register ("muteAudio")]
			public global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState MuteAudio {
				// RenderInfo holds one render target: mute states, a start flag, a long id and a
				// view, stored in Java fields and reached through JNI. This getter returns the
				// audio mute enum constant from the Java field.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState> (_members.InstanceFields.GetObjectValue ("muteAudio.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Stores the enum instance by reference; the temporary local reference is freed in
				// finally.
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("muteAudio.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/field[@name='muteVideo']"
			[Register ("muteVideo")]
			public global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState MuteVideo {
				// Video counterpart of MuteAudio, using the same enum-typed field pattern.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState> (_members.InstanceFields.GetObjectValue ("muteVideo.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Writes the enum reference into the Java field directly, bypassing any Java
				// method.
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("muteVideo.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/field[@name='startRenderView']"
			[Register ("startRenderView")]
			public global::Java.Lang.Boolean StartRenderView {
				// The field is a boxed java.lang.Boolean, not a primitive 'Z', so it can also hold
				// no value at all.
				get {
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("startRenderView.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Stores a Java Boolean object; to set it from C#, pass a Java.Lang.Boolean
				// instance.
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("startRenderView.Ljava/lang/Boolean;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/field[@name='tinyID']"
			[Register ("tinyID")]
			public long TinyID {
				// Long field read with the 'J' descriptor, unlike TRTCRoomInfo.TinyId, which is a
				// string.
				get {
					var __ret = _members.InstanceFields.GetInt64Value ("tinyID.J", this);
					return __ret;
				}
				// Writes the raw long into the Java field.
				set {
					try {
						_members.InstanceFields.SetValue ("tinyID.J", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/field[@name='view']"
			[Register ("view")]
			public global::Com.Tencent.Rtmp.UI.TXCloudVideoView View {
				// The view this render target draws into, read from the object field.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (_members.InstanceFields.GetObjectValue ("view.Lcom/tencent/rtmp/ui/TXCloudVideoView;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Stores the view's Java peer in the field; the temporary reference is freed in
				// finally.
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("view.Lcom/tencent/rtmp/ui/TXCloudVideoView;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			/// <summary>
			/// RenderInfo's own member table, keyed to its nested Java class name with '$'. It is
			/// separate from TRTCRoomInfo's table, so field and method names resolve against
			/// RenderInfo only.
			/// </summary>
			static readonly JniPeerMembers _members =			new XAPeerMembers ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$RenderInfo", typeof (global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo));
			/// <summary>
			/// 'new' hides an inherited member of the same name; it returns RenderInfo's own Java
			/// class handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Routes the inherited JNI helpers to RenderInfo's member table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Threshold class for RenderInfo's virtual dispatch check; see the same override on
			/// TRTCRoomInfo.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type compared with the runtime type to choose virtual or non-virtual Java
			/// calls.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java RenderInfo; used by the runtime, for example when GetObject
			/// returns MainRender or SubRender.
			/// </summary>
			protected RenderInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/constructor[@name='TRTCRoomInfo.RenderInfo' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe RenderInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early if a Java peer is already attached, so no duplicate Java object is
				// made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Allocates the Java object for the actual runtime type, so managed subclasses
					// of RenderInfo get their own Java wrapper class.
					var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
					// Binds the handle first, so callbacks made by the Java constructor can find
					// this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java no-argument constructor.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}
			/// <summary>
			/// Delegate cache for the stop callback.
			/// </summary>
			static Delegate cb_stop;
#pragma warning disable 0169
			static Delegate GetStopHandler ()
			{
				// Created on first use, then reused.
				if (cb_stop == null)
					cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
				return cb_stop;
			}

			/// <summary>
			/// Java-to-managed bridge that runs a managed override of Stop.
			/// </summary>
			static void n_Stop (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Stop ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/method[@name='stop' and count(parameter)=0]"
			[Register ("stop", "()V", "GetStopHandler")]
			public virtual unsafe void Stop ()
			{
				// Forwards to Java stop(); what it stops is decided in Java.
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod ("stop.()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for the surfaceChanged callback.
			/// </summary>
			static Delegate cb_surfaceChanged_Landroid_view_SurfaceHolder_III;
#pragma warning disable 0169
			static Delegate GetSurfaceChanged_Landroid_view_SurfaceHolder_IIIHandler ()
			{
				// PPLIII_V: one object and three ints in, no result.
				if (cb_surfaceChanged_Landroid_view_SurfaceHolder_III == null)
					cb_surfaceChanged_Landroid_view_SurfaceHolder_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_V) n_SurfaceChanged_Landroid_view_SurfaceHolder_III);
				return cb_surfaceChanged_Landroid_view_SurfaceHolder_III;
			}

			/// <summary>
			/// Java-to-managed bridge for SurfaceHolder.Callback.surfaceChanged. The holder is
			/// borrowed, and the first int is the pixel format.
			/// </summary>
			static void n_SurfaceChanged_Landroid_view_SurfaceHolder_III (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1, int p2, int p3)
			{
				global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
				// The format arrives as a raw int and is cast to the managed Format enum. Any int
				// passes through, even one with no named enum member.
				global::Android.Graphics.Format p1 = (global::Android.Graphics.Format) native_p1;
				// Passes the holder, format, width and height on in the same order.
				__this.SurfaceChanged (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/method[@name='surfaceChanged' and count(parameter)=4 and parameter[1][@type='android.view.SurfaceHolder'] and parameter[2][@type='android.graphics.Format'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
			[Register ("surfaceChanged", "(Landroid/view/SurfaceHolder;III)V", "GetSurfaceChanged_Landroid_view_SurfaceHolder_IIIHandler")]
			public virtual unsafe void SurfaceChanged (global::Android.Views.ISurfaceHolder p0, [global::Android.Runtime.GeneratedEnum] global::Android.Graphics.Format p1, int p2, int p3)
			{
				// Part of ISurfaceHolderCallback, so Android can call it when a surface's size or
				// format changes; here it forwards to the Java method.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (p0);
					// JNI has no enum type, so Format goes back to its underlying int, matching
					// the 'I' in the signature.
					__args [1] = new JniArgumentValue ((int) p1);
					__args [2] = new JniArgumentValue (p2);
					__args [3] = new JniArgumentValue (p3);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("surfaceChanged.(Landroid/view/SurfaceHolder;III)V", this, __args);
				} finally {
					// Keeps the holder wrapper alive until the Java call returns.
					GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// Delegate cache for the surfaceCreated callback.
			/// </summary>
			static Delegate cb_surfaceCreated_Landroid_view_SurfaceHolder_;
#pragma warning disable 0169
			static Delegate GetSurfaceCreated_Landroid_view_SurfaceHolder_Handler ()
			{
				// PPL_V: the holder in, no result.
				if (cb_surfaceCreated_Landroid_view_SurfaceHolder_ == null)
					cb_surfaceCreated_Landroid_view_SurfaceHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SurfaceCreated_Landroid_view_SurfaceHolder_);
				return cb_surfaceCreated_Landroid_view_SurfaceHolder_;
			}

			/// <summary>
			/// Java-to-managed bridge for surfaceCreated; the holder reference stays owned by Java.
			/// </summary>
			static void n_SurfaceCreated_Landroid_view_SurfaceHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.SurfaceCreated (p0);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/method[@name='surfaceCreated' and count(parameter)=1 and parameter[1][@type='android.view.SurfaceHolder']]"
			[Register ("surfaceCreated", "(Landroid/view/SurfaceHolder;)V", "GetSurfaceCreated_Landroid_view_SurfaceHolder_Handler")]
			public virtual unsafe void SurfaceCreated (global::Android.Views.ISurfaceHolder p0)
			{
				// Forwards the new surface's holder to Java surfaceCreated.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("surfaceCreated.(Landroid/view/SurfaceHolder;)V", this, __args);
				} finally {
					// Keeps the holder wrapper reachable during the Java call.
					GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// Delegate cache for the surfaceDestroyed callback.
			/// </summary>
			static Delegate cb_surfaceDestroyed_Landroid_view_SurfaceHolder_;
#pragma warning disable 0169
			static Delegate GetSurfaceDestroyed_Landroid_view_SurfaceHolder_Handler ()
			{
				// Created on first use.
				if (cb_surfaceDestroyed_Landroid_view_SurfaceHolder_ == null)
					cb_surfaceDestroyed_Landroid_view_SurfaceHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SurfaceDestroyed_Landroid_view_SurfaceHolder_);
				return cb_surfaceDestroyed_Landroid_view_SurfaceHolder_;
			}

			/// <summary>
			/// Java-to-managed bridge for surfaceDestroyed.
			/// </summary>
			static void n_SurfaceDestroyed_Landroid_view_SurfaceHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.SurfaceDestroyed (p0);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.RenderInfo']/method[@name='surfaceDestroyed' and count(parameter)=1 and parameter[1][@type='android.view.SurfaceHolder']]"
			[Register ("surfaceDestroyed", "(Landroid/view/SurfaceHolder;)V", "GetSurfaceDestroyed_Landroid_view_SurfaceHolder_Handler")]
			public virtual unsafe void SurfaceDestroyed (global::Android.Views.ISurfaceHolder p0)
			{
				// Forwards surface teardown to Java surfaceDestroyed.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("surfaceDestroyed.(Landroid/view/SurfaceHolder;)V", this, __args);
				} finally {
					// Keeps the holder wrapper alive until Java returns.
					GC.KeepAlive (p0);
				}
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.TRTCRemoteMuteState']"
		[global::Android.Runtime.Register ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState", DoNotGenerateAcw=true)]
		public sealed class TRTCRemoteMuteState : global::Java.Lang.Enum {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.TRTCRemoteMuteState']/field[@name='MUTE']"
			[Register ("MUTE")]
			public static global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState Mute {
				// Reads the Java enum constant from its static field on every access; no managed
				// copy is cached here.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState> (_members.StaticFields.GetObjectValue ("MUTE.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.TRTCRemoteMuteState']/field[@name='UNMUTE']"
			[Register ("UNMUTE")]
			public static global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState Unmute {
				// Static field read of the UNMUTE constant, using the same pattern as Mute.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState> (_members.StaticFields.GetObjectValue ("UNMUTE.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.TRTCRemoteMuteState']/field[@name='UNSET']"
			[Register ("UNSET")]
			public static global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState Unset {
				// Static field read of the UNSET constant, the third of the three named values.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState> (_members.StaticFields.GetObjectValue ("UNSET.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Member table for the enum's nested Java class; the static fields and valueOf/values
			/// resolve through it.
			/// </summary>
			static readonly JniPeerMembers _members =			new XAPeerMembers ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState", typeof (global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState));
			/// <summary>
			/// Class handle of the Java enum type, hiding the inherited member of the same name.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the inherited helpers at this enum's member table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Threshold class for the enum; the class is sealed, so it has no managed subclasses.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type used in the threshold comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so callers outside this assembly obtain instances only through Mute,
			/// Unmute, Unset, ValueOf or Values.
			/// </summary>
			internal TRTCRemoteMuteState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.TRTCRemoteMuteState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", "")]
			public static unsafe global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState ValueOf (string p0)
			{
				// Converts the constant name into a Java string for Java's Enum valueOf, which
				// matches names exactly, such as "MUTE".
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Static call on the enum class; a name with no matching constant makes Java's
					// valueOf throw.
					var __ret = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", __args);
					// Wraps the returned constant and takes over its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the name string after the call.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.TRTCRemoteMuteState']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", "")]
			public static unsafe global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState[] Values ()
			{
				// Calls the static values() method, which returns a new Java array of all the
				// constants in declaration order.
				try {
					var __ret = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$TRTCRemoteMuteState;", null);
					// GetArray builds a managed array of wrappers from the Java array, then
					// releases the array reference.
					return (global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState[]) JNIEnv.GetArray (__ret.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.TRTCRemoteMuteState));
				} finally {
				}
			}

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/interface[@name='TRTCRoomInfo.UserAction']"
		[Register ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$UserAction", "", "Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo/IUserActionInvoker")]
		public interface IUserAction : IJavaObject {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/interface[@name='TRTCRoomInfo.UserAction']/method[@name='accept' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.tencent.liteav.trtc.impl.TRTCRoomInfo.UserInfo']]"
			[Register ("accept", "(Ljava/lang/String;Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo;)V", "GetAccept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_Handler:Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo/IUserActionInvoker, TRTCAndroidLibrary")]
			void Accept (string p0, global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo p1);
		}
		/// <summary>
		/// Invoker used when Java hands over a UserAction that has no managed peer. It lets such an
		/// object be used as IUserAction, and Register on the interface names it as the source of
		/// the accept callback.
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$UserAction", DoNotGenerateAcw=true)]
		internal class IUserActionInvoker : global::Java.Lang.Object, IUserAction {

			/// <summary>
			/// Member table keyed to the interface's Java name; it supplies the class handle that
			/// Validate checks against.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$UserAction", typeof (IUserActionInvoker));

			/// <summary>
			/// Global reference to the actual runtime class of the wrapped object, kept so that
			/// method IDs are looked up on that class.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Helper that returns the managed IUserAction for a handle, using a managed peer when
			/// one exists.
			/// </summary>
			public static IUserAction GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IUserAction> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor, so an object that does not implement UserAction is
			/// rejected before any wrapper takes ownership of its handle.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// JNI IsInstanceOf also accepts subclasses and implementing classes. Any other
				// object throws InvalidCastException, with the object's actual Java class name in
				// the message.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.tencent.liteav.trtc.impl.TRTCRoomInfo.UserAction"));
				// Returns the handle unchanged so it can be passed on to the base constructor.
				return handle;
			}

			/// <summary>
			/// Frees the global class reference before the base class releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				// The check stops a second Dispose from deleting the same global reference twice.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Cleared straight after the delete, so a later Dispose call finds zero and does
				// nothing.
				this.class_ref = IntPtr.Zero;
				// Releases the wrapped Java object through the base class.
				base.Dispose (disposing);
			}

			/// <summary>
			/// The handle has been validated by the time the base constructor stores it.
			/// </summary>
			public IUserActionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference to the object's runtime class, which
				// only lives until the current native frame ends.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				// Promotes it to a global reference so it stays valid across calls and threads,
				// for later GetMethodID lookups.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local class reference is no longer needed once the global one exists.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Class handle of the declared UserAction interface, as opposed to the object's
			/// concrete class in class_ref.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Member table used by the inherited JNI helpers.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Uses the concrete runtime class, not the interface, as the dispatch threshold.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Managed type of the invoker.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Delegate cache for accept; when a managed class implements IUserAction, Java's
			/// accept calls reach it through this.
			/// </summary>
			static Delegate cb_accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_;

			/// <summary>
			/// The runtime finds this method by the name given in IUserAction's Register attribute.
			/// </summary>
			static Delegate GetAccept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_Handler ()
			{
				// PPLL_V: a string and a UserInfo in, no result.
				if (cb_accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ == null)
					cb_accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_);
				return cb_accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_;
			}

			/// <summary>
			/// Java-to-managed bridge. It resolves the managed IUserAction for the Java object and
			/// converts both borrowed arguments before calling Accept.
			/// </summary>
			static void n_Accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.IUserAction __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.IUserAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				// Wraps the borrowed UserInfo reference without taking ownership.
				global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.Accept (p0, p1);
			}

			/// <summary>
			/// Per-instance cache of the accept method ID. It starts at zero and is filled on first
			/// call, because it depends on class_ref.
			/// </summary>
			IntPtr id_accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_;
			/// <summary>
			/// Invokes accept on the wrapped Java object directly, using raw JNI instead of the
			/// _members helpers.
			/// </summary>
			public unsafe void Accept (string p0, global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo p1)
			{
				// Looks up the method on the object's concrete class once, by name and signature,
				// then reuses the ID.
				if (id_accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ == IntPtr.Zero)
					id_accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_ = JNIEnv.GetMethodID (class_ref, "accept", "(Ljava/lang/String;Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo;)V");
				// Builds the Java string for the user key; it must be deleted after the call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Calls the concrete class's accept virtually. The UserInfo argument is passed by
				// its existing handle.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_accept_Ljava_lang_String_Lcom_tencent_liteav_trtc_impl_TRTCRoomInfo_UserInfo_, __args);
				// Releases the string argument. There is no finally, so an exception from the JNI
				// call skips this line.
				JNIEnv.DeleteLocalRef (native_p0);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']"
		[Register ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo", DoNotGenerateAcw=true)]
		public class UserInfo : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='debugMargin']"
			[Register ("debugMargin")]
			public global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin DebugMargin {
				// UserInfo keeps per-user state in Java fields: ids, stream information and main
				// and sub render targets. This getter reads the margin object field.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin> (_members.InstanceFields.GetObjectValue ("debugMargin.Lcom/tencent/trtc/TRTCCloud$TRTCViewMargin;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Stores the margin's Java peer in the field, then releases the temporary
				// reference.
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("debugMargin.Lcom/tencent/trtc/TRTCCloud$TRTCViewMargin;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='mainRender']"
			[Register ("mainRender")]
			public global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo MainRender {
				// Render target for the main stream, returned as a RenderInfo wrapper around the
				// Java field value.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo> (_members.InstanceFields.GetObjectValue ("mainRender.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$RenderInfo;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Replaces the main render target in the Java field; the RenderInfo passed in is
				// not copied.
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("mainRender.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$RenderInfo;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='muteAudioInSpeaker']"
			[Register ("muteAudioInSpeaker")]
			public bool MuteAudioInSpeaker {
				// Boolean field read with 'Z'.
				get {
					var __ret = _members.InstanceFields.GetBooleanValue ("muteAudioInSpeaker.Z", this);
					return __ret;
				}
				// Writes the boolean straight into the Java field.
				set {
					try {
						_members.InstanceFields.SetValue ("muteAudioInSpeaker.Z", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='streamState']"
			[Register ("streamState")]
			public int StreamState {
				// Int field read. Its values may use the STATE_ bits of the outer class, but
				// nothing in this wrapper enforces that.
				get {
					var __ret = _members.InstanceFields.GetInt32Value ("streamState.I", this);
					return __ret;
				}
				// Stores the int unchanged; an OR of STATE_ bits, such as 1 | 8 = 9, is stored as
				// 9.
				set {
					try {
						_members.InstanceFields.SetValue ("streamState.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='streamType']"
			[Register ("streamType")]
			public int StreamType {
				// Int field read with 'I'.
				get {
					var __ret = _members.InstanceFields.GetInt32Value ("streamType.I", this);
					return __ret;
				}
				// Writes the raw int into the Java field.
				set {
					try {
						_members.InstanceFields.SetValue ("streamType.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='subRender']"
			[Register ("subRender")]
			public global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo SubRender {
				// Render target for the sub stream, read in the same way as MainRender.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.RenderInfo> (_members.InstanceFields.GetObjectValue ("subRender.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$RenderInfo;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Replaces the sub render target held by the Java field.
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("subRender.Lcom/tencent/liteav/trtc/impl/TRTCRoomInfo$RenderInfo;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='terminalType']"
			[Register ("terminalType")]
			public int TerminalType {
				// Int field read; which values are valid is defined in Java.
				get {
					var __ret = _members.InstanceFields.GetInt32Value ("terminalType.I", this);
					return __ret;
				}
				// Writes the int field directly.
				set {
					try {
						_members.InstanceFields.SetValue ("terminalType.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='tinyID']"
			[Register ("tinyID")]
			public long TinyID {
				// Long id field ('J'), the same kind of value that the outer GetUserIdByTinyId
				// takes as its argument.
				get {
					var __ret = _members.InstanceFields.GetInt64Value ("tinyID.J", this);
					return __ret;
				}
				// Writes the long id into the Java field.
				set {
					try {
						_members.InstanceFields.SetValue ("tinyID.J", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/field[@name='userID']"
			[Register ("userID")]
			public string UserID {
				// Reads the user id string and releases the field's local reference.
				get {
					return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userID.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Allocates a Java string for the new value, freed after the field holds it.
				set {
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("userID.Ljava/lang/String;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			/// <summary>
			/// UserInfo's own member table, keyed to its nested Java class name.
			/// </summary>
			static readonly JniPeerMembers _members =			new XAPeerMembers ("com/tencent/liteav/trtc/impl/TRTCRoomInfo$UserInfo", typeof (global::Com.Tencent.Liteav.Trtc.Impl.TRTCRoomInfo.UserInfo));
			/// <summary>
			/// Class handle of the nested UserInfo Java class, hiding the inherited member of the
			/// same name.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Routes the inherited JNI helpers to UserInfo's member table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Threshold class used when deciding between virtual and non-virtual dispatch.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the threshold comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java UserInfo, for example one returned by GetUser or passed to
			/// IUserAction.Accept.
			/// </summary>
			protected UserInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCRoomInfo.UserInfo']/constructor[@name='TRTCRoomInfo.UserInfo' and count(parameter)=4 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
			[Register (".ctor", "(JLjava/lang/String;II)V", "")]
			public unsafe UserInfo (long p0, string p1, int p2, int p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// If a handle was already attached, the Java object exists and must not be created
				// again.
				if (Handle != IntPtr.Zero)
					return;

				// The string is the second constructor argument; it is freed in finally once
				// construction has finished.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (p0);
					__args [1] = new JniArgumentValue (native_p1);
					__args [2] = new JniArgumentValue (p2);
					__args [3] = new JniArgumentValue (p3);
					// The four arguments must match '(JLjava/lang/String;II)V' in order: long,
					// String, int, int.
					var __r = _members.InstanceMethods.StartCreateInstance ("(JLjava/lang/String;II)V", this.GetType (), __args);
					// The handle is bound before the Java constructor runs, so callbacks made
					// during construction can find this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the four-argument Java constructor with the same argument block.
					_members.InstanceMethods.FinishCreateInstance ("(JLjava/lang/String;II)V", this, __args);
				} finally {
					// Releases the string argument even if construction throws.
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

	}
}
