/*
 * Binds a Java class to a managed type, so C# code can call its instance methods through JNI and
 * Java can call back into managed overrides of them. Each bound method has four parts: a cached
 * delegate field, a handler that creates that delegate once, a static n_ callback that Java
 * reaches when the managed type overrides the method, and a public virtual method. The public
 * method packs its arguments into a stack buffer and invokes the Java method through the shared
 * _members cache. Every bound method except SmartPlayerOpen returns the Java method's int result
 * unchanged, and nothing here checks or interprets it. String, array and object arguments become
 * JNI references before each call and are released or kept alive afterwards.
 */
using System;
using System.Text;
using Android.Runtime;
using Com.Eventhandle;
using Java.Interop;
using Java.Lang;

namespace Com.Ixnovel.Smartplayer
{
	/// <summary>
	/// DoNotGenerateAcw tells the build not to generate a Java callable wrapper for this type, so
	/// the Java class named here must already exist at runtime. The name must match the one given
	/// to _members and the one implied by every method key string below.
	/// </summary>
	[Register ("com/ixnovel/smartplayer/SmartPlayerJniV2", DoNotGenerateAcw = true)]
	public class SmartPlayerJniV2 : global::Java.Lang.Object
	{
		/// <summary>
		/// Caches JNI class and method lookups for "com/ixnovel/smartplayer/SmartPlayerJniV2". This
		/// name must match the Register attribute on the type, and each method key below is looked
		/// up through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixnovel/smartplayer/SmartPlayerJniV2", typeof (SmartPlayerJniV2));

		/// <summary>
		/// Returns the JNI class reference held by the _members cache. The cache owns this handle,
		/// so callers should not release it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the same member cache this class uses, so base-class
		/// calls resolve against the registered Java class.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle the runtime compares against when it decides between
		/// virtual and non-virtual calls for subclasses. It returns the same handle as class_ref.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// This is the managed counterpart of ThresholdClass. Both come from _members, so they
		/// change together if the registered name or type changes.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance instead of creating one. The runtime uses this
		/// constructor when a Java reference must appear as a managed object, and transfer says
		/// whether the wrapper takes over the reference or leaves it with the caller.
		/// </summary>
		protected SmartPlayerJniV2 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java instance through its no-argument constructor and binds this managed
		/// object to it, in three ordered steps: start, set handle, finish.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe SmartPlayerJniV2 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";
			// A non-zero Handle means a Java object is already attached, for example when the
			// runtime builds a managed peer for an instance Java created. In that case the
			// constructor returns without creating another.
			if (Handle != IntPtr.Zero)
				return;
			// Passing GetType() rather than the declared type lets a managed subclass be created
			// as its own Java class. The result is a local reference that is not yet owned by this
			// wrapper.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// TransferLocalRef makes the wrapper take ownership of the local reference, so it must
			// not be deleted here. This must run before FinishCreateInstance, which completes
			// construction on this object's handle.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction for the handle set above. The constructor has no arguments,
			// so null is passed for the argument buffer.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Cached marshalling delegate for SetSmartPlayerEventCallbackV2. It stays null until the
		/// runtime first asks for the handler, and after that the same delegate is reused.
		/// </summary>
		static Delegate cb_SetSmartPlayerEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_;
		/// <summary>
		/// The Register attribute on SetSmartPlayerEventCallbackV2 names this method as its
		/// connector, and the runtime calls it to get the native entry point when Java must reach a
		/// managed override. JNINativeWrapper.CreateDelegate wraps the callback so managed
		/// exceptions are caught at the JNI boundary rather than unwinding through Java frames.
		/// </summary>
		static Delegate GetSetSmartPlayerEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_Handler ()
		{
			if (cb_SetSmartPlayerEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_ == null)
				cb_SetSmartPlayerEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SetSmartPlayerEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_));
			return cb_SetSmartPlayerEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_;
		}

		/// <summary>
		/// Runs when Java calls this method on an object whose managed peer overrides it. Both
		/// references belong to the caller's JNI frame, so they are wrapped with DoNotTransfer and
		/// left for Java to release.
		/// </summary>
		static int n_SetSmartPlayerEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java argument is looked up as a managed INTSmartEventCallbackV2 wrapper. A Java
			// null yields a null p1, which the override must handle.
			var p1 = global::Java.Lang.Object.GetObject<Com.Eventhandle.INTSmartEventCallbackV2> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Dispatches through the virtual method, so a managed override receives the call, and
			// its int result is returned to Java.
			return __this.SetSmartPlayerEventCallbackV2 (p0, p1);
		}

		/// <summary>
		/// Registers the Java name and the signature (long, NTSmartEventCallbackV2) returning int.
		/// The same name and signature appear in the key string below, and the two must stay
		/// identical or the method lookup fails.
		/// </summary>
		[Register ("SetSmartPlayerEventCallbackV2", "(JLcom/eventhandle/NTSmartEventCallbackV2;)I", "GetSetSmartPlayerEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_Handler")]
		public virtual unsafe int SetSmartPlayerEventCallbackV2 (long p0, Com.Eventhandle.INTSmartEventCallbackV2 p1)
		{
			try {
				// The first slot is written through the pointer and the second by index. Both
				// address the same two-element stack buffer, which holds the long and the callback
				// handle.
				var __args = stackalloc JniArgumentValue [2];
                *__args = new JniArgumentValue(p0);
                // p1 must be null or derive from Java.Lang.Object, because the cast throws
                // InvalidCastException for any other implementation of the interface. A null p1
                // reaches Java as a null reference.
                __args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The key joins the Java method name and its JNI signature, and _members caches
				// the resolved method on first use. The invoke chooses between a virtual and a
				// non-virtual JNI call from the instance's managed type, so a managed override
				// that calls base reaches the Java method rather than itself.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetSmartPlayerEventCallbackV2.(JLcom/eventhandle/NTSmartEventCallbackV2;)I", this, __args);
				return __rm;
			} finally {
				// Keeps the managed wrapper of p1 reachable until the Java call returns. Without
				// it the wrapper could be collected during the call and its handle released while
				// Java still reads it.
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SetSmartPlayerVideoHWDecoder_JI;
		static Delegate GetSetSmartPlayerVideoHWDecoder_JIHandler ()
		{
			if (cb_SetSmartPlayerVideoHWDecoder_JI == null)
				cb_SetSmartPlayerVideoHWDecoder_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SetSmartPlayerVideoHWDecoder_JI));
			return cb_SetSmartPlayerVideoHWDecoder_JI;
		}

		/// <summary>
		/// Callback for two primitive arguments: the long and the int arrive as plain values, so
		/// nothing needs converting or releasing before the override runs.
		/// </summary>
		static int n_SetSmartPlayerVideoHWDecoder_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetSmartPlayerVideoHWDecoder (p0, p1);
		}

		[Register ("SetSmartPlayerVideoHWDecoder", "(JI)I", "GetSetSmartPlayerVideoHWDecoder_JIHandler")]
		public virtual unsafe int SetSmartPlayerVideoHWDecoder (long p0, int p1)
		{
			// The two-slot buffer lives on the stack only for this call, which is enough because
			// JNI reads the values during the invoke.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SetSmartPlayerVideoHWDecoder.(JI)I", this, __args);
		}

		static Delegate cb_SetSmartPlayerVideoHevcHWDecoder_JI;
		static Delegate GetSetSmartPlayerVideoHevcHWDecoder_JIHandler ()
		{
			// Same lazy creation as the other handlers. The delegate is built on the first request
			// and the cached one is returned afterwards.
			if (cb_SetSmartPlayerVideoHevcHWDecoder_JI == null)
				cb_SetSmartPlayerVideoHevcHWDecoder_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SetSmartPlayerVideoHevcHWDecoder_JI));
			return cb_SetSmartPlayerVideoHevcHWDecoder_JI;
		}

		static int n_SetSmartPlayerVideoHevcHWDecoder_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetSmartPlayerVideoHevcHWDecoder (p0, p1);
		}

		/// <summary>
		/// Same shape and signature as SetSmartPlayerVideoHWDecoder but bound to a different Java
		/// method. Only the name in the Register attribute and in the key string tells them apart,
		/// so both must change together when one does.
		/// </summary>
		[Register ("SetSmartPlayerVideoHevcHWDecoder", "(JI)I", "GetSetSmartPlayerVideoHevcHWDecoder_JIHandler")]
		public virtual unsafe int SetSmartPlayerVideoHevcHWDecoder (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SetSmartPlayerVideoHevcHWDecoder.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerClose_J;
		static Delegate GetSmartPlayerClose_JHandler ()
		{
			if (cb_SmartPlayerClose_J == null)
				cb_SmartPlayerClose_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_I (n_SmartPlayerClose_J));
			return cb_SmartPlayerClose_J;
		}

		/// <summary>
		/// One-argument callback: only the long crosses into managed code, and the override's int
		/// result goes back to Java.
		/// </summary>
		static int n_SmartPlayerClose_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerClose (p0);
		}

		[Register ("SmartPlayerClose", "(J)I", "GetSmartPlayerClose_JHandler")]
		public virtual unsafe int SmartPlayerClose (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerClose.(J)I", this, __args);
		}

		static Delegate cb_SmartPlayerCreateFileDirectory_Ljava_lang_String_;
		static Delegate GetSmartPlayerCreateFileDirectory_Ljava_lang_String_Handler ()
		{
			if (cb_SmartPlayerCreateFileDirectory_Ljava_lang_String_ == null)
				cb_SmartPlayerCreateFileDirectory_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_I (n_SmartPlayerCreateFileDirectory_Ljava_lang_String_));
			return cb_SmartPlayerCreateFileDirectory_Ljava_lang_String_;
		}

		/// <summary>
		/// JNIEnv.GetString copies the Java string into a managed string, and DoNotTransfer leaves
		/// the local reference to the Java caller.
		/// </summary>
		static int n_SmartPlayerCreateFileDirectory_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerCreateFileDirectory (p0);
		}

		/// <summary>
		/// Unlike most methods here, this one takes no long. Its only argument is a string, per the
		/// signature (Ljava/lang/String;)I.
		/// </summary>
		[Register ("SmartPlayerCreateFileDirectory", "(Ljava/lang/String;)I", "GetSmartPlayerCreateFileDirectory_Ljava_lang_String_Handler")]
		public virtual unsafe int SmartPlayerCreateFileDirectory (string p0)
		{
			// NewString creates a Java copy of p0 as a local reference. It is created before the
			// try, so the finally only ever deletes a reference that was actually made.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerCreateFileDirectory.(Ljava/lang/String;)I", this, __args);
			} finally {
				// Deleting the local reference right after the call keeps the thread's local
				// reference table from growing when a managed thread calls this repeatedly without
				// returning to Java.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_SmartPlayerOpen_Ljava_lang_Object_;
		static Delegate GetSmartPlayerOpen_Ljava_lang_Object_Handler ()
		{
			if (cb_SmartPlayerOpen_Ljava_lang_Object_ == null)
				cb_SmartPlayerOpen_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_J (n_SmartPlayerOpen_Ljava_lang_Object_));
			return cb_SmartPlayerOpen_Ljava_lang_Object_;
		}

		/// <summary>
		/// This is the only callback here that returns a long to Java, matching the J return type
		/// of the bound method.
		/// </summary>
		static long n_SmartPlayerOpen_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The parameter is typed as java.lang.Object, so it arrives as a plain
			// Java.Lang.Object wrapper. An override that needs a specific type must check or
			// convert it itself.
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerOpen (p0);
		}

		/// <summary>
		/// Signature (Ljava/lang/Object;)J makes this the only bound method that returns a long,
		/// read with InvokeVirtualInt64Method. It accepts any Java object and applies no type
		/// check.
		/// </summary>
		[Register ("SmartPlayerOpen", "(Ljava/lang/Object;)J", "GetSmartPlayerOpen_Ljava_lang_Object_Handler")]
		public virtual unsafe long SmartPlayerOpen (global::Java.Lang.Object p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 becomes a Java null reference instead of throwing here.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				return _members.InstanceMethods.InvokeVirtualInt64Method ("SmartPlayerOpen.(Ljava/lang/Object;)J", this, __args);
			} finally {
				// Keeps p0's wrapper alive across the Java call, so its handle stays valid until
				// the method returns.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_SmartPlayerSaveCurImage_JLjava_lang_String_;
		static Delegate GetSmartPlayerSaveCurImage_JLjava_lang_String_Handler ()
		{
			if (cb_SmartPlayerSaveCurImage_JLjava_lang_String_ == null)
				cb_SmartPlayerSaveCurImage_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSaveCurImage_JLjava_lang_String_));
			return cb_SmartPlayerSaveCurImage_JLjava_lang_String_;
		}

		/// <summary>
		/// Callback with a long and a string. The string is copied into managed memory before the
		/// override runs.
		/// </summary>
		static int n_SmartPlayerSaveCurImage_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSaveCurImage (p0, p1);
		}

		[Register ("SmartPlayerSaveCurImage", "(JLjava/lang/String;)I", "GetSmartPlayerSaveCurImage_JLjava_lang_String_Handler")]
		public virtual unsafe int SmartPlayerSaveCurImage (long p0, string p1)
		{
			// The Java copy of p1 is created outside the try, so the finally deletes it whether
			// the invoke returns or throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSaveCurImage.(JLjava/lang/String;)I", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_SmartPlayerSaveImageFlag_JI;
		static Delegate GetSmartPlayerSaveImageFlag_JIHandler ()
		{
			if (cb_SmartPlayerSaveImageFlag_JI == null)
				cb_SmartPlayerSaveImageFlag_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSaveImageFlag_JI));
			return cb_SmartPlayerSaveImageFlag_JI;
		}

		static int n_SmartPlayerSaveImageFlag_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSaveImageFlag (p0, p1);
		}

		/// <summary>
		/// Forwards the long and int unchanged. Managed code applies no range check, so the
		/// accepted values are whatever the Java method takes.
		/// </summary>
		[Register ("SmartPlayerSaveImageFlag", "(JI)I", "GetSmartPlayerSaveImageFlag_JIHandler")]
		public virtual unsafe int SmartPlayerSaveImageFlag (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSaveImageFlag.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetAudioDataCallback_JLjava_lang_Object_;
		static Delegate GetSmartPlayerSetAudioDataCallback_JLjava_lang_Object_Handler ()
		{
			if (cb_SmartPlayerSetAudioDataCallback_JLjava_lang_Object_ == null)
				cb_SmartPlayerSetAudioDataCallback_JLjava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetAudioDataCallback_JLjava_lang_Object_));
			return cb_SmartPlayerSetAudioDataCallback_JLjava_lang_Object_;
		}

		/// <summary>
		/// Object-argument callback: the Java object is wrapped without taking ownership, and a
		/// Java null becomes a null p1.
		/// </summary>
		static int n_SmartPlayerSetAudioDataCallback_JLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetAudioDataCallback (p0, p1);
		}

		/// <summary>
		/// Takes any Java.Lang.Object as the second argument. Nothing here checks its Java type, so
		/// a mismatch is left to the Java side.
		/// </summary>
		[Register ("SmartPlayerSetAudioDataCallback", "(JLjava/lang/Object;)I", "GetSmartPlayerSetAudioDataCallback_JLjava_lang_Object_Handler")]
		public virtual unsafe int SmartPlayerSetAudioDataCallback (long p0, global::Java.Lang.Object p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// A null p1 is sent as a null reference. A non-null p1 passes its current handle,
				// which stays valid because of the KeepAlive below.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetAudioDataCallback.(JLjava/lang/Object;)I", this, __args);
			} finally {
				// Prevents p1's wrapper from being finalized before InvokeVirtualInt32Method
				// returns.
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerSetAudioOutputType_JI;
		static Delegate GetSmartPlayerSetAudioOutputType_JIHandler ()
		{
			if (cb_SmartPlayerSetAudioOutputType_JI == null)
				cb_SmartPlayerSetAudioOutputType_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetAudioOutputType_JI));
			return cb_SmartPlayerSetAudioOutputType_JI;
		}

		static int n_SmartPlayerSetAudioOutputType_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetAudioOutputType (p0, p1);
		}

		/// <summary>
		/// Signature (JI)I. The int is passed exactly as given, and no mapping or validation
		/// happens in managed code.
		/// </summary>
		[Register ("SmartPlayerSetAudioOutputType", "(JI)I", "GetSmartPlayerSetAudioOutputType_JIHandler")]
		public virtual unsafe int SmartPlayerSetAudioOutputType (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetAudioOutputType.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetAudioVolume_JI;
		static Delegate GetSmartPlayerSetAudioVolume_JIHandler ()
		{
			if (cb_SmartPlayerSetAudioVolume_JI == null)
				cb_SmartPlayerSetAudioVolume_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetAudioVolume_JI));
			return cb_SmartPlayerSetAudioVolume_JI;
		}

		static int n_SmartPlayerSetAudioVolume_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetAudioVolume (p0, p1);
		}

		[Register ("SmartPlayerSetAudioVolume", "(JI)I", "GetSmartPlayerSetAudioVolume_JIHandler")]
		public virtual unsafe int SmartPlayerSetAudioVolume (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetAudioVolume.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetBuffer_JI;
		static Delegate GetSmartPlayerSetBuffer_JIHandler ()
		{
			if (cb_SmartPlayerSetBuffer_JI == null)
				cb_SmartPlayerSetBuffer_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetBuffer_JI));
			return cb_SmartPlayerSetBuffer_JI;
		}

		static int n_SmartPlayerSetBuffer_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetBuffer (p0, p1);
		}

		[Register ("SmartPlayerSetBuffer", "(JI)I", "GetSmartPlayerSetBuffer_JIHandler")]
		public virtual unsafe int SmartPlayerSetBuffer (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetBuffer.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetDecryptionIV_JarrayBI;
		static Delegate GetSmartPlayerSetDecryptionIV_JarrayBIHandler ()
		{
			if (cb_SmartPlayerSetDecryptionIV_JarrayBI == null)
				cb_SmartPlayerSetDecryptionIV_JarrayBI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJLI_I (n_SmartPlayerSetDecryptionIV_JarrayBI));
			return cb_SmartPlayerSetDecryptionIV_JarrayBI;
		}

		/// <summary>
		/// Array callback: the Java byte array is copied into a new managed array before the
		/// override runs.
		/// </summary>
		static int n_SmartPlayerSetDecryptionIV_JarrayBI (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray returns a managed copy, not a view of the Java array, and a Java null gives
			// a null p1.
			var p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.SmartPlayerSetDecryptionIV (p0, p1, p2);
			// After the override returns, the managed array is copied back into the Java array, so
			// bytes changed in managed code reach the Java caller. When p1 is null, this step is
			// skipped.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		[Register ("SmartPlayerSetDecryptionIV", "(J[BI)I", "GetSmartPlayerSetDecryptionIV_JarrayBIHandler")]
		public virtual unsafe int SmartPlayerSetDecryptionIV (long p0, byte[] p1, int p2)
		{
			// NewArray allocates a Java byte array and copies p1 into it, so Java works on a copy
			// rather than on the managed buffer.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetDecryptionIV.(J[BI)I", this, __args);
			} finally {
				// Whether the call returns or throws, the Java array is copied back into p1 so any
				// bytes Java wrote become visible to the caller, and then its local reference is
				// deleted. For a null p1, both steps are skipped.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the copy-back above has finished.
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerSetExternalAudioOutput_JLjava_lang_Object_;
		static Delegate GetSmartPlayerSetExternalAudioOutput_JLjava_lang_Object_Handler ()
		{
			if (cb_SmartPlayerSetExternalAudioOutput_JLjava_lang_Object_ == null)
				cb_SmartPlayerSetExternalAudioOutput_JLjava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetExternalAudioOutput_JLjava_lang_Object_));
			return cb_SmartPlayerSetExternalAudioOutput_JLjava_lang_Object_;
		}

		/// <summary>
		/// Wraps the Java object argument without taking ownership before handing it to the managed
		/// override.
		/// </summary>
		static int n_SmartPlayerSetExternalAudioOutput_JLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetExternalAudioOutput (p0, p1);
		}

		/// <summary>
		/// Object-argument forwarder with the same handling as SmartPlayerSetAudioDataCallback:
		/// null becomes a Java null, and the wrapper is kept alive through the call.
		/// </summary>
		[Register ("SmartPlayerSetExternalAudioOutput", "(JLjava/lang/Object;)I", "GetSmartPlayerSetExternalAudioOutput_JLjava_lang_Object_Handler")]
		public virtual unsafe int SmartPlayerSetExternalAudioOutput (long p0, global::Java.Lang.Object p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetExternalAudioOutput.(JLjava/lang/Object;)I", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerSetExternalRender_JLjava_lang_Object_;
		static Delegate GetSmartPlayerSetExternalRender_JLjava_lang_Object_Handler ()
		{
			if (cb_SmartPlayerSetExternalRender_JLjava_lang_Object_ == null)
				cb_SmartPlayerSetExternalRender_JLjava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetExternalRender_JLjava_lang_Object_));
			return cb_SmartPlayerSetExternalRender_JLjava_lang_Object_;
		}

		static int n_SmartPlayerSetExternalRender_JLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetExternalRender (p0, p1);
		}

		/// <summary>
		/// Signature (JLjava/lang/Object;)I. The second argument is any Java object passed by
		/// handle, and its type is not checked here.
		/// </summary>
		[Register ("SmartPlayerSetExternalRender", "(JLjava/lang/Object;)I", "GetSmartPlayerSetExternalRender_JLjava_lang_Object_Handler")]
		public virtual unsafe int SmartPlayerSetExternalRender (long p0, global::Java.Lang.Object p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetExternalRender.(JLjava/lang/Object;)I", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerSetFastStartup_JI;
		static Delegate GetSmartPlayerSetFastStartup_JIHandler ()
		{
			if (cb_SmartPlayerSetFastStartup_JI == null)
				cb_SmartPlayerSetFastStartup_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetFastStartup_JI));
			return cb_SmartPlayerSetFastStartup_JI;
		}

		static int n_SmartPlayerSetFastStartup_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetFastStartup (p0, p1);
		}

		/// <summary>
		/// Primitive forwarder: the long and int go through unchanged, and the int result comes
		/// back unchanged.
		/// </summary>
		[Register ("SmartPlayerSetFastStartup", "(JI)I", "GetSmartPlayerSetFastStartup_JIHandler")]
		public virtual unsafe int SmartPlayerSetFastStartup (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetFastStartup.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetFlipHorizontal_JI;
		static Delegate GetSmartPlayerSetFlipHorizontal_JIHandler ()
		{
			if (cb_SmartPlayerSetFlipHorizontal_JI == null)
				cb_SmartPlayerSetFlipHorizontal_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetFlipHorizontal_JI));
			return cb_SmartPlayerSetFlipHorizontal_JI;
		}

		static int n_SmartPlayerSetFlipHorizontal_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetFlipHorizontal (p0, p1);
		}

		/// <summary>
		/// Signature (JI)I, with no reference cleanup needed because both arguments are primitives.
		/// </summary>
		[Register ("SmartPlayerSetFlipHorizontal", "(JI)I", "GetSmartPlayerSetFlipHorizontal_JIHandler")]
		public virtual unsafe int SmartPlayerSetFlipHorizontal (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetFlipHorizontal.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetFlipVertical_JI;
		static Delegate GetSmartPlayerSetFlipVertical_JIHandler ()
		{
			if (cb_SmartPlayerSetFlipVertical_JI == null)
				cb_SmartPlayerSetFlipVertical_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetFlipVertical_JI));
			return cb_SmartPlayerSetFlipVertical_JI;
		}

		static int n_SmartPlayerSetFlipVertical_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetFlipVertical (p0, p1);
		}

		/// <summary>
		/// Mirrors SmartPlayerSetFlipHorizontal exactly except for the Java method name in the
		/// Register attribute and the key.
		/// </summary>
		[Register ("SmartPlayerSetFlipVertical", "(JI)I", "GetSmartPlayerSetFlipVertical_JIHandler")]
		public virtual unsafe int SmartPlayerSetFlipVertical (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetFlipVertical.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetHWRenderMode_JI;
		static Delegate GetSmartPlayerSetHWRenderMode_JIHandler ()
		{
			if (cb_SmartPlayerSetHWRenderMode_JI == null)
				cb_SmartPlayerSetHWRenderMode_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetHWRenderMode_JI));
			return cb_SmartPlayerSetHWRenderMode_JI;
		}

		static int n_SmartPlayerSetHWRenderMode_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetHWRenderMode (p0, p1);
		}

		/// <summary>
		/// Forwards two primitives and returns the Java int. A managed subclass may override it,
		/// and the n_ callback above routes Java calls to that override.
		/// </summary>
		[Register ("SmartPlayerSetHWRenderMode", "(JI)I", "GetSmartPlayerSetHWRenderMode_JIHandler")]
		public virtual unsafe int SmartPlayerSetHWRenderMode (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetHWRenderMode.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetKey_JarrayBI;
		static Delegate GetSmartPlayerSetKey_JarrayBIHandler ()
		{
			if (cb_SmartPlayerSetKey_JarrayBI == null)
				cb_SmartPlayerSetKey_JarrayBI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJLI_I (n_SmartPlayerSetKey_JarrayBI));
			return cb_SmartPlayerSetKey_JarrayBI;
		}

		/// <summary>
		/// Byte-array callback with the same copy-in and copy-back handling as
		/// n_SmartPlayerSetDecryptionIV_JarrayBI. Changes the override makes to p1 reach the Java
		/// array after it returns.
		/// </summary>
		static int n_SmartPlayerSetKey_JarrayBI (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.SmartPlayerSetKey (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// Signature (J[BI)I, identical in shape to SmartPlayerSetDecryptionIV. The array is copied
		/// to Java before the call and copied back after it.
		/// </summary>
		[Register ("SmartPlayerSetKey", "(J[BI)I", "GetSmartPlayerSetKey_JarrayBIHandler")]
		public virtual unsafe int SmartPlayerSetKey (long p0, byte[] p1, int p2)
		{
			// p1's contents are copied into a fresh Java array, and this local reference is the
			// one the finally later deletes.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetKey.(J[BI)I", this, __args);
			} finally {
				// The copy-back runs even when the invoke throws, so p1 always reflects what the
				// Java array held at the end. It is skipped for a null p1.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerSetLowLatencyMode_JI;
		static Delegate GetSmartPlayerSetLowLatencyMode_JIHandler ()
		{
			if (cb_SmartPlayerSetLowLatencyMode_JI == null)
				cb_SmartPlayerSetLowLatencyMode_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetLowLatencyMode_JI));
			return cb_SmartPlayerSetLowLatencyMode_JI;
		}

		static int n_SmartPlayerSetLowLatencyMode_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetLowLatencyMode (p0, p1);
		}

		[Register ("SmartPlayerSetLowLatencyMode", "(JI)I", "GetSmartPlayerSetLowLatencyMode_JIHandler")]
		public virtual unsafe int SmartPlayerSetLowLatencyMode (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetLowLatencyMode.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetMute_JI;
		static Delegate GetSmartPlayerSetMute_JIHandler ()
		{
			if (cb_SmartPlayerSetMute_JI == null)
				cb_SmartPlayerSetMute_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetMute_JI));
			return cb_SmartPlayerSetMute_JI;
		}

		static int n_SmartPlayerSetMute_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetMute (p0, p1);
		}

		/// <summary>
		/// The int argument is passed as is. If Java treats it as a flag, any non-zero value
		/// reaches Java unchanged, because no managed mapping is applied.
		/// </summary>
		[Register ("SmartPlayerSetMute", "(JI)I", "GetSmartPlayerSetMute_JIHandler")]
		public virtual unsafe int SmartPlayerSetMute (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetMute.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetOrientation_JI;
		static Delegate GetSmartPlayerSetOrientation_JIHandler ()
		{
			if (cb_SmartPlayerSetOrientation_JI == null)
				cb_SmartPlayerSetOrientation_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetOrientation_JI));
			return cb_SmartPlayerSetOrientation_JI;
		}

		static int n_SmartPlayerSetOrientation_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetOrientation (p0, p1);
		}

		/// <summary>
		/// Signature (JI)I. The int result is returned without interpretation.
		/// </summary>
		[Register ("SmartPlayerSetOrientation", "(JI)I", "GetSmartPlayerSetOrientation_JIHandler")]
		public virtual unsafe int SmartPlayerSetOrientation (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetOrientation.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetPullStreamAudioTranscodeAAC_JI;
		static Delegate GetSmartPlayerSetPullStreamAudioTranscodeAAC_JIHandler ()
		{
			if (cb_SmartPlayerSetPullStreamAudioTranscodeAAC_JI == null)
				cb_SmartPlayerSetPullStreamAudioTranscodeAAC_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetPullStreamAudioTranscodeAAC_JI));
			return cb_SmartPlayerSetPullStreamAudioTranscodeAAC_JI;
		}

		static int n_SmartPlayerSetPullStreamAudioTranscodeAAC_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetPullStreamAudioTranscodeAAC (p0, p1);
		}

		/// <summary>
		/// Primitive-only forwarder, so there is no try/finally and no KeepAlive.
		/// </summary>
		[Register ("SmartPlayerSetPullStreamAudioTranscodeAAC", "(JI)I", "GetSmartPlayerSetPullStreamAudioTranscodeAAC_JIHandler")]
		public virtual unsafe int SmartPlayerSetPullStreamAudioTranscodeAAC (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetPullStreamAudioTranscodeAAC.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRTSPAutoSwitchTcpUdp_JI;
		static Delegate GetSmartPlayerSetRTSPAutoSwitchTcpUdp_JIHandler ()
		{
			if (cb_SmartPlayerSetRTSPAutoSwitchTcpUdp_JI == null)
				cb_SmartPlayerSetRTSPAutoSwitchTcpUdp_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRTSPAutoSwitchTcpUdp_JI));
			return cb_SmartPlayerSetRTSPAutoSwitchTcpUdp_JI;
		}

		static int n_SmartPlayerSetRTSPAutoSwitchTcpUdp_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRTSPAutoSwitchTcpUdp (p0, p1);
		}

		/// <summary>
		/// Forwards a long and an int to the Java method of the same name and returns its int.
		/// </summary>
		[Register ("SmartPlayerSetRTSPAutoSwitchTcpUdp", "(JI)I", "GetSmartPlayerSetRTSPAutoSwitchTcpUdp_JIHandler")]
		public virtual unsafe int SmartPlayerSetRTSPAutoSwitchTcpUdp (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRTSPAutoSwitchTcpUdp.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRTSPTcpMode_JI;
		static Delegate GetSmartPlayerSetRTSPTcpMode_JIHandler ()
		{
			if (cb_SmartPlayerSetRTSPTcpMode_JI == null)
				cb_SmartPlayerSetRTSPTcpMode_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRTSPTcpMode_JI));
			return cb_SmartPlayerSetRTSPTcpMode_JI;
		}

		static int n_SmartPlayerSetRTSPTcpMode_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRTSPTcpMode (p0, p1);
		}

		[Register ("SmartPlayerSetRTSPTcpMode", "(JI)I", "GetSmartPlayerSetRTSPTcpMode_JIHandler")]
		public virtual unsafe int SmartPlayerSetRTSPTcpMode (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRTSPTcpMode.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRTSPTimeout_JI;
		static Delegate GetSmartPlayerSetRTSPTimeout_JIHandler ()
		{
			if (cb_SmartPlayerSetRTSPTimeout_JI == null)
				cb_SmartPlayerSetRTSPTimeout_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRTSPTimeout_JI));
			return cb_SmartPlayerSetRTSPTimeout_JI;
		}

		static int n_SmartPlayerSetRTSPTimeout_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRTSPTimeout (p0, p1);
		}

		/// <summary>
		/// The int is sent exactly as given. Any unit or range is defined by the Java method, not
		/// by this binding.
		/// </summary>
		[Register ("SmartPlayerSetRTSPTimeout", "(JI)I", "GetSmartPlayerSetRTSPTimeout_JIHandler")]
		public virtual unsafe int SmartPlayerSetRTSPTimeout (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRTSPTimeout.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRecorderAudio_JI;
		static Delegate GetSmartPlayerSetRecorderAudio_JIHandler ()
		{
			if (cb_SmartPlayerSetRecorderAudio_JI == null)
				cb_SmartPlayerSetRecorderAudio_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRecorderAudio_JI));
			return cb_SmartPlayerSetRecorderAudio_JI;
		}

		static int n_SmartPlayerSetRecorderAudio_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRecorderAudio (p0, p1);
		}

		/// <summary>
		/// Primitive forwarder returning the Java int result.
		/// </summary>
		[Register ("SmartPlayerSetRecorderAudio", "(JI)I", "GetSmartPlayerSetRecorderAudio_JIHandler")]
		public virtual unsafe int SmartPlayerSetRecorderAudio (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRecorderAudio.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRecorderAudioTranscodeAAC_JI;
		static Delegate GetSmartPlayerSetRecorderAudioTranscodeAAC_JIHandler ()
		{
			if (cb_SmartPlayerSetRecorderAudioTranscodeAAC_JI == null)
				cb_SmartPlayerSetRecorderAudioTranscodeAAC_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRecorderAudioTranscodeAAC_JI));
			return cb_SmartPlayerSetRecorderAudioTranscodeAAC_JI;
		}

		static int n_SmartPlayerSetRecorderAudioTranscodeAAC_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRecorderAudioTranscodeAAC (p0, p1);
		}

		/// <summary>
		/// Signature (JI)I. It is bound separately from SmartPlayerSetPullStreamAudioTranscodeAAC
		/// even though the shape is the same.
		/// </summary>
		[Register ("SmartPlayerSetRecorderAudioTranscodeAAC", "(JI)I", "GetSmartPlayerSetRecorderAudioTranscodeAAC_JIHandler")]
		public virtual unsafe int SmartPlayerSetRecorderAudioTranscodeAAC (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRecorderAudioTranscodeAAC.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRecorderDirectory_JLjava_lang_String_;
		static Delegate GetSmartPlayerSetRecorderDirectory_JLjava_lang_String_Handler ()
		{
			if (cb_SmartPlayerSetRecorderDirectory_JLjava_lang_String_ == null)
				cb_SmartPlayerSetRecorderDirectory_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetRecorderDirectory_JLjava_lang_String_));
			return cb_SmartPlayerSetRecorderDirectory_JLjava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string argument to a managed string before calling the override.
		/// </summary>
		static int n_SmartPlayerSetRecorderDirectory_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRecorderDirectory (p0, p1);
		}

		/// <summary>
		/// Signature (JLjava/lang/String;)I. The path string is converted to a Java local reference
		/// only for this call.
		/// </summary>
		[Register ("SmartPlayerSetRecorderDirectory", "(JLjava/lang/String;)I", "GetSmartPlayerSetRecorderDirectory_JLjava_lang_String_Handler")]
		public virtual unsafe int SmartPlayerSetRecorderDirectory (long p0, string p1)
		{
			// Creating the Java string before the try means a failure in NewString leaves nothing
			// for the finally to delete.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRecorderDirectory.(JLjava/lang/String;)I", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_SmartPlayerSetRecorderFileMaxSize_JI;
		static Delegate GetSmartPlayerSetRecorderFileMaxSize_JIHandler ()
		{
			if (cb_SmartPlayerSetRecorderFileMaxSize_JI == null)
				cb_SmartPlayerSetRecorderFileMaxSize_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRecorderFileMaxSize_JI));
			return cb_SmartPlayerSetRecorderFileMaxSize_JI;
		}

		static int n_SmartPlayerSetRecorderFileMaxSize_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRecorderFileMaxSize (p0, p1);
		}

		/// <summary>
		/// Forwards the int unchanged. No size arithmetic or limit checking happens in managed
		/// code.
		/// </summary>
		[Register ("SmartPlayerSetRecorderFileMaxSize", "(JI)I", "GetSmartPlayerSetRecorderFileMaxSize_JIHandler")]
		public virtual unsafe int SmartPlayerSetRecorderFileMaxSize (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRecorderFileMaxSize.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRecorderVideo_JI;
		static Delegate GetSmartPlayerSetRecorderVideo_JIHandler ()
		{
			if (cb_SmartPlayerSetRecorderVideo_JI == null)
				cb_SmartPlayerSetRecorderVideo_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRecorderVideo_JI));
			return cb_SmartPlayerSetRecorderVideo_JI;
		}

		static int n_SmartPlayerSetRecorderVideo_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRecorderVideo (p0, p1);
		}

		[Register ("SmartPlayerSetRecorderVideo", "(JI)I", "GetSmartPlayerSetRecorderVideo_JIHandler")]
		public virtual unsafe int SmartPlayerSetRecorderVideo (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRecorderVideo.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRenderScaleMode_JI;
		static Delegate GetSmartPlayerSetRenderScaleMode_JIHandler ()
		{
			if (cb_SmartPlayerSetRenderScaleMode_JI == null)
				cb_SmartPlayerSetRenderScaleMode_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRenderScaleMode_JI));
			return cb_SmartPlayerSetRenderScaleMode_JI;
		}

		static int n_SmartPlayerSetRenderScaleMode_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRenderScaleMode (p0, p1);
		}

		/// <summary>
		/// Primitive forwarder. Its int result is the Java method's return value.
		/// </summary>
		[Register ("SmartPlayerSetRenderScaleMode", "(JI)I", "GetSmartPlayerSetRenderScaleMode_JIHandler")]
		public virtual unsafe int SmartPlayerSetRenderScaleMode (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRenderScaleMode.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetReportDownloadSpeed_JII;
		static Delegate GetSmartPlayerSetReportDownloadSpeed_JIIHandler ()
		{
			if (cb_SmartPlayerSetReportDownloadSpeed_JII == null)
				cb_SmartPlayerSetReportDownloadSpeed_JII = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJII_I (n_SmartPlayerSetReportDownloadSpeed_JII));
			return cb_SmartPlayerSetReportDownloadSpeed_JII;
		}

		/// <summary>
		/// Callback for a long and two ints, all primitives, forwarded straight to the override.
		/// </summary>
		static int n_SmartPlayerSetReportDownloadSpeed_JII (IntPtr jnienv, IntPtr native__this, long p0, int p1, int p2)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetReportDownloadSpeed (p0, p1, p2);
		}

		[Register ("SmartPlayerSetReportDownloadSpeed", "(JII)I", "GetSmartPlayerSetReportDownloadSpeed_JIIHandler")]
		public virtual unsafe int SmartPlayerSetReportDownloadSpeed (long p0, int p1, int p2)
		{
			// Three slots, one per argument; index 1 and 2 carry the two ints in declaration
			// order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetReportDownloadSpeed.(JII)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetRotation_JI;
		static Delegate GetSmartPlayerSetRotation_JIHandler ()
		{
			if (cb_SmartPlayerSetRotation_JI == null)
				cb_SmartPlayerSetRotation_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetRotation_JI));
			return cb_SmartPlayerSetRotation_JI;
		}

		static int n_SmartPlayerSetRotation_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetRotation (p0, p1);
		}

		/// <summary>
		/// Signature (JI)I. The int is forwarded without any normalization in managed code.
		/// </summary>
		[Register ("SmartPlayerSetRotation", "(JI)I", "GetSmartPlayerSetRotation_JIHandler")]
		public virtual unsafe int SmartPlayerSetRotation (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetRotation.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_I;
		static Delegate GetSmartPlayerSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_IHandler ()
		{
			if (cb_SmartPlayerSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_I == null)
				cb_SmartPlayerSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLI_I (n_SmartPlayerSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_I));
			return cb_SmartPlayerSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback with two strings and an int, and no leading long. Both strings are copied into
		/// managed memory before the override runs.
		/// </summary>
		static int n_SmartPlayerSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetSDKClientKey (p0, p1, p2);
		}

		[Register ("SmartPlayerSetSDKClientKey", "(Ljava/lang/String;Ljava/lang/String;I)I", "GetSmartPlayerSetSDKClientKey_Ljava_lang_String_Ljava_lang_String_IHandler")]
		public virtual unsafe int SmartPlayerSetSDKClientKey (string p0, string p1, int p2)
		{
			// Two Java string copies are created as local references, one per argument, before the
			// try.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetSDKClientKey.(Ljava/lang/String;Ljava/lang/String;I)I", this, __args);
			} finally {
				// Both local references are deleted in the finally whether the invoke returns or
				// throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_SmartPlayerSetSEIDataCallback_JLjava_lang_Object_;
		static Delegate GetSmartPlayerSetSEIDataCallback_JLjava_lang_Object_Handler ()
		{
			if (cb_SmartPlayerSetSEIDataCallback_JLjava_lang_Object_ == null)
				cb_SmartPlayerSetSEIDataCallback_JLjava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetSEIDataCallback_JLjava_lang_Object_));
			return cb_SmartPlayerSetSEIDataCallback_JLjava_lang_Object_;
		}

		/// <summary>
		/// Wraps the Java object argument without taking ownership. A Java null gives a null p1.
		/// </summary>
		static int n_SmartPlayerSetSEIDataCallback_JLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetSEIDataCallback (p0, p1);
		}

		/// <summary>
		/// Object-argument forwarder. A null p1 becomes a Java null, and the wrapper is kept alive
		/// until the call returns.
		/// </summary>
		[Register ("SmartPlayerSetSEIDataCallback", "(JLjava/lang/Object;)I", "GetSmartPlayerSetSEIDataCallback_JLjava_lang_Object_Handler")]
		public virtual unsafe int SmartPlayerSetSEIDataCallback (long p0, global::Java.Lang.Object p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetSEIDataCallback.(JLjava/lang/Object;)I", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerSetSurface_JLjava_lang_Object_;
		static Delegate GetSmartPlayerSetSurface_JLjava_lang_Object_Handler ()
		{
			if (cb_SmartPlayerSetSurface_JLjava_lang_Object_ == null)
				cb_SmartPlayerSetSurface_JLjava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetSurface_JLjava_lang_Object_));
			return cb_SmartPlayerSetSurface_JLjava_lang_Object_;
		}

		/// <summary>
		/// The Java object arrives as a plain Java.Lang.Object wrapper. Any narrower type is up to
		/// the override to check.
		/// </summary>
		static int n_SmartPlayerSetSurface_JLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetSurface (p0, p1);
		}

		/// <summary>
		/// Signature (JLjava/lang/Object;)I. The second argument is declared as java.lang.Object,
		/// so any Java object can be passed.
		/// </summary>
		[Register ("SmartPlayerSetSurface", "(JLjava/lang/Object;)I", "GetSmartPlayerSetSurface_JLjava_lang_Object_Handler")]
		public virtual unsafe int SmartPlayerSetSurface (long p0, global::Java.Lang.Object p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// The current handle of p1 is read here. It must stay valid until the invoke ends,
				// which is why the finally keeps p1 alive.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetSurface.(JLjava/lang/Object;)I", this, __args);
			} finally {
				// Without this, p1's wrapper could be collected while Java still holds the handle
				// passed above.
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerSetSurfaceAntiAlias_JI;
		static Delegate GetSmartPlayerSetSurfaceAntiAlias_JIHandler ()
		{
			if (cb_SmartPlayerSetSurfaceAntiAlias_JI == null)
				cb_SmartPlayerSetSurfaceAntiAlias_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetSurfaceAntiAlias_JI));
			return cb_SmartPlayerSetSurfaceAntiAlias_JI;
		}

		static int n_SmartPlayerSetSurfaceAntiAlias_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetSurfaceAntiAlias (p0, p1);
		}

		/// <summary>
		/// Primitive forwarder for a long and an int, returning the Java int.
		/// </summary>
		[Register ("SmartPlayerSetSurfaceAntiAlias", "(JI)I", "GetSmartPlayerSetSurfaceAntiAlias_JIHandler")]
		public virtual unsafe int SmartPlayerSetSurfaceAntiAlias (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetSurfaceAntiAlias.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetSurfaceRenderFormat_JI;
		static Delegate GetSmartPlayerSetSurfaceRenderFormat_JIHandler ()
		{
			if (cb_SmartPlayerSetSurfaceRenderFormat_JI == null)
				cb_SmartPlayerSetSurfaceRenderFormat_JI = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJI_I (n_SmartPlayerSetSurfaceRenderFormat_JI));
			return cb_SmartPlayerSetSurfaceRenderFormat_JI;
		}

		static int n_SmartPlayerSetSurfaceRenderFormat_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetSurfaceRenderFormat (p0, p1);
		}

		/// <summary>
		/// Signature (JI)I. The int is passed as is, with no mapping in managed code.
		/// </summary>
		[Register ("SmartPlayerSetSurfaceRenderFormat", "(JI)I", "GetSmartPlayerSetSurfaceRenderFormat_JIHandler")]
		public virtual unsafe int SmartPlayerSetSurfaceRenderFormat (long p0, int p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetSurfaceRenderFormat.(JI)I", this, __args);
		}

		static Delegate cb_SmartPlayerSetUrl_JLjava_lang_String_;
		static Delegate GetSmartPlayerSetUrl_JLjava_lang_String_Handler ()
		{
			if (cb_SmartPlayerSetUrl_JLjava_lang_String_ == null)
				cb_SmartPlayerSetUrl_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetUrl_JLjava_lang_String_));
			return cb_SmartPlayerSetUrl_JLjava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string argument into a managed string before calling the override.
		/// </summary>
		static int n_SmartPlayerSetUrl_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetUrl (p0, p1);
		}

		/// <summary>
		/// Signature (JLjava/lang/String;)I. The string is converted to a Java local reference for
		/// the call and deleted afterwards.
		/// </summary>
		[Register ("SmartPlayerSetUrl", "(JLjava/lang/String;)I", "GetSmartPlayerSetUrl_JLjava_lang_String_Handler")]
		public virtual unsafe int SmartPlayerSetUrl (long p0, string p1)
		{
			// A Java copy of p1 is created, and the finally below deletes it after the invoke.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetUrl.(JLjava/lang/String;)I", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_SmartPlayerSetUserDataCallback_JLjava_lang_Object_;
		static Delegate GetSmartPlayerSetUserDataCallback_JLjava_lang_Object_Handler ()
		{
			if (cb_SmartPlayerSetUserDataCallback_JLjava_lang_Object_ == null)
				cb_SmartPlayerSetUserDataCallback_JLjava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetUserDataCallback_JLjava_lang_Object_));
			return cb_SmartPlayerSetUserDataCallback_JLjava_lang_Object_;
		}

		/// <summary>
		/// Wraps the Java object argument without taking ownership and forwards it to the override.
		/// </summary>
		static int n_SmartPlayerSetUserDataCallback_JLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetUserDataCallback (p0, p1);
		}

		/// <summary>
		/// Same object handling as the other callback-setting methods: null is sent as a Java null,
		/// and p1 is kept alive across the call.
		/// </summary>
		[Register ("SmartPlayerSetUserDataCallback", "(JLjava/lang/Object;)I", "GetSmartPlayerSetUserDataCallback_JLjava_lang_Object_Handler")]
		public virtual unsafe int SmartPlayerSetUserDataCallback (long p0, global::Java.Lang.Object p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetUserDataCallback.(JLjava/lang/Object;)I", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerSetVideoDataCallback_JLjava_lang_Object_;
		static Delegate GetSmartPlayerSetVideoDataCallback_JLjava_lang_Object_Handler ()
		{
			if (cb_SmartPlayerSetVideoDataCallback_JLjava_lang_Object_ == null)
				cb_SmartPlayerSetVideoDataCallback_JLjava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSetVideoDataCallback_JLjava_lang_Object_));
			return cb_SmartPlayerSetVideoDataCallback_JLjava_lang_Object_;
		}

		static int n_SmartPlayerSetVideoDataCallback_JLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSetVideoDataCallback (p0, p1);
		}

		/// <summary>
		/// Object-argument forwarder. This managed class keeps no reference to p1 after the call,
		/// so the caller must hold on to it if it must outlive the call.
		/// </summary>
		[Register ("SmartPlayerSetVideoDataCallback", "(JLjava/lang/Object;)I", "GetSmartPlayerSetVideoDataCallback_JLjava_lang_Object_Handler")]
		public virtual unsafe int SmartPlayerSetVideoDataCallback (long p0, global::Java.Lang.Object p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSetVideoDataCallback.(JLjava/lang/Object;)I", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static Delegate cb_SmartPlayerStartPlay_J;
		static Delegate GetSmartPlayerStartPlay_JHandler ()
		{
			if (cb_SmartPlayerStartPlay_J == null)
				cb_SmartPlayerStartPlay_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_I (n_SmartPlayerStartPlay_J));
			return cb_SmartPlayerStartPlay_J;
		}

		/// <summary>
		/// One-argument callback: the long is passed to the override, and its int result is
		/// returned to Java.
		/// </summary>
		static int n_SmartPlayerStartPlay_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerStartPlay (p0);
		}

		[Register ("SmartPlayerStartPlay", "(J)I", "GetSmartPlayerStartPlay_JHandler")]
		public virtual unsafe int SmartPlayerStartPlay (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerStartPlay.(J)I", this, __args);
		}

		static Delegate cb_SmartPlayerStartPullStream_J;
		static Delegate GetSmartPlayerStartPullStream_JHandler ()
		{
			if (cb_SmartPlayerStartPullStream_J == null)
				cb_SmartPlayerStartPullStream_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_I (n_SmartPlayerStartPullStream_J));
			return cb_SmartPlayerStartPullStream_J;
		}

		static int n_SmartPlayerStartPullStream_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerStartPullStream (p0);
		}

		/// <summary>
		/// Same single-long shape as SmartPlayerStartPlay, bound to a different Java method.
		/// </summary>
		[Register ("SmartPlayerStartPullStream", "(J)I", "GetSmartPlayerStartPullStream_JHandler")]
		public virtual unsafe int SmartPlayerStartPullStream (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerStartPullStream.(J)I", this, __args);
		}

		static Delegate cb_SmartPlayerStartRecorder_J;
		static Delegate GetSmartPlayerStartRecorder_JHandler ()
		{
			if (cb_SmartPlayerStartRecorder_J == null)
				cb_SmartPlayerStartRecorder_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_I (n_SmartPlayerStartRecorder_J));
			return cb_SmartPlayerStartRecorder_J;
		}

		static int n_SmartPlayerStartRecorder_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerStartRecorder (p0);
		}

		/// <summary>
		/// Forwards one long and returns the Java int. Nothing in managed code orders this call
		/// relative to the other methods.
		/// </summary>
		[Register ("SmartPlayerStartRecorder", "(J)I", "GetSmartPlayerStartRecorder_JHandler")]
		public virtual unsafe int SmartPlayerStartRecorder (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerStartRecorder.(J)I", this, __args);
		}

		static Delegate cb_SmartPlayerStopPlay_J;
		static Delegate GetSmartPlayerStopPlay_JHandler ()
		{
			if (cb_SmartPlayerStopPlay_J == null)
				cb_SmartPlayerStopPlay_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_I (n_SmartPlayerStopPlay_J));
			return cb_SmartPlayerStopPlay_J;
		}

		static int n_SmartPlayerStopPlay_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerStopPlay (p0);
		}

		/// <summary>
		/// Signature (J)I. It uses a single-slot argument buffer, like the other one-argument
		/// methods.
		/// </summary>
		[Register ("SmartPlayerStopPlay", "(J)I", "GetSmartPlayerStopPlay_JHandler")]
		public virtual unsafe int SmartPlayerStopPlay (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerStopPlay.(J)I", this, __args);
		}

		static Delegate cb_SmartPlayerStopPullStream_J;
		static Delegate GetSmartPlayerStopPullStream_JHandler ()
		{
			if (cb_SmartPlayerStopPullStream_J == null)
				cb_SmartPlayerStopPullStream_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_I (n_SmartPlayerStopPullStream_J));
			return cb_SmartPlayerStopPullStream_J;
		}

		static int n_SmartPlayerStopPullStream_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerStopPullStream (p0);
		}

		/// <summary>
		/// Single-long forwarder with no managed state or cleanup.
		/// </summary>
		[Register ("SmartPlayerStopPullStream", "(J)I", "GetSmartPlayerStopPullStream_JHandler")]
		public virtual unsafe int SmartPlayerStopPullStream (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerStopPullStream.(J)I", this, __args);
		}

		static Delegate cb_SmartPlayerStopRecorder_J;
		static Delegate GetSmartPlayerStopRecorder_JHandler ()
		{
			if (cb_SmartPlayerStopRecorder_J == null)
				cb_SmartPlayerStopRecorder_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_I (n_SmartPlayerStopRecorder_J));
			return cb_SmartPlayerStopRecorder_J;
		}

		static int n_SmartPlayerStopRecorder_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerStopRecorder (p0);
		}

		/// <summary>
		/// Forwards the long unchanged and returns the Java method's int result.
		/// </summary>
		[Register ("SmartPlayerStopRecorder", "(J)I", "GetSmartPlayerStopRecorder_JHandler")]
		public virtual unsafe int SmartPlayerStopRecorder (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerStopRecorder.(J)I", this, __args);
		}

		static Delegate cb_SmartPlayerSwitchPlaybackUrl_JLjava_lang_String_;
		static Delegate GetSmartPlayerSwitchPlaybackUrl_JLjava_lang_String_Handler ()
		{
			if (cb_SmartPlayerSwitchPlaybackUrl_JLjava_lang_String_ == null)
				cb_SmartPlayerSwitchPlaybackUrl_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJL_I (n_SmartPlayerSwitchPlaybackUrl_JLjava_lang_String_));
			return cb_SmartPlayerSwitchPlaybackUrl_JLjava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string into a managed string before calling the override.
		/// </summary>
		static int n_SmartPlayerSwitchPlaybackUrl_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerSwitchPlaybackUrl (p0, p1);
		}

		/// <summary>
		/// Signature (JLjava/lang/String;)I, with the same string conversion and cleanup as
		/// SmartPlayerSetUrl.
		/// </summary>
		[Register ("SmartPlayerSwitchPlaybackUrl", "(JLjava/lang/String;)I", "GetSmartPlayerSwitchPlaybackUrl_JLjava_lang_String_Handler")]
		public virtual unsafe int SmartPlayerSwitchPlaybackUrl (long p0, string p1)
		{
			// The local reference created here is released in the finally whether the invoke
			// returns or throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerSwitchPlaybackUrl.(JLjava/lang/String;)I", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_SmartPlayerUpdateHWRenderSurface_J;
		static Delegate GetSmartPlayerUpdateHWRenderSurface_JHandler ()
		{
			if (cb_SmartPlayerUpdateHWRenderSurface_J == null)
				cb_SmartPlayerUpdateHWRenderSurface_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_I (n_SmartPlayerUpdateHWRenderSurface_J));
			return cb_SmartPlayerUpdateHWRenderSurface_J;
		}

		/// <summary>
		/// Single-long callback that routes a Java call to a managed override and returns its int.
		/// </summary>
		static int n_SmartPlayerUpdateHWRenderSurface_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<SmartPlayerJniV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmartPlayerUpdateHWRenderSurface (p0);
		}

		/// <summary>
		/// Signature (J)I. Like every other public method here, it is virtual, so a managed
		/// subclass can override it and Java calls reach that override through the n_ callback
		/// above.
		/// </summary>
		[Register ("SmartPlayerUpdateHWRenderSurface", "(J)I", "GetSmartPlayerUpdateHWRenderSurface_JHandler")]
		public virtual unsafe int SmartPlayerUpdateHWRenderSurface (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPlayerUpdateHWRenderSurface.(J)I", this, __args);
		}
	}
}
