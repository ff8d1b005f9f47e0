/*
 * Binds the Java class com/tencent/liteav/trtc/impl/TRTCCustomTextureUtil as a managed type that
 * wraps an existing Java object. Through JNI it exposes a frame-rate reading, a release call and a
 * method that sends a TRTCVideoFrame. Managed calls invoke the Java methods by name and signature
 * through the static _members table. Java can also call managed overrides of these members through
 * cached delegates, which recover the wrapper from the raw object handle.
 */
namespace Com.Tencent.Liteav.Trtc.Impl {
	/// <summary>
	/// DoNotGenerateAcw tells the build not to generate a Java callable wrapper, because the Java
	/// class already exists.
	/// </summary>
	[Android.Runtime.Register ("com/tencent/liteav/trtc/impl/TRTCCustomTextureUtil", DoNotGenerateAcw = true)]
	public class TRTCCustomTextureUtil : Java.Lang.Object {
		/// <summary>
		/// Holds this class's JNI type and its cached method IDs. The members below and the
		/// type-identity properties all read from it.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/tencent/liteav/trtc/impl/TRTCCustomTextureUtil", typeof (TRTCCustomTextureUtil));

		/// <summary>
		/// Raw JNI handle of the Java class, for code in the same assembly that needs the class
		/// reference directly.
		/// </summary>
		internal static System.IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object. transfer decides whether the
		/// wrapper takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected TRTCCustomTextureUtil (System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static System.Delegate cb_getCurrentFPS;
		/// <summary>
		/// Builds the JNI delegate for getCurrentFPS on first request and caches it in
		/// cb_getCurrentFPS for reuse.
		/// </summary>
		static System.Delegate GetGetCurrentFPSHandler ()
		{
			if (cb_getCurrentFPS == null)
				cb_getCurrentFPS = Android.Runtime.JNINativeWrapper.CreateDelegate ((System.Delegate) new _JniMarshal_PP_D (n_GetCurrentFPS));
			return cb_getCurrentFPS;
		}

		static double n_GetCurrentFPS (System.IntPtr jnienv, System.IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<TRTCCustomTextureUtil> (jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Reading the property dispatches virtually, so a managed override of CurrentFPS
			// supplies the value that Java receives.
			return __this.CurrentFPS;
		}

		public virtual unsafe double CurrentFPS {
			[Android.Runtime.Register ("getCurrentFPS", "()D", "GetGetCurrentFPSHandler")]
			get {
				// The signature ()D means no arguments and a Java double result, which maps
				// directly to the C# double.
				const string __id = "getCurrentFPS.()D";
				try {
					// There are no parameters, so the argument pointer is null. The double comes
					// straight from the Java method.
					var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static System.Delegate cb_release;
		/// <summary>
		/// Lazily creates and caches the JNI delegate for release, the same way as the other
		/// handler getters.
		/// </summary>
		static System.Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = Android.Runtime.JNINativeWrapper.CreateDelegate ((System.Delegate) new _JniMarshal_PP_V (n_Release));
			return cb_release;
		}

		static void n_Release (System.IntPtr jnienv, System.IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<TRTCCustomTextureUtil> (jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Release ();
		}

		[Android.Runtime.Register ("release", "()V", "GetReleaseHandler")]
		public unsafe virtual void Release ()
		{
			const string __id = "release.()V";
			try {
				// Invokes release with no arguments. This acts on the Java object; the managed
				// wrapper itself is not disposed here.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static System.Delegate cb_sendCustomTexture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
		static System.Delegate GetSendCustomTexture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler ()
		{
			if (cb_sendCustomTexture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ == null)
				cb_sendCustomTexture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((System.Delegate) new _JniMarshal_PPL_V (n_SendCustomTexture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_));
			return cb_sendCustomTexture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
		}

		/// <summary>
		/// Java-side entry point for sendCustomTexture. Both references are wrapped without taking
		/// ownership, and a null frame reference arrives as a null argument.
		/// </summary>
		static void n_SendCustomTexture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ (System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<TRTCCustomTextureUtil> (jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame> (native_p0, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.SendCustomTexture (p0);
		}

		[Android.Runtime.Register ("sendCustomTexture", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", "GetSendCustomTexture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler")]
		public unsafe virtual void SendCustomTexture (Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame p0)
		{
			const string __id = "sendCustomTexture.(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V";
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				// A null frame is passed to Java as a null reference; otherwise the frame's JNI
				// handle is sent.
				__args [0] = new Java.Interop.JniArgumentValue ((p0 == null) ? System.IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the frame's managed wrapper alive until the Java call has finished, so its
				// handle cannot be finalized mid-call.
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
