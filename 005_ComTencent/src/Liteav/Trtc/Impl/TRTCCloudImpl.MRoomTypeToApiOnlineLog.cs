/*
 * Mirrors a Java class to managed code through JNI, with every call going through the shared
 * _members table, which finds Java fields and methods by name and type descriptor. Managed-to-Java
 * calls convert arguments to JNI references, invoke the Java member on this object's peer, and
 * release any local references they created in a finally block. Java-to-managed calls go the other
 * way: a static Get...Handler creates and caches a delegate over the matching static n_ method.
 * That n_ method finds the managed wrapper from the native this pointer, converts the arguments
 * and calls the managed member, so an override in a managed subclass is what runs. The field
 * properties read and write Java instance fields directly, without calling any Java getter or
 * setter.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl {

	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Reads and writes the Java int field mRoomType directly, bypassing any Java accessor
		/// logic; no range check is made on either side.
		/// </summary>
		[Register ("mRoomType")]
		protected int MRoomType {
			get {
				// The id is the Java field name, a dot, then its JNI type descriptor; "I" marks an
				// int, and the lookup fails if either part does not match the Java class.
				const string __id = "mRoomType.I";

				var __v = _members.InstanceFields.GetInt32Value (__id, this);
				return __v;
			}
			set {
				const string __id = "mRoomType.I";

				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Exposes the Java field mSubClouds, declared as java.util.ArrayList in its descriptor, as
		/// a non-generic IList.
		/// </summary>
		[Register ("mSubClouds")]
		protected global::System.Collections.IList MSubClouds {
			get {
				const string __id = "mSubClouds.Ljava/util/ArrayList;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// The local reference from the field read is handed to the JavaList wrapper with
				// TransferLocalRef, so the wrapper owns and releases it and this getter must not
				// delete it.
				return global::Android.Runtime.JavaList.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mSubClouds.Ljava/util/ArrayList;";

				// The managed list is turned into a Java list local reference before the field is
				// written; once SetValue stores it, the Java field holds its own reference, which
				// is why the local one can be deleted in the finally block.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reads and writes the Java listener field directly; the getter returns the existing
		/// managed peer for the stored Java object or creates a wrapper, and yields null when the
		/// field is null.
		/// </summary>
		[Register ("mTRTCListener")]
		protected global::Com.Tencent.Trtc.TRTCCloudListener? MTRTCListener {
			get {
				const string __id = "mTRTCListener.Lcom/tencent/trtc/TRTCCloudListener;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mTRTCListener.Lcom/tencent/trtc/TRTCCloudListener;";

				// Passing null yields IntPtr.Zero here, so assigning null clears the Java field;
				// the finally block deletes the temporary local reference even if the write
				// throws.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Direct access to the Java int field mTargetRole; the value is copied as is, with no
		/// validation in either direction.
		/// </summary>
		[Register ("mTargetRole")]
		protected int MTargetRole {
			get {
				const string __id = "mTargetRole.I";

				var __v = _members.InstanceFields.GetInt32Value (__id, this);
				return __v;
			}
			set {
				const string __id = "mTargetRole.I";

				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// JNI handle of the Java class bound by _members, for code that needs the raw class
		/// reference.
		/// </summary>
		internal static IntPtr class_ref {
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
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// wrapper takes over javaReference or only borrows it.
		/// </summary>
		protected TRTCCloudImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		protected unsafe TRTCCloudImpl (global::Android.Content.Context? p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The handle can already be set when the Java object was created first and this
			// constructor runs to attach its managed peer; creating a second Java instance at that
			// point would orphan the first.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as a null reference rather than failing here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passing this.GetType() lets a managed subclass be created as its own Java class;
				// this step only allocates the instance, and the Java constructor runs in
				// FinishCreateInstance.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", this.GetType (), __args);
				// The handle must be bound to this managed object before FinishCreateInstance runs
				// the Java constructor, so that any virtual callbacks made from inside that
				// constructor can find the managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the context alive until the Java constructor has returned, so its handle
				// stays valid for the whole call.
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Called when Java native methods are registered for a managed subclass, via the connector
		/// name in the Register attribute; the delegate is created on first use and reused after
		/// that from the static cache field.
		/// </summary>
		static Delegate GetGetAudioCaptureVolumeHandler ()
		{
			if (cb_getAudioCaptureVolume == null)
				cb_getAudioCaptureVolume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAudioCaptureVolume);
			return cb_getAudioCaptureVolume;
		}

		static int n_GetAudioCaptureVolume (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this is borrowed from the JNI caller; the
			// null-forgiving operator assumes a managed peer exists for this Java object.
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.AudioCaptureVolume;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetAudioCaptureVolume_IHandler ()
		{
			if (cb_setAudioCaptureVolume_I == null)
				cb_setAudioCaptureVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioCaptureVolume_I);
			return cb_setAudioCaptureVolume_I;
		}

		static void n_SetAudioCaptureVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AudioCaptureVolume = p0;
		}
#pragma warning restore 0169

		public override unsafe int AudioCaptureVolume {
			[Register ("getAudioCaptureVolume", "()I", "GetGetAudioCaptureVolumeHandler")]
			get {
				const string __id = "getAudioCaptureVolume.()I";
				try {
					// A virtual Java call, so a Java-side override of getAudioCaptureVolume is the
					// one that answers.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setAudioCaptureVolume", "(I)V", "GetSetAudioCaptureVolume_IHandler")]
			set {
				const string __id = "setAudioCaptureVolume.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int is passed straight through; any range limits are for the Java method
					// to apply.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetGetAudioEffectManagerHandler ()
		{
			if (cb_getAudioEffectManager == null)
				cb_getAudioEffectManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAudioEffectManager);
			return cb_getAudioEffectManager;
		}

		static IntPtr n_GetAudioEffectManager (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is returned to Java as a new local reference, which the JNI frame
			// releases when the native method returns.
			return JNIEnv.ToLocalJniHandle (__this.AudioEffectManager);
		}
#pragma warning restore 0169

		public override unsafe global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager AudioEffectManager {
			[Register ("getAudioEffectManager", "()Lcom/tencent/liteav/audio/TXAudioEffectManager;", "GetGetAudioEffectManagerHandler")]
			get {
				const string __id = "getAudioEffectManager.()Lcom/tencent/liteav/audio/TXAudioEffectManager;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives the returned local reference to the wrapper; the
					// result is asserted non-null with no null check.
					return global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetGetAudioPlayoutVolumeHandler ()
		{
			if (cb_getAudioPlayoutVolume == null)
				cb_getAudioPlayoutVolume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAudioPlayoutVolume);
			return cb_getAudioPlayoutVolume;
		}

		static int n_GetAudioPlayoutVolume (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.AudioPlayoutVolume;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetAudioPlayoutVolume_IHandler ()
		{
			if (cb_setAudioPlayoutVolume_I == null)
				cb_setAudioPlayoutVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioPlayoutVolume_I);
			return cb_setAudioPlayoutVolume_I;
		}

		static void n_SetAudioPlayoutVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AudioPlayoutVolume = p0;
		}
#pragma warning restore 0169

		public override unsafe int AudioPlayoutVolume {
			[Register ("getAudioPlayoutVolume", "()I", "GetGetAudioPlayoutVolumeHandler")]
			get {
				const string __id = "getAudioPlayoutVolume.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setAudioPlayoutVolume", "(I)V", "GetSetAudioPlayoutVolume_IHandler")]
			set {
				const string __id = "setAudioPlayoutVolume.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetGetDeviceManagerHandler ()
		{
			if (cb_getDeviceManager == null)
				cb_getDeviceManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceManager);
			return cb_getDeviceManager;
		}

		/// <summary>
		/// Same pattern as the effect-manager callback: fetch the managed property and return it to
		/// Java as a fresh local reference.
		/// </summary>
		static IntPtr n_GetDeviceManager (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.DeviceManager);
		}
#pragma warning restore 0169

		public override unsafe global::Com.Tencent.Liteav.Device.ITXDeviceManager DeviceManager {
			[Register ("getDeviceManager", "()Lcom/tencent/liteav/device/TXDeviceManager;", "GetGetDeviceManagerHandler")]
			get {
				const string __id = "getDeviceManager.()Lcom/tencent/liteav/device/TXDeviceManager;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The wrapper takes ownership of the local reference; a null Java result would
					// pass through despite the non-null declaration.
					return global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Device.ITXDeviceManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetIsCameraAutoFocusFaceModeSupportedHandler ()
		{
			if (cb_isCameraAutoFocusFaceModeSupported == null)
				cb_isCameraAutoFocusFaceModeSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCameraAutoFocusFaceModeSupported);
			return cb_isCameraAutoFocusFaceModeSupported;
		}

		/// <summary>
		/// Boolean capability query; the JNI boolean is marshalled as a managed bool in both
		/// directions.
		/// </summary>
		static bool n_IsCameraAutoFocusFaceModeSupported (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsCameraAutoFocusFaceModeSupported;
		}
#pragma warning restore 0169

		public override unsafe bool IsCameraAutoFocusFaceModeSupported {
			[Register ("isCameraAutoFocusFaceModeSupported", "()Z", "GetIsCameraAutoFocusFaceModeSupportedHandler")]
			get {
				const string __id = "isCameraAutoFocusFaceModeSupported.()Z";
				try {
					// Each read makes a fresh JNI call, so the result is not cached on the managed
					// side.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetIsCameraFocusPositionInPreviewSupportedHandler ()
		{
			if (cb_isCameraFocusPositionInPreviewSupported == null)
				cb_isCameraFocusPositionInPreviewSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCameraFocusPositionInPreviewSupported);
			return cb_isCameraFocusPositionInPreviewSupported;
		}

		static bool n_IsCameraFocusPositionInPreviewSupported (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsCameraFocusPositionInPreviewSupported;
		}
#pragma warning restore 0169

		public override unsafe bool IsCameraFocusPositionInPreviewSupported {
			[Register ("isCameraFocusPositionInPreviewSupported", "()Z", "GetIsCameraFocusPositionInPreviewSupportedHandler")]
			get {
				const string __id = "isCameraFocusPositionInPreviewSupported.()Z";
				try {
					// Like the other capability getters, this asks the Java object every time it
					// is read.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetIsCameraTorchSupportedHandler ()
		{
			if (cb_isCameraTorchSupported == null)
				cb_isCameraTorchSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCameraTorchSupported);
			return cb_isCameraTorchSupported;
		}

		static bool n_IsCameraTorchSupported (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsCameraTorchSupported;
		}
#pragma warning restore 0169

		public override unsafe bool IsCameraTorchSupported {
			[Register ("isCameraTorchSupported", "()Z", "GetIsCameraTorchSupportedHandler")]
			get {
				const string __id = "isCameraTorchSupported.()Z";
				try {
					// Returns Java's answer unchanged; this wrapper adds no caching or fallback.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetIsCameraZoomSupportedHandler ()
		{
			if (cb_isCameraZoomSupported == null)
				cb_isCameraZoomSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsCameraZoomSupported);
			return cb_isCameraZoomSupported;
		}

		static bool n_IsCameraZoomSupported (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsCameraZoomSupported;
		}
#pragma warning restore 0169

		public override unsafe bool IsCameraZoomSupported {
			[Register ("isCameraZoomSupported", "()Z", "GetIsCameraZoomSupportedHandler")]
			get {
				const string __id = "isCameraZoomSupported.()Z";
				try {
					// One virtual JNI call per read, with the "()Z" descriptor selecting the
					// boolean-returning getter.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetGetNetworkContextHandler ()
		{
			if (cb_getNetworkContext == null)
				cb_getNetworkContext = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetNetworkContext);
			return cb_getNetworkContext;
		}

		/// <summary>
		/// The 64-bit value is passed through unchanged; nothing here interprets it.
		/// </summary>
		static long n_GetNetworkContext (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.NetworkContext;
		}
#pragma warning restore 0169

		/// <summary>
		/// Declared virtual rather than override, so this is the first managed declaration of this
		/// member in the hierarchy.
		/// </summary>
		public virtual unsafe long NetworkContext {
			[Register ("getNetworkContext", "()J", "GetGetNetworkContextHandler")]
			get {
				const string __id = "getNetworkContext.()J";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}
#pragma warning disable 0169
		static Delegate GetGetUploadStreamInfoHandler ()
		{
			if (cb_getUploadStreamInfo == null)
				cb_getUploadStreamInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUploadStreamInfo);
			return cb_getUploadStreamInfo;
		}

		static IntPtr n_GetUploadStreamInfo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A managed override's ICharSequence result is converted into a Java CharSequence
			// local reference for the Java caller.
			return global::Android.Runtime.CharSequence.ToLocalJniHandle (__this.UploadStreamInfoFormatted);
		}
#pragma warning restore 0169

		protected virtual unsafe global::Java.Lang.ICharSequence? UploadStreamInfoFormatted {
			[Register ("getUploadStreamInfo", "()Ljava/lang/CharSequence;", "GetGetUploadStreamInfoHandler")]
			get {
				const string __id = "getUploadStreamInfo.()Ljava/lang/CharSequence;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// A null Java result has a zero handle and comes back as null despite the
					// null-forgiving operator, which UploadStreamInfo relies on.
					return global::Java.Lang.Object.GetObject<Java.Lang.ICharSequence> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// String form of UploadStreamInfoFormatted; it yields null when the Java getter returns
		/// null and otherwise the sequence's ToString result.
		/// </summary>
		protected string UploadStreamInfo {
			get {
				return UploadStreamInfoFormatted == null ? null : UploadStreamInfoFormatted.ToString ();
			}
		}

#pragma warning disable 0169
		static Delegate GetConnectOtherRoom_Ljava_lang_String_Handler ()
		{
			if (cb_ConnectOtherRoom_Ljava_lang_String_ == null)
				cb_ConnectOtherRoom_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ConnectOtherRoom_Ljava_lang_String_);
			return cb_ConnectOtherRoom_Ljava_lang_String_;
		}

		static void n_ConnectOtherRoom_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string into a managed string without taking over the
			// caller's reference; a null Java string becomes null.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConnectOtherRoom (p0!);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java method name is capitalised exactly as registered in the descriptor, so the
		/// lookup id must match it as written.
		/// </summary>
		[Register ("ConnectOtherRoom", "(Ljava/lang/String;)V", "GetConnectOtherRoom_Ljava_lang_String_Handler")]
		public override unsafe void ConnectOtherRoom (string? p0)
		{
			const string __id = "ConnectOtherRoom.(Ljava/lang/String;)V";
			// NewString creates a Java string local reference, which must be freed in the finally
			// block even if the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetDisconnectOtherRoomHandler ()
		{
			if (cb_DisconnectOtherRoom == null)
				cb_DisconnectOtherRoom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisconnectOtherRoom);
			return cb_DisconnectOtherRoom;
		}

		/// <summary>
		/// No arguments to convert, so the callback only resolves the managed peer and forwards the
		/// call.
		/// </summary>
		static void n_DisconnectOtherRoom (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DisconnectOtherRoom ();
		}
#pragma warning restore 0169

		[Register ("DisconnectOtherRoom", "()V", "GetDisconnectOtherRoomHandler")]
		public override unsafe void DisconnectOtherRoom ()
		{
			const string __id = "DisconnectOtherRoom.()V";
			try {
				// A virtual call, so an override on the Java side runs if one exists.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetApiLog_Ljava_lang_String_Handler ()
		{
			if (cb_apiLog_Ljava_lang_String_ == null)
				cb_apiLog_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ApiLog_Ljava_lang_String_);
			return cb_apiLog_Ljava_lang_String_;
		}

		static void n_ApiLog_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java string is copied into managed memory before the managed ApiLog runs; the
			// caller's reference is left untouched.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApiLog (p0!);
		}
#pragma warning restore 0169

		[Register ("apiLog", "(Ljava/lang/String;)V", "GetApiLog_Ljava_lang_String_Handler")]
		protected virtual unsafe void ApiLog (string? p0)
		{
			const string __id = "apiLog.(Ljava/lang/String;)V";
			// A null p0 is sent to Java as a null reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetApiLog_Ljava_lang_String_arrayLjava_lang_Object_Handler ()
		{
			if (cb_apiLog_Ljava_lang_String_arrayLjava_lang_Object_ == null)
				cb_apiLog_Ljava_lang_String_arrayLjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApiLog_Ljava_lang_String_arrayLjava_lang_Object_);
			return cb_apiLog_Ljava_lang_String_arrayLjava_lang_Object_;
		}

		static void n_ApiLog_Ljava_lang_String_arrayLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java array is copied into a managed array; after the managed call, CopyArray
			// writes its elements back so changes made by an override are visible to the Java
			// caller.
			global::Java.Lang.Object[]? p1 = (global::Java.Lang.Object[]?) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Object));
			__this.ApiLog (p0!, p1!);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Overload with a params array; it picks a different Java method than the single-argument
		/// ApiLog by way of the "[Ljava/lang/Object;" descriptor.
		/// </summary>
		[Register ("apiLog", "(Ljava/lang/String;[Ljava/lang/Object;)V", "GetApiLog_Ljava_lang_String_arrayLjava_lang_Object_Handler")]
		protected virtual unsafe void ApiLog (string? p0, params global::Java.Lang.Object[]? p1)
		{
			const string __id = "apiLog.(Ljava/lang/String;[Ljava/lang/Object;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// NewArray builds a Java array holding the managed elements, so the Java method works
			// on a copy rather than on the managed array itself.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// After the call the Java array is copied back into p1, so element changes
					// made by Java reach the managed caller; both this step and the delete run
					// only when p1 was not null.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps the managed array and its elements alive until the Java call and copy-back
				// are finished.
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		static Delegate GetApiOnlineLog_Ljava_lang_String_Handler ()
		{
			if (cb_apiOnlineLog_Ljava_lang_String_ == null)
				cb_apiOnlineLog_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ApiOnlineLog_Ljava_lang_String_);
			return cb_apiOnlineLog_Ljava_lang_String_;
		}

		/// <summary>
		/// Same shape as the single-string ApiLog callback, forwarding to the managed ApiOnlineLog
		/// instead.
		/// </summary>
		static void n_ApiOnlineLog_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApiOnlineLog (p0!);
		}
#pragma warning restore 0169

		[Register ("apiOnlineLog", "(Ljava/lang/String;)V", "GetApiOnlineLog_Ljava_lang_String_Handler")]
		protected virtual unsafe void ApiOnlineLog (string? p0)
		{
			const string __id = "apiOnlineLog.(Ljava/lang/String;)V";
			// The local reference is released in the finally block on both normal and exceptional
			// exits.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetApiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_Handler ()
		{
			if (cb_apiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_ == null)
				cb_apiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_);
			return cb_apiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_;
		}

		static void n_ApiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// As in the ApiLog callback, the array is copied in before the call and written back
			// afterwards, so edits made by a managed override reach the Java array.
			global::Java.Lang.Object[]? p1 = (global::Java.Lang.Object[]?) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Object));
			__this.ApiOnlineLog (p0!, p1!);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		[Register ("apiOnlineLog", "(Ljava/lang/String;[Ljava/lang/Object;)V", "GetApiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_Handler")]
		protected virtual unsafe void ApiOnlineLog (string? p0, params global::Java.Lang.Object[]? p1)
		{
			const string __id = "apiOnlineLog.(Ljava/lang/String;[Ljava/lang/Object;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The Java array copy is made before the try block; its local reference is released
			// only in the non-null branch below.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Element changes made by the Java method are copied back into the caller's
					// managed array before the local reference is deleted.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

	}
}
