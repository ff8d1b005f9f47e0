/*
 * Bridges the Java TRTC SDK and .NET in both directions, going by what the code does. Static n_*
 * callbacks receive calls coming from Java, find the managed peer for the Java object, convert the
 * arguments and invoke the matching managed method. Each paired Get*Handler method builds that
 * callback's marshaling delegate once and caches it. The five audio-frame events share one
 * listener implementor, which is registered with SetAudioFrameListener when needed and
 * unregistered when it has no handlers left. The two nested types either call into a Java
 * BGMNotify object or read and write a Java margin object's float fields through JNI.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Tencent.Trtc {
	public abstract partial class TRTCCloud : global::Java.Lang.Object {
#pragma warning disable 0169
		/// <summary>
		/// Called from Java; DoNotTransfer leaves ownership of the incoming object reference with
		/// the JNI caller, so this wrapper never deletes it.
		/// </summary>
		static void n_StopPublishing (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopPublishing ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Each Get*Handler returns the delegate used for native registration of its n_* callback
		/// and builds it only on the first call.
		/// </summary>
		static Delegate GetStopRemoteSubStreamView_Ljava_lang_String_Handler ()
		{
			// Caching in a static field means every later call returns the same delegate instance
			// instead of wrapping the method again.
			if (cb_stopRemoteSubStreamView_Ljava_lang_String_ is null)
				cb_stopRemoteSubStreamView_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StopRemoteSubStreamView_Ljava_lang_String_);
			return cb_stopRemoteSubStreamView_Ljava_lang_String_;
		}

		/// <summary>
		/// The Java String argument arrives as a raw JNI handle and is converted before the managed
		/// override runs.
		/// </summary>
		static void n_StopRemoteSubStreamView_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// This copies the Java string's contents into a .NET string; DoNotTransfer leaves the
			// local reference for the JNI caller to release.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.StopRemoteSubStreamView (p0);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetStopRemoteView_Ljava_lang_String_Handler ()
		{
			if (cb_stopRemoteView_Ljava_lang_String_ is null)
				cb_stopRemoteView_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StopRemoteView_Ljava_lang_String_);
			return cb_stopRemoteView_Ljava_lang_String_;
		}

		static void n_StopRemoteView_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.StopRemoteView (p0);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// This overload pairs the String with an int, so it needs the PPLI delegate rather than
		/// the PPL one used above.
		/// </summary>
		static Delegate GetStopRemoteView_Ljava_lang_String_IHandler ()
		{
			if (cb_stopRemoteView_Ljava_lang_String_I is null)
				cb_stopRemoteView_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_StopRemoteView_Ljava_lang_String_I);
			return cb_stopRemoteView_Ljava_lang_String_I;
		}

		/// <summary>
		/// The int p1 is a JNI primitive that arrives by value and is passed on unchanged; only the
		/// String needs converting.
		/// </summary>
		static void n_StopRemoteView_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.StopRemoteView (p0, p1);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Neither of the next two callbacks takes any Java argument beyond the object itself, so
		/// both use the plain PP_V delegate shape.
		/// </summary>
		static Delegate GetStopScreenCaptureHandler ()
		{
			if (cb_stopScreenCapture is null)
				cb_stopScreenCapture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopScreenCapture);
			return cb_stopScreenCapture;
		}

		/// <summary>
		/// The only work here is resolving the managed peer and forwarding the call.
		/// </summary>
		static void n_StopScreenCapture (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopScreenCapture ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetStopSpeedTestHandler ()
		{
			if (cb_stopSpeedTest is null)
				cb_stopSpeedTest = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopSpeedTest);
			return cb_stopSpeedTest;
		}

		/// <summary>
		/// The only work here is resolving the managed peer and forwarding the call, as with the
		/// screen-capture callback.
		/// </summary>
		static void n_StopSpeedTest (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopSpeedTest ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSwitchCameraHandler ()
		{
			if (cb_switchCamera is null)
				cb_switchCamera = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_SwitchCamera);
			return cb_switchCamera;
		}

		/// <summary>
		/// The peer lookup uses the jnienv overload of GetObject, as all the TRTCCloud callbacks in
		/// this class do.
		/// </summary>
		static void n_SwitchCamera (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SwitchCamera ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSwitchRole_IHandler ()
		{
			if (cb_switchRole_I is null)
				cb_switchRole_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SwitchRole_I);
			return cb_switchRole_I;
		}

		/// <summary>
		/// The int is forwarded with no range or value check here, so any validation of the role
		/// value happens in SwitchRole or beyond it.
		/// </summary>
		static void n_SwitchRole_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SwitchRole (p0);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSwitchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_Handler ()
		{
			if (cb_switchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_ is null)
				cb_switchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SwitchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_);
			return cb_switchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_;
		}

		/// <summary>
		/// The config argument is a Java object, so it is wrapped as a managed peer instead of
		/// being copied field by field.
		/// </summary>
		static void n_SwitchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The local is declared nullable even though the result carries the null-forgiving
			// operator, so a null Java reference would reach SwitchRoom as null.
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCSwitchRoomConfig? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCSwitchRoomConfig> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SwitchRoom (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// All five audio-frame events store their implementor in the same
		/// weak_implementor_SetAudioFrameListener reference, so they share one Java listener
		/// object.
		/// </summary>
		public event EventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.CapturedRawAudioFrameEventArgs> CapturedRawAudioFrame {
			add {
				// EventHelper reuses the implementor if the weak reference still holds it;
				// otherwise it creates one through the factory and registers it with
				// SetAudioFrameListener, then attaches the handler.
				EventHelper.AddEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor>(
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__h => __h.OnCapturedRawAudioFrameHandler += value);
			}
			remove {
				// After detaching the handler, EventHelper checks __IsEmpty; once no handler of
				// any of the five events remains, the listener is unregistered by passing null to
				// SetAudioFrameListener.
				EventHelper.RemoveEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__h => __h.OnCapturedRawAudioFrameHandler -= value);
			}
		}

		/// <summary>
		/// If another audio-frame event is already subscribed, adding this one attaches to the
		/// existing implementor and does not register a second listener.
		/// </summary>
		public event EventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.LocalProcessedAudioFrameEventArgs> LocalProcessedAudioFrame {
			add {
				EventHelper.AddEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor>(
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__h => __h.OnLocalProcessedAudioFrameHandler += value);
			}
			// Removing this handler unregisters the shared listener only when the other four
			// events have no handlers either.
			remove {
				EventHelper.RemoveEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__h => __h.OnLocalProcessedAudioFrameHandler -= value);
			}
		}

		/// <summary>
		/// This works the same way as the events above; only the handler field on the implementor
		/// differs.
		/// </summary>
		public event EventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.MixedAllAudioFrameEventArgs> MixedAllAudioFrame {
			add {
				EventHelper.AddEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor>(
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__h => __h.OnMixedAllAudioFrameHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__h => __h.OnMixedAllAudioFrameHandler -= value);
			}
		}

		/// <summary>
		/// The mixed-play event also shares the one implementor and its registration.
		/// </summary>
		public event EventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.MixedPlayAudioFrameEventArgs> MixedPlayAudioFrame {
			add {
				EventHelper.AddEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor>(
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__h => __h.OnMixedPlayAudioFrameHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__h => __h.OnMixedPlayAudioFrameHandler -= value);
			}
		}

		/// <summary>
		/// The remote-user event is the last of the five subscribers to the shared implementor.
		/// </summary>
		public event EventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.RemoteUserAudioFrameEventArgs> RemoteUserAudioFrame {
			add {
				EventHelper.AddEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor>(
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__h => __h.OnRemoteUserAudioFrameHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__h => __h.OnRemoteUserAudioFrameHandler -= value);
			}
		}

		/// <summary>
		/// The factory passes this, so the implementor is bound to this TRTCCloud instance when
		/// EventHelper creates it.
		/// </summary>
		global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor __CreateITRTCAudioFrameListenerImplementor ()
		{
			return new global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor (this);
		}

		/// <summary>
		/// This holds the JNI class name and managed type that TRTCCloud's JniPeerMembers lookups
		/// in this class use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/trtc/TRTCCloud", typeof (TRTCCloud));

		/// <summary>
		/// <para>TRTC &amp;quot;BGM&amp;quot; 播放回调</para>
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloud$BGMNotify", DoNotGenerateAcw=true)]
		internal class IBGMNotifyInvoker : global::Java.Lang.Object, global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify {
			/// <summary>
			/// This is a global reference to the runtime class of the wrapped Java object; method
			/// IDs are resolved against it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Inside the invoker, _members is the invoker's own field, so this handle is the
			/// BGMNotify interface class that Validate checks against.
			/// </summary>
			static IntPtr java_class_ref {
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
				// The actual class of the instance is returned here, not the interface, because it
				// comes from class_ref, which the constructor filled.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// This returns the existing managed peer for the handle, or a wrapper around it, typed
			/// as the interface.
			/// </summary>
			public static global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify> (handle, transfer);
			}

			/// <summary>
			/// Validate runs inside the base-constructor argument, so a handle of the wrong Java
			/// type is rejected before any peer is built.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// On a mismatch the exception names both the handle's real Java class and the
				// expected interface.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.tencent.trtc.TRTCCloud.BGMNotify"));
				return handle;
			}

			/// <summary>
			/// The global class reference belongs to this invoker and must be released exactly
			/// once.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Zeroing the field keeps a second Dispose from deleting the same global reference
				// again.
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IBGMNotifyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference, which would not stay valid past the
				// current JNI frame, so it is promoted to a global reference and the local one is
				// freed right away.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onBGMComplete_I;
#pragma warning disable 0169
			/// <summary>
			/// This callback lets Java-side calls on a managed BGMNotify implementation reach its
			/// OnBGMComplete.
			/// </summary>
			static Delegate GetOnBGMComplete_IHandler ()
			{
				if (cb_onBGMComplete_I is null)
					cb_onBGMComplete_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnBGMComplete_I);
				return cb_onBGMComplete_I;
			}

			/// <summary>
			/// The int is passed to the managed implementation as is.
			/// </summary>
			static void n_OnBGMComplete_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnBGMComplete (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// This method ID is cached per instance and looked up on first use against class_ref.
			/// </summary>
			IntPtr id_onBGMComplete_I;
			public unsafe void OnBGMComplete (int p0)
			{
				// The "(I)V" signature has to match the Java method exactly: one int parameter and
				// a void return.
				if (id_onBGMComplete_I == IntPtr.Zero)
					id_onBGMComplete_I = JNIEnv.GetMethodID (class_ref, "onBGMComplete", "(I)V");
				// The argument array lives on the stack and only has to outlast the CallVoidMethod
				// call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onBGMComplete_I, __args);
			}

			static Delegate? cb_onBGMProgress_JJ;
#pragma warning disable 0169
			static Delegate GetOnBGMProgress_JJHandler ()
			{
				if (cb_onBGMProgress_JJ is null)
					cb_onBGMProgress_JJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJJ_V) n_OnBGMProgress_JJ);
				return cb_onBGMProgress_JJ;
			}

			/// <summary>
			/// The two Java long values map to C# long and are forwarded in order.
			/// </summary>
			static void n_OnBGMProgress_JJ (IntPtr jnienv, IntPtr native__this, long p0, long p1)
			{
				global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnBGMProgress (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// This ID is cached like the one for OnBGMComplete; "(JJ)V" describes two long
			/// parameters.
			/// </summary>
			IntPtr id_onBGMProgress_JJ;
			public unsafe void OnBGMProgress (long p0, long p1)
			{
				if (id_onBGMProgress_JJ == IntPtr.Zero)
					id_onBGMProgress_JJ = JNIEnv.GetMethodID (class_ref, "onBGMProgress", "(JJ)V");
				// The argument order in this array must follow the Java parameter order, so p0
				// goes in slot 0 and p1 in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onBGMProgress_JJ, __args);
			}

			static Delegate? cb_onBGMStart_I;
#pragma warning disable 0169
			static Delegate GetOnBGMStart_IHandler ()
			{
				if (cb_onBGMStart_I is null)
					cb_onBGMStart_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnBGMStart_I);
				return cb_onBGMStart_I;
			}

			/// <summary>
			/// This has the same shape as the completion callback: one int, forwarded unchanged.
			/// </summary>
			static void n_OnBGMStart_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnBGMStart (p0);
			}
#pragma warning restore 0169

			IntPtr id_onBGMStart_I;
			/// <summary>
			/// This calls through to the Java object using a lazily cached "(I)V" method ID.
			/// </summary>
			public unsafe void OnBGMStart (int p0)
			{
				if (id_onBGMStart_I == IntPtr.Zero)
					id_onBGMStart_I = JNIEnv.GetMethodID (class_ref, "onBGMStart", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onBGMStart_I, __args);
			}

			/// <summary>
			/// This binds the invoker's peer members to the nested Java interface name, which uses
			/// the $ separator for nested classes.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/trtc/TRTCCloud$BGMNotify", typeof (IBGMNotifyInvoker));
		}

		/// <summary>
		/// This is a managed view of a Java object with four float margin fields; the values live
		/// in the Java object and not in .NET fields.
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloud$TRTCViewMargin", DoNotGenerateAcw=true)]
		public class TRTCViewMargin : Java.Lang.Object {
			/// <summary>
			/// <para>底部预留边距。</para>
			/// </summary>
			[Register ("bottomMargin")]
			public float BottomMargin {
				get {
					// The field ID is the Java field name plus its JNI type code, with F meaning
					// float; it must match the Java field exactly.
					const string __id = "bottomMargin.F";
					try {
						// Each read goes through JNI to the Java instance, so it returns the
						// current Java-side value with no managed cache.
						var __rm = _members.InstanceFields.GetSingleValue (__id, this);
						return __rm;
					} finally {
					}
				}
				set {
					const string __id = "bottomMargin.F";
					try {
						// Each write goes straight to the Java field, so Java code sees the new
						// value immediately.
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			/// <summary>
			/// This exposes the Java class handle to other code in the assembly, taken from the
			/// same peer members.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// The runtime uses this constructor to wrap a Java instance that already exists; it
			/// creates no new Java object.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
			protected TRTCViewMargin (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Unlike the invoker, this type returns the declared class from _members, because
				// the instance is expected to have exactly that Java type.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// <para>左边预留边距。</para>
			/// </summary>
			[Register ("leftMargin")]
			public float LeftMargin {
				get {
					// The field ID uses the same name-plus-type-code form as BottomMargin.
					const string __id = "leftMargin.F";
					try {
						var __rm = _members.InstanceFields.GetSingleValue (__id, this);
						return __rm;
					} finally {
					}
				}
				set {
					const string __id = "leftMargin.F";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			/// <summary>
			/// <para>右边预留边距。</para>
			/// </summary>
			[Register ("rightMargin")]
			public float RightMargin {
				get {
					// The right margin is read and written through JNI in the same way as the
					// others.
					const string __id = "rightMargin.F";
					try {
						var __rm = _members.InstanceFields.GetSingleValue (__id, this);
						return __rm;
					} finally {
					}
				}
				set {
					const string __id = "rightMargin.F";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			/// <summary>
			/// <para>顶部预留边距。</para>
			/// </summary>
			[Register ("topMargin")]
			public float TopMargin {
				get {
					// The top margin is the last of the four float fields mapped this way.
					const string __id = "topMargin.F";
					try {
						var __rm = _members.InstanceFields.GetSingleValue (__id, this);
						return __rm;
					} finally {
					}
				}
				set {
					const string __id = "topMargin.F";
					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud.TRTCViewMargin']/constructor[@name='TRTCCloud.TRTCViewMargin' and count(parameter)=4 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
			[Register (".ctor", "(FFFF)V", "")]
			public unsafe TRTCViewMargin (float p0, float p1, float p2, float p3)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero Handle means a Java peer already exists for this object, so no second
				// Java instance is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// The four floats are passed to the Java constructor in positional order, p0
					// through p3, so callers must match that order.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (p0);
					__args [1] = new JniArgumentValue (p1);
					__args [2] = new JniArgumentValue (p2);
					__args [3] = new JniArgumentValue (p3);
					// StartCreateInstance allocates the Java object for the actual runtime type,
					// which can be a subclass.
					var __r = _members.InstanceMethods.StartCreateInstance ("(FFFF)V", this.GetType (), __args);
					// The handle is attached before the Java constructor runs so the managed peer
					// is already linked to its Java object during construction; TransferLocalRef
					// lets the peer take over the local reference.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// FinishCreateInstance invokes the "(FFFF)V" constructor on the allocated
					// object, which completes creation.
					_members.InstanceMethods.FinishCreateInstance ("(FFFF)V", this, __args);
				} finally {
				}
			}

			/// <summary>
			/// These peer members serve every field access and the constructor call in
			/// TRTCViewMargin.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/trtc/TRTCCloud$TRTCViewMargin", typeof (TRTCViewMargin));
		}
	}
}
