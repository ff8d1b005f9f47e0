/*
 * Binds a Java audio player class to managed code through JNI, with a static singleton accessor
 * and instance methods for starting, pausing, resuming, seeking, stopping, effects, volume, speed
 * and duration lookup. Each Java method is reachable two ways. A public virtual method packs its
 * arguments into a stack-allocated JniArgumentValue array and calls Java through the shared static
 * _members table. A static n_ callback, reached through a lazily cached delegate named in its
 * Register attribute, lets Java call back into the managed peer. String arguments become JNI local
 * references that are released in finally blocks.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Tencent.Liteav.Audio
{
    /// <summary>
    /// DoNotGenerateAcw stops the build from emitting a Java callable wrapper, because the Java
    /// class already exists and this type only wraps instances of it.
    /// </summary>
    [global::Android.Runtime.Register("com/tencent/liteav/audio/TXCUGCBGMPlayer", DoNotGenerateAcw = true)]
    public class TXCUGCBGMPlayer : global::Java.Lang.Object, global::Com.Tencent.Liteav.Audio.ITXAudioEffectManagerTXMusicPlayObserver
    {

		/// <summary>
		/// Starts null and is filled on the first request by the handler below, so one delegate
		/// then serves every later native registration of this method.
		/// </summary>
		static Delegate? cb_getDurationMS_Ljava_lang_String_;

		/// <summary>
		/// Named as the third argument of the Register attribute on GetDurationMS; the runtime
		/// finds it by that name, so renaming it without updating the attribute breaks the
		/// Java-to-managed link.
		/// </summary>
		static Delegate GetGetDurationMS_Ljava_lang_String_Handler ()
		{
			if (cb_getDurationMS_Ljava_lang_String_ is null)
				cb_getDurationMS_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_J) n_GetDurationMS_Ljava_lang_String_);
			return cb_getDurationMS_Ljava_lang_String_;
		}

		/// <summary>
		/// Runs when Java calls getDurationMS on an object with a managed peer: it maps the handle
		/// to the wrapper, converts the string argument, and returns the virtual method's result as
		/// a JNI long.
		/// </summary>
		static long n_GetDurationMS_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer leaves ownership of the incoming handle with the JNI caller, so the
			// lookup neither deletes nor keeps that reference.
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a managed string without taking over the local
			// reference; the nullable type lets a null Java string come through as null.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			long __ret = __this.GetDurationMS (p0);
			return __ret;
		}

		/// <summary>
		/// The signature (Ljava/lang/String;)J reads as one String parameter returning a long,
		/// which is why there is one argument slot and an Int64 invoke below.
		/// </summary>
		[global::Android.Runtime.Register ("getDurationMS", "(Ljava/lang/String;)J", "GetGetDurationMS_Ljava_lang_String_Handler")]
		public virtual unsafe long GetDurationMS (string? p0)
		{
			// Creates a JNI local reference for the argument. It must be freed in the finally
			// block, or repeated calls would fill the local reference table.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// One slot because the signature has one parameter; slots must follow the
				// signature's parameter order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The key joins the Java method name and its signature with a dot, and must match
				// the Java declaration exactly for the method to be found.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getDurationMS.(Ljava/lang/String;)J", this, __args);
				return __rm;
			} finally {
				// Runs even when the Java call throws, so the reference from NewString is freed on
				// every path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_onComplete_II;

		static Delegate GetOnComplete_IIHandler ()
		{
			if (cb_onComplete_II is null)
				cb_onComplete_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_OnComplete_II);
			return cb_onComplete_II;
		}

		/// <summary>
		/// Java-to-managed entry for onComplete: both ints are passed through unchanged to the
		/// virtual OnComplete on the peer found from the handle.
		/// </summary>
		static void n_OnComplete_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnComplete (p0, p1);
		}

		/// <summary>
		/// (II)V reads as two ints with a void result, matching the two slots filled below.
		/// </summary>
		[global::Android.Runtime.Register ("onComplete", "(II)V", "GetOnComplete_IIHandler")]
		public virtual unsafe void OnComplete (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onComplete.(II)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_onPlayProgress_IJJ;

		static Delegate GetOnPlayProgress_IJJHandler ()
		{
			if (cb_onPlayProgress_IJJ is null)
				cb_onPlayProgress_IJJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIJJ_V) n_OnPlayProgress_IJJ);
			return cb_onPlayProgress_IJJ;
		}

		/// <summary>
		/// Java-to-managed entry for onPlayProgress; the int and two longs arrive as JNI primitives
		/// and need no conversion.
		/// </summary>
		static void n_OnPlayProgress_IJJ (IntPtr jnienv, IntPtr native__this, int p0, long p1, long p2)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPlayProgress (p0, p1, p2);
		}

		/// <summary>
		/// (IJJ)V reads as int, long, long with a void result. For example, p0 goes in as a 32-bit
		/// value, and p1 and p2 go in as 64-bit values, filling the three slots below.
		/// </summary>
		[global::Android.Runtime.Register ("onPlayProgress", "(IJJ)V", "GetOnPlayProgress_IJJHandler")]
		public virtual unsafe void OnPlayProgress (int p0, long p1, long p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onPlayProgress.(IJJ)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_onStart_II;

		static Delegate GetOnStart_IIHandler ()
		{
			if (cb_onStart_II is null)
				cb_onStart_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_OnStart_II);
			return cb_onStart_II;
		}

		static void n_OnStart_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStart (p0, p1);
		}

		[global::Android.Runtime.Register ("onStart", "(II)V", "GetOnStart_IIHandler")]
		public virtual unsafe void OnStart (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStart.(II)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_pause;

		static Delegate GetPauseHandler ()
		{
			if (cb_pause is null)
				cb_pause = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Pause);
			return cb_pause;
		}

		/// <summary>
		/// Takes only the environment and the this handle, because pause has no parameters.
		/// </summary>
		static void n_Pause (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Pause ();
		}

		[global::Android.Runtime.Register ("pause", "()V", "GetPauseHandler")]
		public virtual unsafe void Pause ()
		{
			try {
				// With no parameters, a null argument pointer is passed instead of an empty array.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("pause.()V", this, null);
			} finally {
			}
		}

		static Delegate? cb_playFromTime_JJ;

		static Delegate GetPlayFromTime_JJHandler ()
		{
			if (cb_playFromTime_JJ is null)
				cb_playFromTime_JJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJJ_V) n_PlayFromTime_JJ);
			return cb_playFromTime_JJ;
		}

		static void n_PlayFromTime_JJ (IntPtr jnienv, IntPtr native__this, long p0, long p1)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PlayFromTime (p0, p1);
		}

		/// <summary>
		/// (JJ)V is two longs with no result, so both values go straight into slots without
		/// conversion.
		/// </summary>
		[global::Android.Runtime.Register ("playFromTime", "(JJ)V", "GetPlayFromTime_JJHandler")]
		public virtual unsafe void PlayFromTime (long p0, long p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("playFromTime.(JJ)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_resume;

		static Delegate GetResumeHandler ()
		{
			if (cb_resume is null)
				cb_resume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Resume);
			return cb_resume;
		}

		static void n_Resume (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Resume ();
		}

		[global::Android.Runtime.Register ("resume", "()V", "GetResumeHandler")]
		public virtual unsafe void Resume ()
		{
			try {
				// Same shape as Pause: no arguments, so null is passed as the argument pointer.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("resume.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Reading this property calls the static Java getInstance each time, and nothing is cached
		/// on the managed side.
		/// </summary>
		public static unsafe global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer Instance {
			[global::Android.Runtime.Register ("getInstance", "()Lcom/tencent/liteav/audio/TXCUGCBGMPlayer;", "")]
			get {
				const string __id = "getInstance.()Lcom/tencent/liteav/audio/TXCUGCBGMPlayer;";
				try {
					// Static invocation, so no instance is given, and null is passed because
					// getInstance takes no arguments.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// TransferLocalRef hands the returned local reference to the wrapper, which
					// then owns it; the ! only silences the nullable warning.
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		static Delegate? cb_seekBytes_J;

		static Delegate GetSeekBytes_JHandler ()
		{
			if (cb_seekBytes_J is null)
				cb_seekBytes_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_SeekBytes_J);
			return cb_seekBytes_J;
		}

		/// <summary>
		/// Receives the 64-bit value from Java and forwards it to SeekBytes on the peer.
		/// </summary>
		static void n_SeekBytes_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SeekBytes (p0);
		}

		/// <summary>
		/// (J)V is one long with a void result.
		/// </summary>
		[global::Android.Runtime.Register ("seekBytes", "(J)V", "GetSeekBytes_JHandler")]
		public virtual unsafe void SeekBytes (long p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("seekBytes.(J)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_setChangerType_I;

		static Delegate GetSetChangerType_IHandler ()
		{
			if (cb_setChangerType_I is null)
				cb_setChangerType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChangerType_I);
			return cb_setChangerType_I;
		}

		static void n_SetChangerType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetChangerType (p0);
		}

		/// <summary>
		/// (I)V: the int is passed to Java unchanged, with no check on the managed side.
		/// </summary>
		[global::Android.Runtime.Register ("setChangerType", "(I)V", "GetSetChangerType_IHandler")]
		public virtual unsafe void SetChangerType (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setChangerType.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_setReverbType_I;

		static Delegate GetSetReverbType_IHandler ()
		{
			if (cb_setReverbType_I is null)
				cb_setReverbType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetReverbType_I);
			return cb_setReverbType_I;
		}

		static void n_SetReverbType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetReverbType (p0);
		}

		/// <summary>
		/// Same pattern as SetChangerType: one int in, void result, and the value is forwarded as
		/// given.
		/// </summary>
		[global::Android.Runtime.Register ("setReverbType", "(I)V", "GetSetReverbType_IHandler")]
		public virtual unsafe void SetReverbType (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setReverbType.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_setSpeedRate_F;

		static Delegate GetSetSpeedRate_FHandler ()
		{
			if (cb_setSpeedRate_F is null)
				cb_setSpeedRate_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetSpeedRate_F);
			return cb_setSpeedRate_F;
		}

		static void n_SetSpeedRate_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSpeedRate (p0);
		}

		/// <summary>
		/// (F)V: a single float, carried as a 32-bit JNI float.
		/// </summary>
		[global::Android.Runtime.Register ("setSpeedRate", "(F)V", "GetSetSpeedRate_FHandler")]
		public virtual unsafe void SetSpeedRate (float p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSpeedRate.(F)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_setVolume_F;

		static Delegate GetSetVolume_FHandler ()
		{
			if (cb_setVolume_F is null)
				cb_setVolume_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetVolume_F);
			return cb_setVolume_F;
		}

		static void n_SetVolume_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVolume (p0);
		}

		/// <summary>
		/// Same float marshaling as SetSpeedRate; the value reaches Java unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("setVolume", "(F)V", "GetSetVolume_FHandler")]
		public virtual unsafe void SetVolume (float p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVolume.(F)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_startPlay_Ljava_lang_String_Z;

		static Delegate GetStartPlay_Ljava_lang_String_ZHandler ()
		{
			if (cb_startPlay_Ljava_lang_String_Z is null)
				cb_startPlay_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_StartPlay_Ljava_lang_String_Z);
			return cb_startPlay_Ljava_lang_String_Z;
		}

		/// <summary>
		/// The bool arrives already converted from the JNI boolean, while the string needs
		/// GetString as in the duration callback.
		/// </summary>
		static void n_StartPlay_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartPlay (p0, p1);
		}

		/// <summary>
		/// (Ljava/lang/String;Z)V is a String and a boolean. Only the string needs a local
		/// reference, which the finally block frees; the bool goes directly into its slot.
		/// </summary>
		[global::Android.Runtime.Register ("startPlay", "(Ljava/lang/String;Z)V", "GetStartPlay_Ljava_lang_String_ZHandler")]
		public virtual unsafe void StartPlay (string? p0, bool p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Slot 0 must hold the string reference and slot 1 the bool, or Java reads the
				// arguments with the wrong types.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("startPlay.(Ljava/lang/String;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_stopPlay;

		static Delegate GetStopPlayHandler ()
		{
			if (cb_stopPlay is null)
				cb_stopPlay = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopPlay);
			return cb_stopPlay;
		}

		static void n_StopPlay (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCUGCBGMPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards Java's stopPlay to the virtual StopPlay, so a managed override receives the
			// call.
			__this.StopPlay ();
		}

		[global::Android.Runtime.Register ("stopPlay", "()V", "GetStopPlayHandler")]
		public virtual unsafe void StopPlay ()
		{
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("stopPlay.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Returns the class handle held by _members; new hides the inherited member of the same
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Used by the runtime when it wraps an existing Java object; transfer tells the base class
		/// whether to take over the incoming reference or leave it with the caller.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Avoid symbol collisions.")]
		protected TXCUGCBGMPlayer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Gives the base class this type's member table, so lookups made through the base use the
		/// same cached class and method IDs.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares against this class handle and the type below to tell calls on this
		/// exact type from calls on a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

        /// <summary>
        /// Shared by every method and property here. It resolves the Java class from this name and
        /// looks up methods by their name-and-signature keys, so the name must match the one in the
        /// type's Register attribute.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/audio/TXCUGCBGMPlayer", typeof (TXCUGCBGMPlayer));

    }
}
