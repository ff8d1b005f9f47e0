/*
 * Wraps a Java class that has a constructor taking a long, two static methods and three virtual
 * instance methods. The static methods take a string map, a string and a byte array, and return a
 * byte array. An outgoing call turns the managed arguments into JNI local references and invokes
 * the Java method. Its finally block then copies any byte array back into the caller's array and
 * releases the references. The virtual methods are registered with connector handlers, so when
 * Java calls one on an object backed by a .NET subclass, an n_ callback rebuilds the managed
 * arguments, runs the override and copies byte arrays back to Java. Each handler delegate is built
 * on first request and then cached in a static field.
 */
using System;
using Android.Runtime;

namespace Com.Tencent.Liteav.Basic.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXHttpRequest']"
	[global::Android.Runtime.Register ("com/tencent/liteav/basic/util/TXHttpRequest", DoNotGenerateAcw=true)]
	public class TXHttpRequest : global::Java.Lang.Object {

		/// <summary>
		/// Holds the Java class and its member lookups, and every constructor, method and callback
		/// here resolves Java members through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/tencent/liteav/basic/util/TXHttpRequest", typeof (TXHttpRequest));

		internal static new IntPtr class_ref {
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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference, and transfer decides whether this wrapper owns the
		/// handle.
		/// </summary>
		protected TXHttpRequest (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXHttpRequest']/constructor[@name='TXHttpRequest' and count(parameter)=1 and parameter[1][@type='long']]"
		[global::Android.Runtime.Register (".ctor", "(J)V", "")]
		public unsafe TXHttpRequest (long p0) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base call passed IntPtr.Zero, so a nonzero handle means the wrapper is already
			// bound, and a second Java object is not created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Packs the single long into a stack-allocated argument slot, which lives only for
				// this call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// "(J)V" must be the same in StartCreateInstance and FinishCreateInstance, or
				// construction would target a different Java constructor.
				var __o = _members.InstanceMethods.StartCreateInstance ("(J)V", GetType (), __args);
				SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(J)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate registered for Java's asyncPostRequest, and it stays null until the
		/// handler is first requested.
		/// </summary>
		static Delegate cb_asyncPostRequest_Ljava_util_Map_arrayBarrayB;
#pragma warning disable 0169
		/// <summary>
		/// Builds the wrapped delegate on the first request and returns the cached one after that,
		/// so registration reuses one instance.
		/// </summary>
		static Delegate GetAsyncPostRequest_Ljava_util_Map_arrayBarrayBHandler ()
		{
			if (cb_asyncPostRequest_Ljava_util_Map_arrayBarrayB == null)
				cb_asyncPostRequest_Ljava_util_Map_arrayBarrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_AsyncPostRequest_Ljava_util_Map_arrayBarrayB);
			return cb_asyncPostRequest_Ljava_util_Map_arrayBarrayB;
		}

		/// <summary>
		/// Entry point when Java calls asyncPostRequest, and DoNotTransfer is used throughout
		/// because the Java caller still owns these references.
		/// </summary>
		static void n_AsyncPostRequest_Ljava_util_Map_arrayBarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Tencent.Liteav.Basic.Util.TXHttpRequest __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Util.TXHttpRequest> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::System.Collections.Generic.IDictionary<string, string>? p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java byte array into a new managed array, so the override works
			// on a copy, not on the Java array itself.
			byte[] p1 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			byte[] p2 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.AsyncPostRequest (p0, p1, p2);
			// Copies the managed arrays back into the Java arrays after the override returns, so
			// changes it made reach the Java caller, and this is done only for non-null arrays.
			if (p1 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p1, native_p1);
			if (p2 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p2, native_p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXHttpRequest']/method[@name='asyncPostRequest' and count(parameter)=3 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[global::Android.Runtime.Register ("asyncPostRequest", "(Ljava/util/Map;[B[B)V", "GetAsyncPostRequest_Ljava_util_Map_arrayBarrayBHandler")]
		public virtual unsafe void AsyncPostRequest (global::System.Collections.Generic.IDictionary<string, string>? p0, byte[]? p1, byte[]? p2)
		{
			// Converts the map to a local JNI handle, and NewArray copies each byte array into a
			// new Java array.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewArray (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				// Virtual dispatch runs the Java-side override if the Java object's class has one.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("asyncPostRequest.(Ljava/util/Map;[B[B)V", this, __args);
			} finally {
				// Releases the map's local reference, so repeated calls don't build up local
				// references.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				// Copies the Java array back into p1, so a Java-side write shows up in the
				// caller's array: for p1 = {1,2,3}, if Java sets index 0 to 9, p1 becomes {9,2,3}.
				if (p1 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p1, p1);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				}
				if (p2 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
				// Keeps the managed arguments reachable until the native call and the copy-back
				// have finished.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXHttpRequest']/method[@name='getHttpPostRsp' and count(parameter)=3 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='byte[]']]"
		[global::Android.Runtime.Register ("getHttpPostRsp", "(Ljava/util/Map;Ljava/lang/String;[B)[B", "")]
		public static unsafe byte[] GetHttpPostRsp (global::System.Collections.Generic.IDictionary<string, string>? p0, string? p1, byte[]? p2)
		{
			// Same conversions as AsyncPostRequest, plus NewString, which makes a Java string from
			// p1.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				// A static call returns a JNI object reference to the Java byte-array result.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getHttpPostRsp.(Ljava/util/Map;Ljava/lang/String;[B)[B", __args);
				// GetArray copies the result into a managed array and releases its local
				// reference, because of TransferLocalRef, and a null Java result comes back as
				// null.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				// Releases the string's local reference, and the string needs no copy-back because
				// Java strings cannot be changed.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				if (p2 != null) {
					// Copies any Java-side changes to the body array back into p2 before its local
					// reference is released.
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
				GC.KeepAlive (p0);
				GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXHttpRequest']/method[@name='getHttpsPostRsp' and count(parameter)=3 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='byte[]']]"
		[global::Android.Runtime.Register ("getHttpsPostRsp", "(Ljava/util/Map;Ljava/lang/String;[B)[B", "")]
		public static unsafe byte[] GetHttpsPostRsp (global::System.Collections.Generic.IDictionary<string, string>? p0, string? p1, byte[]? p2)
		{
			// Converts arguments exactly as GetHttpPostRsp does, and the two differ only in the
			// Java method they invoke.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				// Same signature as getHttpPostRsp, so the method name in the string is the only
				// thing that separates the two calls.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getHttpsPostRsp.(Ljava/util/Map;Ljava/lang/String;[B)[B", __args);
				// Copies the returned Java array into a managed one and frees its local reference,
				// and a null result becomes null.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Releases the map and string references, then copies p2 back if it was given, as
				// in the other static method.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				if (p2 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
				GC.KeepAlive (p0);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached delegate for the two-argument sendHttpsRequest callback, kept apart from the
		/// three-argument overload because their JNI signatures differ.
		/// </summary>
		static Delegate cb_sendHttpsRequest_Ljava_lang_String_arrayB;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once and reuses it for every later registration request.
		/// </summary>
		static Delegate GetSendHttpsRequest_Ljava_lang_String_arrayBHandler ()
		{
			if (cb_sendHttpsRequest_Ljava_lang_String_arrayB == null)
				cb_sendHttpsRequest_Ljava_lang_String_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_SendHttpsRequest_Ljava_lang_String_arrayB);
			return cb_sendHttpsRequest_Ljava_lang_String_arrayB;
		}

		/// <summary>
		/// Java calls this with the object and two argument handles, and the int from the managed
		/// override is returned to Java unchanged.
		/// </summary>
		static int n_SendHttpsRequest_Ljava_lang_String_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Basic.Util.TXHttpRequest __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Util.TXHttpRequest> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a managed string, and a Java string that is changed
			// later does not affect it.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			byte[] p1 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			// Copying p1 back to Java happens after the override runs, so writes made inside the
			// override reach the Java array.
			int __ret = __this.SendHttpsRequest (p0, p1);
			if (p1 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXHttpRequest']/method[@name='sendHttpsRequest' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[global::Android.Runtime.Register ("sendHttpsRequest", "(Ljava/lang/String;[B)I", "GetSendHttpsRequest_Ljava_lang_String_arrayBHandler")]
		public virtual unsafe int SendHttpsRequest (string? p0, byte[]? p1)
		{
			// Copies the string and the array into new Java objects for the call, and the finally
			// block undoes this.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewArray (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// Invokes virtually with signature "(Ljava/lang/String;[B)I", which sets this
				// overload apart from the three-argument one.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("sendHttpsRequest.(Ljava/lang/String;[B)I", this, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				// Only a non-null array has a Java copy, so copy-back and release are skipped when
				// p1 is null.
				if (p1 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p1, p1);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for the three-argument sendHttpsRequest callback, keyed by its own
		/// signature.
		/// </summary>
		static Delegate cb_sendHttpsRequest_Ljava_util_Map_Ljava_lang_String_arrayB;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for the three-argument callback on first request, then reuses it.
		/// </summary>
		static Delegate GetSendHttpsRequest_Ljava_util_Map_Ljava_lang_String_arrayBHandler ()
		{
			if (cb_sendHttpsRequest_Ljava_util_Map_Ljava_lang_String_arrayB == null)
				cb_sendHttpsRequest_Ljava_util_Map_Ljava_lang_String_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int>) n_SendHttpsRequest_Ljava_util_Map_Ljava_lang_String_arrayB);
			return cb_sendHttpsRequest_Ljava_util_Map_Ljava_lang_String_arrayB;
		}

		/// <summary>
		/// Rebuilds the map, the string and the array from JNI handles before calling the managed
		/// override.
		/// </summary>
		static int n_SendHttpsRequest_Ljava_util_Map_Ljava_lang_String_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Tencent.Liteav.Basic.Util.TXHttpRequest __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Util.TXHttpRequest> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The map is read through the Java reference without taking ownership of it, because
			// of DoNotTransfer.
			global::System.Collections.Generic.IDictionary<string, string>? p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			byte[] p2 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The overload is chosen by argument types: passing a map selects this three-argument
			// version.
			int __ret = __this.SendHttpsRequest (p0, p1, p2);
			if (p2 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p2, native_p2);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXHttpRequest']/method[@name='sendHttpsRequest' and count(parameter)=3 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='byte[]']]"
		[global::Android.Runtime.Register ("sendHttpsRequest", "(Ljava/util/Map;Ljava/lang/String;[B)I", "GetSendHttpsRequest_Ljava_util_Map_Ljava_lang_String_arrayBHandler")]
		public virtual unsafe int SendHttpsRequest (global::System.Collections.Generic.IDictionary<string, string>? p0, string? p1, byte[]? p2)
		{
			// Turns the map, string and array into JNI references for the duration of the call.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				// The "(Ljava/util/Map;Ljava/lang/String;[B)I" signature must match the Register
				// attribute above, or the wrong Java method would be looked up.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("sendHttpsRequest.(Ljava/util/Map;Ljava/lang/String;[B)I", this, __args);
				return __rm;
			} finally {
				// Frees the map and string local references whether or not the call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				if (p2 != null) {
					// Copies Java's changes back into p2, and only when a Java array was created
					// for it.
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
				// Keeps the map and the array alive until the native work and the copy-back are
				// done.
				GC.KeepAlive (p0);
				GC.KeepAlive (p2);
			}
		}

	}
}
