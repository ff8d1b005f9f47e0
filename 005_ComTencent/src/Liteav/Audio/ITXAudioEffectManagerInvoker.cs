/*
 * Lets managed code call a Java audio effect manager object through JNI, and lets Java calls reach
 * a managed implementation of the same interface. The constructor checks that the handle is an
 * instance of the bound Java type, then keeps a JNI global reference to the object's runtime
 * class. Each outgoing method looks up its JNI method ID on that class the first time it runs,
 * caches the ID in an instance field, packs its arguments into a stack-allocated JValue array in
 * signature order and makes the call through JNIEnv. Each incoming n_ method resolves the managed
 * peer of the Java receiver, converts any object arguments and forwards to the interface method,
 * and its delegate is built once and cached in a static field. Dispose releases the class
 * reference that all outgoing lookups depend on.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Audio {
	/// <summary>
	/// The Register attribute ties this managed type to the Java type name given;
	/// DoNotGenerateAcw=true means no Java callable wrapper is produced for this class, since it
	/// only wraps objects that already exist on the Java side.
	/// </summary>
	[global::Android.Runtime.Register ("com/tencent/liteav/audio/TXAudioEffectManager", DoNotGenerateAcw=true)]
	internal class ITXAudioEffectManagerInvoker : global::Java.Lang.Object, global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager {
		/// <summary>
		/// Shared by every instance: holds the JNI type information for the bound Java type, and is
		/// used both for the type check in Validate and as the peer members reported to the
		/// runtime.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/audio/TXAudioEffectManager", typeof (ITXAudioEffectManagerInvoker));

		/// <summary>
		/// The handle of the bound Java type, as opposed to class_ref, which is the concrete
		/// runtime class of one wrapped object; Validate checks instances against this one.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Reports the shared static peer members, so every instance of this invoker presents the
		/// same JNI type information to the binding runtime.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Uses the per-instance class_ref, the concrete class of the wrapped object, so lookups
		/// made through this value resolve against the object's real type rather than the bound
		/// type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Returns the managed type recorded in _members, which is this invoker type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// JNI global reference to the wrapped object's runtime class, set in the constructor and
		/// released in Dispose; every GetMethodID call below resolves against it, so it must be
		/// non-zero whenever an outgoing method runs its first lookup.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Delegates to Java.Lang.Object.GetObject, so the returned value comes from the runtime's
		/// peer lookup for the handle rather than necessarily a new invoker; transfer says who owns
		/// the incoming JNI reference.
		/// </summary>
		public static new ITXAudioEffectManager? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ITXAudioEffectManager> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor's base-call expression, before the base constructor takes
		/// the handle, so a handle of the wrong Java type is rejected before any wrapper state
		/// exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// JNI IsInstanceOf also accepts subclasses and implementers of the bound type; on
			// failure the message names the object's actual Java class and the expected Java type.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.tencent.liteav.audio.TXAudioEffectManager"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference before the base Dispose runs; the zero check and
		/// reset make repeated calls harmless because a second call sees IntPtr.Zero and skips the
		/// delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Only a non-zero reference is deleted, since class_ref stays zero if construction
			// never reached the NewGlobalRef step.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// Base disposal runs last, so the object handle is still valid while class_ref is
			// being released.
			base.Dispose (disposing);
		}

		/// <summary>
		/// The handle passes through Validate first; after the base constructor stores it, the body
		/// reads the class through Handle rather than the raw argument.
		/// </summary>
		public ITXAudioEffectManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only for the current JNI
			// frame, so it cannot be kept in a field as is.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// Promoting to a global reference keeps the class usable across threads and later
			// calls until Dispose deletes it.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is no longer needed once the global one exists; deleting it
			// keeps the current frame's local reference table from growing.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for the incoming enableVoiceEarMonitor call; stays null until its
		/// handler getter first runs, and is shared by all instances because it is static.
		/// </summary>
		static Delegate? cb_enableVoiceEarMonitor_Z;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate only on the first call and returns the cached one afterwards; the
		/// wrapper from JNINativeWrapper.CreateDelegate sits between the JNI call and
		/// n_EnableVoiceEarMonitor_Z, whose parameters match the _JniMarshal_PPZ_V shape of two
		/// pointers and a boolean returning void.
		/// </summary>
		static Delegate GetEnableVoiceEarMonitor_ZHandler ()
		{
			// The null check is not locked, so two threads arriving together may each build a
			// delegate; whichever is stored last is the one returned afterwards.
			if (cb_enableVoiceEarMonitor_Z is null)
				cb_enableVoiceEarMonitor_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableVoiceEarMonitor_Z);
			return cb_enableVoiceEarMonitor_Z;
		}

		/// <summary>
		/// NoInlining keeps this method as a separate real method, so the delegate bound to it
		/// always points at this body.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_EnableVoiceEarMonitor_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// DoNotTransfer leaves ownership of the receiver reference with the JNI caller; the
			// null-forgiving operator asserts that a peer is found, and the call that follows goes
			// through the interface, so any managed implementation receives it.
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EnableVoiceEarMonitor (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the JNI method ID of enableVoiceEarMonitor; zero means not yet
		/// looked up, and every other id_ field below follows the same pattern.
		/// </summary>
		IntPtr id_enableVoiceEarMonitor_Z;
		/// <summary>
		/// In the signature "(Z)V", Z is one boolean parameter and V is a void return; p0 is stored
		/// as a JNI boolean in the single argument slot.
		/// </summary>
		public unsafe void EnableVoiceEarMonitor (bool p0)
		{
			// The lookup uses class_ref, so it runs against the wrapped object's concrete class,
			// and it happens once per instance because the result is cached.
			if (id_enableVoiceEarMonitor_Z == IntPtr.Zero)
				id_enableVoiceEarMonitor_Z = JNIEnv.GetMethodID (class_ref, "enableVoiceEarMonitor", "(Z)V");
			// stackalloc gives a one-element array in this call's stack frame that holds only
			// while CallVoidMethod runs; the element count must match the parameters in the
			// signature.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Invokes the Java method on this wrapper's Handle with the argument array; the void
			// result means nothing comes back.
			JNIEnv.CallVoidMethod  (Handle, id_enableVoiceEarMonitor_Z, __args);
		}

		static Delegate? cb_getMusicCurrentPosInMS_I;
#pragma warning disable 0169
		static Delegate GetGetMusicCurrentPosInMS_IHandler ()
		{
			if (cb_getMusicCurrentPosInMS_I is null)
				cb_getMusicCurrentPosInMS_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_J) n_GetMusicCurrentPosInMS_I);
			return cb_getMusicCurrentPosInMS_I;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static long n_GetMusicCurrentPosInMS_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetMusicCurrentPosInMS (p0);
		}
#pragma warning restore 0169

		IntPtr id_getMusicCurrentPosInMS_I;
		/// <summary>
		/// "(I)J" is one int parameter returning a Java long, which maps to C# long; the value
		/// returned by CallLongMethod is passed back unchanged.
		/// </summary>
		public unsafe long GetMusicCurrentPosInMS (int p0)
		{
			if (id_getMusicCurrentPosInMS_I == IntPtr.Zero)
				id_getMusicCurrentPosInMS_I = JNIEnv.GetMethodID (class_ref, "getMusicCurrentPosInMS", "(I)J");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallLongMethod  (Handle, id_getMusicCurrentPosInMS_I, __args);
		}

		static Delegate? cb_getMusicDurationInMS_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetMusicDurationInMS_Ljava_lang_String_Handler ()
		{
			if (cb_getMusicDurationInMS_Ljava_lang_String_ is null)
				cb_getMusicDurationInMS_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_J) n_GetMusicDurationInMS_Ljava_lang_String_);
			return cb_getMusicDurationInMS_Ljava_lang_String_;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static long n_GetMusicDurationInMS_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer leaves the caller's string reference alone, so converting it here does
			// not free it.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			long __ret = __this.GetMusicDurationInMS (p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getMusicDurationInMS_Ljava_lang_String_;
		/// <summary>
		/// "(Ljava/lang/String;)J" is one String object parameter returning a long; the managed
		/// string has to become a Java string before it can be passed.
		/// </summary>
		public unsafe long GetMusicDurationInMS (string p0)
		{
			if (id_getMusicDurationInMS_Ljava_lang_String_ == IntPtr.Zero)
				id_getMusicDurationInMS_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getMusicDurationInMS", "(Ljava/lang/String;)J");
			// NewString creates a Java string as a local reference that this method owns and must
			// delete.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			long __ret = JNIEnv.CallLongMethod (Handle, id_getMusicDurationInMS_Ljava_lang_String_, __args);
			// The local string reference is deleted only after the call returns, because the Java
			// method may read it until then.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate? cb_pausePlayMusic_I;
#pragma warning disable 0169
		static Delegate GetPausePlayMusic_IHandler ()
		{
			if (cb_pausePlayMusic_I is null)
				cb_pausePlayMusic_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PausePlayMusic_I);
			return cb_pausePlayMusic_I;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_PausePlayMusic_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PausePlayMusic (p0);
		}
#pragma warning restore 0169

		IntPtr id_pausePlayMusic_I;
		/// <summary>
		/// Follows the same single-int, void-return pattern as the other "(I)V" methods in this
		/// class, with p0 passed unchanged.
		/// </summary>
		public unsafe void PausePlayMusic (int p0)
		{
			if (id_pausePlayMusic_I == IntPtr.Zero)
				id_pausePlayMusic_I = JNIEnv.GetMethodID (class_ref, "pausePlayMusic", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_pausePlayMusic_I, __args);
		}

		static Delegate? cb_resumePlayMusic_I;
#pragma warning disable 0169
		static Delegate GetResumePlayMusic_IHandler ()
		{
			if (cb_resumePlayMusic_I is null)
				cb_resumePlayMusic_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_ResumePlayMusic_I);
			return cb_resumePlayMusic_I;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_ResumePlayMusic_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ResumePlayMusic (p0);
		}
#pragma warning restore 0169

		IntPtr id_resumePlayMusic_I;
		/// <summary>
		/// Same shape as PausePlayMusic: "(I)V", one int argument, no result.
		/// </summary>
		public unsafe void ResumePlayMusic (int p0)
		{
			if (id_resumePlayMusic_I == IntPtr.Zero)
				id_resumePlayMusic_I = JNIEnv.GetMethodID (class_ref, "resumePlayMusic", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_resumePlayMusic_I, __args);
		}

		static Delegate? cb_seekMusicToPosInMS_II;
#pragma warning disable 0169
		static Delegate GetSeekMusicToPosInMS_IIHandler ()
		{
			if (cb_seekMusicToPosInMS_II is null)
				cb_seekMusicToPosInMS_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SeekMusicToPosInMS_II);
			return cb_seekMusicToPosInMS_II;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SeekMusicToPosInMS_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SeekMusicToPosInMS (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_seekMusicToPosInMS_II;
		/// <summary>
		/// "(II)V" takes two ints; slot 0 gets p0 and slot 1 gets p1, and that order must match the
		/// Java parameter order or the two values would arrive swapped.
		/// </summary>
		public unsafe void SeekMusicToPosInMS (int p0, int p1)
		{
			if (id_seekMusicToPosInMS_II == IntPtr.Zero)
				id_seekMusicToPosInMS_II = JNIEnv.GetMethodID (class_ref, "seekMusicToPosInMS", "(II)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_seekMusicToPosInMS_II, __args);
		}

		static Delegate? cb_setAllMusicVolume_I;
#pragma warning disable 0169
		static Delegate GetSetAllMusicVolume_IHandler ()
		{
			if (cb_setAllMusicVolume_I is null)
				cb_setAllMusicVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAllMusicVolume_I);
			return cb_setAllMusicVolume_I;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetAllMusicVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetAllMusicVolume (p0);
		}
#pragma warning restore 0169

		IntPtr id_setAllMusicVolume_I;
		/// <summary>
		/// "(I)V" with one int argument, passed through unchanged with no range check on the
		/// managed side.
		/// </summary>
		public unsafe void SetAllMusicVolume (int p0)
		{
			if (id_setAllMusicVolume_I == IntPtr.Zero)
				id_setAllMusicVolume_I = JNIEnv.GetMethodID (class_ref, "setAllMusicVolume", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setAllMusicVolume_I, __args);
		}

		/// <summary>
		/// Backs the incoming setMusicObserver call, whose marshal type _JniMarshal_PPIL_V takes an
		/// int and an object reference and returns void.
		/// </summary>
		static Delegate? cb_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_;
#pragma warning disable 0169
		static Delegate GetSetMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_Handler ()
		{
			if (cb_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_ is null)
				cb_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_SetMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_);
			return cb_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Unlike the receiver lookup, this GetObject has no null-forgiving operator, so a null
			// Java observer reaches the managed implementation as null.
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManagerTXMusicPlayObserver? p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManagerTXMusicPlayObserver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicObserver (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_;
		/// <summary>
		/// The signature's "$" marks the observer as a nested Java type; the observer parameter is
		/// nullable on the managed side.
		/// </summary>
		public unsafe void SetMusicObserver (int p0, global::Com.Tencent.Liteav.Audio.ITXAudioEffectManagerTXMusicPlayObserver? p1)
		{
			if (id_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_ == IntPtr.Zero)
				id_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_ = JNIEnv.GetMethodID (class_ref, "setMusicObserver", "(ILcom/tencent/liteav/audio/TXAudioEffectManager$TXMusicPlayObserver;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// A null observer is sent as IntPtr.Zero, which JNI treats as Java null; otherwise the
			// cast to Java.Lang.Object reads the handle of the observer's Java peer.
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_, __args);
		}

		static Delegate? cb_setMusicPitch_IF;
#pragma warning disable 0169
		static Delegate GetSetMusicPitch_IFHandler ()
		{
			if (cb_setMusicPitch_IF is null)
				cb_setMusicPitch_IF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIF_V) n_SetMusicPitch_IF);
			return cb_setMusicPitch_IF;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetMusicPitch_IF (IntPtr jnienv, IntPtr native__this, int p0, float p1)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMusicPitch (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setMusicPitch_IF;
		/// <summary>
		/// "(IF)V" is an int then a float; the float goes into slot 1 as a JNI float, matching the
		/// F in the signature.
		/// </summary>
		public unsafe void SetMusicPitch (int p0, float p1)
		{
			if (id_setMusicPitch_IF == IntPtr.Zero)
				id_setMusicPitch_IF = JNIEnv.GetMethodID (class_ref, "setMusicPitch", "(IF)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_setMusicPitch_IF, __args);
		}

		static Delegate? cb_setMusicPlayoutVolume_II;
#pragma warning disable 0169
		static Delegate GetSetMusicPlayoutVolume_IIHandler ()
		{
			if (cb_setMusicPlayoutVolume_II is null)
				cb_setMusicPlayoutVolume_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetMusicPlayoutVolume_II);
			return cb_setMusicPlayoutVolume_II;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetMusicPlayoutVolume_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMusicPlayoutVolume (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setMusicPlayoutVolume_II;
		/// <summary>
		/// Two ints in the order p0, p1, matching "(II)V"; the same pattern repeats in
		/// SetMusicPublishVolume.
		/// </summary>
		public unsafe void SetMusicPlayoutVolume (int p0, int p1)
		{
			if (id_setMusicPlayoutVolume_II == IntPtr.Zero)
				id_setMusicPlayoutVolume_II = JNIEnv.GetMethodID (class_ref, "setMusicPlayoutVolume", "(II)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_setMusicPlayoutVolume_II, __args);
		}

		static Delegate? cb_setMusicPublishVolume_II;
#pragma warning disable 0169
		static Delegate GetSetMusicPublishVolume_IIHandler ()
		{
			if (cb_setMusicPublishVolume_II is null)
				cb_setMusicPublishVolume_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetMusicPublishVolume_II);
			return cb_setMusicPublishVolume_II;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetMusicPublishVolume_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMusicPublishVolume (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setMusicPublishVolume_II;
		/// <summary>
		/// Same "(II)V" two-int marshaling as SetMusicPlayoutVolume, under a different Java method
		/// name.
		/// </summary>
		public unsafe void SetMusicPublishVolume (int p0, int p1)
		{
			if (id_setMusicPublishVolume_II == IntPtr.Zero)
				id_setMusicPublishVolume_II = JNIEnv.GetMethodID (class_ref, "setMusicPublishVolume", "(II)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_setMusicPublishVolume_II, __args);
		}

		static Delegate? cb_setMusicSpeedRate_IF;
#pragma warning disable 0169
		static Delegate GetSetMusicSpeedRate_IFHandler ()
		{
			if (cb_setMusicSpeedRate_IF is null)
				cb_setMusicSpeedRate_IF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIF_V) n_SetMusicSpeedRate_IF);
			return cb_setMusicSpeedRate_IF;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetMusicSpeedRate_IF (IntPtr jnienv, IntPtr native__this, int p0, float p1)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMusicSpeedRate (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setMusicSpeedRate_IF;
		/// <summary>
		/// Same "(IF)V" int-then-float layout as SetMusicPitch, each value placed in its own JValue
		/// slot.
		/// </summary>
		public unsafe void SetMusicSpeedRate (int p0, float p1)
		{
			if (id_setMusicSpeedRate_IF == IntPtr.Zero)
				id_setMusicSpeedRate_IF = JNIEnv.GetMethodID (class_ref, "setMusicSpeedRate", "(IF)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_setMusicSpeedRate_IF, __args);
		}

		static Delegate? cb_setVoiceCaptureVolume_I;
#pragma warning disable 0169
		static Delegate GetSetVoiceCaptureVolume_IHandler ()
		{
			if (cb_setVoiceCaptureVolume_I is null)
				cb_setVoiceCaptureVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVoiceCaptureVolume_I);
			return cb_setVoiceCaptureVolume_I;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetVoiceCaptureVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVoiceCaptureVolume (p0);
		}
#pragma warning restore 0169

		IntPtr id_setVoiceCaptureVolume_I;
		/// <summary>
		/// Single int, void return, passed to the Java method unchanged.
		/// </summary>
		public unsafe void SetVoiceCaptureVolume (int p0)
		{
			if (id_setVoiceCaptureVolume_I == IntPtr.Zero)
				id_setVoiceCaptureVolume_I = JNIEnv.GetMethodID (class_ref, "setVoiceCaptureVolume", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setVoiceCaptureVolume_I, __args);
		}

		/// <summary>
		/// Backs the incoming setVoiceChangerType call, which takes a single object reference
		/// (_JniMarshal_PPL_V).
		/// </summary>
		static Delegate? cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_;
#pragma warning disable 0169
		static Delegate GetSetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_Handler ()
		{
			if (cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ is null)
				cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_);
			return cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the raw Java argument to its managed wrapper; the null-forgiving operator
			// means the code assumes a non-null value arrives here.
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVoiceChangerType (p0);
		}
#pragma warning restore 0169

		IntPtr id_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_;
		/// <summary>
		/// The argument is a bound Java object of a nested type, so its handle, not a plain value,
		/// is what crosses JNI.
		/// </summary>
		public unsafe void SetVoiceChangerType (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType p0)
		{
			if (id_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ == IntPtr.Zero)
				id_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ = JNIEnv.GetMethodID (class_ref, "setVoiceChangerType", "(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceChangerType;)V");
			JValue* __args = stackalloc JValue [1];
			// Null maps to IntPtr.Zero, meaning Java null; a non-null value is cast to
			// Java.Lang.Object to read its handle.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_, __args);
		}

		static Delegate? cb_setVoiceEarMonitorVolume_I;
#pragma warning disable 0169
		static Delegate GetSetVoiceEarMonitorVolume_IHandler ()
		{
			if (cb_setVoiceEarMonitorVolume_I is null)
				cb_setVoiceEarMonitorVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVoiceEarMonitorVolume_I);
			return cb_setVoiceEarMonitorVolume_I;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetVoiceEarMonitorVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVoiceEarMonitorVolume (p0);
		}
#pragma warning restore 0169

		IntPtr id_setVoiceEarMonitorVolume_I;
		/// <summary>
		/// Single int, void return, with the same lazy method ID lookup as every other outgoing
		/// method here.
		/// </summary>
		public unsafe void SetVoiceEarMonitorVolume (int p0)
		{
			if (id_setVoiceEarMonitorVolume_I == IntPtr.Zero)
				id_setVoiceEarMonitorVolume_I = JNIEnv.GetMethodID (class_ref, "setVoiceEarMonitorVolume", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setVoiceEarMonitorVolume_I, __args);
		}

		static Delegate? cb_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_;
#pragma warning disable 0169
		static Delegate GetSetVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_Handler ()
		{
			if (cb_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ is null)
				cb_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_);
			return cb_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_SetVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same conversion as SetVoiceChangerType's callback, for the reverb type wrapper, with
			// the same non-null assumption.
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVoiceReverbType (p0);
		}
#pragma warning restore 0169

		IntPtr id_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_;
		/// <summary>
		/// Same object-argument marshaling as SetVoiceChangerType, using the reverb nested type in
		/// the signature.
		/// </summary>
		public unsafe void SetVoiceReverbType (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType p0)
		{
			if (id_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ == IntPtr.Zero)
				id_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ = JNIEnv.GetMethodID (class_ref, "setVoiceReverbType", "(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_, __args);
		}

		/// <summary>
		/// Backs the incoming startPlayMusic call, which takes one object and returns a boolean
		/// (_JniMarshal_PPL_Z).
		/// </summary>
		static Delegate? cb_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_;
#pragma warning disable 0169
		static Delegate GetStartPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_Handler ()
		{
			if (cb_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_ is null)
				cb_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_StartPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_);
			return cb_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static bool n_StartPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The parameter wrapper is found through GetObject with DoNotTransfer, so the Java
			// caller keeps its reference.
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerAudioMusicParam p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerAudioMusicParam> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is returned to Java as the JNI boolean that the Z return in the
			// signature expects.
			bool __ret = __this.StartPlayMusic (p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_;
		/// <summary>
		/// "...AudioMusicParam;)Z" takes one object and returns a Java boolean, which maps to C#
		/// bool.
		/// </summary>
		public unsafe bool StartPlayMusic (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerAudioMusicParam p0)
		{
			if (id_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_ == IntPtr.Zero)
				id_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_ = JNIEnv.GetMethodID (class_ref, "startPlayMusic", "(Lcom/tencent/liteav/audio/TXAudioEffectManager$AudioMusicParam;)Z");
			JValue* __args = stackalloc JValue [1];
			// Reads Handle directly from p0 with no cast, unlike the other object arguments; null
			// still becomes IntPtr.Zero.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// CallBooleanMethod is used because the signature ends in Z; the Java result is
			// returned without further handling.
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_, __args);
			return __ret;
		}

		static Delegate? cb_stopPlayMusic_I;
#pragma warning disable 0169
		static Delegate GetStopPlayMusic_IHandler ()
		{
			if (cb_stopPlayMusic_I is null)
				cb_stopPlayMusic_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_StopPlayMusic_I);
			return cb_stopPlayMusic_I;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_StopPlayMusic_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopPlayMusic (p0);
		}
#pragma warning restore 0169

		IntPtr id_stopPlayMusic_I;
		/// <summary>
		/// Final outgoing method, with a single int argument and void return like PausePlayMusic
		/// and ResumePlayMusic.
		/// </summary>
		public unsafe void StopPlayMusic (int p0)
		{
			if (id_stopPlayMusic_I == IntPtr.Zero)
				id_stopPlayMusic_I = JNIEnv.GetMethodID (class_ref, "stopPlayMusic", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// As in every outgoing method, the call goes through Handle, so it needs the wrapped
			// Java object to still be alive.
			JNIEnv.CallVoidMethod  (Handle, id_stopPlayMusic_I, __args);
		}

	}
}
