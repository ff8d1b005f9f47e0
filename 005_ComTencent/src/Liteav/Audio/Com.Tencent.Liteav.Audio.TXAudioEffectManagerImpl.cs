/*
 * Binds a Java audio-effect manager class to C# through JNI, so managed code can drive music
 * playback, volumes, pitch, speed, reverb, voice changing and ear monitoring on the Java object.
 * Each instance method puts its arguments into a stack array and calls the matching Java method
 * through the shared _members cache, using a "name.signature" key. Each virtual method also has a
 * cached delegate and an n_ callback, so Java can call back into a C# subclass that overrides it.
 * The nested listener types connect Java callbacks to .NET. The invoker wraps listeners written in
 * Java, and the implementor is the Java peer behind the AudioEffectManager event. The event
 * installs the implementor through SetAudioEffectManagerListener on the first subscription and
 * clears the listener when the last handler is removed.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Tencent.Liteav.Audio {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']"
	[global::Android.Runtime.Register ("com/tencent/liteav/audio/TXAudioEffectManagerImpl", DoNotGenerateAcw=true)]
	public class TXAudioEffectManagerImpl : global::Java.Lang.Object, global::Com.Tencent.Liteav.Audio.ITXAudioEffectManager {

		/// <summary>
		/// Holds the JNI class handle and caches the method IDs for this Java class, looked up by
		/// "name.signature" keys. Every binding below goes through it. A key that does not match
		/// the Java name and descriptor exactly fails when the call runs, not when the project
		/// builds.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/audio/TXAudioEffectManagerImpl", typeof (TXAudioEffectManagerImpl));

		/// <summary>
		/// Raw JNI handle of the Java class, borrowed from _members. _members keeps ownership, so
		/// code that reads it must never delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// The runtime uses this to wrap a Java object that already exists, and transfer says
		/// whether the wrapper takes over the given reference. There is no public constructor, so
		/// managed code gets instances only from the static getters or from Java.
		/// </summary>
		protected TXAudioEffectManagerImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each read calls the Java static getAutoCacheHolder. The managed side keeps nothing
		/// between reads, so store the result instead of reading the property in a loop.
		/// </summary>
		public static unsafe global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl AutoCacheHolder {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='getAutoCacheHolder' and count(parameter)=0]"
			[Register ("getAutoCacheHolder", "()Lcom/tencent/liteav/audio/TXAudioEffectManagerImpl;", "")]
			get {
				try {
					// A static call with no arguments, so the argument pointer is null. The Java
					// result arrives as a JNI local reference that still has to be released.
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getAutoCacheHolder.()Lcom/tencent/liteav/audio/TXAudioEffectManagerImpl;", null);
					// TransferLocalRef makes the wrapper take over the local reference and release
					// it. A null Java result gives null here, and the runtime may hand back an
					// existing wrapper for the same Java object instead of making a new one.
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Follows the same steps as AutoCacheHolder but calls getCacheInstance. Nothing in this
		/// code ties its result to the result of either other getter.
		/// </summary>
		public static unsafe global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl CacheInstance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='getCacheInstance' and count(parameter)=0]"
			[Register ("getCacheInstance", "()Lcom/tencent/liteav/audio/TXAudioEffectManagerImpl;", "")]
			get {
				try {
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getCacheInstance.()Lcom/tencent/liteav/audio/TXAudioEffectManagerImpl;", null);
					// Same ownership hand-off as the other getters: the reference from the Java
					// call is given to the wrapper, so there is no separate delete.
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Each read is a JNI round trip to the Java static getInstance, and only the Java side
		/// decides which object comes back.
		/// </summary>
		public static unsafe global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lcom/tencent/liteav/audio/TXAudioEffectManagerImpl;", "")]
			get {
				try {
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/tencent/liteav/audio/TXAudioEffectManagerImpl;", null);
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached marshaling delegate for the Java-to-managed path of enableVoiceEarMonitor. It is
		/// static, so one delegate serves every instance and every subclass.
		/// </summary>
		static Delegate cb_enableVoiceEarMonitor_Z;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of EnableVoiceEarMonitor. The runtime calls it by that
		/// name when it registers native methods for a managed subclass, which is why no C# code
		/// calls it directly.
		/// </summary>
		static Delegate GetEnableVoiceEarMonitor_ZHandler ()
		{
			// Built on first request and reused afterwards. JNINativeWrapper wraps the callback so
			// a managed exception is reported to Java instead of unwinding through native frames.
			// The delegate type matches n_EnableVoiceEarMonitor_Z: two IntPtr values and a bool,
			// with no result.
			if (cb_enableVoiceEarMonitor_Z == null)
				cb_enableVoiceEarMonitor_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableVoiceEarMonitor_Z);
			return cb_enableVoiceEarMonitor_Z;
		}

		/// <summary>
		/// Java calls this when enableVoiceEarMonitor runs on the Java peer of a managed subclass.
		/// jnienv and native__this are valid only for the length of this call.
		/// </summary>
		static void n_EnableVoiceEarMonitor_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// DoNotTransfer is used because the reference to this belongs to the calling JNI
			// frame. The lookup finds the managed object that owns the Java peer, which can be a
			// subclass instance.
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so the subclass override runs. If the override calls base,
			// EnableVoiceEarMonitor below makes a nonvirtual call back into Java and does not
			// loop.
			__this.EnableVoiceEarMonitor (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='enableVoiceEarMonitor' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableVoiceEarMonitor", "(Z)V", "GetEnableVoiceEarMonitor_ZHandler")]
		public virtual unsafe void EnableVoiceEarMonitor (bool p0)
		{
			try {
				// One stack slot holds the single bool. It exists only for this call, so the call
				// allocates nothing on the heap.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Calls enableVoiceEarMonitor on this object's Java peer. For an instance of a
				// managed subclass, Java.Interop makes the call nonvirtual on the declaring class,
				// so a base call from an override reaches the Java code instead of re-entering the
				// override.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableVoiceEarMonitor.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed path of getAvailableBGMBytes. Its type takes an int and
		/// returns a long (PPI_J), matching the "(I)J" descriptor.
		/// </summary>
		static Delegate cb_getAvailableBGMBytes_I;
#pragma warning disable 0169
		/// <summary>
		/// Reached only by name, through the connector string in the Register attribute on
		/// GetAvailableBGMBytes.
		/// </summary>
		static Delegate GetGetAvailableBGMBytes_IHandler ()
		{
			if (cb_getAvailableBGMBytes_I == null)
				cb_getAvailableBGMBytes_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_J) n_GetAvailableBGMBytes_I);
			return cb_getAvailableBGMBytes_I;
		}

		/// <summary>
		/// Returns the managed result straight to Java as a jlong. An exception thrown by an
		/// override is handled by the JNINativeWrapper wrapper, not here.
		/// </summary>
		static long n_GetAvailableBGMBytes_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Runs the managed override, or the base binding when the subclass does not override
			// it.
			return __this.GetAvailableBGMBytes (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='getAvailableBGMBytes' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getAvailableBGMBytes", "(I)J", "GetGetAvailableBGMBytes_IHandler")]
		public virtual unsafe long GetAvailableBGMBytes (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// p0 is passed unchanged as a Java int. No range check happens on this side.
				__args [0] = new JniArgumentValue (p0);
				// The Java long comes back as a 64-bit C# long with no narrowing or conversion.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getAvailableBGMBytes.(I)J", this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for getMusicCurrentPosInMS, with the same int-to-long delegate type as
		/// getAvailableBGMBytes.
		/// </summary>
		static Delegate cb_getMusicCurrentPosInMS_I;
#pragma warning disable 0169
		static Delegate GetGetMusicCurrentPosInMS_IHandler ()
		{
			// First use creates the wrapped delegate. If two threads get here together, each may
			// create one and the last write is kept.
			if (cb_getMusicCurrentPosInMS_I == null)
				cb_getMusicCurrentPosInMS_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_J) n_GetMusicCurrentPosInMS_I);
			return cb_getMusicCurrentPosInMS_I;
		}

		/// <summary>
		/// Java-to-managed entry point. The int p0 arrives already converted by JNI, so only this
		/// needs a lookup.
		/// </summary>
		static long n_GetMusicCurrentPosInMS_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetMusicCurrentPosInMS (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='getMusicCurrentPosInMS' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getMusicCurrentPosInMS", "(I)J", "GetGetMusicCurrentPosInMS_IHandler")]
		public virtual unsafe long GetMusicCurrentPosInMS (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Uses the virtual-dispatch rule of the other bindings. The int argument goes out
				// and a long comes back as is.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getMusicCurrentPosInMS.(I)J", this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate for getMusicDurationInMS. Its type takes one object reference and returns a
		/// long (PPL_J), because the Java parameter is a String.
		/// </summary>
		static Delegate cb_getMusicDurationInMS_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetMusicDurationInMS_Ljava_lang_String_Handler ()
		{
			if (cb_getMusicDurationInMS_Ljava_lang_String_ == null)
				cb_getMusicDurationInMS_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_J) n_GetMusicDurationInMS_Ljava_lang_String_);
			return cb_getMusicDurationInMS_Ljava_lang_String_;
		}

		/// <summary>
		/// native_p0 is a raw Java String reference owned by the calling frame, and it has to be
		/// turned into a .NET string before the override can use it.
		/// </summary>
		static long n_GetMusicDurationInMS_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java characters into a new .NET string and leaves the reference with JNI.
			// A null Java string becomes null.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The override's long result goes back to Java unchanged.
			long __ret = __this.GetMusicDurationInMS (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='getMusicDurationInMS' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getMusicDurationInMS", "(Ljava/lang/String;)J", "GetGetMusicDurationInMS_Ljava_lang_String_Handler")]
		public virtual unsafe long GetMusicDurationInMS (string p0)
		{
			// Creates a Java copy of p0 as a local reference before the try block, so the finally
			// block always has a handle to release. A null p0 is passed as a null Java reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The argument slot holds the handle of the Java string, not the managed string.
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getMusicDurationInMS.(Ljava/lang/String;)J", this, __args);
				return __rm;
			} finally {
				// Releasing the reference in finally also covers the case where the Java call
				// throws. Each thread has a limited table of local references, so skipping this in
				// a long-running loop on one thread could fill it.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate for interruptAllMusics. Its type takes only the JNI environment and this, and
		/// returns nothing (PP_V).
		/// </summary>
		static Delegate cb_interruptAllMusics;
#pragma warning disable 0169
		static Delegate GetInterruptAllMusicsHandler ()
		{
			if (cb_interruptAllMusics == null)
				cb_interruptAllMusics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InterruptAllMusics);
			return cb_interruptAllMusics;
		}

		/// <summary>
		/// No arguments to convert, so the only work is finding the managed owner of native__this.
		/// </summary>
		static void n_InterruptAllMusics (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InterruptAllMusics ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='interruptAllMusics' and count(parameter)=0]"
		[Register ("interruptAllMusics", "()V", "GetInterruptAllMusicsHandler")]
		public virtual unsafe void InterruptAllMusics ()
		{
			try {
				// The Java method takes no parameters, so a null argument pointer is passed and no
				// stack array is needed.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("interruptAllMusics.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='onEffectFinish' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='int']]"
		[Register ("onEffectFinish", "(JI)V", "")]
		public static unsafe void OnEffectFinish (long p0, int p1)
		{
			try {
				// Two slots, filled in the "(JI)V" order: the long p0 first, then the int p1.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// A static call, so no instance reference is passed, only the class held by
				// _members.
				_members.StaticMethods.InvokeVoidMethod ("onEffectFinish.(JI)V", __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='onEffectProgress' and count(parameter)=3 and parameter[1][@type='long'] and parameter[2][@type='long'] and parameter[3][@type='long']]"
		[Register ("onEffectProgress", "(JJJ)V", "")]
		public static unsafe void OnEffectProgress (long p0, long p1, long p2)
		{
			try {
				// Slots follow "(JJJ)V" exactly: p0, p1, p2. Swapping them would still match the
				// descriptor, so the JNI lookup cannot catch a wrong order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.StaticMethods.InvokeVoidMethod ("onEffectProgress.(JJJ)V", __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='onEffectStart' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='int']]"
		[Register ("onEffectStart", "(JI)V", "")]
		public static unsafe void OnEffectStart (long p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("onEffectStart.(JI)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for pausePlayMusic, taking one int and returning nothing (PPI_V), the same
		/// shape as the other single-int setters here.
		/// </summary>
		static Delegate cb_pausePlayMusic_I;
#pragma warning disable 0169
		static Delegate GetPausePlayMusic_IHandler ()
		{
			if (cb_pausePlayMusic_I == null)
				cb_pausePlayMusic_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PausePlayMusic_I);
			return cb_pausePlayMusic_I;
		}

		/// <summary>
		/// The Java int p0 is passed straight to the managed override with no conversion.
		/// </summary>
		static void n_PausePlayMusic_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PausePlayMusic (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='pausePlayMusic' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("pausePlayMusic", "(I)V", "GetPausePlayMusic_IHandler")]
		public virtual unsafe void PausePlayMusic (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Sends p0 as a Java int to pausePlayMusic on this object's peer.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("pausePlayMusic.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for recoverAllMusics, which has no arguments, like interruptAllMusics.
		/// </summary>
		static Delegate cb_recoverAllMusics;
#pragma warning disable 0169
		static Delegate GetRecoverAllMusicsHandler ()
		{
			if (cb_recoverAllMusics == null)
				cb_recoverAllMusics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_RecoverAllMusics);
			return cb_recoverAllMusics;
		}

		/// <summary>
		/// Finds the managed owner of the Java peer and runs its RecoverAllMusics, which may be an
		/// override.
		/// </summary>
		static void n_RecoverAllMusics (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RecoverAllMusics ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='recoverAllMusics' and count(parameter)=0]"
		[Register ("recoverAllMusics", "()V", "GetRecoverAllMusicsHandler")]
		public virtual unsafe void RecoverAllMusics ()
		{
			try {
				// No arguments, so the argument pointer is null.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("recoverAllMusics.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for resumePlayMusic, one int and no result.
		/// </summary>
		static Delegate cb_resumePlayMusic_I;
#pragma warning disable 0169
		static Delegate GetResumePlayMusic_IHandler ()
		{
			if (cb_resumePlayMusic_I == null)
				cb_resumePlayMusic_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_ResumePlayMusic_I);
			return cb_resumePlayMusic_I;
		}

		/// <summary>
		/// Callback for a Java call to resumePlayMusic on a managed subclass's peer. It forwards
		/// the int unchanged.
		/// </summary>
		static void n_ResumePlayMusic_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumePlayMusic (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='resumePlayMusic' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("resumePlayMusic", "(I)V", "GetResumePlayMusic_IHandler")]
		public virtual unsafe void ResumePlayMusic (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Calls resumePlayMusic with p0 as the only argument.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("resumePlayMusic.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for seekMusicToPosInBytes. The marshaling type PPIJ_V takes an int and a long,
		/// matching "(IJ)V".
		/// </summary>
		static Delegate cb_seekMusicToPosInBytes_IJ;
#pragma warning disable 0169
		static Delegate GetSeekMusicToPosInBytes_IJHandler ()
		{
			if (cb_seekMusicToPosInBytes_IJ == null)
				cb_seekMusicToPosInBytes_IJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIJ_V) n_SeekMusicToPosInBytes_IJ);
			return cb_seekMusicToPosInBytes_IJ;
		}

		/// <summary>
		/// p0 arrives as a 32-bit int and p1 as a 64-bit long. Keep these types when overriding, or
		/// the signature stops matching the registered delegate.
		/// </summary>
		static void n_SeekMusicToPosInBytes_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SeekMusicToPosInBytes (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='seekMusicToPosInBytes' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		[Register ("seekMusicToPosInBytes", "(IJ)V", "GetSeekMusicToPosInBytes_IJHandler")]
		public virtual unsafe void SeekMusicToPosInBytes (int p0, long p1)
		{
			try {
				// Two slots: the int first, then the long. JniArgumentValue stores each with its
				// own JNI type.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("seekMusicToPosInBytes.(IJ)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for seekMusicToPosInMS, which takes two ints. It has a different shape from the
		/// byte-based seek, whose second value is a long.
		/// </summary>
		static Delegate cb_seekMusicToPosInMS_II;
#pragma warning disable 0169
		static Delegate GetSeekMusicToPosInMS_IIHandler ()
		{
			if (cb_seekMusicToPosInMS_II == null)
				cb_seekMusicToPosInMS_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SeekMusicToPosInMS_II);
			return cb_seekMusicToPosInMS_II;
		}

		/// <summary>
		/// Forwards both ints in the order Java passed them.
		/// </summary>
		static void n_SeekMusicToPosInMS_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SeekMusicToPosInMS (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='seekMusicToPosInMS' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("seekMusicToPosInMS", "(II)V", "GetSeekMusicToPosInMS_IIHandler")]
		public virtual unsafe void SeekMusicToPosInMS (int p0, int p1)
		{
			try {
				// Unlike SeekMusicToPosInBytes, the second value here is an int, so a position
				// beyond int range cannot be expressed through this method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("seekMusicToPosInMS.(II)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setAllMusicVolume, a single int.
		/// </summary>
		static Delegate cb_setAllMusicVolume_I;
#pragma warning disable 0169
		static Delegate GetSetAllMusicVolume_IHandler ()
		{
			if (cb_setAllMusicVolume_I == null)
				cb_setAllMusicVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAllMusicVolume_I);
			return cb_setAllMusicVolume_I;
		}

		/// <summary>
		/// Runs the managed SetAllMusicVolume for a Java call on a subclass peer.
		/// </summary>
		static void n_SetAllMusicVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAllMusicVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setAllMusicVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAllMusicVolume", "(I)V", "GetSetAllMusicVolume_IHandler")]
		public virtual unsafe void SetAllMusicVolume (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// p0 is passed as is. Any clamping or checking of the value happens on the Java
				// side, not here.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAllMusicVolume.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setAudioEffectManagerListener. Its marshaling type takes one object
		/// reference (PPL_V), because the listener is a Java interface type.
		/// </summary>
		static Delegate cb_setAudioEffectManagerListener_Lcom_tencent_liteav_audio_TXAudioEffectManagerImpl_TXAudioEffectManagerListener_;
#pragma warning disable 0169
		static Delegate GetSetAudioEffectManagerListener_Lcom_tencent_liteav_audio_TXAudioEffectManagerImpl_TXAudioEffectManagerListener_Handler ()
		{
			if (cb_setAudioEffectManagerListener_Lcom_tencent_liteav_audio_TXAudioEffectManagerImpl_TXAudioEffectManagerListener_ == null)
				cb_setAudioEffectManagerListener_Lcom_tencent_liteav_audio_TXAudioEffectManagerImpl_TXAudioEffectManagerListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAudioEffectManagerListener_Lcom_tencent_liteav_audio_TXAudioEffectManagerImpl_TXAudioEffectManagerListener_);
			return cb_setAudioEffectManagerListener_Lcom_tencent_liteav_audio_TXAudioEffectManagerImpl_TXAudioEffectManagerListener_;
		}

		/// <summary>
		/// native_p0 is the Java listener object and may be null.
		/// </summary>
		static void n_SetAudioEffectManagerListener_Lcom_tencent_liteav_audio_TXAudioEffectManagerImpl_TXAudioEffectManagerListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the Java listener to a managed interface. A listener written in Java gets
			// wrapped by ITXAudioEffectManagerListenerInvoker, as named in that interface's
			// Register attribute.
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListener p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioEffectManagerListener (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setAudioEffectManagerListener' and count(parameter)=1 and parameter[1][@type='com.tencent.liteav.audio.TXAudioEffectManagerImpl.TXAudioEffectManagerListener']]"
		[Register ("setAudioEffectManagerListener", "(Lcom/tencent/liteav/audio/TXAudioEffectManagerImpl$TXAudioEffectManagerListener;)V", "GetSetAudioEffectManagerListener_Lcom_tencent_liteav_audio_TXAudioEffectManagerImpl_TXAudioEffectManagerListener_Handler")]
		public virtual unsafe void SetAudioEffectManagerListener (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener becomes a Java null. The event's remove path relies on this when
				// it calls SetAudioEffectManagerListener(null).
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAudioEffectManagerListener.(Lcom/tencent/liteav/audio/TXAudioEffectManagerImpl$TXAudioEffectManagerListener;)V", this, __args);
			} finally {
				// Only the raw Handle was passed to JNI, so this keeps the managed wrapper, and
				// with it the Java reference, from being collected before the Java call returns.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for setAudioPlayoutVolume, one int.
		/// </summary>
		static Delegate cb_setAudioPlayoutVolume_I;
#pragma warning disable 0169
		static Delegate GetSetAudioPlayoutVolume_IHandler ()
		{
			if (cb_setAudioPlayoutVolume_I == null)
				cb_setAudioPlayoutVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioPlayoutVolume_I);
			return cb_setAudioPlayoutVolume_I;
		}

		/// <summary>
		/// Forwards the int to the managed override.
		/// </summary>
		static void n_SetAudioPlayoutVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioPlayoutVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setAudioPlayoutVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAudioPlayoutVolume", "(I)V", "GetSetAudioPlayoutVolume_IHandler")]
		public virtual unsafe void SetAudioPlayoutVolume (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Calls setAudioPlayoutVolume with p0 unchanged.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAudioPlayoutVolume.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMusicChangerType, two ints (PPII_V).
		/// </summary>
		static Delegate cb_setMusicChangerType_II;
#pragma warning disable 0169
		static Delegate GetSetMusicChangerType_IIHandler ()
		{
			if (cb_setMusicChangerType_II == null)
				cb_setMusicChangerType_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetMusicChangerType_II);
			return cb_setMusicChangerType_II;
		}

		/// <summary>
		/// Passes p0 and p1 through in Java's order.
		/// </summary>
		static void n_SetMusicChangerType_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicChangerType (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicChangerType' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setMusicChangerType", "(II)V", "GetSetMusicChangerType_IIHandler")]
		public virtual unsafe void SetMusicChangerType (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot order follows "(II)V": p0 first, then p1.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicChangerType.(II)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMusicObserver. PPIL_V takes an int followed by an object reference.
		/// </summary>
		static Delegate cb_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_;
#pragma warning disable 0169
		static Delegate GetSetMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_Handler ()
		{
			if (cb_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_ == null)
				cb_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_SetMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_);
			return cb_setMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_;
		}

		/// <summary>
		/// The int arrives converted by JNI. The observer arrives as a raw reference and still has
		/// to be wrapped.
		/// </summary>
		static void n_SetMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer, because the observer reference belongs to the calling JNI frame. A
			// null reference gives a null observer.
			global::Com.Tencent.Liteav.Audio.ITXAudioEffectManagerTXMusicPlayObserver p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.ITXAudioEffectManagerTXMusicPlayObserver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicObserver (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicObserver' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.tencent.liteav.audio.TXAudioEffectManager.TXMusicPlayObserver']]"
		[Register ("setMusicObserver", "(ILcom/tencent/liteav/audio/TXAudioEffectManager$TXMusicPlayObserver;)V", "GetSetMusicObserver_ILcom_tencent_liteav_audio_TXAudioEffectManager_TXMusicPlayObserver_Handler")]
		public virtual unsafe void SetMusicObserver (int p0, global::Com.Tencent.Liteav.Audio.ITXAudioEffectManagerTXMusicPlayObserver p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// A null p1 is sent as a Java null. Otherwise the Handle of the observer's Java
				// object is passed.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicObserver.(ILcom/tencent/liteav/audio/TXAudioEffectManager$TXMusicPlayObserver;)V", this, __args);
			} finally {
				// Keeps p1 alive until the call returns, because only its handle is stored in the
				// argument slot.
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate for setMusicPitch. PPIF_V carries an int and a float.
		/// </summary>
		static Delegate cb_setMusicPitch_IF;
#pragma warning disable 0169
		static Delegate GetSetMusicPitch_IFHandler ()
		{
			if (cb_setMusicPitch_IF == null)
				cb_setMusicPitch_IF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIF_V) n_SetMusicPitch_IF);
			return cb_setMusicPitch_IF;
		}

		/// <summary>
		/// The float p1 keeps single precision on the way to the override.
		/// </summary>
		static void n_SetMusicPitch_IF (IntPtr jnienv, IntPtr native__this, int p0, float p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicPitch (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicPitch' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("setMusicPitch", "(IF)V", "GetSetMusicPitch_IFHandler")]
		public virtual unsafe void SetMusicPitch (int p0, float p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// The float goes into the second slot as a Java float, matching the "F" in
				// "(IF)V".
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicPitch.(IF)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMusicPlayoutSpeedRate, with the same int-and-float shape as
		/// setMusicPitch.
		/// </summary>
		static Delegate cb_setMusicPlayoutSpeedRate_IF;
#pragma warning disable 0169
		static Delegate GetSetMusicPlayoutSpeedRate_IFHandler ()
		{
			if (cb_setMusicPlayoutSpeedRate_IF == null)
				cb_setMusicPlayoutSpeedRate_IF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIF_V) n_SetMusicPlayoutSpeedRate_IF);
			return cb_setMusicPlayoutSpeedRate_IF;
		}

		/// <summary>
		/// Forwards the int and float to the managed override.
		/// </summary>
		static void n_SetMusicPlayoutSpeedRate_IF (IntPtr jnienv, IntPtr native__this, int p0, float p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicPlayoutSpeedRate (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicPlayoutSpeedRate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("setMusicPlayoutSpeedRate", "(IF)V", "GetSetMusicPlayoutSpeedRate_IFHandler")]
		public virtual unsafe void SetMusicPlayoutSpeedRate (int p0, float p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Calls setMusicPlayoutSpeedRate. It is separate from setMusicSpeedRate below, and
				// each calls a different Java method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicPlayoutSpeedRate.(IF)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMusicPlayoutVolume, two ints.
		/// </summary>
		static Delegate cb_setMusicPlayoutVolume_II;
#pragma warning disable 0169
		static Delegate GetSetMusicPlayoutVolume_IIHandler ()
		{
			if (cb_setMusicPlayoutVolume_II == null)
				cb_setMusicPlayoutVolume_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetMusicPlayoutVolume_II);
			return cb_setMusicPlayoutVolume_II;
		}

		/// <summary>
		/// Runs the managed SetMusicPlayoutVolume for a Java call on a subclass peer.
		/// </summary>
		static void n_SetMusicPlayoutVolume_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicPlayoutVolume (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicPlayoutVolume' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setMusicPlayoutVolume", "(II)V", "GetSetMusicPlayoutVolume_IIHandler")]
		public virtual unsafe void SetMusicPlayoutVolume (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Calls setMusicPlayoutVolume. SetMusicPublishVolume has the same shape, so the
				// method name alone picks which Java method runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicPlayoutVolume.(II)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMusicPublishVolume, two ints.
		/// </summary>
		static Delegate cb_setMusicPublishVolume_II;
#pragma warning disable 0169
		static Delegate GetSetMusicPublishVolume_IIHandler ()
		{
			if (cb_setMusicPublishVolume_II == null)
				cb_setMusicPublishVolume_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetMusicPublishVolume_II);
			return cb_setMusicPublishVolume_II;
		}

		/// <summary>
		/// Forwards p0 and p1 unchanged.
		/// </summary>
		static void n_SetMusicPublishVolume_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicPublishVolume (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicPublishVolume' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setMusicPublishVolume", "(II)V", "GetSetMusicPublishVolume_IIHandler")]
		public virtual unsafe void SetMusicPublishVolume (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Calls setMusicPublishVolume on the Java peer.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicPublishVolume.(II)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMusicReverbType, two ints.
		/// </summary>
		static Delegate cb_setMusicReverbType_II;
#pragma warning disable 0169
		static Delegate GetSetMusicReverbType_IIHandler ()
		{
			if (cb_setMusicReverbType_II == null)
				cb_setMusicReverbType_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetMusicReverbType_II);
			return cb_setMusicReverbType_II;
		}

		/// <summary>
		/// Forwards both ints to the override.
		/// </summary>
		static void n_SetMusicReverbType_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicReverbType (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicReverbType' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setMusicReverbType", "(II)V", "GetSetMusicReverbType_IIHandler")]
		public virtual unsafe void SetMusicReverbType (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// The reverb kind travels as a plain int here, while SetVoiceReverbType below
				// takes a Java object.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicReverbType.(II)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMusicSpeedRate, an int and a float.
		/// </summary>
		static Delegate cb_setMusicSpeedRate_IF;
#pragma warning disable 0169
		static Delegate GetSetMusicSpeedRate_IFHandler ()
		{
			if (cb_setMusicSpeedRate_IF == null)
				cb_setMusicSpeedRate_IF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIF_V) n_SetMusicSpeedRate_IF);
			return cb_setMusicSpeedRate_IF;
		}

		/// <summary>
		/// Forwards to the managed SetMusicSpeedRate.
		/// </summary>
		static void n_SetMusicSpeedRate_IF (IntPtr jnienv, IntPtr native__this, int p0, float p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicSpeedRate (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicSpeedRate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("setMusicSpeedRate", "(IF)V", "GetSetMusicSpeedRate_IFHandler")]
		public virtual unsafe void SetMusicSpeedRate (int p0, float p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Calls setMusicSpeedRate, which has the same descriptor as
				// setMusicPlayoutSpeedRate but a different Java name.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicSpeedRate.(IF)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMusicVolume, two ints.
		/// </summary>
		static Delegate cb_setMusicVolume_II;
#pragma warning disable 0169
		static Delegate GetSetMusicVolume_IIHandler ()
		{
			if (cb_setMusicVolume_II == null)
				cb_setMusicVolume_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetMusicVolume_II);
			return cb_setMusicVolume_II;
		}

		/// <summary>
		/// Forwards both ints to the override.
		/// </summary>
		static void n_SetMusicVolume_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMusicVolume (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMusicVolume' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setMusicVolume", "(II)V", "GetSetMusicVolume_IIHandler")]
		public virtual unsafe void SetMusicVolume (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Calls setMusicVolume with p0 and p1 in order.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMusicVolume.(II)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMuteDataDurationToPublish, two ints.
		/// </summary>
		static Delegate cb_setMuteDataDurationToPublish_II;
#pragma warning disable 0169
		static Delegate GetSetMuteDataDurationToPublish_IIHandler ()
		{
			if (cb_setMuteDataDurationToPublish_II == null)
				cb_setMuteDataDurationToPublish_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetMuteDataDurationToPublish_II);
			return cb_setMuteDataDurationToPublish_II;
		}

		/// <summary>
		/// Forwards both ints unchanged.
		/// </summary>
		static void n_SetMuteDataDurationToPublish_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMuteDataDurationToPublish (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setMuteDataDurationToPublish' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setMuteDataDurationToPublish", "(II)V", "GetSetMuteDataDurationToPublish_IIHandler")]
		public virtual unsafe void SetMuteDataDurationToPublish (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Calls setMuteDataDurationToPublish on the Java peer.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMuteDataDurationToPublish.(II)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setVoiceCaptureVolume, one int.
		/// </summary>
		static Delegate cb_setVoiceCaptureVolume_I;
#pragma warning disable 0169
		static Delegate GetSetVoiceCaptureVolume_IHandler ()
		{
			if (cb_setVoiceCaptureVolume_I == null)
				cb_setVoiceCaptureVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVoiceCaptureVolume_I);
			return cb_setVoiceCaptureVolume_I;
		}

		/// <summary>
		/// Forwards the int to the override.
		/// </summary>
		static void n_SetVoiceCaptureVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetVoiceCaptureVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setVoiceCaptureVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setVoiceCaptureVolume", "(I)V", "GetSetVoiceCaptureVolume_IHandler")]
		public virtual unsafe void SetVoiceCaptureVolume (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Calls setVoiceCaptureVolume with p0.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVoiceCaptureVolume.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setVoiceChangerType. The argument is a Java object,
		/// TXAudioEffectManager$TXVoiceChangerType, not an int, so the delegate type takes a
		/// reference (PPL_V).
		/// </summary>
		static Delegate cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_;
#pragma warning disable 0169
		static Delegate GetSetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_Handler ()
		{
			if (cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ == null)
				cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_);
			return cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_;
		}

		/// <summary>
		/// native_p0 is the raw reference to the Java changer-type object.
		/// </summary>
		static void n_SetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java object in its managed binding type without taking ownership of the
			// reference.
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetVoiceChangerType (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setVoiceChangerType' and count(parameter)=1 and parameter[1][@type='com.tencent.liteav.audio.TXAudioEffectManager.TXVoiceChangerType']]"
		[Register ("setVoiceChangerType", "(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceChangerType;)V", "GetSetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_Handler")]
		public virtual unsafe void SetVoiceChangerType (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 is sent as a Java null, otherwise the wrapped object's handle.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVoiceChangerType.(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceChangerType;)V", this, __args);
			} finally {
				// Keeps p0 reachable so its Java reference is not released during the call.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for setVoiceEarMonitorVolume, one int.
		/// </summary>
		static Delegate cb_setVoiceEarMonitorVolume_I;
#pragma warning disable 0169
		static Delegate GetSetVoiceEarMonitorVolume_IHandler ()
		{
			if (cb_setVoiceEarMonitorVolume_I == null)
				cb_setVoiceEarMonitorVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVoiceEarMonitorVolume_I);
			return cb_setVoiceEarMonitorVolume_I;
		}

		/// <summary>
		/// Forwards the int to the override.
		/// </summary>
		static void n_SetVoiceEarMonitorVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetVoiceEarMonitorVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setVoiceEarMonitorVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setVoiceEarMonitorVolume", "(I)V", "GetSetVoiceEarMonitorVolume_IHandler")]
		public virtual unsafe void SetVoiceEarMonitorVolume (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Calls setVoiceEarMonitorVolume. Ear monitoring itself is switched with
				// EnableVoiceEarMonitor.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVoiceEarMonitorVolume.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setVoiceReverbType. Like the changer type, its argument is a Java object
		/// reference.
		/// </summary>
		static Delegate cb_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_;
#pragma warning disable 0169
		static Delegate GetSetVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_Handler ()
		{
			if (cb_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ == null)
				cb_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_);
			return cb_setVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_;
		}

		/// <summary>
		/// native_p0 refers to the Java TXVoiceReverbType instance.
		/// </summary>
		static void n_SetVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps it without taking over the calling frame's reference.
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetVoiceReverbType (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='setVoiceReverbType' and count(parameter)=1 and parameter[1][@type='com.tencent.liteav.audio.TXAudioEffectManager.TXVoiceReverbType']]"
		[Register ("setVoiceReverbType", "(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;)V", "GetSetVoiceReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_Handler")]
		public virtual unsafe void SetVoiceReverbType (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Sends null as a Java null, otherwise the object's handle.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVoiceReverbType.(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;)V", this, __args);
			} finally {
				// Keeps p0 alive until after the Java call returns.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for startPlayMusic. PPL_Z takes the parameter object and returns a bool,
		/// matching the "Z" result.
		/// </summary>
		static Delegate cb_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_;
#pragma warning disable 0169
		static Delegate GetStartPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_Handler ()
		{
			if (cb_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_ == null)
				cb_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_StartPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_);
			return cb_startPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_;
		}

		/// <summary>
		/// The bool returned by the override goes back to Java as the method result.
		/// </summary>
		static bool n_StartPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java AudioMusicParam argument without taking over its reference.
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerAudioMusicParam p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerAudioMusicParam> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.StartPlayMusic (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='startPlayMusic' and count(parameter)=1 and parameter[1][@type='com.tencent.liteav.audio.TXAudioEffectManager.AudioMusicParam']]"
		[Register ("startPlayMusic", "(Lcom/tencent/liteav/audio/TXAudioEffectManager$AudioMusicParam;)Z", "GetStartPlayMusic_Lcom_tencent_liteav_audio_TXAudioEffectManager_AudioMusicParam_Handler")]
		public virtual unsafe bool StartPlayMusic (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerAudioMusicParam p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Sends the AudioMusicParam object's handle, or a Java null when p0 is null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Returns the Java boolean as a C# bool. Only the Java method decides what true or
				// false means.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("startPlayMusic.(Lcom/tencent/liteav/audio/TXAudioEffectManager$AudioMusicParam;)Z", this, __args);
				return __rm;
			} finally {
				// Keeps p0 alive until the call returns.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for stopAllMusics, which has no arguments.
		/// </summary>
		static Delegate cb_stopAllMusics;
#pragma warning disable 0169
		static Delegate GetStopAllMusicsHandler ()
		{
			if (cb_stopAllMusics == null)
				cb_stopAllMusics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopAllMusics);
			return cb_stopAllMusics;
		}

		/// <summary>
		/// Runs the managed StopAllMusics for a Java call on a subclass peer.
		/// </summary>
		static void n_StopAllMusics (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopAllMusics ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='stopAllMusics' and count(parameter)=0]"
		[Register ("stopAllMusics", "()V", "GetStopAllMusicsHandler")]
		public virtual unsafe void StopAllMusics ()
		{
			try {
				// No arguments, so a null argument pointer is passed.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("stopAllMusics.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for stopPlayMusic, one int.
		/// </summary>
		static Delegate cb_stopPlayMusic_I;
#pragma warning disable 0169
		static Delegate GetStopPlayMusic_IHandler ()
		{
			if (cb_stopPlayMusic_I == null)
				cb_stopPlayMusic_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_StopPlayMusic_I);
			return cb_stopPlayMusic_I;
		}

		/// <summary>
		/// Forwards the int to the override.
		/// </summary>
		static void n_StopPlayMusic_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopPlayMusic (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManagerImpl']/method[@name='stopPlayMusic' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("stopPlayMusic", "(I)V", "GetStopPlayMusic_IHandler")]
		public virtual unsafe void StopPlayMusic (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Calls stopPlayMusic with p0.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("stopPlayMusic.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Weak reference to the implementor that backs the AudioEffectManager event. It is weak so
		/// this field alone does not keep the implementor alive. EventHelper creates a new
		/// implementor when the reference is empty or its target has been collected.
		/// </summary>
		WeakReference weak_implementor_SetAudioEffectManagerListener;

		/// <summary>
		/// Raises TXAudioEffectManagerEventArgs from Java onSwitchVoiceEarMonitor callbacks. Java
		/// calls only the one registered listener, and this event fans that call out to every
		/// subscribed handler.
		/// </summary>
		public event global::System.EventHandler<TXAudioEffectManagerEventArgs> AudioEffectManager {
			add {
				// If no live implementor exists, EventHelper creates one with the factory below,
				// records it in the weak field, installs it through SetAudioEffectManagerListener,
				// and then adds value to its Handler. This replaces any listener set before on the
				// Java side.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListener, global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListenerImplementor> (
						ref weak_implementor_SetAudioEffectManagerListener,
						__CreateITXAudioEffectManagerListenerImplementor,
						SetAudioEffectManagerListener,
						__h => __h.Handler += value);
			}
			remove {
				// Removes value from the implementor's Handler. Once __IsEmpty reports no handlers
				// left, it calls SetAudioEffectManagerListener(null) and clears the weak field, so
				// the next add installs a new implementor.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListener, global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListenerImplementor> (
						ref weak_implementor_SetAudioEffectManagerListener,
						global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListenerImplementor.__IsEmpty,
						__v => SetAudioEffectManagerListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory for EventHelper. It passes this as the sender, so every raised event reports
		/// this manager as its source.
		/// </summary>
		global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListenerImplementor __CreateITXAudioEffectManagerListenerImplementor ()
		{
			return new global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListenerImplementor (this);
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.liteav.audio']/interface[@name='TXAudioEffectManagerImpl.TXAudioEffectManagerListener']"
		[Register ("com/tencent/liteav/audio/TXAudioEffectManagerImpl$TXAudioEffectManagerListener", "", "Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl/ITXAudioEffectManagerListenerInvoker")]
		public partial interface ITXAudioEffectManagerListener : IJavaObject, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/interface[@name='TXAudioEffectManagerImpl.TXAudioEffectManagerListener']/method[@name='onSwitchVoiceEarMonitor' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("onSwitchVoiceEarMonitor", "(Z)V", "GetOnSwitchVoiceEarMonitor_ZHandler:Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl/ITXAudioEffectManagerListenerInvoker, TRTCAndroidLibrary")]
			void OnSwitchVoiceEarMonitor (bool p0);
		}

		[global::Android.Runtime.Register ("com/tencent/liteav/audio/TXAudioEffectManagerImpl$TXAudioEffectManagerListener", DoNotGenerateAcw=true)]
		internal partial class ITXAudioEffectManagerListenerInvoker : global::Java.Lang.Object, ITXAudioEffectManagerListener {

			/// <summary>
			/// Member cache for the Java listener interface, used here to find its class for the
			/// type check in Validate.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/audio/TXAudioEffectManagerImpl$TXAudioEffectManagerListener", typeof (ITXAudioEffectManagerListenerInvoker));

			/// <summary>
			/// Handle of the interface class, used only by Validate.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base class the listener interface's member cache.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Returns the instance field class_ref, which is the wrapped object's real class
				// and not the interface. Inside this nested class that field hides the outer
				// static class_ref.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// The managed type recorded for the interface in _members.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's runtime class. It is global so it stays
			/// valid after the constructor's JNI frame ends, and Dispose releases it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Wraps a Java handle as the managed listener interface, applying the given ownership
			/// transfer.
			/// </summary>
			public static ITXAudioEffectManagerListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ITXAudioEffectManagerListener> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base constructor argument, so a wrong type is rejected before the
			/// base wrapper takes the handle.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// The error message uses the Java class name of the object passed in, which shows
				// what was actually received.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.tencent.liteav.audio.TXAudioEffectManagerImpl.TXAudioEffectManagerListener'.");
				return handle;
			}

			/// <summary>
			/// Releases the class reference before the base releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				// The zero check together with the reset below makes a second Dispose skip the
				// delete, so the global reference is never freed twice.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Reset after the delete so the field never holds a reference that has already
				// been released.
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The object handle is checked first by Validate. The body then turns the object's
			/// class into a long-lived reference.
			/// </summary>
			public ITXAudioEffectManagerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference, which is only valid in the current JNI
				// frame.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				// Promotes the class to a global reference so class_ref can be used on later calls
				// and on other threads.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local reference is no longer needed once the global one exists, so it is
				// freed right away to save a slot in the local table.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate for the Java-to-managed path of onSwitchVoiceEarMonitor, bool in and no
			/// result. It is found through the connector string on the interface method.
			/// </summary>
			static Delegate cb_onSwitchVoiceEarMonitor_Z;
#pragma warning disable 0169
			static Delegate GetOnSwitchVoiceEarMonitor_ZHandler ()
			{
				// Created once, shared by every managed listener implementation, and wrapped so
				// exceptions are reported to Java.
				if (cb_onSwitchVoiceEarMonitor_Z == null)
					cb_onSwitchVoiceEarMonitor_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnSwitchVoiceEarMonitor_Z);
				return cb_onSwitchVoiceEarMonitor_Z;
			}

			/// <summary>
			/// Java calls this when a Java peer of a managed listener gets onSwitchVoiceEarMonitor.
			/// </summary>
			static void n_OnSwitchVoiceEarMonitor_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				// Finds the managed listener that owns the Java peer, taking no ownership of the
				// frame's reference.
				global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListener __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerImpl.ITXAudioEffectManagerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Runs the managed implementation, for example
				// ITXAudioEffectManagerListenerImplementor, which raises the event.
				__this.OnSwitchVoiceEarMonitor (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID, looked up on first use against this object's real class.
			/// </summary>
			IntPtr id_onSwitchVoiceEarMonitor_Z;
			/// <summary>
			/// Forwards a managed call to a listener that exists only in Java.
			/// </summary>
			public unsafe void OnSwitchVoiceEarMonitor (bool p0)
			{
				// The lookup runs only while the ID is zero. After that the cached ID is reused
				// for every call on this wrapper.
				if (id_onSwitchVoiceEarMonitor_Z == IntPtr.Zero)
					id_onSwitchVoiceEarMonitor_Z = JNIEnv.GetMethodID (class_ref, "onSwitchVoiceEarMonitor", "(Z)V");
				// One JValue slot on the stack for the bool.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// A plain virtual JNI call, so the Java object's own implementation runs.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSwitchVoiceEarMonitor_Z, __args);
			}
		}

		public partial class TXAudioEffectManagerEventArgs : global::System.EventArgs {

			/// <summary>
			/// Carries the bool from onSwitchVoiceEarMonitor to event handlers.
			/// </summary>
			public TXAudioEffectManagerEventArgs (bool p0)
			{
				this.p0 = p0;
			}

			/// <summary>
			/// Set once in the constructor and exposed read-only through P0.
			/// </summary>
			bool p0;
			public bool P0 {
				get { return p0; }
			}
		}

		[global::Android.Runtime.Register ("mono/com/tencent/liteav/audio/TXAudioEffectManagerImpl_TXAudioEffectManagerListenerImplementor")]
		internal sealed partial class ITXAudioEffectManagerListenerImplementor : global::Java.Lang.Object, ITXAudioEffectManagerListener {

			/// <summary>
			/// Object passed as the sender of every event this implementor raises. The factory sets
			/// it to the owning manager.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates the Java peer object through its no-argument constructor and binds it to
			/// this managed instance.
			/// </summary>
			public ITXAudioEffectManagerListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/tencent/liteav/audio/TXAudioEffectManagerImpl_TXAudioEffectManagerListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// Runs the Java constructor only after the base constructor has registered this
				// managed peer, so a callback during Java construction can already find it.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				// Set after the Java object is fully built. An event raised before this line would
				// report a null sender.
				this.sender = sender;
			}

#pragma warning disable 0649
			/// <summary>
			/// Multicast list of subscribers. The event's add and remove change it, and when it
			/// becomes null the listener is detached.
			/// </summary>
			public EventHandler<TXAudioEffectManagerEventArgs> Handler;
#pragma warning restore 0649

			/// <summary>
			/// Java calls this through the registered callback. It turns p0 into event args for
			/// every subscribed handler.
			/// </summary>
			public void OnSwitchVoiceEarMonitor (bool p0)
			{
				// Copies the delegate to a local first, so a handler removed on another thread
				// between the check and the call cannot cause a null call.
				var __h = Handler;
				if (__h != null)
					__h (sender, new TXAudioEffectManagerEventArgs (p0));
			}

			/// <summary>
			/// Lets the event's remove path detect that no handlers are left, so it can clear the
			/// Java listener.
			/// </summary>
			internal static bool __IsEmpty (ITXAudioEffectManagerListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
	}
}
