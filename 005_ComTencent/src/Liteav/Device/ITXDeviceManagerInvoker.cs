/*
 * Lets C# call a Java object of the device-manager type when the runtime holds only a Java
 * reference and no managed subclass, and lets Java reach managed implementations through native
 * callbacks. On the outbound path, each property or method lazily resolves a JNI method ID on the
 * object's own class (class_ref), packs its arguments into a stack array of JValue, and calls
 * through JNIEnv on Handle. On the inbound path, each static Get…Handler builds and caches a
 * delegate to an n_ method; that method finds the managed object for the Java 'this' and forwards
 * the call to the ITXDeviceManager member. The constructor must run first, because every ID lookup
 * depends on the global class reference it creates, and Dispose releases that reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Device {
	[global::Android.Runtime.Register ("com/tencent/liteav/device/TXDeviceManager", DoNotGenerateAcw=true)]
	internal class ITXDeviceManagerInvoker : global::Java.Lang.Object, ITXDeviceManager {

		/// <summary>
		/// Global reference to the runtime class of the wrapped object. The constructor creates it
		/// and Dispose releases it. Every instance method ID is looked up on it, and it is zero
		/// after disposal.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed ITXDeviceManager for a Java handle. 'new' hides the base GetObject
		/// so that callers get the interface type.
		/// </summary>
		public static new ITXDeviceManager GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ITXDeviceManager> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor stores the handle. An object that is not an
			// instance of the Java TXDeviceManager class is rejected with an InvalidCastException
			// that names its actual class, and no wrapper is built around it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.tencent.liteav.device.TXDeviceManager"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset below make a second Dispose harmless. The global
			// reference is deleted only once, and then the base class releases the object handle.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITXDeviceManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global one so that class_ref stays valid for later calls,
			// and then the local copy is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Shared by all instances. The handler getter builds it on first request and reuses it
		/// afterwards, and the static field keeps the delegate reachable.
		/// </summary>
		static Delegate cb_getCameraZoomMaxRatio;
#pragma warning disable 0169
		static Delegate GetGetCameraZoomMaxRatioHandler ()
		{
			if (cb_getCameraZoomMaxRatio == null)
				cb_getCameraZoomMaxRatio = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetCameraZoomMaxRatio);
			return cb_getCameraZoomMaxRatio;
		}

		/// <summary>
		/// Callback entry for getCameraZoomMaxRatio. native__this is borrowed (DoNotTransfer)
		/// because the JNI caller still owns it, and the '!' asserts that a managed object exists
		/// before the call is forwarded to the property.
		/// </summary>
		static float n_GetCameraZoomMaxRatio (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CameraZoomMaxRatio;
		}
#pragma warning restore 0169

		IntPtr id_getCameraZoomMaxRatio;
		public unsafe float CameraZoomMaxRatio {
			get {
				// The method ID is resolved once per instance on first use and kept in the field;
				// zero means it has not been looked up yet. The ()F signature means no arguments
				// and a float return.
				if (id_getCameraZoomMaxRatio == IntPtr.Zero)
					id_getCameraZoomMaxRatio = JNIEnv.GetMethodID (class_ref, "getCameraZoomMaxRatio", "()F");
				return JNIEnv.CallFloatMethod  (Handle, id_getCameraZoomMaxRatio);
			}
		}

		static Delegate cb_isAutoFocusEnabled;
#pragma warning disable 0169
		static Delegate GetIsAutoFocusEnabledHandler ()
		{
			if (cb_isAutoFocusEnabled == null)
				cb_isAutoFocusEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAutoFocusEnabled);
			return cb_isAutoFocusEnabled;
		}

		static bool n_IsAutoFocusEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsAutoFocusEnabled;
		}
#pragma warning restore 0169

		IntPtr id_isAutoFocusEnabled;
		public unsafe bool IsAutoFocusEnabled {
			get {
				if (id_isAutoFocusEnabled == IntPtr.Zero)
					id_isAutoFocusEnabled = JNIEnv.GetMethodID (class_ref, "isAutoFocusEnabled", "()Z");
				// CallBooleanMethod passes Java's result through unchanged. The value is never
				// cached, so each read asks the Java object again.
				return JNIEnv.CallBooleanMethod  (Handle, id_isAutoFocusEnabled);
			}
		}

		static Delegate cb_isFrontCamera;
#pragma warning disable 0169
		static Delegate GetIsFrontCameraHandler ()
		{
			if (cb_isFrontCamera == null)
				cb_isFrontCamera = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsFrontCamera);
			return cb_isFrontCamera;
		}

		static bool n_IsFrontCamera (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsFrontCamera;
		}
#pragma warning restore 0169

		IntPtr id_isFrontCamera;
		public unsafe bool IsFrontCamera {
			get {
				if (id_isFrontCamera == IntPtr.Zero)
					id_isFrontCamera = JNIEnv.GetMethodID (class_ref, "isFrontCamera", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_isFrontCamera);
			}
		}

		static Delegate cb_enableCameraAutoFocus_Z;
#pragma warning disable 0169
		static Delegate GetEnableCameraAutoFocus_ZHandler ()
		{
			if (cb_enableCameraAutoFocus_Z == null)
				cb_enableCameraAutoFocus_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_I) n_EnableCameraAutoFocus_Z);
			return cb_enableCameraAutoFocus_Z;
		}

		/// <summary>
		/// p0 arrives already converted to a C# bool by the delegate's marshal type and goes
		/// straight to EnableCameraAutoFocus. The int result goes back to Java unchanged.
		/// </summary>
		static int n_EnableCameraAutoFocus_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EnableCameraAutoFocus (p0);
		}
#pragma warning restore 0169

		IntPtr id_enableCameraAutoFocus_Z;
		public unsafe int EnableCameraAutoFocus (bool p0)
		{
			if (id_enableCameraAutoFocus_Z == IntPtr.Zero)
				id_enableCameraAutoFocus_Z = JNIEnv.GetMethodID (class_ref, "enableCameraAutoFocus", "(Z)I");
			// The single argument sits in a stack-allocated JValue buffer that is freed when the
			// method returns, so nothing needs disposing after the call. The int result is
			// returned as Java produced it.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			var __ret = JNIEnv.CallIntMethod  (Handle, id_enableCameraAutoFocus_Z, __args);
			return __ret;
		}

		static Delegate cb_enableCameraTorch_Z;
#pragma warning disable 0169
		static Delegate GetEnableCameraTorch_ZHandler ()
		{
			if (cb_enableCameraTorch_Z == null)
				cb_enableCameraTorch_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_EnableCameraTorch_Z);
			return cb_enableCameraTorch_Z;
		}

		static bool n_EnableCameraTorch_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EnableCameraTorch (p0);
		}
#pragma warning restore 0169

		IntPtr id_enableCameraTorch_Z;
		public unsafe bool EnableCameraTorch (bool p0)
		{
			if (id_enableCameraTorch_Z == IntPtr.Zero)
				id_enableCameraTorch_Z = JNIEnv.GetMethodID (class_ref, "enableCameraTorch", "(Z)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// This setter returns Java's boolean result, as its (Z)Z signature requires, where the
			// other setters return an int.
			var __ret = JNIEnv.CallBooleanMethod  (Handle, id_enableCameraTorch_Z, __args);
			return __ret;
		}

		static Delegate cb_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_;
#pragma warning disable 0169
		static Delegate GetSetAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_Handler ()
		{
			if (cb_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_ == null)
				cb_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_);
			return cb_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_;
		}

		static int n_SetAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The route argument is looked up without taking ownership. A null Java reference
			// gives a null p0, which is passed on to SetAudioRoute as it is.
			global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute> (native_p0, JniHandleOwnership.DoNotTransfer);
			int __result = __this.SetAudioRoute (p0);
			return __result;
		}
#pragma warning restore 0169

		IntPtr id_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_;
		public unsafe int SetAudioRoute (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute? p0)
		{
			if (id_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_ == IntPtr.Zero)
				id_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_ = JNIEnv.GetMethodID (class_ref, "setAudioRoute", "(Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;)I");
			JValue* __args = stackalloc JValue [1];
			// A null route is sent to Java as a null reference (IntPtr.Zero) rather than throwing
			// here. Otherwise the wrapper's existing handle is passed, so no new reference is
			// created or freed.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __ret = JNIEnv.CallIntMethod  (Handle, id_setAudioRoute_Lcom_tencent_liteav_device_TXDeviceManager_TXAudioRoute_, __args);
			return __ret;
		}

		static Delegate cb_setCameraFocusPosition_II;
#pragma warning disable 0169
		static Delegate GetSetCameraFocusPosition_IIHandler ()
		{
			if (cb_setCameraFocusPosition_II == null)
				cb_setCameraFocusPosition_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_I) n_SetCameraFocusPosition_II);
			return cb_setCameraFocusPosition_II;
		}

		static int n_SetCameraFocusPosition_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SetCameraFocusPosition (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setCameraFocusPosition_II;
		public unsafe int SetCameraFocusPosition (int p0, int p1)
		{
			if (id_setCameraFocusPosition_II == IntPtr.Zero)
				id_setCameraFocusPosition_II = JNIEnv.GetMethodID (class_ref, "setCameraFocusPosition", "(II)I");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			var __ret = JNIEnv.CallIntMethod  (Handle, id_setCameraFocusPosition_II, __args);
			return __ret;
		}

		static Delegate cb_setCameraZoomRatio_F;
#pragma warning disable 0169
		static Delegate GetSetCameraZoomRatio_FHandler ()
		{
			if (cb_setCameraZoomRatio_F == null)
				cb_setCameraZoomRatio_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_I) n_SetCameraZoomRatio_F);
			return cb_setCameraZoomRatio_F;
		}

		static int n_SetCameraZoomRatio_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SetCameraZoomRatio (p0);
		}
#pragma warning restore 0169

		IntPtr id_setCameraZoomRatio_F;
		public unsafe int SetCameraZoomRatio (float p0)
		{
			if (id_setCameraZoomRatio_F == IntPtr.Zero)
				id_setCameraZoomRatio_F = JNIEnv.GetMethodID (class_ref, "setCameraZoomRatio", "(F)I");
			JValue* __args = stackalloc JValue [1];
			// The float is passed as it is. No range check is done on the C# side, so any limit on
			// the ratio is left to the Java method.
			__args [0] = new JValue (p0);
			var __ret = JNIEnv.CallIntMethod  (Handle, id_setCameraZoomRatio_F, __args);
			return __ret;
		}

		static Delegate cb_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_;
#pragma warning disable 0169
		static Delegate GetSetSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_Handler ()
		{
			if (cb_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ == null)
				cb_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_);
			return cb_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_;
		}

		static int n_SetSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same borrowed-reference conversion as the audio-route callback, so a null volume
			// type reaches SetSystemVolumeType as null.
			global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType> (native_p0, JniHandleOwnership.DoNotTransfer);
			int __result = __this.SetSystemVolumeType (p0);
			return __result;
		}
#pragma warning restore 0169

		IntPtr id_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_;
		public unsafe int SetSystemVolumeType (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType? p0)
		{
			if (id_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ == IntPtr.Zero)
				id_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_ = JNIEnv.GetMethodID (class_ref, "setSystemVolumeType", "(Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;)I");
			JValue* __args = stackalloc JValue [1];
			// Accepts any TXDeviceManagerTXSystemVolumeType wrapper, such as
			// TXSystemVolumeTypeMedia, by passing its handle; null becomes a Java null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __ret = JNIEnv.CallIntMethod  (Handle, id_setSystemVolumeType_Lcom_tencent_liteav_device_TXDeviceManager_TXSystemVolumeType_, __args);
			return __ret;
		}

		static Delegate cb_switchCamera_Z;
#pragma warning disable 0169
		static Delegate GetSwitchCamera_ZHandler ()
		{
			if (cb_switchCamera_Z == null)
				cb_switchCamera_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_I) n_SwitchCamera_Z);
			return cb_switchCamera_Z;
		}

		static int n_SwitchCamera_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Device.ITXDeviceManager __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.ITXDeviceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SwitchCamera (p0);
		}
#pragma warning restore 0169

		IntPtr id_switchCamera_Z;
		public unsafe int SwitchCamera (bool p0)
		{
			if (id_switchCamera_Z == IntPtr.Zero)
				id_switchCamera_Z = JNIEnv.GetMethodID (class_ref, "switchCamera", "(Z)I");
			JValue* __args = stackalloc JValue [1];
			// p0 is forwarded as a Java boolean, and the int that switchCamera returns is not
			// interpreted here.
			__args [0] = new JValue (p0);
			var __ret = JNIEnv.CallIntMethod  (Handle, id_switchCamera_Z, __args);
			return __ret;
		}

		/// <summary>
		/// Static binding between the Java class name and this invoker type. java_class_ref reads
		/// its class handle for the Validate check, and JniPeerMembers hands it to the runtime.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/device/TXDeviceManager", typeof (ITXDeviceManagerInvoker));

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
			// Returns the per-instance runtime class rather than the static java_class_ref, so the
			// value is zero once the object has been disposed.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}
}
