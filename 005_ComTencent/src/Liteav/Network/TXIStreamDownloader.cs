/*
 * Exposes the Java class com.tencent.liteav.network.TXIStreamDownloader to .NET as an abstract
 * wrapper whose members forward every call through JNI to the wrapped Java object. Calls from .NET
 * go through the shared _members cache, which finds each Java method or field by name plus JNI
 * signature and invokes it, converting strings, byte arrays and maps on the way in and releasing
 * the temporary local references afterwards. Calls from Java into a managed subclass go the other
 * way: each Register attribute names a handler getter, the handler wraps an n_ method, and that
 * method finds the managed peer for the Java reference and calls the virtual member, so an
 * override runs. Byte arrays are copied across in both directions, so writes made on one side are
 * copied back into the caller's array once the call returns. StartDownload and StopDownload have
 * no .NET body, so any concrete subclass must supply both.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Network
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']"
	[global::Android.Runtime.Register ("com/tencent/liteav/network/TXIStreamDownloader", DoNotGenerateAcw=true)]
	public abstract class TXIStreamDownloader : global::Java.Lang.Object {

		/// <summary>
		/// Holds the JNI class name and the managed type for this wrapper; every method, field and
		/// constructor lookup below goes through it. Each lookup string pairs a Java member name
		/// with its JNI signature, such as "getCurrentTS.()J", so a mistake in either part is only
		/// found when that member is first used, as a failed JNI lookup rather than a build error.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/network/TXIStreamDownloader", typeof (TXIStreamDownloader));

		/// <summary>
		/// Raw handle of the Java class reference cached in _members, for code that needs the class
		/// object itself rather than an instance of it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands this type's member cache to the Java.Lang.Object base, so field and method lookups
		/// made through the base resolve against TXIStreamDownloader rather than java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// The Java class handle that marks this wrapper's level in the hierarchy; with
		/// ThresholdType it lets the runtime tell an instance of exactly this type from an instance
		/// of a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The managed type paired with ThresholdClass; an instance whose runtime type is not this
		/// one is treated as a subclass by the dispatch check.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists; the runtime uses this when a Java reference has
		/// to be surfaced as a managed peer, and transfer says whether the new wrapper takes over
		/// that reference or leaves it with its current owner.
		/// </summary>
		protected TXIStreamDownloader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/constructor[@name='TXIStreamDownloader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe TXIStreamDownloader (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle at this point means a Java object is already bound to this
			// instance, as happens when Java itself constructs a managed subclass and the runtime
			// activates its peer, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// The Java object is built in two steps, allocate then construct, with the handle
			// bound between them.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One argument slot on the stack for the Context; a null Context is passed to Java
				// as a null reference rather than failing here.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// StartCreateInstance allocates a Java object for GetType(), which for a managed
				// subclass is that subclass's Java counterpart rather than this abstract class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// Binds the new object to this instance and takes ownership of the local reference
				// before the Java constructor runs, so callbacks made from inside that constructor
				// can already find this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same signature and argument on the object
				// bound above.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps p0 reachable until the JNI call has returned, so the managed collector
				// cannot finalize it and release its Java handle while Java is still using it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-.NET path of getConnectCountQuic; it is built on first
		/// request and reused for every later registration.
		/// </summary>
		static Delegate cb_getConnectCountQuic;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector of ConnectCountQuic and looked up by that name, not
		/// called directly, which is why the never-used warning is silenced around it. The runtime
		/// asks for it when it registers native methods for a managed subclass of this class.
		/// </summary>
		static Delegate GetGetConnectCountQuicHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetConnectCountQuic so that a managed
			// exception thrown by an override is turned into a pending Java exception instead of
			// unwinding through native frames.
			if (cb_getConnectCountQuic == null)
				cb_getConnectCountQuic = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetConnectCountQuic);
			return cb_getConnectCountQuic;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static int n_GetConnectCountQuic (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for Java's this without taking ownership of Java's reference,
			// which stays valid only for the duration of the native call.
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual property, so a subclass override supplies the value Java receives.
			return __this.ConnectCountQuic;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads Java getConnectCountQuic(). A subclass may override this getter; Java calls then
		/// reach the override through the handler above, while the runtime's subclass check makes
		/// base.ConnectCountQuic call the Java implementation instead of looping back into the
		/// override.
		/// </summary>
		public virtual unsafe int ConnectCountQuic {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='getConnectCountQuic' and count(parameter)=0]"
			[Register ("getConnectCountQuic", "()I", "GetGetConnectCountQuicHandler")]
			get {
				try {
					// The method takes no parameters, so null is passed in place of an argument
					// array.
					int __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("getConnectCountQuic.()I", this, null);
					return __ret;
				} finally {
				}
			}
		}

		/// <summary>
		/// Same lazily built delegate cache as cb_getConnectCountQuic, here for getConnectCountTcp.
		/// </summary>
		static Delegate cb_getConnectCountTcp;
#pragma warning disable 0169
		/// <summary>
		/// Returns the wrapper around n_GetConnectCountTcp; repeated requests get the same delegate
		/// once it has been created.
		/// </summary>
		static Delegate GetGetConnectCountTcpHandler ()
		{
			if (cb_getConnectCountTcp == null)
				cb_getConnectCountTcp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetConnectCountTcp);
			return cb_getConnectCountTcp;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static int n_GetConnectCountTcp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Any exception from an override is caught by the delegate wrapper around this method
			// rather than escaping into native code.
			return __this.ConnectCountTcp;
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java int comes back as a .NET int with the same 32-bit range, so no conversion or
		/// clamping happens on this side.
		/// </summary>
		public virtual unsafe int ConnectCountTcp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='getConnectCountTcp' and count(parameter)=0]"
			[Register ("getConnectCountTcp", "()I", "GetGetConnectCountTcpHandler")]
			get {
				try {
					// The call is virtual in Java as well, so if the wrapped object belongs to a
					// Java subclass that overrides getConnectCountTcp, that override answers.
					int __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("getConnectCountTcp.()I", this, null);
					return __ret;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getCurrentStreamUrl, whose return value is an object reference (L)
		/// rather than a primitive.
		/// </summary>
		static Delegate cb_getCurrentStreamUrl;
#pragma warning disable 0169
		static Delegate GetGetCurrentStreamUrlHandler ()
		{
			if (cb_getCurrentStreamUrl == null)
				cb_getCurrentStreamUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentStreamUrl);
			return cb_getCurrentStreamUrl;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static IntPtr n_GetCurrentStreamUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.NewString makes a new Java string holding the managed value and returns it as
			// Java's result; a null managed string becomes a Java null.
			return JNIEnv.NewString (__this.CurrentStreamUrl);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read makes a fresh .NET string from the Java result, so two reads give equal values
		/// but separate string instances.
		/// </summary>
		public virtual unsafe string CurrentStreamUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='getCurrentStreamUrl' and count(parameter)=0]"
			[Register ("getCurrentStreamUrl", "()Ljava/lang/String;", "GetGetCurrentStreamUrlHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCurrentStreamUrl.()Ljava/lang/String;", this, null);
					// GetString with TransferLocalRef converts the returned java.lang.String and
					// then deletes the local reference, so reading this in a loop does not fill
					// the JNI local reference table; a null Java result becomes null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getCurrentTS, whose Java return type is long (J).
		/// </summary>
		static Delegate cb_getCurrentTS;
#pragma warning disable 0169
		static Delegate GetGetCurrentTSHandler ()
		{
			if (cb_getCurrentTS == null)
				cb_getCurrentTS = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetCurrentTS);
			return cb_getCurrentTS;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static long n_GetCurrentTS (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The long is returned as is; Java long and .NET long are both 64-bit, so the value
			// passes through without narrowing.
			return __this.CurrentTS;
		}
#pragma warning restore 0169

		public virtual unsafe long CurrentTS {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='getCurrentTS' and count(parameter)=0]"
			[Register ("getCurrentTS", "()J", "GetGetCurrentTSHandler")]
			get {
				try {
					// InvokeVirtualInt64Method is the long-returning variant; using the int
					// variant here would not match the ()J signature.
					long __ret = _members.InstanceMethods.InvokeVirtualInt64Method ("getCurrentTS.()J", this, null);
					return __ret;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the Java-to-.NET path of getFlvSessionKey, the getter half of
		/// FlvSessionKey.
		/// </summary>
		static Delegate cb_getFlvSessionKey;
#pragma warning disable 0169
		static Delegate GetGetFlvSessionKeyHandler ()
		{
			if (cb_getFlvSessionKey == null)
				cb_getFlvSessionKey = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFlvSessionKey);
			return cb_getFlvSessionKey;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static IntPtr n_GetFlvSessionKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the override's string to a new Java string for the return; a null result is
			// passed back as a Java null.
			return JNIEnv.NewString (__this.FlvSessionKey);
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate delegate cache for setFlvSessionKey, so the getter and setter are registered
		/// and overridden independently.
		/// </summary>
		static Delegate cb_setFlvSessionKey_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetFlvSessionKey_Ljava_lang_String_Handler ()
		{
			if (cb_setFlvSessionKey_Ljava_lang_String_ == null)
				cb_setFlvSessionKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFlvSessionKey_Ljava_lang_String_);
			return cb_setFlvSessionKey_Ljava_lang_String_;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_SetFlvSessionKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer copies the argument's text but leaves Java's reference
			// alone, since Java still owns it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Assigning through the property makes a subclass's setter override receive the value.
			__this.FlvSessionKey = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Pairs the two Java methods getFlvSessionKey and setFlvSessionKey, each registered with
		/// its own handler; whether they read or write the mFlvSessionKey field below is decided
		/// inside the Java class.
		/// </summary>
		public virtual unsafe string FlvSessionKey {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='getFlvSessionKey' and count(parameter)=0]"
			[Register ("getFlvSessionKey", "()Ljava/lang/String;", "GetGetFlvSessionKeyHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getFlvSessionKey.()Ljava/lang/String;", this, null);
					// A null Java string comes back as null, so callers must allow for a missing
					// key.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='setFlvSessionKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setFlvSessionKey", "(Ljava/lang/String;)V", "GetSetFlvSessionKey_Ljava_lang_String_Handler")]
			set {
				// Makes a Java string for the new value; a null value is passed as a Java null.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The single argument is the Java string reference, matching the
					// (Ljava/lang/String;)V signature.
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setFlvSessionKey.(Ljava/lang/String;)V", this, __args);
				} finally {
					// The local reference is deleted whether or not the Java call throws, so a
					// failing setter does not leak a reference.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate cache for isQuicChannel, whose Java return type is boolean (Z).
		/// </summary>
		static Delegate cb_isQuicChannel;
#pragma warning disable 0169
		static Delegate GetIsQuicChannelHandler ()
		{
			if (cb_isQuicChannel == null)
				cb_isQuicChannel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsQuicChannel);
			return cb_isQuicChannel;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static bool n_IsQuicChannel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the override's bool directly; Java boolean needs no conversion step beyond
			// the JNI marshalling.
			return __this.IsQuicChannel;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads Java isQuicChannel(); like the other getters it crosses JNI on every read, so
		/// callers that need it repeatedly may keep the value.
		/// </summary>
		public virtual unsafe bool IsQuicChannel {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='isQuicChannel' and count(parameter)=0]"
			[Register ("isQuicChannel", "()Z", "GetIsQuicChannelHandler")]
			get {
				try {
					// InvokeVirtualBooleanMethod matches the ()Z signature given in the lookup
					// string.
					bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isQuicChannel.()Z", this, null);
					return __ret;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getLastIFrameTS, another 64-bit (J) getter.
		/// </summary>
		static Delegate cb_getLastIFrameTS;
#pragma warning disable 0169
		static Delegate GetGetLastIFrameTSHandler ()
		{
			if (cb_getLastIFrameTS == null)
				cb_getLastIFrameTS = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetLastIFrameTS);
			return cb_getLastIFrameTS;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static long n_GetLastIFrameTS (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual property so an override supplies the value.
			return __this.LastIFrameTS;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads Java getLastIFrameTS(); the 64-bit result passes through without narrowing.
		/// </summary>
		public virtual unsafe long LastIFrameTS {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='getLastIFrameTS' and count(parameter)=0]"
			[Register ("getLastIFrameTS", "()J", "GetGetLastIFrameTSHandler")]
			get {
				try {
					long __ret = _members.InstanceMethods.InvokeVirtualInt64Method ("getLastIFrameTS.()J", this, null);
					return __ret;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getRealStreamUrl, a string-returning getter.
		/// </summary>
		static Delegate cb_getRealStreamUrl;
#pragma warning disable 0169
		static Delegate GetGetRealStreamUrlHandler ()
		{
			if (cb_getRealStreamUrl == null)
				cb_getRealStreamUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRealStreamUrl);
			return cb_getRealStreamUrl;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static IntPtr n_GetRealStreamUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null value from the override becomes a Java null through NewString.
			return JNIEnv.NewString (__this.RealStreamUrl);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads Java getRealStreamUrl(); it uses the same string conversion as CurrentStreamUrl
		/// but calls a separate Java method, so the two values come from different Java code.
		/// </summary>
		public virtual unsafe string RealStreamUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='getRealStreamUrl' and count(parameter)=0]"
			[Register ("getRealStreamUrl", "()Ljava/lang/String;", "GetGetRealStreamUrlHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getRealStreamUrl.()Ljava/lang/String;", this, null);
					// The local reference returned by Java is released once the .NET copy is made.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the Java-to-.NET path of PushAudioFrame, signature ([BIJI)V: byte
		/// array, int, long, int.
		/// </summary>
		static Delegate cb_PushAudioFrame_arrayBIJI;
#pragma warning disable 0169
		static Delegate GetPushAudioFrame_arrayBIJIHandler ()
		{
			// The delegate type lists the native arguments after env and this: one reference, then
			// I, J, I, matching n_PushAudioFrame_arrayBIJI.
			if (cb_PushAudioFrame_arrayBIJI == null)
				cb_PushAudioFrame_arrayBIJI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIJI_V) n_PushAudioFrame_arrayBIJI);
			return cb_PushAudioFrame_arrayBIJI;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_PushAudioFrame_arrayBIJI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, long p2, int p3)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java byte[] into a new managed array; for a 1024-byte frame that
			// is 1024 bytes copied in here, and a null Java array gives a null p0.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The override sees a managed copy, so writes it makes land only in p0 until the
			// copy-back below runs.
			__this.PushAudioFrame (p0, p1, p2, p3);
			// Copies p0 back into the Java array so writes made by the override reach the Java
			// caller; with the 1024-byte example that is another 1024 bytes copied out. Skipped
			// for null, where there is no array to fill.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='PushAudioFrame' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='long'] and parameter[4][@type='int']]"
		[Register ("PushAudioFrame", "([BIJI)V", "GetPushAudioFrame_arrayBIJIHandler")]
		public virtual unsafe void PushAudioFrame (byte[] p0, int p1, long p2, int p3)
		{
			// NewArray copies the managed bytes into a new Java byte[] and returns a local
			// reference; a null p0 is passed as a Java null.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// Four slots in the order of the JNI signature: array, int, long, int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// Virtual in Java, so a Java subclass override of PushAudioFrame runs if the
				// wrapped object has one.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("PushAudioFrame.([BIJI)V", this, __args);
			} finally {
				// Both cleanup steps are skipped for a null p0, because NewArray created no Java
				// array in that case.
				if (p0 != null) {
					// Copies the Java array back into p0 so writes made by the Java method reach
					// the caller's array; this must precede the delete, after which the Java array
					// can no longer be reached through this reference.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 reachable until the copy-back has finished.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for PushVideoFrame, signature ([BIJJI)V: byte array, int, two longs, int.
		/// </summary>
		static Delegate cb_PushVideoFrame_arrayBIJJI;
#pragma warning disable 0169
		static Delegate GetPushVideoFrame_arrayBIJJIHandler ()
		{
			// The delegate type's LIJJI mirrors the five native arguments after env and this.
			if (cb_PushVideoFrame_arrayBIJJI == null)
				cb_PushVideoFrame_arrayBIJJI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIJJI_V) n_PushVideoFrame_arrayBIJJI);
			return cb_PushVideoFrame_arrayBIJJI;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_PushVideoFrame_arrayBIJJI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, long p2, long p3, int p4)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java array into managed memory before the override runs; a null Java
			// array yields a null p0.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.PushVideoFrame (p0, p1, p2, p3, p4);
			// Copies the override's changes back to the Java array, so the Java caller sees them
			// after the call returns.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='PushVideoFrame' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='long'] and parameter[4][@type='long'] and parameter[5][@type='int']]"
		[Register ("PushVideoFrame", "([BIJJI)V", "GetPushVideoFrame_arrayBIJJIHandler")]
		public virtual unsafe void PushVideoFrame (byte[] p0, int p1, long p2, long p3, int p4)
		{
			// Converts the frame bytes into a new Java array; the copy is proportional to the
			// array length on every call.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// Five slots in JNI order; the two longs sit in slots 2 and 3, and swapping p2 and
				// p3 would compile but pass each value to the other parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				// The lookup string must carry the full ([BIJJI)V signature; a mismatch fails the
				// method lookup at run time.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("PushVideoFrame.([BIJJI)V", this, __args);
			} finally {
				if (p0 != null) {
					// Copy-back then delete, in that order, for the same reason as in
					// PushAudioFrame.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Holds p0 alive until all JNI work on its copy is finished.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for onRecvAudioData, signature ([BIII)V: byte array then three ints.
		/// </summary>
		static Delegate cb_onRecvAudioData_arrayBIII;
#pragma warning disable 0169
		static Delegate GetOnRecvAudioData_arrayBIIIHandler ()
		{
			if (cb_onRecvAudioData_arrayBIII == null)
				cb_onRecvAudioData_arrayBIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_V) n_OnRecvAudioData_arrayBIII);
			return cb_onRecvAudioData_arrayBIII;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_OnRecvAudioData_arrayBIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same two-way copy as the Push methods: Java bytes in before the override, managed
			// bytes back out after.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnRecvAudioData (p0, p1, p2, p3);
			// Skipped when Java passed a null array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='onRecvAudioData' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("onRecvAudioData", "([BIII)V", "GetOnRecvAudioData_arrayBIIIHandler")]
		public virtual unsafe void OnRecvAudioData (byte[] p0, int p1, int p2, int p3)
		{
			// A null p0 becomes a Java null and no array is created.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// Four slots: the array reference followed by the three ints, matching ([BIII)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onRecvAudioData.([BIII)V", this, __args);
			} finally {
				if (p0 != null) {
					// Writes made by the Java method are copied into p0 before the reference is
					// released.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 alive through the copy-back above.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for onRecvMetaData, whose single argument is a Java HashMap of strings.
		/// </summary>
		static Delegate cb_onRecvMetaData_Ljava_util_HashMap_;
#pragma warning disable 0169
		static Delegate GetOnRecvMetaData_Ljava_util_HashMap_Handler ()
		{
			if (cb_onRecvMetaData_Ljava_util_HashMap_ == null)
				cb_onRecvMetaData_Ljava_util_HashMap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRecvMetaData_Ljava_util_HashMap_);
			return cb_onRecvMetaData_Ljava_util_HashMap_;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_OnRecvMetaData_Ljava_util_HashMap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// FromJniHandle wraps the Java map as a string-to-string dictionary without taking
			// over Java's reference; unlike the byte-array callbacks, nothing is copied back after
			// the call.
			global::System.Collections.Generic.IDictionary<string, string> p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnRecvMetaData (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='onRecvMetaData' and count(parameter)=1 and parameter[1][@type='java.util.HashMap&lt;java.lang.String,java.lang.String&gt;']]"
		[Register ("onRecvMetaData", "(Ljava/util/HashMap;)V", "GetOnRecvMetaData_Ljava_util_HashMap_Handler")]
		public virtual unsafe void OnRecvMetaData (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// ToLocalJniHandle gives a Java map local reference for the dictionary; the Java
			// method declares the parameter as HashMap in its signature.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The signature string names java/util/HashMap, so it must match the Java
				// declaration exactly even though the managed parameter is a plain IDictionary.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onRecvMetaData.(Ljava/util/HashMap;)V", this, __args);
			} finally {
				// The map's local reference is released after the call, and GC.KeepAlive holds p0
				// until this point.
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for onRecvSEIData, signature ([B)V, a lone byte array.
		/// </summary>
		static Delegate cb_onRecvSEIData_arrayB;
#pragma warning disable 0169
		static Delegate GetOnRecvSEIData_arrayBHandler ()
		{
			if (cb_onRecvSEIData_arrayB == null)
				cb_onRecvSEIData_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRecvSEIData_arrayB);
			return cb_onRecvSEIData_arrayB;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_OnRecvSEIData_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null Java array gives a null p0, which the override must allow for.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnRecvSEIData (p0);
			// Copies any changes back into Java's array; skipped for null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='onRecvSEIData' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("onRecvSEIData", "([B)V", "GetOnRecvSEIData_arrayBHandler")]
		public virtual unsafe void OnRecvSEIData (byte[] p0)
		{
			// Converts the bytes into a new Java array for the call; null passes through as a Java
			// null.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Only one argument, the Java array reference.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onRecvSEIData.([B)V", this, __args);
			} finally {
				if (p0 != null) {
					// Copy-back precedes the delete, as in the other array methods.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Holds p0 reachable until the copy-back has run.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for onRecvVideoData, which has the same ([BIJJI)V shape as
		/// PushVideoFrame.
		/// </summary>
		static Delegate cb_onRecvVideoData_arrayBIJJI;
#pragma warning disable 0169
		static Delegate GetOnRecvVideoData_arrayBIJJIHandler ()
		{
			if (cb_onRecvVideoData_arrayBIJJI == null)
				cb_onRecvVideoData_arrayBIJJI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIJJI_V) n_OnRecvVideoData_arrayBIJJI);
			return cb_onRecvVideoData_arrayBIJJI;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_OnRecvVideoData_arrayBIJJI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, long p2, long p3, int p4)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java bytes are copied into a new managed array; a 4096-byte frame costs 4096 bytes
			// in and 4096 back out through the copy below.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnRecvVideoData (p0, p1, p2, p3, p4);
			// Copies the override's writes back to the Java array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='onRecvVideoData' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='long'] and parameter[4][@type='long'] and parameter[5][@type='int']]"
		[Register ("onRecvVideoData", "([BIJJI)V", "GetOnRecvVideoData_arrayBIJJIHandler")]
		public virtual unsafe void OnRecvVideoData (byte[] p0, int p1, long p2, long p3, int p4)
		{
			// Creates the Java copy of the frame; the cost grows with the array length on each
			// call.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// Five slots: array, int, long, long, int, matching the signature string.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onRecvVideoData.([BIJJI)V", this, __args);
			} finally {
				if (p0 != null) {
					// Writes made in Java come back into p0 before the local reference is
					// released.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 reachable until all JNI work on it is done.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for requestKeyFrame, which takes one Java string.
		/// </summary>
		static Delegate cb_requestKeyFrame_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRequestKeyFrame_Ljava_lang_String_Handler ()
		{
			if (cb_requestKeyFrame_Ljava_lang_String_ == null)
				cb_requestKeyFrame_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RequestKeyFrame_Ljava_lang_String_);
			return cb_requestKeyFrame_Ljava_lang_String_;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_RequestKeyFrame_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the string argument without taking Java's reference; a Java null becomes a
			// null p0.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method so an override handles the request.
			__this.RequestKeyFrame (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='requestKeyFrame' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("requestKeyFrame", "(Ljava/lang/String;)V", "GetRequestKeyFrame_Ljava_lang_String_Handler")]
		public virtual unsafe void RequestKeyFrame (string p0)
		{
			// No GC.KeepAlive is needed here, since a .NET string carries no Java handle; only the
			// Java copy made here has to be released.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Virtual in Java, so a Java subclass override of requestKeyFrame runs if present.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("requestKeyFrame.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Released whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the one-argument overload sendNotifyEvent(int).
		/// </summary>
		static Delegate cb_sendNotifyEvent_I;
#pragma warning disable 0169
		static Delegate GetSendNotifyEvent_IHandler ()
		{
			if (cb_sendNotifyEvent_I == null)
				cb_sendNotifyEvent_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SendNotifyEvent_I);
			return cb_sendNotifyEvent_I;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_SendNotifyEvent_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java's int is passed straight to the virtual method; primitives need no conversion
			// or cleanup.
			__this.SendNotifyEvent (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='sendNotifyEvent' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("sendNotifyEvent", "(I)V", "GetSendNotifyEvent_IHandler")]
		public virtual unsafe void SendNotifyEvent (int p0)
		{
			// Only a primitive argument, so the call creates no local reference that would need
			// releasing afterwards.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int goes into a single slot matching (I)V.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendNotifyEvent.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the two-argument overload; both overloads share the Java name
		/// sendNotifyEvent, and the signature string chooses between (I)V and
		/// (ILjava/lang/String;)V.
		/// </summary>
		static Delegate cb_sendNotifyEvent_ILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSendNotifyEvent_ILjava_lang_String_Handler ()
		{
			if (cb_sendNotifyEvent_ILjava_lang_String_ == null)
				cb_sendNotifyEvent_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_SendNotifyEvent_ILjava_lang_String_);
			return cb_sendNotifyEvent_ILjava_lang_String_;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_SendNotifyEvent_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the string argument; the int needs no conversion.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Overload resolution on (int, string) reaches the two-argument virtual method, so its
			// override runs, not the single-argument one.
			__this.SendNotifyEvent (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='sendNotifyEvent' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("sendNotifyEvent", "(ILjava/lang/String;)V", "GetSendNotifyEvent_ILjava_lang_String_Handler")]
		public virtual unsafe void SendNotifyEvent (int p0, string p1)
		{
			// Makes the Java string for p1 before filling the slots; a null p1 becomes a Java
			// null.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot order follows the signature: int first, then the string reference.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendNotifyEvent.(ILjava/lang/String;)V", this, __args);
			} finally {
				// The string's local reference is deleted in finally even if the call throws.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Delegate cache for setHeaders, whose Java parameter is declared as Map rather than
		/// HashMap.
		/// </summary>
		static Delegate cb_setHeaders_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetSetHeaders_Ljava_util_Map_Handler ()
		{
			if (cb_setHeaders_Ljava_util_Map_ == null)
				cb_setHeaders_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetHeaders_Ljava_util_Map_);
			return cb_setHeaders_Ljava_util_Map_;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_SetHeaders_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps Java's map without copying its entries or taking its reference.
			global::System.Collections.Generic.IDictionary<string, string> p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetHeaders (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='setHeaders' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("setHeaders", "(Ljava/util/Map;)V", "GetSetHeaders_Ljava_util_Map_Handler")]
		public virtual unsafe void SetHeaders (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Converts the dictionary to a Java map local reference for the call.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The signature names java/util/Map, unlike onRecvMetaData, which names HashMap.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setHeaders.(Ljava/util/Map;)V", this, __args);
			} finally {
				// The map reference is released and p0 kept alive until after the call.
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for setOriginUrl, one string argument.
		/// </summary>
		static Delegate cb_setOriginUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetOriginUrl_Ljava_lang_String_Handler ()
		{
			if (cb_setOriginUrl_Ljava_lang_String_ == null)
				cb_setOriginUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOriginUrl_Ljava_lang_String_);
			return cb_setOriginUrl_Ljava_lang_String_;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_SetOriginUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A Java null arrives as a null p0.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method so an override receives the URL.
			__this.SetOriginUrl (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='setOriginUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setOriginUrl", "(Ljava/lang/String;)V", "GetSetOriginUrl_Ljava_lang_String_Handler")]
		public virtual unsafe void SetOriginUrl (string p0)
		{
			// Java copy of the URL for the call; released in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOriginUrl.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setUserID, one string argument.
		/// </summary>
		static Delegate cb_setUserID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetUserID_Ljava_lang_String_Handler ()
		{
			if (cb_setUserID_Ljava_lang_String_ == null)
				cb_setUserID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetUserID_Ljava_lang_String_);
			return cb_setUserID_Ljava_lang_String_;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void n_SetUserID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the string without touching Java's reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetUserID (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='setUserID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setUserID", "(Ljava/lang/String;)V", "GetSetUserID_Ljava_lang_String_Handler")]
		public virtual unsafe void SetUserID (string p0)
		{
			// Creates the Java string; a null p0 becomes a Java null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setUserID.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Released whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Reads and writes the Java field mApplicationContext directly rather than through a
		/// method, so there is no virtual dispatch and no override hook, and every access crosses
		/// JNI.
		/// </summary>
		protected global::Android.Content.Context MApplicationContext {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='mApplicationContext']"
			[Register ("mApplicationContext")]
			get {
				// GetObject with TransferLocalRef returns the existing managed peer for the
				// context if there is one, otherwise a new wrapper, and releases the local
				// reference from the field read.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceFields.GetObjectValue ("mApplicationContext.Landroid/content/Context;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Gets a local reference to value's Java object, which is stored into the field
				// and then released; a null value clears the field.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mApplicationContext.Landroid/content/Context;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Boolean Java field mEnableMessage, read and written by name and type Z with no method
		/// call in between.
		/// </summary>
		protected bool MEnableMessage {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='mEnableMessage']"
			[Register ("mEnableMessage")]
			get {
				// Each read fetches the current Java value; nothing is cached on the .NET side.
				bool __v = _members.InstanceFields.GetBooleanValue ("mEnableMessage.Z", this);
				return __v;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("mEnableMessage.Z", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Boolean Java field mEnableMetaData, accessed the same way as MEnableMessage.
		/// </summary>
		protected bool MEnableMetaData {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='mEnableMetaData']"
			[Register ("mEnableMetaData")]
			get {
				// The field is looked up as "mEnableMetaData.Z"; a wrong type letter would fail
				// the lookup at run time.
				bool __v = _members.InstanceFields.GetBooleanValue ("mEnableMetaData.Z", this);
				return __v;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("mEnableMetaData.Z", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// The Java field mFlvSessionKey itself; FlvSessionKey above goes through Java getter and
		/// setter methods instead, and whether those use this field is decided in Java.
		/// </summary>
		protected string MFlvSessionKey {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='mFlvSessionKey']"
			[Register ("mFlvSessionKey")]
			get {
				// The string is copied out of Java and its local reference released; a null field
				// gives null.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("mFlvSessionKey.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Makes a Java string for the field store; a null value stores a Java null.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("mFlvSessionKey.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The Java Map field mHeaders exposed as a non-generic IDictionary, unlike the
		/// string-typed dictionaries of the method parameters.
		/// </summary>
		protected global::System.Collections.IDictionary MHeaders {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='mHeaders']"
			[Register ("mHeaders")]
			get {
				// Wraps the map read from the field, taking over the local reference returned by
				// the read.
				return global::Android.Runtime.JavaDictionary.FromJniHandle (_members.InstanceFields.GetObjectValue ("mHeaders.Ljava/util/Map;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Converts value to a Java map reference for the store; the reference is released
				// afterwards, while the field keeps the map.
				IntPtr native_value = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mHeaders.Ljava/util/Map;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Boolean Java field mIsRunning, read and written directly; writing it here changes Java's
		/// flag without going through StartDownload or StopDownload.
		/// </summary>
		protected bool MIsRunning {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='mIsRunning']"
			[Register ("mIsRunning")]
			get {
				// Reads the live Java value on every access.
				bool __v = _members.InstanceFields.GetBooleanValue ("mIsRunning.Z", this);
				return __v;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("mIsRunning.Z", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// The Java field mOriginUrl, accessed directly; SetOriginUrl goes through a Java method
		/// instead, which may apply its own handling.
		/// </summary>
		protected string MOriginUrl {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='mOriginUrl']"
			[Register ("mOriginUrl")]
			get {
				// Copies the field's string out and releases the local reference.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("mOriginUrl.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A null value stores a Java null in the field.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("mOriginUrl.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The Java field mUserID, accessed directly; SetUserID goes through the Java method
		/// instead.
		/// </summary>
		protected string MUserID {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='mUserID']"
			[Register ("mUserID")]
			get {
				// A null field comes back as null.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("mUserID.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Java copy of value for the store, released after the field is set.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("mUserID.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Public Java int field connectRetryInterval; no range check is made on this side, so any
		/// int, including zero or a negative number, is stored as given.
		/// </summary>
		public int ConnectRetryInterval {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='connectRetryInterval']"
			[Register ("connectRetryInterval")]
			get {
				// Reads the field as a 32-bit int ("I").
				int __v = _members.InstanceFields.GetInt32Value ("connectRetryInterval.I", this);
				return __v;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("connectRetryInterval.I", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Public Java int field connectRetryLimit, stored as given without checks here.
		/// </summary>
		public int ConnectRetryLimit {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='connectRetryLimit']"
			[Register ("connectRetryLimit")]
			get {
				// Every read returns Java's current value, so a change made in Java is seen on the
				// next read.
				int __v = _members.InstanceFields.GetInt32Value ("connectRetryLimit.I", this);
				return __v;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("connectRetryLimit.I", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Public Java int field connectRetryTimes; it can be written from .NET as well as from
		/// Java, and neither side is synchronized with the other here.
		/// </summary>
		public int ConnectRetryTimes {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/field[@name='connectRetryTimes']"
			[Register ("connectRetryTimes")]
			get {
				// Reads the field as a 32-bit int.
				int __v = _members.InstanceFields.GetInt32Value ("connectRetryTimes.I", this);
				return __v;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("connectRetryTimes.I", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for startDownload, signature (Ljava/util/Vector;ZZZZ)V: a Vector followed
		/// by four booleans.
		/// </summary>
		static Delegate cb_startDownload_Ljava_util_Vector_ZZZZ;
#pragma warning disable 0169
		static Delegate GetStartDownload_Ljava_util_Vector_ZZZZHandler ()
		{
			// The delegate type lists one reference and four booleans after env and this, matching
			// n_StartDownload_Ljava_util_Vector_ZZZZ.
			if (cb_startDownload_Ljava_util_Vector_ZZZZ == null)
				cb_startDownload_Ljava_util_Vector_ZZZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZZZZ_V) n_StartDownload_Ljava_util_Vector_ZZZZ);
			return cb_startDownload_Ljava_util_Vector_ZZZZ;
		}

		/// <summary>
		/// Java's only way into the abstract StartDownload: Java calls to startDownload on a
		/// managed subclass arrive here.
		/// </summary>
		static void n_StartDownload_Ljava_util_Vector_ZZZZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, bool p2, bool p3, bool p4)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java Vector as a Java.Util.Vector peer without copying its elements, so
			// the override reads Java's own list.
			global::Java.Util.Vector p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Vector> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the abstract method, so the subclass's implementation always receives the
			// call; there is no .NET base body to fall back on.
			__this.StartDownload (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for stopDownload, which takes no arguments.
		/// </summary>
		static Delegate cb_stopDownload;
#pragma warning disable 0169
		static Delegate GetStopDownloadHandler ()
		{
			if (cb_stopDownload == null)
				cb_stopDownload = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopDownload);
			return cb_stopDownload;
		}

		/// <summary>
		/// Java calls to stopDownload on a managed subclass arrive here.
		/// </summary>
		static void n_StopDownload (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Network.TXIStreamDownloader __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Network.TXIStreamDownloader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the subclass's StopDownload; like StartDownload it is abstract, so the
			// concrete subclass provides the only body.
			__this.StopDownload ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='startDownload' and count(parameter)=5 and parameter[1][@type='java.util.Vector'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean']]"
		[Register ("startDownload", "(Ljava/util/Vector;ZZZZ)V", "GetStartDownload_Ljava_util_Vector_ZZZZHandler")]
		public abstract void StartDownload (global::Java.Util.Vector p0, bool p1, bool p2, bool p3, bool p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='stopDownload' and count(parameter)=0]"
		[Register ("stopDownload", "()V", "GetStopDownloadHandler")]
		public abstract void StopDownload ();
	}
}
