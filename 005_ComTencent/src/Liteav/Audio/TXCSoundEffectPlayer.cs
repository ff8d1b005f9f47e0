/*
 * Exposes a Java sound-effect player class to C# through JNI, so managed code can create an
 * instance or fetch the shared one, and can play, pause, resume and stop effects by an integer id,
 * set volumes and clear a cache. Each public method packs its arguments into a JNI argument array
 * in signature order and invokes the Java method named by a "name.signature" id through the shared
 * _members table. Calls also run the other way: each virtual method has a lazily built delegate
 * and a static n_ entry point, which the runtime uses when Java calls that method on an object
 * whose managed type overrides it. OnStart, OnPlayProgress and OnComplete implement the observer
 * interface in the same two-way form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Audio {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']"
	[global::Android.Runtime.Register ("com/tencent/liteav/audio/TXCSoundEffectPlayer", DoNotGenerateAcw=true)]
	public class TXCSoundEffectPlayer : global::Java.Lang.Object, global::Com.Tencent.Liteav.Audio.ITXAudioEffectManagerTXMusicPlayObserver {
		/// <summary>
		/// Shared by every instance and static member: it resolves the Java class once and caches
		/// method IDs keyed by the "name.signature" strings used below, so only the first call to
		/// each method pays for the lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/audio/TXCSoundEffectPlayer", typeof (TXCSoundEffectPlayer));

		/// <summary>
		/// Gives the raw JNI class handle held by _members; reading it creates no new reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared table lets the base class and the runtime dispatch through this
		/// class's own cached method IDs.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// binding stands for; when the object's real type is a managed subclass, the InvokeVirtual
		/// calls below are made non-virtually on this class, so an override that calls the base
		/// does not loop back into itself.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// wrapper takes over the given reference or only borrows it.
		/// </summary>
		protected TXCSoundEffectPlayer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/constructor[@name='TXCSoundEffectPlayer' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TXCSoundEffectPlayer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, as when Java constructed a
			// managed subclass and the runtime is attaching this peer, so a second Java object
			// must not be made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass start the Java class registered for
				// that subclass rather than this one; "()V" picks the no-argument constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The new local reference is taken over as this object's handle; it has to be set
				// before FinishCreateInstance, which runs the Java constructor on that handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='getInstance' and count(parameter)=0]"
		public static TXCSoundEffectPlayer Instance {
			// Every read calls the static Java getInstance, with nothing cached on the managed
			// side; GetObject returns the managed peer already registered for the returned Java
			// object when there is one, so repeated reads normally give the same wrapper, and null
			// comes back if Java returns null.
			[Register ("getInstance", "()Lcom/tencent/liteav/audio/TXCSoundEffectPlayer;", "")]
			get {
				// "()L...;" means no arguments and an object result of this class.
				const string __id = "getInstance.()Lcom/tencent/liteav/audio/TXCSoundEffectPlayer;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<TXCSoundEffectPlayer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Built on first request and then reused; the Register attribute on ClearCache names
		/// GetClearCacheHandler, which the runtime calls when it binds the Java method to a managed
		/// override.
		/// </summary>
		static Delegate cb_clearCache;
#pragma warning disable 0169
		static Delegate GetClearCacheHandler ()
		{
			if (cb_clearCache == null)
				cb_clearCache = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearCache);
			return cb_clearCache;
		}

		/// <summary>
		/// Entry point from Java: finds the managed peer for the calling object without taking over
		/// its reference, which stays owned by the JNI call, then calls the virtual ClearCache so a
		/// managed override runs.
		/// </summary>
		static void n_ClearCache (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ClearCache ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='clearCache' and count(parameter)=0]"
		[Register ("clearCache", "()V", "GetClearCacheHandler")]
		public virtual unsafe void ClearCache ()
		{
			const string __id = "clearCache.()V";
			try {
				// A null argument pointer fits "()V", which takes no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Typed Action&lt;IntPtr, IntPtr, int, int&gt;: the JNI environment, the Java object, then
		/// the two ints of "(II)V".
		/// </summary>
		static Delegate cb_onComplete_II;
#pragma warning disable 0169
		static Delegate GetOnComplete_IIHandler ()
		{
			if (cb_onComplete_II == null)
				cb_onComplete_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_OnComplete_II);
			return cb_onComplete_II;
		}

		/// <summary>
		/// Forwards both ints to OnComplete in the order Java passed them.
		/// </summary>
		static void n_OnComplete_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnComplete (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='onComplete' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("onComplete", "(II)V", "GetOnComplete_IIHandler")]
		public virtual unsafe void OnComplete (int p0, int p1)
		{
			// One of the observer callbacks; calling it from C# forwards to the Java
			// implementation rather than raising anything on the managed side.
			const string __id = "onComplete.(II)V";
			try {
				// Slots follow the signature order and their count must match it: "(II)V" needs
				// exactly two, and stackalloc keeps them on the stack only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// "(IJJ)V" maps to int, long, long, hence Action&lt;IntPtr, IntPtr, int, long, long&gt;
		/// and three argument slots in OnPlayProgress.
		/// </summary>
		static Delegate cb_onPlayProgress_IJJ;
#pragma warning disable 0169
		static Delegate GetOnPlayProgress_IJJHandler ()
		{
			if (cb_onPlayProgress_IJJ == null)
				cb_onPlayProgress_IJJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long, long>) n_OnPlayProgress_IJJ);
			return cb_onPlayProgress_IJJ;
		}

		/// <summary>
		/// Forwards the int and both longs unchanged to the virtual OnPlayProgress.
		/// </summary>
		static void n_OnPlayProgress_IJJ (IntPtr jnienv, IntPtr native__this, int p0, long p1, long p2)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPlayProgress (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='onPlayProgress' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='long']]"
		[Register ("onPlayProgress", "(IJJ)V", "GetOnPlayProgress_IJJHandler")]
		public virtual unsafe void OnPlayProgress (int p0, long p1, long p2)
		{
			const string __id = "onPlayProgress.(IJJ)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// p1 and p2 are long, so the long overload fills these slots as J values, matching
				// the signature.
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Same two-int shape as the OnComplete handler, bound to "onStart".
		/// </summary>
		static Delegate cb_onStart_II;
#pragma warning disable 0169
		static Delegate GetOnStart_IIHandler ()
		{
			if (cb_onStart_II == null)
				cb_onStart_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_OnStart_II);
			return cb_onStart_II;
		}

		static void n_OnStart_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStart (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='onStart' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("onStart", "(II)V", "GetOnStart_IIHandler")]
		public virtual unsafe void OnStart (int p0, int p1)
		{
			// Forwards to Java with the two ints in the same order as OnComplete.
			const string __id = "onStart.(II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// "(I)V" gives Action&lt;IntPtr, IntPtr, int&gt;; PauseEffectWithId, ResumeEffectWithId
		/// and StopEffectWithId share this one-int shape.
		/// </summary>
		static Delegate cb_pauseEffectWithId_I;
#pragma warning disable 0169
		static Delegate GetPauseEffectWithId_IHandler ()
		{
			if (cb_pauseEffectWithId_I == null)
				cb_pauseEffectWithId_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_PauseEffectWithId_I);
			return cb_pauseEffectWithId_I;
		}

		static void n_PauseEffectWithId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PauseEffectWithId (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='pauseEffectWithId' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("pauseEffectWithId", "(I)V", "GetPauseEffectWithId_IHandler")]
		public virtual unsafe void PauseEffectWithId (int p0)
		{
			const string __id = "pauseEffectWithId.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Func rather than Action because the Java method returns a boolean; the last type
		/// parameter is that result.
		/// </summary>
		static Delegate cb_playEffectWithId_ILjava_lang_String_ZI;
#pragma warning disable 0169
		static Delegate GetPlayEffectWithId_ILjava_lang_String_ZIHandler ()
		{
			if (cb_playEffectWithId_ILjava_lang_String_ZI == null)
				cb_playEffectWithId_ILjava_lang_String_ZI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, bool, int, bool>) n_PlayEffectWithId_ILjava_lang_String_ZI);
			return cb_playEffectWithId_ILjava_lang_String_ZI;
		}

		/// <summary>
		/// The Java string arrives as a local reference in native_p1, not as a managed string.
		/// </summary>
		static bool n_PlayEffectWithId_ILjava_lang_String_ZI (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2, int p3)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converted without deleting the reference, since it belongs to the JNI frame and is
			// released when the native call returns.
			string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The bool from the managed method, or its override, goes back to Java as the Z
			// result.
			bool __ret = __this.PlayEffectWithId (p0, p1, p2, p3);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='playEffectWithId' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='int']]"
		[Register ("playEffectWithId", "(ILjava/lang/String;ZI)Z", "GetPlayEffectWithId_ILjava_lang_String_ZIHandler")]
		public virtual unsafe bool PlayEffectWithId (int p0, string p1, bool p2, int p3)
		{
			// "(ILjava/lang/String;ZI)Z" reads as int, String, boolean, int in and boolean out,
			// which is the order of the four slots below.
			const string __id = "playEffectWithId.(ILjava/lang/String;ZI)Z";
			// Made before the try so the finally can always release it; the managed text is copied
			// into a new Java string local reference.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// The Java boolean result comes back already converted to a C# bool.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Runs even if the Java call throws; without it, each call from a thread that
				// stays in managed code would leave a local reference behind and could fill the
				// JNI local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Same one-int pattern as pause, bound to "resumeEffectWithId".
		/// </summary>
		static Delegate cb_resumeEffectWithId_I;
#pragma warning disable 0169
		static Delegate GetResumeEffectWithId_IHandler ()
		{
			if (cb_resumeEffectWithId_I == null)
				cb_resumeEffectWithId_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_ResumeEffectWithId_I);
			return cb_resumeEffectWithId_I;
		}

		/// <summary>
		/// Forwards the id to the virtual ResumeEffectWithId.
		/// </summary>
		static void n_ResumeEffectWithId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ResumeEffectWithId (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='resumeEffectWithId' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("resumeEffectWithId", "(I)V", "GetResumeEffectWithId_IHandler")]
		public virtual unsafe void ResumeEffectWithId (int p0)
		{
			const string __id = "resumeEffectWithId.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// "(F)V" gives Action&lt;IntPtr, IntPtr, float&gt;: one float after the environment and
		/// the object.
		/// </summary>
		static Delegate cb_setEffectsVolume_F;
#pragma warning disable 0169
		static Delegate GetSetEffectsVolume_FHandler ()
		{
			if (cb_setEffectsVolume_F == null)
				cb_setEffectsVolume_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetEffectsVolume_F);
			return cb_setEffectsVolume_F;
		}

		static void n_SetEffectsVolume_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetEffectsVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='setEffectsVolume' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setEffectsVolume", "(F)V", "GetSetEffectsVolume_FHandler")]
		public virtual unsafe void SetEffectsVolume (float p0)
		{
			// The float is passed unchanged; no range is checked before it reaches Java.
			const string __id = "setEffectsVolume.(F)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// "(IF)V" gives an int then a float, so the delegate is Action&lt;IntPtr, IntPtr, int,
		/// float&gt;.
		/// </summary>
		static Delegate cb_setVolumeOfEffect_IF;
#pragma warning disable 0169
		static Delegate GetSetVolumeOfEffect_IFHandler ()
		{
			if (cb_setVolumeOfEffect_IF == null)
				cb_setVolumeOfEffect_IF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, float>) n_SetVolumeOfEffect_IF);
			return cb_setVolumeOfEffect_IF;
		}

		static void n_SetVolumeOfEffect_IF (IntPtr jnienv, IntPtr native__this, int p0, float p1)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVolumeOfEffect (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='setVolumeOfEffect' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("setVolumeOfEffect", "(IF)V", "GetSetVolumeOfEffect_IFHandler")]
		public virtual unsafe void SetVolumeOfEffect (int p0, float p1)
		{
			// The int goes in the first slot and the float in the second, as the signature
			// requires; neither is range-checked here.
			const string __id = "setVolumeOfEffect.(IF)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// No-argument shape, like the ClearCache handler.
		/// </summary>
		static Delegate cb_stopAllEffect;
#pragma warning disable 0169
		static Delegate GetStopAllEffectHandler ()
		{
			if (cb_stopAllEffect == null)
				cb_stopAllEffect = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopAllEffect);
			return cb_stopAllEffect;
		}

		static void n_StopAllEffect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopAllEffect ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='stopAllEffect' and count(parameter)=0]"
		[Register ("stopAllEffect", "()V", "GetStopAllEffectHandler")]
		public virtual unsafe void StopAllEffect ()
		{
			// A null argument pointer, as with ClearCache, because "()V" takes no arguments.
			const string __id = "stopAllEffect.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Same one-int pattern as pause and resume, bound to "stopEffectWithId".
		/// </summary>
		static Delegate cb_stopEffectWithId_I;
#pragma warning disable 0169
		static Delegate GetStopEffectWithId_IHandler ()
		{
			if (cb_stopEffectWithId_I == null)
				cb_stopEffectWithId_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_StopEffectWithId_I);
			return cb_stopEffectWithId_I;
		}

		static void n_StopEffectWithId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCSoundEffectPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopEffectWithId (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCSoundEffectPlayer']/method[@name='stopEffectWithId' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("stopEffectWithId", "(I)V", "GetStopEffectWithId_IHandler")]
		public virtual unsafe void StopEffectWithId (int p0)
		{
			const string __id = "stopEffectWithId.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
