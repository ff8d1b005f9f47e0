/*
 * Binds the Java class com.tencent.liteav.trtc.impl.TRTCCloudImpl to managed code, with traffic in
 * both directions across JNI. Calls from C# go through the virtual wrapper methods. Each wrapper
 * packs its arguments into a stack buffer and invokes the Java method through _members, keyed by a
 * "name.(signature)" string. Calls from Java go through the static Get…Handler methods. Each
 * handler lazily builds and caches a marshalling delegate in its static cb_ field, and that
 * delegate points at an n_ method. The n_ method finds the managed peer, converts raw handles to
 * managed values and dispatches to the virtual method, so a C# override is what runs.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl {
	[global::Android.Runtime.Register ("com/tencent/liteav/trtc/impl/TRTCCloudImpl", DoNotGenerateAcw=true)]
	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback {
		/// <summary>
		/// One cached delegate per overridable Java method, shared by all instances. Each one stays
		/// null until its Get…Handler is first asked for it, and it is reused after that.
		/// </summary>
		static Delegate cb_callExperimentalAPI_Ljava_lang_String_;
		static Delegate cb_checkDashBoard;
		static Delegate cb_checkUserState_Ljava_lang_String_JII;
		static Delegate cb_clearRemoteMuteStates;
		static Delegate cb_createSubCloud;
		static Delegate cb_destroy;
		static Delegate cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_;
		static Delegate cb_enableAudioEarMonitoring_Z;
		static Delegate cb_enableAudioStream_Z;
		static Delegate cb_enableAudioVolumeEvaluation_I;
		static Delegate cb_enableCustomAudioCapture_Z;
		static Delegate cb_enableCustomVideoCapture_Z;
		static Delegate cb_enableCustomVideoCapture_IZ;
		static Delegate cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
		static Delegate cb_enableMixExternalAudioFrame_ZZ;
		static Delegate cb_enableNetworkBlackStream_Z;
		static Delegate cb_enableNetworkSmallStream_Z;
		static Delegate cb_enableTorch_Z;
		static Delegate cb_enableVideoStream_Z;
		static Delegate cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I;
		static Delegate cb_exitRoom;
		static Delegate cb_exitRoomInternal_ZLjava_lang_String_;
#pragma warning disable 0169

		/// <summary>
		/// Connector named in the Register attribute on CallExperimentalAPI. It creates the
		/// delegate only on first use, so every later registration returns the same object. The
		/// cast to _JniMarshal_PPL_V must match the parameter list of
		/// n_CallExperimentalAPI_Ljava_lang_String_: env pointer, this pointer, one object
		/// reference, void return.
		/// </summary>
		static Delegate GetCallExperimentalAPI_Ljava_lang_String_Handler ()
		{
			if (cb_callExperimentalAPI_Ljava_lang_String_ == null)
				cb_callExperimentalAPI_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CallExperimentalAPI_Ljava_lang_String_);
			return cb_callExperimentalAPI_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point Java reaches when it calls callExperimentalAPI on an object whose managed
		/// type overrides CallExperimentalAPI. native_p0 is a raw jstring handle owned by the Java
		/// caller.
		/// </summary>
		static void n_CallExperimentalAPI_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer leaves the JNI reference owned by the caller. The lookup returns the
			// managed peer for native__this without taking over or freeing the handle.
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string. The JNI handle is left untouched,
			// since Java still owns it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CallExperimentalAPI (p0);
		}

		/// <summary>
		/// Links the managed method to Java method "callExperimentalAPI" with descriptor
		/// "(Ljava/lang/String;)V", meaning one String argument and no return value. The third
		/// value names the connector above that supplies the native callback.
		/// </summary>
		[Register ("callExperimentalAPI", "(Ljava/lang/String;)V", "GetCallExperimentalAPI_Ljava_lang_String_Handler")]
		public override unsafe void CallExperimentalAPI (string p0)
		{
			// Creates a new JNI local reference holding a Java copy of p0. That reference is owned
			// here and must be released in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Argument buffer on the stack, sized to the number of parameters in the
				// descriptor (one). It lives only for this call, so nothing has to be freed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The lookup key joins the Java method name and its JNI descriptor with a dot. If
				// the key does not match the Java class exactly, the method cannot be resolved at
				// run time.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("callExperimentalAPI.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Releases the local reference even if the Java call throws. Without this,
				// repeated calls from a long-running native thread would pile up local references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same lazy caching as the other handlers. _JniMarshal_PP_V describes a callback with only
		/// env and this pointers and a void return.
		/// </summary>
		static Delegate GetCheckDashBoardHandler ()
		{
			if (cb_checkDashBoard == null)
				cb_checkDashBoard = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CheckDashBoard);
			return cb_checkDashBoard;
		}

		static void n_CheckDashBoard (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CheckDashBoard ();
		}

		/// <summary>
		/// Protected, not an override. The Java method is bound so subclasses can reach and
		/// override it, but it is not part of the public TRTCCloud surface.
		/// </summary>
		[Register ("checkDashBoard", "()V", "GetCheckDashBoardHandler")]
		protected virtual unsafe void CheckDashBoard ()
		{
			try {
				// A method with no parameters passes null in place of an argument buffer. The
				// empty finally keeps every wrapper in the same shape.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("checkDashBoard.()V", this, null);
			} finally {
			}
		}

		static Delegate GetCheckUserState_Ljava_lang_String_JIIHandler ()
		{
			if (cb_checkUserState_Ljava_lang_String_JII == null)
				cb_checkUserState_Ljava_lang_String_JII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJII_V) n_CheckUserState_Ljava_lang_String_JII);
			return cb_checkUserState_Ljava_lang_String_JII;
		}

		/// <summary>
		/// The primitive arguments arrive by value: p1 is a Java long (J), p2 and p3 are Java ints
		/// (I). Only the String needs converting.
		/// </summary>
		static void n_CheckUserState_Ljava_lang_String_JII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, int p2, int p3)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CheckUserState (p0, p1, p2, p3);
		}

		[Register ("checkUserState", "(Ljava/lang/String;JII)V", "GetCheckUserState_Ljava_lang_String_JIIHandler")]
		protected virtual unsafe void CheckUserState (string p0, long p1, int p2, int p3)
		{
			// As in CallExperimentalAPI, the string becomes a local reference here and is deleted
			// in finally once the Java call returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Four slots, one for each parameter in "(Ljava/lang/String;JII)V". Their order
				// must follow the descriptor: string handle, then long, then the two ints.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				// The long is stored as a 64-bit JNI value. Passing it as an int would not match
				// the J in the descriptor.
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("checkUserState.(Ljava/lang/String;JII)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetClearRemoteMuteStatesHandler ()
		{
			if (cb_clearRemoteMuteStates == null)
				cb_clearRemoteMuteStates = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearRemoteMuteStates);
			return cb_clearRemoteMuteStates;
		}

		static void n_ClearRemoteMuteStates (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearRemoteMuteStates ();
		}

		[Register ("clearRemoteMuteStates", "()V", "GetClearRemoteMuteStatesHandler")]
		protected virtual unsafe void ClearRemoteMuteStates ()
		{
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("clearRemoteMuteStates.()V", this, null);
			} finally {
			}
		}

		static Delegate GetCreateSubCloudHandler ()
		{
			if (cb_createSubCloud == null)
				cb_createSubCloud = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateSubCloud);
			return cb_createSubCloud;
		}

		/// <summary>
		/// This callback returns an object reference to Java, so its delegate type ends in _L
		/// rather than _V.
		/// </summary>
		static IntPtr n_CreateSubCloud (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java expects a local reference it may hold for the rest of the native frame.
			// ToLocalJniHandle creates one for the managed result.
			return JNIEnv.ToLocalJniHandle (__this.CreateSubCloud ());
		}

		[Register ("createSubCloud", "()Lcom/tencent/trtc/TRTCCloud;", "GetCreateSubCloudHandler")]
		public override unsafe global::Com.Tencent.Trtc.TRTCCloud CreateSubCloud ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createSubCloud.()Lcom/tencent/trtc/TRTCCloud;", this, null);
				// TransferLocalRef hands ownership of the returned local reference to the managed
				// wrapper, which releases it. The object that comes back is typed as the base
				// TRTCCloud.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy;
		}

		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Destroy ();
		}

		/// <summary>
		/// Public virtual with a Java connector, so a managed subclass can override destroy and
		/// still be reached from Java.
		/// </summary>
		[Register ("destroy", "()V", "GetDestroyHandler")]
		public virtual unsafe void Destroy ()
		{
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("destroy.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// An empty connector string means no native callback is registered. Static Java methods
		/// cannot be overridden from managed code.
		/// </summary>
		[Register ("destroySharedInstance", "()V", "")]
		public static unsafe void DestroySharedInstance ()
		{
			try {
				// Goes through the static member table, so no instance is passed. The call acts on
				// the Java class itself.
				_members.StaticMethods.InvokeVoidMethod ("destroySharedInstance.()V", null);
			} finally {
			}
		}

		static Delegate GetDestroySubCloud_Lcom_tencent_trtc_TRTCCloud_Handler ()
		{
			if (cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_ == null)
				cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DestroySubCloud_Lcom_tencent_trtc_TRTCCloud_);
			return cb_destroySubCloud_Lcom_tencent_trtc_TRTCCloud_;
		}

		static void n_DestroySubCloud_Lcom_tencent_trtc_TRTCCloud_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java TRTCCloud handle without taking ownership. A null handle
			// gives a null p0.
			global::Com.Tencent.Trtc.TRTCCloud p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DestroySubCloud (p0);
		}

		[Register ("destroySubCloud", "(Lcom/tencent/trtc/TRTCCloud;)V", "GetDestroySubCloud_Lcom_tencent_trtc_TRTCCloud_Handler")]
		public override unsafe void DestroySubCloud (global::Com.Tencent.Trtc.TRTCCloud p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null managed argument is sent as IntPtr.Zero, which Java receives as null.
				// Otherwise the existing peer handle is passed as it is, without making a new
				// reference.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("destroySubCloud.(Lcom/tencent/trtc/TRTCCloud;)V", this, __args);
			} finally {
				// Keeps p0 reachable until the Java call has finished. Otherwise the collector
				// could finalize the wrapper and release the handle that is still being read.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate GetEnableAudioEarMonitoring_ZHandler ()
		{
			if (cb_enableAudioEarMonitoring_Z == null)
				cb_enableAudioEarMonitoring_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableAudioEarMonitoring_Z);
			return cb_enableAudioEarMonitoring_Z;
		}

		/// <summary>
		/// JNI booleans reach the callback already marshalled as a managed bool. No conversion is
		/// needed before dispatch.
		/// </summary>
		static void n_EnableAudioEarMonitoring_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableAudioEarMonitoring (p0);
		}

		[Register ("enableAudioEarMonitoring", "(Z)V", "GetEnableAudioEarMonitoring_ZHandler")]
		public override unsafe void EnableAudioEarMonitoring (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableAudioEarMonitoring.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnableAudioStream_ZHandler ()
		{
			if (cb_enableAudioStream_Z == null)
				cb_enableAudioStream_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableAudioStream_Z);
			return cb_enableAudioStream_Z;
		}

		static void n_EnableAudioStream_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableAudioStream (p0);
		}

		[Register ("enableAudioStream", "(Z)V", "GetEnableAudioStream_ZHandler")]
		protected virtual unsafe void EnableAudioStream (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableAudioStream.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnableAudioVolumeEvaluation_IHandler ()
		{
			if (cb_enableAudioVolumeEvaluation_I == null)
				cb_enableAudioVolumeEvaluation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_EnableAudioVolumeEvaluation_I);
			return cb_enableAudioVolumeEvaluation_I;
		}

		static void n_EnableAudioVolumeEvaluation_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableAudioVolumeEvaluation (p0);
		}

		/// <summary>
		/// The int is passed to Java unchanged. This wrapper does not check its range.
		/// </summary>
		[Register ("enableAudioVolumeEvaluation", "(I)V", "GetEnableAudioVolumeEvaluation_IHandler")]
		public override unsafe void EnableAudioVolumeEvaluation (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableAudioVolumeEvaluation.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnableCustomAudioCapture_ZHandler ()
		{
			if (cb_enableCustomAudioCapture_Z == null)
				cb_enableCustomAudioCapture_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableCustomAudioCapture_Z);
			return cb_enableCustomAudioCapture_Z;
		}

		static void n_EnableCustomAudioCapture_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableCustomAudioCapture (p0);
		}

		[Register ("enableCustomAudioCapture", "(Z)V", "GetEnableCustomAudioCapture_ZHandler")]
		public override unsafe void EnableCustomAudioCapture (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableCustomAudioCapture.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnableCustomVideoCapture_ZHandler ()
		{
			if (cb_enableCustomVideoCapture_Z == null)
				cb_enableCustomVideoCapture_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableCustomVideoCapture_Z);
			return cb_enableCustomVideoCapture_Z;
		}

		static void n_EnableCustomVideoCapture_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableCustomVideoCapture (p0);
		}

		[Register ("enableCustomVideoCapture", "(Z)V", "GetEnableCustomVideoCapture_ZHandler")]
		public override unsafe void EnableCustomVideoCapture (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableCustomVideoCapture.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Handler for the two-argument overload. A separate cb_ field is needed because the (IZ)
		/// descriptor differs from the (Z) one, even though the managed names match.
		/// </summary>
		static Delegate GetEnableCustomVideoCapture_IZHandler ()
		{
			if (cb_enableCustomVideoCapture_IZ == null)
				cb_enableCustomVideoCapture_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_V) n_EnableCustomVideoCapture_IZ);
			return cb_enableCustomVideoCapture_IZ;
		}

		static void n_EnableCustomVideoCapture_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableCustomVideoCapture (p0, p1);
		}

		/// <summary>
		/// Overload of EnableCustomVideoCapture that takes an int then a bool. Overloads are told
		/// apart only by the descriptor in the lookup key.
		/// </summary>
		[Register ("enableCustomVideoCapture", "(IZ)V", "GetEnableCustomVideoCapture_IZHandler")]
		public override unsafe void EnableCustomVideoCapture (int p0, bool p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableCustomVideoCapture.(IZ)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Handler ()
		{
			// _JniMarshal_PPZL_I reads as env, this, a boolean, an object reference, and an int
			// return. It has to line up with the n_ method's signature below.
			if (cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ == null)
				cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_I) n_EnableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_);
			return cb_enableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
		}

		static int n_EnableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The managed override's int result is returned directly to the Java caller as the JNI
			// int result.
			int __ret = __this.EnableEncSmallVideoStream (p0, p1);
			return __ret;
		}

		[Register ("enableEncSmallVideoStream", "(ZLcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;)I", "GetEnableEncSmallVideoStream_ZLcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Handler")]
		public override unsafe int EnableEncSmallVideoStream (bool p0, global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// The encoder parameter object may be null, in which case Java receives null in
				// its place.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// InvokeVirtualInt32Method is used because the descriptor ends in I. It hands back
				// the Java method's int result unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("enableEncSmallVideoStream.(ZLcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;)I", this, __args);
				return __rm;
			} finally {
				// Only p1 needs KeepAlive. p0 is a primitive that has already been copied into the
				// buffer.
				global::System.GC.KeepAlive (p1);
			}
		}

		static Delegate GetEnableMixExternalAudioFrame_ZZHandler ()
		{
			if (cb_enableMixExternalAudioFrame_ZZ == null)
				cb_enableMixExternalAudioFrame_ZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZZ_V) n_EnableMixExternalAudioFrame_ZZ);
			return cb_enableMixExternalAudioFrame_ZZ;
		}

		static void n_EnableMixExternalAudioFrame_ZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableMixExternalAudioFrame (p0, p1);
		}

		/// <summary>
		/// The two booleans go into slots 0 and 1 in the order of the "(ZZ)" descriptor. Swapping
		/// them would swap their meaning on the Java side.
		/// </summary>
		[Register ("enableMixExternalAudioFrame", "(ZZ)V", "GetEnableMixExternalAudioFrame_ZZHandler")]
		public override unsafe void EnableMixExternalAudioFrame (bool p0, bool p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableMixExternalAudioFrame.(ZZ)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnableNetworkBlackStream_ZHandler ()
		{
			if (cb_enableNetworkBlackStream_Z == null)
				cb_enableNetworkBlackStream_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableNetworkBlackStream_Z);
			return cb_enableNetworkBlackStream_Z;
		}

		static void n_EnableNetworkBlackStream_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableNetworkBlackStream (p0);
		}

		/// <summary>
		/// Public virtual rather than an override, so it is reachable from Java through its handler
		/// but is not a TRTCCloud member.
		/// </summary>
		[Register ("enableNetworkBlackStream", "(Z)V", "GetEnableNetworkBlackStream_ZHandler")]
		public virtual unsafe void EnableNetworkBlackStream (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableNetworkBlackStream.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnableNetworkSmallStream_ZHandler ()
		{
			if (cb_enableNetworkSmallStream_Z == null)
				cb_enableNetworkSmallStream_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableNetworkSmallStream_Z);
			return cb_enableNetworkSmallStream_Z;
		}

		static void n_EnableNetworkSmallStream_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableNetworkSmallStream (p0);
		}

		[Register ("enableNetworkSmallStream", "(Z)V", "GetEnableNetworkSmallStream_ZHandler")]
		public virtual unsafe void EnableNetworkSmallStream (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableNetworkSmallStream.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnableTorch_ZHandler ()
		{
			if (cb_enableTorch_Z == null)
				cb_enableTorch_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_EnableTorch_Z);
			return cb_enableTorch_Z;
		}

		/// <summary>
		/// Unlike the void Enable… callbacks, this returns the override's bool. That is why the
		/// delegate type ends in _Z.
		/// </summary>
		static bool n_EnableTorch_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.EnableTorch (p0);
		}

		[Register ("enableTorch", "(Z)Z", "GetEnableTorch_ZHandler")]
		public override unsafe bool EnableTorch (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// InvokeVirtualBooleanMethod is used because the descriptor ends in Z. The Java
				// result is returned directly.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("enableTorch.(Z)Z", this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate GetEnableVideoStream_ZHandler ()
		{
			if (cb_enableVideoStream_Z == null)
				cb_enableVideoStream_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableVideoStream_Z);
			return cb_enableVideoStream_Z;
		}

		static void n_EnableVideoStream_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableVideoStream (p0);
		}

		/// <summary>
		/// Protected virtual, like EnableAudioStream, so only subclasses can call it from C#.
		/// </summary>
		[Register ("enableVideoStream", "(Z)V", "GetEnableVideoStream_ZHandler")]
		protected virtual unsafe void EnableVideoStream (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableVideoStream.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate GetEnterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_IHandler ()
		{
			if (cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I == null)
				cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_EnterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I);
			return cb_enterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I;
		}

		static void n_EnterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The room parameters object is wrapped without taking ownership. The int p1 is passed
			// through as received.
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCParams p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCParams> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EnterRoom (p0, p1);
		}

		[Register ("enterRoom", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCParams;I)V", "GetEnterRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCParams_IHandler")]
		public override unsafe void EnterRoom (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCParams p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The parameters object goes in first and the int second, following
				// "(Lcom/tencent/trtc/TRTCCloudDef$TRTCParams;I)V".
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enterRoom.(Lcom/tencent/trtc/TRTCCloudDef$TRTCParams;I)V", this, __args);
			} finally {
				// Holds p0 alive across the Java call, so its handle stays valid while Java reads
				// the room parameters.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate GetExitRoomHandler ()
		{
			if (cb_exitRoom == null)
				cb_exitRoom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ExitRoom);
			return cb_exitRoom;
		}

		static void n_ExitRoom (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ExitRoom ();
		}

		/// <summary>
		/// Takes no arguments, so it passes a null buffer, like CheckDashBoard and Destroy.
		/// </summary>
		[Register ("exitRoom", "()V", "GetExitRoomHandler")]
		public override unsafe void ExitRoom ()
		{
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("exitRoom.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for the exitRoomInternal callback. Its type, _JniMarshal_PPZL_V,
		/// takes env, this, a boolean and an object reference, and returns nothing, matching the
		/// "(ZLjava/lang/String;)" shape recorded in the field name.
		/// </summary>
		static Delegate GetExitRoomInternal_ZLjava_lang_String_Handler ()
		{
			if (cb_exitRoomInternal_ZLjava_lang_String_ == null)
				cb_exitRoomInternal_ZLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_ExitRoomInternal_ZLjava_lang_String_);
			return cb_exitRoomInternal_ZLjava_lang_String_;
		}

#pragma warning restore 0169
	}
}
