/*
 * Exposes a Java quality-of-service object to managed code and lets managed subclasses override
 * its members. Each public member packs its arguments into a JniArgumentValue array and calls the
 * Java method of the same name through the shared static _members table. That table also supplies
 * the class handle and the peer type. For each overridable member, a lazily cached delegate wraps
 * an n_ callback. When Java calls a member that a managed subclass overrides, the callback finds
 * the managed peer for the Java object and runs the managed member. All state lives in the Java
 * object; the wrapper holds only its handle and the shared static tables.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Qos {
	[global::Android.Runtime.Register ("com/tencent/liteav/qos/TXCQoS", DoNotGenerateAcw=true)]
	public class TXCQoS : global::Java.Lang.Object {

		/// <summary>
		/// Mirrors the Java constant of the registered name. Because it is a C# const, the value is
		/// compiled into callers and is never read from Java at run time.
		/// </summary>
		[Register ("AUTO_ADJUST_LIVEPUSH_RESOLUTION_STRATEGY")]
		public const int AutoAdjustLivepushResolutionStrategy = (int) 1;

		/// <summary>
		/// Compiled into callers like the constant above; the two differ only in name and value.
		/// </summary>
		[Register ("AUTO_ADJUST_REALTIME_VIDEOCHAT_STRATEGY")]
		public const int AutoAdjustRealtimeVideochatStrategy = (int) 5;

		/// <summary>
		/// JNI class handle for the registered Java class, read from the shared members table. It
		/// is internal, so other types in this assembly can reach it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the per-class member table it uses to look up Java
		/// methods. The attributes hide it from debugger and editor views.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle and managed type that identify this binding to the base class. Both come
		/// from the same members table as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance. The transfer argument says whether this wrapper takes
		/// over the passed reference or leaves it with the caller.
		/// </summary>
		protected TXCQoS (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates the Java object through its (Z)V constructor. The base call starts with no
		/// handle. If Handle is already non-zero, this peer was bound to a Java object before this
		/// body ran, so no second one is made.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Z)V", "")]
		public unsafe TXCQoS (bool p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Creation is split into steps: StartCreateInstance yields the new object
				// reference, SetHandle binds it to this peer, and FinishCreateInstance completes
				// construction with the same signature and argument. For a managed subclass, the
				// Java constructor runs only after the peer is bound, so any callbacks it makes
				// can already reach this object.
				var __id = _members.InstanceMethods.StartCreateInstance ("(Z)V", GetType (), __args);
				// TransferLocalRef makes the wrapper replace the local reference from creation
				// with a reference it owns.
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for isEnableDrop. It is built on first request and reused
		/// afterwards; every cb_ field in this class follows the same pattern.
		/// </summary>
		static Delegate cb_isEnableDrop;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of IsEnableDrop. The runtime asks for it when a managed
		/// subclass that overrides the property needs a native callback.
		/// </summary>
		static Delegate GetIsEnableDropHandler ()
		{
			if (cb_isEnableDrop == null)
				cb_isEnableDrop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsEnableDrop);
			return cb_isEnableDrop;
		}

		/// <summary>
		/// Entry point for calls from Java. It looks up the managed peer without taking over the
		/// JNI reference, then reads the virtual property so that a managed override runs.
		/// </summary>
		static bool n_IsEnableDrop (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsEnableDrop;
		}
#pragma warning restore 0169

		/// <summary>
		/// The InvokeVirtual calls make either a virtual or a non-virtual Java call, depending on
		/// whether this object is exactly this type or a managed subclass. This stops an override
		/// reached through n_IsEnableDrop from calling back into itself.
		/// </summary>
		public virtual unsafe bool IsEnableDrop {
			[global::Android.Runtime.Register ("isEnableDrop", "()Z", "GetIsEnableDropHandler")]
			get {
				try {
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isEnableDrop.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getUserID;
#pragma warning disable 0169
		static Delegate GetGetUserIDHandler ()
		{
			if (cb_getUserID == null)
				cb_getUserID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUserID);
			return cb_getUserID;
		}

		/// <summary>
		/// Converts the managed UserID into a new Java string and returns its local reference to
		/// the Java caller.
		/// </summary>
		static IntPtr n_GetUserID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.UserID);
		}
#pragma warning restore 0169

		static Delegate cb_setUserID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetUserID_Ljava_lang_String_Handler ()
		{
			if (cb_setUserID_Ljava_lang_String_ == null)
				cb_setUserID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetUserID_Ljava_lang_String_);
			return cb_setUserID_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming Java string into a managed string without releasing the caller's
		/// reference, then assigns it through the virtual setter.
		/// </summary>
		static void n_SetUserID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.UserID = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// With TransferLocalRef, GetString releases the returned local reference once it has
		/// copied the string into managed memory.
		/// </summary>
		public virtual unsafe string UserID {
			[global::Android.Runtime.Register ("getUserID", "()Ljava/lang/String;", "GetGetUserIDHandler")]
			get {
				try {
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getUserID.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setUserID", "(Ljava/lang/String;)V", "GetSetUserID_Ljava_lang_String_Handler")]
			set {
				// Makes a temporary Java string from value. The finally block deletes that local
				// reference even if the Java call throws, so repeated sets do not pile up local
				// references.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setUserID.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate cb_reset_Z;
#pragma warning disable 0169
		static Delegate GetReset_ZHandler ()
		{
			if (cb_reset_Z == null)
				cb_reset_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_Reset_Z);
			return cb_reset_Z;
		}

		static void n_Reset_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Reset (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards the flag unchanged to Java reset; any effect happens in the Java object.
		/// </summary>
		[global::Android.Runtime.Register ("reset", "(Z)V", "GetReset_ZHandler")]
		public virtual unsafe void Reset (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("reset.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setAutoAdjustBitrate_Z;
#pragma warning disable 0169
		static Delegate GetSetAutoAdjustBitrate_ZHandler ()
		{
			if (cb_setAutoAdjustBitrate_Z == null)
				cb_setAutoAdjustBitrate_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetAutoAdjustBitrate_Z);
			return cb_setAutoAdjustBitrate_Z;
		}

		static void n_SetAutoAdjustBitrate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetAutoAdjustBitrate (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setAutoAdjustBitrate", "(Z)V", "GetSetAutoAdjustBitrate_ZHandler")]
		public virtual unsafe void SetAutoAdjustBitrate (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAutoAdjustBitrate.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setAutoAdjustStrategy_I;
#pragma warning disable 0169
		static Delegate GetSetAutoAdjustStrategy_IHandler ()
		{
			if (cb_setAutoAdjustStrategy_I == null)
				cb_setAutoAdjustStrategy_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAutoAdjustStrategy_I);
			return cb_setAutoAdjustStrategy_I;
		}

		static void n_SetAutoAdjustStrategy_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetAutoAdjustStrategy (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The int is passed through as is. No range check happens on the managed side, so any
		/// value, including the constants above, reaches Java unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("setAutoAdjustStrategy", "(I)V", "GetSetAutoAdjustStrategy_IHandler")]
		public virtual unsafe void SetAutoAdjustStrategy (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAutoAdjustStrategy.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setHasVideo_Z;
#pragma warning disable 0169
		static Delegate GetSetHasVideo_ZHandler ()
		{
			if (cb_setHasVideo_Z == null)
				cb_setHasVideo_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetHasVideo_Z);
			return cb_setHasVideo_Z;
		}

		static void n_SetHasVideo_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetHasVideo (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setHasVideo", "(Z)V", "GetSetHasVideo_ZHandler")]
		public virtual unsafe void SetHasVideo (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setHasVideo.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setVideoEncBitrate_III;
#pragma warning disable 0169
		static Delegate GetSetVideoEncBitrate_IIIHandler ()
		{
			if (cb_setVideoEncBitrate_III == null)
				cb_setVideoEncBitrate_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_V) n_SetVideoEncBitrate_III);
			return cb_setVideoEncBitrate_III;
		}

		static void n_SetVideoEncBitrate_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVideoEncBitrate (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Packs the three ints into a three-slot array in the order given. Java receives them by
		/// position, so swapping two arguments changes their meaning without any error.
		/// </summary>
		[global::Android.Runtime.Register ("setVideoEncBitrate", "(III)V", "GetSetVideoEncBitrate_IIIHandler")]
		public virtual unsafe void SetVideoEncBitrate (int p0, int p1, int p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVideoEncBitrate.(III)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setVideoExpectBitrate_I;
#pragma warning disable 0169
		static Delegate GetSetVideoExpectBitrate_IHandler ()
		{
			if (cb_setVideoExpectBitrate_I == null)
				cb_setVideoExpectBitrate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVideoExpectBitrate_I);
			return cb_setVideoExpectBitrate_I;
		}

		static void n_SetVideoExpectBitrate_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVideoExpectBitrate (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setVideoExpectBitrate", "(I)V", "GetSetVideoExpectBitrate_IHandler")]
		public virtual unsafe void SetVideoExpectBitrate (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVideoExpectBitrate.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_start_J;
#pragma warning disable 0169
		static Delegate GetStart_JHandler ()
		{
			if (cb_start_J == null)
				cb_start_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_Start_J);
			return cb_start_J;
		}

		static void n_Start_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Start (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a 64-bit value, matching the J in the (J)V signature. Narrower C# integer types
		/// convert to long implicitly at the call site.
		/// </summary>
		[global::Android.Runtime.Register ("start", "(J)V", "GetStart_JHandler")]
		public virtual unsafe void Start (long p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("start.(J)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_stop;
#pragma warning disable 0169
		static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
			return cb_stop;
		}

		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Qos.TXCQoS __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Qos.TXCQoS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Stop ();
		}
#pragma warning restore 0169

		/// <summary>
		/// The method takes no arguments, so null is passed in place of an argument array.
		/// </summary>
		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
		public virtual unsafe void Stop ()
		{
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("stop.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Shared member table for this class. It maps the Java class name to this managed type and
		/// caches the method IDs looked up by the signature strings above. Static initialization
		/// creates it before any member of the class is used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/qos/TXCQoS", typeof (TXCQoS));
	}
}
