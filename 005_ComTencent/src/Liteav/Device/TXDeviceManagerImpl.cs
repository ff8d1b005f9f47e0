/*
 * Lets managed code drive a Java device-manager object through JNI, covering camera side, torch,
 * zoom, focus, audio route and system volume type, and lets managed subclasses that override its
 * virtual members be called back from Java. Each Java method has three parts: a cached static
 * delegate, a Get…Handler that builds it on first use, and a static n_… entry point that finds the
 * managed peer and forwards to the virtual member. That virtual member calls the Java method by
 * its "name.signature" key through the shared _members table. Listener callbacks go two ways. The
 * nested invoker wraps listeners written in Java, and the implementor is a Java-visible listener
 * that turns callbacks into .NET events. Both events share one implementor, which is installed
 * through SetDeviceManagerListener.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Device {
	/// <summary>
	/// Binds to the existing Java class named in the attribute; DoNotGenerateAcw means no Java
	/// callable wrapper is emitted for this type itself.
	/// </summary>
	[global::Android.Runtime.Register ("com/tencent/liteav/device/TXDeviceManagerImpl", DoNotGenerateAcw=true)]
	public class TXDeviceManagerImpl : global::Java.Lang.Object, global::Com.Tencent.Liteav.Device.ITXDeviceManager {
		/// <summary>
		/// These constants copy the Java static fields of the same registered names: the route ints
		/// are 0 for speaker and 1 for earpiece, and the volume-type ints are 0, 1 and 2. They are
		/// plain ints, separate from the TXAudioRoute and TXSystemVolumeType objects that the
		/// setters below take.
		/// </summary>
		[global::Android.Runtime.Register ("AUDIO_ROUTE_EARPIECE")]
		public const int AudioRouteEarpiece = (int) 1;

		[global::Android.Runtime.Register ("AUDIO_ROUTE_SPEAKER")]
		public const int AudioRouteSpeaker = (int) 0;

		[global::Android.Runtime.Register ("SystemVolumeTypeAuto")]
		public const int SystemVolumeTypeAuto = (int) 0;

		[global::Android.Runtime.Register ("SystemVolumeTypeMedia")]
		public const int SystemVolumeTypeMedia = (int) 1;

		[global::Android.Runtime.Register ("SystemVolumeTypeVOIP")]
		public const int SystemVolumeTypeVOIP = (int) 2;

		[global::Android.Runtime.Register ("TAG")]
		public const string Tag = "TXDeviceManagerImpl";

		/// <summary>
		/// Reads and writes the Java instance field directly, not through a Java getter or setter;
		/// the key pairs the field name with its JNI type descriptor.
		/// </summary>
		[global::Android.Runtime.Register ("mSDKHandler")]
		protected global::Android.OS.Handler MSDKHandler {
			get {
				const string __id = "mSDKHandler.Landroid/os/Handler;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// GetObjectValue hands back a local reference, and TransferLocalRef gives it to
				// the managed wrapper, which releases it, so the getter leaves no local reference
				// behind.
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			set {
				const string __id = "mSDKHandler.Landroid/os/Handler;";
				// The managed handler is turned into a new local reference for the call; the
				// finally block deletes it even when SetValue throws, so repeated sets do not fill
				// the JNI local reference table.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// JNI class handle for the Java class, taken from _members; the nested invoker has its own
		/// per-instance class_ref field that hides this one inside that class.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Report this binding's Java class and managed type to the Java.Lang.Object base, which
		/// uses them together with the runtime type of the instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected TXDeviceManagerImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Landroid/os/Handler;)V", "")]
		public unsafe TXDeviceManagerImpl (global::Android.OS.Handler? p0)
			: base (
				IntPtr.Zero,
				JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the peer was created from the Java side, and the Java
			// constructor must not run a second time for the same object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null handler is passed as a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// GetType() rather than a fixed type lets a managed subclass allocate its own Java
				// class. The handle is stored before FinishCreateInstance runs the Java
				// constructor, so the peer already exists if Java calls back into overridden
				// members during construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Handler;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Handler;)V", this, __args);
			} finally {
				// Only the raw handle sits in the stackalloc argument block, so this keeps p0
				// reachable until the Java call has returned.
				GC.KeepAlive (p0);
			}
		}
		/// <summary>
		/// Cached marshaling delegate for the Java-to-managed call; every cb_… field below follows
		/// the same pattern.
		/// </summary>
		static Delegate? cb_getCameraZoomMaxRatio;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the getter; the first call builds the delegate and
		/// later calls return the cached one.
		/// </summary>
		static Delegate GetGetCameraZoomMaxRatioHandler ()
		{
			if (cb_getCameraZoomMaxRatio is null)
				cb_getCameraZoomMaxRatio = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetCameraZoomMaxRatio);
			return cb_getCameraZoomMaxRatio;
		}

		/// <summary>
		/// Entry point used when Java calls getCameraZoomMaxRatio on an object whose peer is
		/// managed. DoNotTransfer leaves the reference with Java, and reading the virtual property
		/// runs any subclass override.
		/// </summary>
		static float n_GetCameraZoomMaxRatio (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CameraZoomMaxRatio;
		}
#pragma warning restore 0169

		/// <summary>
		/// InvokeVirtualSingleMethod maps Java float to Single; the value comes straight from Java
		/// and is not checked here.
		/// </summary>
		public virtual unsafe float CameraZoomMaxRatio {
			[global::Android.Runtime.Register ("getCameraZoomMaxRatio", "()F", "GetGetCameraZoomMaxRatioHandler")]
			get {
				const string __id = "getCameraZoomMaxRatio.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_isAutoFocusEnabled;
#pragma warning disable 0169
		static Delegate GetIsAutoFocusEnabledHandler ()
		{
			if (cb_isAutoFocusEnabled is null)
				cb_isAutoFocusEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAutoFocusEnabled);
			return cb_isAutoFocusEnabled;
		}

		/// <summary>
		/// Same callback path as the zoom getter, returning the override's jboolean result to Java.
		/// </summary>
		static bool n_IsAutoFocusEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsAutoFocusEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java isAutoFocusEnabled and returns its boolean unchanged.
		/// </summary>
		public virtual unsafe bool IsAutoFocusEnabled {
			[global::Android.Runtime.Register ("isAutoFocusEnabled", "()Z", "GetIsAutoFocusEnabledHandler")]
			get {
				const string __id = "isAutoFocusEnabled.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_isFrontCamera;
#pragma warning disable 0169
		static Delegate GetIsFrontCameraHandler ()
		{
			if (cb_isFrontCamera is null)
				cb_isFrontCamera = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsFrontCamera);
			return cb_isFrontCamera;
		}

		/// <summary>
		/// Callback path for isFrontCamera; resolves the peer and reads the virtual property.
		/// </summary>
		static bool n_IsFrontCamera (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsFrontCamera;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java isFrontCamera; the value is read on every access and is not cached on the
		/// managed side.
		/// </summary>
		public virtual unsafe bool IsFrontCamera {
			[global::Android.Runtime.Register ("isFrontCamera", "()Z", "GetIsFrontCameraHandler")]
			get {
				const string __id = "isFrontCamera.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_apiLog_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetApiLog_Ljava_lang_String_Handler ()
		{
			if (cb_apiLog_Ljava_lang_String_ is null)
				cb_apiLog_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ApiLog_Ljava_lang_String_);
			return cb_apiLog_Ljava_lang_String_;
		}

		/// <summary>
		/// GetString copies the Java string with DoNotTransfer, so the caller's reference stays
		/// owned by Java.
		/// </summary>
		static void n_ApiLog_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApiLog (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("apiLog", "(Ljava/lang/String;)V", "GetApiLog_Ljava_lang_String_Handler")]
		protected virtual unsafe void ApiLog (string? p0)
		{
			const string __id = "apiLog.(Ljava/lang/String;)V";
			// NewString creates a Java string as a local reference; the finally block deletes it
			// whether or not the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_apiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetApiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_Handler ()
		{
			if (cb_apiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_ is null)
				cb_apiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_);
			return cb_apiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_;
		}

		/// <summary>
		/// The Java Object[] is copied into a managed array for the override, then copied back
		/// after the call. This makes element changes made by managed code visible to the Java
		/// caller; a null array skips the copy back.
		/// </summary>
		static void n_ApiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object?[]? p1 = (global::Java.Lang.Object?[]?) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Object));
			__this.ApiOnlineLog (p0, p1);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("apiOnlineLog", "(Ljava/lang/String;[Ljava/lang/Object;)V", "GetApiOnlineLog_Ljava_lang_String_arrayLjava_lang_Object_Handler")]
		protected virtual unsafe void ApiOnlineLog (string? p0, params global::Java.Lang.Object[]? p1)
		{
			const string __id = "apiOnlineLog.(Ljava/lang/String;[Ljava/lang/Object;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// NewArray builds a Java array from the params array, so a call such as
			// ApiOnlineLog("x", a, b) passes a two-element Object[].
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Only a non-null managed array produced a Java array. After the call its elements
				// are copied back into p1, so changes made on the Java side reach the caller
				// before the local reference is deleted.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static Delegate? cb_enableCameraAutoFocus_Z;
#pragma warning disable 0169
		static Delegate GetEnableCameraAutoFocus_ZHandler ()
		{
			if (cb_enableCameraAutoFocus_Z is null)
				cb_enableCameraAutoFocus_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_I) n_EnableCameraAutoFocus_Z);
			return cb_enableCameraAutoFocus_Z;
		}

		/// <summary>
		/// Callback path for enableCameraAutoFocus; the int returned by the override goes back to
		/// Java as is.
		/// </summary>
		static int n_EnableCameraAutoFocus_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EnableCameraAutoFocus (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the flag as a jboolean and returns Java's int result unchanged; what the int
		/// values mean is decided by the Java method.
		/// </summary>
		[global::Android.Runtime.Register ("enableCameraAutoFocus", "(Z)I", "GetEnableCameraAutoFocus_ZHandler")]
		public virtual unsafe int EnableCameraAutoFocus (bool p0)
		{
			const string __id = "enableCameraAutoFocus.(Z)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_enableCameraTorch_Z;
#pragma warning disable 0169
		static Delegate GetEnableCameraTorch_ZHandler ()
		{
			if (cb_enableCameraTorch_Z is null)
				cb_enableCameraTorch_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_EnableCameraTorch_Z);
			return cb_enableCameraTorch_Z;
		}

		/// <summary>
		/// Callback path for enableCameraTorch; the override's bool becomes Java's return value.
		/// </summary>
		static bool n_EnableCameraTorch_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EnableCameraTorch (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Unlike the other camera setters, this one returns a bool rather than an int.
		/// </summary>
		[global::Android.Runtime.Register ("enableCameraTorch", "(Z)Z", "GetEnableCameraTorch_ZHandler")]
		public virtual unsafe bool EnableCameraTorch (bool p0)
		{
			const string __id = "enableCameraTorch.(Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_runOnSDKThread_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetRunOnSDKThread_Ljava_lang_Runnable_Handler ()
		{
			if (cb_runOnSDKThread_Ljava_lang_Runnable_ is null)
				cb_runOnSDKThread_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RunOnSDKThread_Ljava_lang_Runnable_);
			return cb_runOnSDKThread_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// The Java Runnable is wrapped as IRunnable without taking ownership before it is handed
		/// to the override.
		/// </summary>
		static void n_RunOnSDKThread_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.IRunnable? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RunOnSDKThread (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the runnable's handle to Java; which thread it runs on is decided by the Java
		/// method.
		/// </summary>
		[global::Android.Runtime.Register ("runOnSDKThread", "(Ljava/lang/Runnable;)V", "GetRunOnSDKThread_Ljava_lang_Runnable_Handler")]
		protected virtual unsafe void RunOnSDKThread (global::Java.Lang.IRunnable? p0)
		{
			const string __id = "runOnSDKThread.(Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The managed runnable is cast to Java.Lang.Object for its handle, so it must be a
				// Java peer; null is sent as Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_;
#pragma warning disable 0169
		static Delegate GetSetAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_Handler ()
		{
			if (cb_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_ is null)
				cb_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_);
			return cb_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_;
		}

		/// <summary>
		/// The route argument arrives as a Java object reference and is wrapped as
		/// TXDeviceManagerTXAudioRoute before the override sees it.
		/// </summary>
		static int n_SetAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute> (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.SetAudioRoute (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Takes the route as an object, not as the int constants above; null becomes Java null,
		/// and Java's int result is returned unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("setAudioRoute", "(Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;)I", "GetSetAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_Handler")]
		public virtual unsafe int SetAudioRoute (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute? p0)
		{
			const string __id = "setAudioRoute.(Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_setCameraFocusPosition_II;
#pragma warning disable 0169
		static Delegate GetSetCameraFocusPosition_IIHandler ()
		{
			if (cb_setCameraFocusPosition_II is null)
				cb_setCameraFocusPosition_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_I) n_SetCameraFocusPosition_II);
			return cb_setCameraFocusPosition_II;
		}

		/// <summary>
		/// Both ints are forwarded to the override in the same order Java passed them.
		/// </summary>
		static int n_SetCameraFocusPosition_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SetCameraFocusPosition (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes p0 and p1 as two jint arguments in that order and returns Java's int result.
		/// </summary>
		[global::Android.Runtime.Register ("setCameraFocusPosition", "(II)I", "GetSetCameraFocusPosition_IIHandler")]
		public virtual unsafe int SetCameraFocusPosition (int p0, int p1)
		{
			const string __id = "setCameraFocusPosition.(II)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_setCameraZoomRatio_F;
#pragma warning disable 0169
		static Delegate GetSetCameraZoomRatio_FHandler ()
		{
			if (cb_setCameraZoomRatio_F is null)
				cb_setCameraZoomRatio_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_I) n_SetCameraZoomRatio_F);
			return cb_setCameraZoomRatio_F;
		}

		/// <summary>
		/// Callback path for setCameraZoomRatio; the float is passed through without any range
		/// check here.
		/// </summary>
		static int n_SetCameraZoomRatio_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SetCameraZoomRatio (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the ratio as a jfloat. This method does not compare it with CameraZoomMaxRatio;
		/// any limit is applied by Java.
		/// </summary>
		[global::Android.Runtime.Register ("setCameraZoomRatio", "(F)I", "GetSetCameraZoomRatio_FHandler")]
		public virtual unsafe int SetCameraZoomRatio (float p0)
		{
			const string __id = "setCameraZoomRatio.(F)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_setDeviceManagerListener_Lcom_tencent_liteav_device_TXDeviceManagerImpl_TXDeviceManagerListener_;
#pragma warning disable 0169
		static Delegate GetSetDeviceManagerListener_Lcom_tencent_liteav_device_TXDeviceManagerImpl_TXDeviceManagerListener_Handler ()
		{
			if (cb_setDeviceManagerListener_Lcom_tencent_liteav_device_TXDeviceManagerImpl_TXDeviceManagerListener_ is null)
				cb_setDeviceManagerListener_Lcom_tencent_liteav_device_TXDeviceManagerImpl_TXDeviceManagerListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDeviceManagerListener_Lcom_tencent_liteav_device_TXDeviceManagerImpl_TXDeviceManagerListener_);
			return cb_setDeviceManagerListener_Lcom_tencent_liteav_device_TXDeviceManagerImpl_TXDeviceManagerListener_;
		}

		/// <summary>
		/// Wraps the Java listener as the managed interface; when it is a Java-implemented object
		/// this yields the nested invoker.
		/// </summary>
		static void n_SetDeviceManagerListener_Lcom_tencent_liteav_device_TXDeviceManagerImpl_TXDeviceManagerListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDeviceManagerListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Both events below install their implementor through this method and pass null when their
		/// last handler is removed. A listener set here directly and the events therefore go
		/// through the same Java setter.
		/// </summary>
		[global::Android.Runtime.Register ("setDeviceManagerListener", "(Lcom/tencent/liteav/device/TXDeviceManagerImpl$TXDeviceManagerListener;)V", "GetSetDeviceManagerListener_Lcom_tencent_liteav_device_TXDeviceManagerImpl_TXDeviceManagerListener_Handler")]
		public virtual unsafe void SetDeviceManagerListener (global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener? p0)
		{
			const string __id = "setDeviceManagerListener.(Lcom/tencent/liteav/device/TXDeviceManagerImpl$TXDeviceManagerListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_setFrontCamera_Z;
#pragma warning disable 0169
		static Delegate GetSetFrontCamera_ZHandler ()
		{
			if (cb_setFrontCamera_Z is null)
				cb_setFrontCamera_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetFrontCamera_Z);
			return cb_setFrontCamera_Z;
		}

		/// <summary>
		/// Callback path for setFrontCamera; there is no return value to marshal.
		/// </summary>
		static void n_SetFrontCamera_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFrontCamera (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the flag to Java setFrontCamera; unlike SwitchCamera, it returns nothing.
		/// </summary>
		[global::Android.Runtime.Register ("setFrontCamera", "(Z)V", "GetSetFrontCamera_ZHandler")]
		public virtual unsafe void SetFrontCamera (bool p0)
		{
			const string __id = "setFrontCamera.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_;
#pragma warning disable 0169
		static Delegate GetSetSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_Handler ()
		{
			if (cb_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ is null)
				cb_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_);
			return cb_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_;
		}

		/// <summary>
		/// The volume type arrives as a Java object reference and is wrapped before it is
		/// forwarded.
		/// </summary>
		static int n_SetSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType> (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.SetSystemVolumeType (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Null becomes Java null; KeepAlive holds the argument until the Java call ends, since
		/// only its handle is passed.
		/// </summary>
		[global::Android.Runtime.Register ("setSystemVolumeType", "(Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;)I", "GetSetSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_Handler")]
		public virtual unsafe int SetSystemVolumeType (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0)
		{
			const string __id = "setSystemVolumeType.(Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_switchCamera_Z;
#pragma warning disable 0169
		static Delegate GetSwitchCamera_ZHandler ()
		{
			if (cb_switchCamera_Z is null)
				cb_switchCamera_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_I) n_SwitchCamera_Z);
			return cb_switchCamera_Z;
		}

		/// <summary>
		/// Callback path for switchCamera; the override's int is returned to Java.
		/// </summary>
		static int n_SwitchCamera_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SwitchCamera (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the flag to Java switchCamera and returns its int result unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("switchCamera", "(Z)I", "GetSwitchCamera_ZHandler")]
		public virtual unsafe int SwitchCamera (bool p0)
		{
			const string __id = "switchCamera.(Z)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Wraps a listener written in Java so managed code can call it through
		/// ITXDeviceManagerListener. The runtime uses it because the interface's Register attribute
		/// names this invoker type.
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/liteav/device/TXDeviceManagerImpl$TXDeviceManagerListener", DoNotGenerateAcw=true)]
		internal class ITXDeviceManagerListenerInvoker : global::Java.Lang.Object, ITXDeviceManagerListener {
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				// Returns the per-instance class of the wrapped object, not the static interface
				// class.
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's concrete class; method IDs below are looked
			/// up on it.
			/// </summary>
			IntPtr class_ref;

			public static TXDeviceManagerImpl.ITXDeviceManagerListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor stores the handle, so an object that does not
			/// implement the Java interface is rejected with InvalidCastException naming both
			/// classes.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.tencent.liteav.device.TXDeviceManagerImpl.TXDeviceManagerListener"));
				return handle;
			}

			/// <summary>
			/// The global class reference is deleted once and zeroed, so a second Dispose does not
			/// delete it again; this happens before the base releases the object.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ITXDeviceManagerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass gives a local reference that is promoted to a global one so it
				// outlives the current JNI frame; the local reference is then deleted.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onSwitchCamera_Z;
#pragma warning disable 0169
			static Delegate GetOnSwitchCamera_ZHandler ()
			{
				if (cb_onSwitchCamera_Z is null)
					cb_onSwitchCamera_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnSwitchCamera_Z);
				return cb_onSwitchCamera_Z;
			}

			/// <summary>
			/// Used when Java calls onSwitchCamera on a listener whose implementation is managed;
			/// it forwards to that implementation's OnSwitchCamera.
			/// </summary>
			static void n_OnSwitchCamera_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnSwitchCamera (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for onSwitchCamera, looked up on the first call and reused; it is per
			/// instance because class_ref is per instance.
			/// </summary>
			IntPtr id_onSwitchCamera_Z;
			public unsafe void OnSwitchCamera (bool p0)
			{
				if (id_onSwitchCamera_Z == IntPtr.Zero)
					id_onSwitchCamera_Z = JNIEnv.GetMethodID (class_ref, "onSwitchCamera", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Calls the Java listener directly through CallVoidMethod with a JValue argument
				// block.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onSwitchCamera_Z, __args);
			}

			static Delegate? cb_onSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_;
#pragma warning disable 0169
			static Delegate GetOnSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_Handler ()
			{
				if (cb_onSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ is null)
					cb_onSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_);
				return cb_onSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_;
			}

			/// <summary>
			/// Wraps the volume-type object without taking ownership and forwards it to the managed
			/// listener.
			/// </summary>
			static void n_OnSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnSwitchSystemVolumeType (p0);
			}
#pragma warning restore 0169

			IntPtr id_onSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_;
			public unsafe void OnSwitchSystemVolumeType (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0)
			{
				// Looked up on first use against the wrapped object's class and cached in this
				// instance.
				if (id_onSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ == IntPtr.Zero)
					id_onSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ = JNIEnv.GetMethodID (class_ref, "onSwitchSystemVolumeType", "(Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;)V");
				JValue* __args = stackalloc JValue [1];
				// A null volume type is sent as a zero handle, which Java receives as null.
				__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_, __args);
			}

			/// <summary>
			/// Member table for the listener interface's Java name; java_class_ref and the
			/// invoker's JniPeerMembers both come from it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/device/TXDeviceManagerImpl$TXDeviceManagerListener", typeof (ITXDeviceManagerListenerInvoker));
		}

		/// <summary>
		/// Carries the bool from onSwitchCamera unchanged as P0.
		/// </summary>
		public class SwitchCameraEventArgs : global::System.EventArgs
		{
			public SwitchCameraEventArgs (bool p0)
			{
				this.p0 = p0;
			}

			bool p0;
			public bool P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Carries the volume-type object from onSwitchSystemVolumeType as P0; it can be null when
		/// Java passes null.
		/// </summary>
		public class SwitchSystemVolumeTypeEventArgs : global::System.EventArgs
		{
			public SwitchSystemVolumeTypeEventArgs (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0)
			{
				this.p0 = p0;
			}

			global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0;
			public global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Java-visible listener that turns callbacks into .NET events. It is built through its
		/// Java no-arg constructor, and sender is the object passed to every handler, here the
		/// owning manager.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/tencent/liteav/device/TXDeviceManagerImpl_TXDeviceManagerListenerImplementor")]
		internal sealed class ITXDeviceManagerListenerImplementor : global::Java.Lang.Object, IJavaObject, global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener {

			object sender;

			public ITXDeviceManagerListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/tencent/liteav/device/TXDeviceManagerImpl_TXDeviceManagerListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// The base already holds the new Java object's handle; this runs its Java
				// constructor.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

#pragma warning disable 0169
			/// <summary>
			/// Multicast handler list for the camera event; the owning event adds to and removes
			/// from it.
			/// </summary>
			public System.EventHandler<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.SwitchCameraEventArgs> OnSwitchCameraHandler;
#pragma warning restore 0169

			public void OnSwitchCamera (bool p0)
			{
				// The handler is copied to a local first, so a removal between the null check and
				// the call cannot make it null.
				var __h = OnSwitchCameraHandler;
				if (__h != null)
					__h (sender, new global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.SwitchCameraEventArgs (p0));
			}

#pragma warning disable 0169
			/// <summary>
			/// Handler list for the volume-type event; it shares this implementor with the camera
			/// handler.
			/// </summary>
			public System.EventHandler<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.SwitchSystemVolumeTypeEventArgs> OnSwitchSystemVolumeTypeHandler;
#pragma warning restore 0169

			public void OnSwitchSystemVolumeType (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0)
			{
				// Same copy-then-check pattern as OnSwitchCamera; with no handlers the callback
				// does nothing.
				var __h = OnSwitchSystemVolumeTypeHandler;
				if (__h != null)
					__h (sender, new global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.SwitchSystemVolumeTypeEventArgs (p0));
			}

			/// <summary>
			/// True only when both handler lists are empty. For example, if both events have
			/// handlers and only SwitchCameraEvent is cleared, this returns false and the Java
			/// listener stays set; once both are cleared the listener is detached.
			/// </summary>
			internal static bool __IsEmpty (ITXDeviceManagerListenerImplementor value)
			{
				return value.OnSwitchCameraHandler == null && value.OnSwitchSystemVolumeTypeHandler == null;
			}
		}
		/// <summary>
		/// Weak reference to the one implementor shared by both events. EventHelper creates and
		/// installs a new one when this is empty or its target has been collected.
		/// </summary>
		WeakReference? weak_implementor_SetDeviceManagerListener;

		/// <summary>
		/// The third Register argument names the invoker type the runtime uses to wrap Java objects
		/// that implement this interface.
		/// </summary>
		[Register ("com/tencent/liteav/device/TXDeviceManagerImpl$TXDeviceManagerListener", "", "Com.Tencent.Liteav.Device.TXDeviceManagerImpl/ITXDeviceManagerListenerInvoker")]
		public interface ITXDeviceManagerListener : IJavaObject, IJavaPeerable {
			[Register ("onSwitchCamera", "(Z)V", "GetOnSwitchCamera_ZHandler:Com.Tencent.Liteav.Device.TXDeviceManagerImpl/ITXDeviceManagerListenerInvoker, TRTCAndroidLibrary")]
			void OnSwitchCamera (bool p0);

			[Register ("onSwitchSystemVolumeType", "(Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;)V", "GetOnSwitchSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_Handler:Com.Tencent.Liteav.Device.TXDeviceManagerImpl/ITXDeviceManagerListenerInvoker, TRTCAndroidLibrary")]
			void OnSwitchSystemVolumeType (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0);
		}

		/// <summary>
		/// Adding a handler reuses the live implementor, or creates one through
		/// __CreateITXDeviceManagerListenerImplementor and passes it to SetDeviceManagerListener,
		/// then adds the handler to OnSwitchCameraHandler.
		/// </summary>
		public event EventHandler<TXDeviceManagerImpl.SwitchCameraEventArgs> SwitchCameraEvent {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener, global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListenerImplementor>(
						ref weak_implementor_SetDeviceManagerListener,
						__CreateITXDeviceManagerListenerImplementor,
						SetDeviceManagerListener,
						h => h.OnSwitchCameraHandler += value);
			}
			// Removing a handler takes it out of the list; if __IsEmpty then reports no handlers
			// left, SetDeviceManagerListener(null) detaches the listener on the Java side.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener, global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListenerImplementor>(
						ref weak_implementor_SetDeviceManagerListener,
						global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListenerImplementor.__IsEmpty,
						v => SetDeviceManagerListener (null),
						h => h.OnSwitchCameraHandler -= value);
			}
		}

		/// <summary>
		/// Shares weak_implementor_SetDeviceManagerListener with SwitchCameraEvent, so subscribing
		/// to both still installs a single Java listener.
		/// </summary>
		public event EventHandler<TXDeviceManagerImpl.SwitchSystemVolumeTypeEventArgs> SwitchSystemVolumeType {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener, global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListenerImplementor>(
						ref weak_implementor_SetDeviceManagerListener,
						__CreateITXDeviceManagerListenerImplementor,
						SetDeviceManagerListener,
						h => h.OnSwitchSystemVolumeTypeHandler += value);
			}
			// The listener is detached only when the camera handlers are empty as well, as checked
			// by __IsEmpty.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListener, global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListenerImplementor>(
						ref weak_implementor_SetDeviceManagerListener,
						global::Com.Tencent.Liteav.Device.TXDeviceManagerImpl.ITXDeviceManagerListenerImplementor.__IsEmpty,
						v => SetDeviceManagerListener (null),
						h => h.OnSwitchSystemVolumeTypeHandler -= value);
			}
		}

		/// <summary>
		/// Factory passed to EventHelper; it hands over this manager as the sender that event
		/// handlers receive.
		/// </summary>
		TXDeviceManagerImpl.ITXDeviceManagerListenerImplementor __CreateITXDeviceManagerListenerImplementor ()
		{
			return new TXDeviceManagerImpl.ITXDeviceManagerListenerImplementor (this);
		}

		/// <summary>
		/// Member table for the Java class; every field and method call above resolves its
		/// "name.signature" key through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/device/TXDeviceManagerImpl", typeof (TXDeviceManagerImpl));
	}
}
