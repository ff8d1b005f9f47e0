/*
 * Bridges a group of Java methods on this class to managed code through JNI, in both directions.
 * For each Java method, a virtual managed method packs its arguments into a stack array of JNI
 * values in signature order. It invokes the Java method by its name-plus-signature id through
 * _members, turning strings and byte arrays into JNI local references first and releasing them in
 * finally. In the other direction, a static Get...Handler builds its delegate over a static n_
 * callback once and caches it in a static field, and the Register attribute names that handler.
 * Each n_ callback finds the managed peer of the Java object, converts JNI handles into managed
 * strings, objects or arrays, and calls the virtual method. For byte arrays, it then copies
 * managed changes back into the Java array.
 */
using System;
using System.Text;
using Android.Content;
using Android.Icu.Text;
using Android.Locations;
using Android.Runtime;

namespace Com.Tencent.Liteav.Trtc.Impl {
	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeDestroyContext' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("nativeDestroyContext", "(J)V", "GetNativeDestroyContext_JHandler")]
		protected virtual unsafe void NativeDestroyContext (long p0)
		{
			// The id joins the Java method name with its JNI signature: (J)V means one long
			// argument and a void result, so it selects exactly this overload.
			const string __id = "nativeDestroyContext.(J)V";
			try {
				// One slot per Java parameter, allocated on the stack for the duration of this
				// call only.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// Calls nativeDestroyContext on this object's Java peer, passing the long argument
				// unchanged.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Builds the marshalling delegate on first request and reuses it afterward; the Register
		/// attribute on NativeEnterRoom names this method as its handler.
		/// </summary>
		static Delegate GetNativeEnterRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIIILjava_lang_String_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_IHandler ()
		{
			// The null check makes creation lazy; JNINativeWrapper.CreateDelegate wraps the n_
			// callback for calls coming from Java.
			if (cb_nativeEnterRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIIILjava_lang_String_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_I == null)
				cb_nativeEnterRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIIILjava_lang_String_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJJLLLIIIIILLILLI_I (n_NativeEnterRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIIILjava_lang_String_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_I));
			// Holding the delegate in a static field keeps it reachable, so the same instance
			// serves every later request.
			return cb_nativeEnterRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIIILjava_lang_String_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_I;
		}

		/// <summary>
		/// Entry point when Java calls nativeEnterRoom on an object with a managed peer: the
		/// sixteen Java arguments arrive as raw JNI values, with the seven strings as handles.
		/// </summary>
		static int n_NativeEnterRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIIILjava_lang_String_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, long p0, long p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, int p5, int p6, int p7, int p8, int p9, IntPtr native_p10, IntPtr native_p11, int p12, IntPtr native_p13, IntPtr native_p14, int p15)
		{
			// Resolves the managed object for the Java this reference; DoNotTransfer leaves the
			// JNI reference owned by the caller, so nothing here releases it.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// String handles are read into managed strings following the signature: positions 2,
			// 3, 4, 10, 11, 13 and 14 are strings, and the others stay longs and ints.
			var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			var p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			var p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			var p10 = JNIEnv.GetString (native_p10, JniHandleOwnership.DoNotTransfer);
			var p11 = JNIEnv.GetString (native_p11, JniHandleOwnership.DoNotTransfer);
			var p13 = JNIEnv.GetString (native_p13, JniHandleOwnership.DoNotTransfer);
			var p14 = JNIEnv.GetString (native_p14, JniHandleOwnership.DoNotTransfer);
			// The virtual call reaches any managed override, and its int result is handed back to
			// Java unchanged.
			int __ret = __this.NativeEnterRoom (p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, p14, p15);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeEnterRoom' and count(parameter)=16 and parameter[1][@type='long'] and parameter[2][@type='long'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='int'] and parameter[7][@type='int'] and parameter[8][@type='int'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='java.lang.String'] and parameter[12][@type='java.lang.String'] and parameter[13][@type='int'] and parameter[14][@type='java.lang.String'] and parameter[15][@type='java.lang.String'] and parameter[16][@type='int']]"
		[Register ("nativeEnterRoom", "(JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;IIIIILjava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;I)I", "GetNativeEnterRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIIILjava_lang_String_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_IHandler")]
		protected virtual unsafe int NativeEnterRoom (long p0, long p1, string p2, string p3, string p4, int p5, int p6, int p7, int p8, int p9, string p10, string p11, int p12, string p13, string p14, int p15)
		{
			// The signature encodes two longs, three strings, five ints, two strings, an int, two
			// strings and an int, with an int result; it must stay in step with the argument array
			// below.
			const string __id = "nativeEnterRoom.(JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;IIIIILjava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;I)I";
			// Each managed string becomes a new Java string local reference before the call; all
			// seven are released in the finally block whether the call returns or throws.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p10 = JNIEnv.NewString (p10);
			IntPtr native_p11 = JNIEnv.NewString (p11);
			IntPtr native_p13 = JNIEnv.NewString (p13);
			IntPtr native_p14 = JNIEnv.NewString (p14);
			try {
				// Sixteen slots, one per Java parameter; indexes must follow signature order, for
				// example slot 10 carries the string handle for p10 and slot 12 the int p12.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [16];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (native_p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (p6);
				__args [7] = new global::Java.Interop.JniArgumentValue (p7);
				__args [8] = new global::Java.Interop.JniArgumentValue (p8);
				__args [9] = new global::Java.Interop.JniArgumentValue (p9);
				__args [10] = new global::Java.Interop.JniArgumentValue (native_p10);
				__args [11] = new global::Java.Interop.JniArgumentValue (native_p11);
				__args [12] = new global::Java.Interop.JniArgumentValue (p12);
				__args [13] = new global::Java.Interop.JniArgumentValue (native_p13);
				__args [14] = new global::Java.Interop.JniArgumentValue (native_p14);
				__args [15] = new global::Java.Interop.JniArgumentValue (p15);
				// Invokes the Java method on this object's peer and returns its int result.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Frees the Java string local references so repeated calls do not accumulate them.
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p10);
				JNIEnv.DeleteLocalRef (native_p11);
				JNIEnv.DeleteLocalRef (native_p13);
				JNIEnv.DeleteLocalRef (native_p14);
			}
		}

		/// <summary>
		/// Same lazy caching as the other handlers, for nativeExitRoom: one long in, an int out.
		/// </summary>
		static Delegate GetNativeExitRoom_JHandler ()
		{
			if (cb_nativeExitRoom_J == null)
				cb_nativeExitRoom_J = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJ_I (n_NativeExitRoom_J));
			return cb_nativeExitRoom_J;
		}

		/// <summary>
		/// Java-to-managed path for nativeExitRoom; only the this handle needs converting, since
		/// the long passes through as is.
		/// </summary>
		static int n_NativeExitRoom_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int from NativeExitRoom goes back to Java as the method's result.
			return __this.NativeExitRoom (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeExitRoom' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("nativeExitRoom", "(J)I", "GetNativeExitRoom_JHandler")]
		protected virtual unsafe int NativeExitRoom (long p0)
		{
			// (J)I: one long argument, an int result.
			const string __id = "nativeExitRoom.(J)I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate GetNativeInit_JILjava_lang_String_Ljava_lang_String_arrayBHandler ()
		{
			if (cb_nativeInit_JILjava_lang_String_Ljava_lang_String_arrayB == null)
				cb_nativeInit_JILjava_lang_String_Ljava_lang_String_arrayB = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJILLL_V (n_NativeInit_JILjava_lang_String_Ljava_lang_String_arrayB));
			return cb_nativeInit_JILjava_lang_String_Ljava_lang_String_arrayB;
		}

		/// <summary>
		/// Called from Java for nativeInit; the byte array arrives as a handle rather than as
		/// managed data.
		/// </summary>
		static void n_NativeInit_JILjava_lang_String_Ljava_lang_String_arrayB (IntPtr jnienv, IntPtr native__this, long p0, int p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			var p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java bytes into a new managed byte[]; writes made by the managed
			// method land only in this copy until the copy-back below.
			var p4 = (byte[]) JNIEnv.GetArray (native_p4, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.NativeInit (p0, p1, p2, p3, p4);
			// Copies the managed array back into the Java array so that changes NativeInit makes
			// to p4 are visible to the Java caller; skipped when Java passed no array.
			if (p4 != null)
				JNIEnv.CopyArray (p4, native_p4);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeInit' and count(parameter)=5 and parameter[1][@type='long'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='byte[]']]"
		[Register ("nativeInit", "(JILjava/lang/String;Ljava/lang/String;[B)V", "GetNativeInit_JILjava_lang_String_Ljava_lang_String_arrayBHandler")]
		protected virtual unsafe void NativeInit (long p0, int p1, string p2, string p3, byte[] p4)
		{
			// The signature means a long, an int, two strings and a byte array, returning void.
			const string __id = "nativeInit.(JILjava/lang/String;Ljava/lang/String;[B)V";
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			// Creates a Java byte array holding a copy of p4's contents, so the Java side works on
			// its own buffer.
			IntPtr native_p4 = JNIEnv.NewArray (p4);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (native_p4);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				// After the call, the Java array's contents are copied back into p4, so writes
				// made by the Java method reach the caller's array; this runs only when an array
				// was passed.
				if (p4 != null) {
					JNIEnv.CopyArray (native_p4, p4);
					JNIEnv.DeleteLocalRef (native_p4);
				}
				// Keeps p4 reachable through the end of the call and the copy-back.
				global::System.GC.KeepAlive (p4);
			}
		}

		/// <summary>
		/// Handler for nativeSetMixTranscodingConfig, which takes a long and one Java object, hence
		/// the PPJL shape.
		/// </summary>
		static Delegate GetNativeSetMixTranscodingConfig_JLcom_tencent_liteav_trtc_impl_TRTCTranscodingConfigInner_Handler ()
		{
			if (cb_nativeSetMixTranscodingConfig_JLcom_tencent_liteav_trtc_impl_TRTCTranscodingConfigInner_ == null)
				cb_nativeSetMixTranscodingConfig_JLcom_tencent_liteav_trtc_impl_TRTCTranscodingConfigInner_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJL_V (n_NativeSetMixTranscodingConfig_JLcom_tencent_liteav_trtc_impl_TRTCTranscodingConfigInner_));
			return cb_nativeSetMixTranscodingConfig_JLcom_tencent_liteav_trtc_impl_TRTCTranscodingConfigInner_;
		}

		static void n_NativeSetMixTranscodingConfig_JLcom_tencent_liteav_trtc_impl_TRTCTranscodingConfigInner_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Maps the object handle to its managed TRTCTranscodingConfigInner wrapper without
			// taking ownership of the JNI reference.
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCTranscodingConfigInner> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.NativeSetMixTranscodingConfig (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeSetMixTranscodingConfig' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='com.tencent.liteav.trtc.impl.TRTCTranscodingConfigInner']]"
		[Register ("nativeSetMixTranscodingConfig", "(JLcom/tencent/liteav/trtc/impl/TRTCTranscodingConfigInner;)V", "GetNativeSetMixTranscodingConfig_JLcom_tencent_liteav_trtc_impl_TRTCTranscodingConfigInner_Handler")]
		protected virtual unsafe void NativeSetMixTranscodingConfig (long p0, global::Com.Tencent.Liteav.Trtc.Impl.TRTCTranscodingConfigInner p1)
		{
			const string __id = "nativeSetMixTranscodingConfig.(JLcom/tencent/liteav/trtc/impl/TRTCTranscodingConfigInner;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// A null config is sent to Java as a null reference; otherwise the wrapper's own
				// Java handle is passed, so no new local reference needs freeing.
				__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p1, and with it the Java handle passed above, reachable until the call has
				// returned.
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Handler for nativeSetPriorRemoteVideoStreamType, shaped long and int in, int out.
		/// </summary>
		static Delegate GetNativeSetPriorRemoteVideoStreamType_JIHandler ()
		{
			if (cb_nativeSetPriorRemoteVideoStreamType_JI == null)
				cb_nativeSetPriorRemoteVideoStreamType_JI = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJI_I (n_NativeSetPriorRemoteVideoStreamType_JI));
			return cb_nativeSetPriorRemoteVideoStreamType_JI;
		}

		/// <summary>
		/// Both arguments are primitives, so they pass straight through and the int result returns
		/// to Java.
		/// </summary>
		static int n_NativeSetPriorRemoteVideoStreamType_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NativeSetPriorRemoteVideoStreamType (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeSetPriorRemoteVideoStreamType' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='int']]"
		[Register ("nativeSetPriorRemoteVideoStreamType", "(JI)I", "GetNativeSetPriorRemoteVideoStreamType_JIHandler")]
		protected virtual unsafe int NativeSetPriorRemoteVideoStreamType (long p0, int p1)
		{
			// (JI)I: a long and an int in, an int out.
			const string __id = "nativeSetPriorRemoteVideoStreamType.(JI)I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Handler for nativeSwitchRoom; its callback has to convert three string handles.
		/// </summary>
		static Delegate GetNativeSwitchRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_nativeSwitchRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_nativeSwitchRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJJLLL_V (n_NativeSwitchRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_));
			return cb_nativeSwitchRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Receives two longs and three string handles from Java and forwards them to
		/// NativeSwitchRoom as managed values.
		/// </summary>
		static void n_NativeSwitchRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, long p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			var p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			var p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			// The Java method is void, so nothing is returned after forwarding.
			__this.NativeSwitchRoom (p0, p1, p2, p3, p4);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeSwitchRoom' and count(parameter)=5 and parameter[1][@type='long'] and parameter[2][@type='long'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
		[Register ("nativeSwitchRoom", "(JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetNativeSwitchRoom_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void NativeSwitchRoom (long p0, long p1, string p2, string p3, string p4)
		{
			// The signature means two longs and three strings, with no result.
			const string __id = "nativeSwitchRoom.(JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// Three new Java string local references, released in the finally block after the
			// call.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (native_p4);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
			}
		}

		/// <summary>
		/// Handler for notifyEvent, whose parameters are a string, an int and an Android Bundle.
		/// </summary>
		static Delegate GetNotifyEvent_Ljava_lang_String_ILandroid_os_Bundle_Handler ()
		{
			if (cb_notifyEvent_Ljava_lang_String_ILandroid_os_Bundle_ == null)
				cb_notifyEvent_Ljava_lang_String_ILandroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLIL_V (n_NotifyEvent_Ljava_lang_String_ILandroid_os_Bundle_));
			return cb_notifyEvent_Ljava_lang_String_ILandroid_os_Bundle_;
		}

		static void n_NotifyEvent_Ljava_lang_String_ILandroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the Bundle handle as an Android.OS.Bundle without taking ownership of the JNI
			// reference.
			var p2 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.NotifyEvent (p0, p1, p2);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='notifyEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='android.os.Bundle']]"
		[Register ("notifyEvent", "(Ljava/lang/String;ILandroid/os/Bundle;)V", "GetNotifyEvent_Ljava_lang_String_ILandroid_os_Bundle_Handler")]
		protected virtual unsafe void NotifyEvent (string p0, int p1, global::Android.OS.Bundle p2)
		{
			const string __id = "notifyEvent.(Ljava/lang/String;ILandroid/os/Bundle;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				// The cast to Java.Lang.Object exposes its Handle; a null bundle is passed as a
				// null Java reference.
				__args [2] = new global::Java.Interop.JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the string needs releasing: the bundle's handle belongs to its wrapper,
				// which KeepAlive keeps reachable until here.
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Handler for onAVMemberEnter; the exit handler below uses the same delegate type,
		/// _JniMarshal_PPJLII_V.
		/// </summary>
		static Delegate GetOnAVMemberEnter_JLjava_lang_String_IIHandler ()
		{
			if (cb_onAVMemberEnter_JLjava_lang_String_II == null)
				cb_onAVMemberEnter_JLjava_lang_String_II = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJLII_V (n_OnAVMemberEnter_JLjava_lang_String_II));
			return cb_onAVMemberEnter_JLjava_lang_String_II;
		}

		/// <summary>
		/// Forwards the long, the converted string and the two ints to OnAVMemberEnter.
		/// </summary>
		static void n_OnAVMemberEnter_JLjava_lang_String_II (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2, int p3)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnAVMemberEnter (p0, p1, p2, p3);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onAVMemberEnter' and count(parameter)=4 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("onAVMemberEnter", "(JLjava/lang/String;II)V", "GetOnAVMemberEnter_JLjava_lang_String_IIHandler")]
		protected virtual unsafe void OnAVMemberEnter (long p0, string p1, int p2, int p3)
		{
			// The signature means a long, a string and two ints, returning void.
			const string __id = "onAVMemberEnter.(JLjava/lang/String;II)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Handler for onAVMemberExit, built like the enter handler but cached in its own field.
		/// </summary>
		static Delegate GetOnAVMemberExit_JLjava_lang_String_IIHandler ()
		{
			if (cb_onAVMemberExit_JLjava_lang_String_II == null)
				cb_onAVMemberExit_JLjava_lang_String_II = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJLII_V (n_OnAVMemberExit_JLjava_lang_String_II));
			return cb_onAVMemberExit_JLjava_lang_String_II;
		}

		static void n_OnAVMemberExit_JLjava_lang_String_II (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2, int p3)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnAVMemberExit (p0, p1, p2, p3);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onAVMemberExit' and count(parameter)=4 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("onAVMemberExit", "(JLjava/lang/String;II)V", "GetOnAVMemberExit_JLjava_lang_String_IIHandler")]
		protected virtual unsafe void OnAVMemberExit (long p0, string p1, int p2, int p3)
		{
			// Same signature shape as onAVMemberEnter; only the method name in the id differs.
			const string __id = "onAVMemberExit.(JLjava/lang/String;II)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Handler for onAudioJitterBufferError; it uses _JniMarshal_PPLIL_V, the same delegate
		/// type as notifyEvent, since both take a reference, an int and a reference.
		/// </summary>
		static Delegate GetOnAudioJitterBufferError_Ljava_lang_String_ILjava_lang_String_Handler ()
		{
			if (cb_onAudioJitterBufferError_Ljava_lang_String_ILjava_lang_String_ == null)
				cb_onAudioJitterBufferError_Ljava_lang_String_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLIL_V (n_OnAudioJitterBufferError_Ljava_lang_String_ILjava_lang_String_));
			return cb_onAudioJitterBufferError_Ljava_lang_String_ILjava_lang_String_;
		}

		/// <summary>
		/// Converts both string handles before forwarding, keeping the int between them as in the
		/// Java signature.
		/// </summary>
		static void n_OnAudioJitterBufferError_Ljava_lang_String_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnAudioJitterBufferError (p0, p1, p2);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onAudioJitterBufferError' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
		[Register ("onAudioJitterBufferError", "(Ljava/lang/String;ILjava/lang/String;)V", "GetOnAudioJitterBufferError_Ljava_lang_String_ILjava_lang_String_Handler")]
		public virtual unsafe void OnAudioJitterBufferError (string p0, int p1, string p2)
		{
			// The signature means a string, an int and a string, with a void result.
			const string __id = "onAudioJitterBufferError.(Ljava/lang/String;ILjava/lang/String;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Handler for onAudioJitterBufferNotify, identical in shape to the error handler above.
		/// </summary>
		static Delegate GetOnAudioJitterBufferNotify_Ljava_lang_String_ILjava_lang_String_Handler ()
		{
			if (cb_onAudioJitterBufferNotify_Ljava_lang_String_ILjava_lang_String_ == null)
				cb_onAudioJitterBufferNotify_Ljava_lang_String_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLIL_V (n_OnAudioJitterBufferNotify_Ljava_lang_String_ILjava_lang_String_));
			return cb_onAudioJitterBufferNotify_Ljava_lang_String_ILjava_lang_String_;
		}

		static void n_OnAudioJitterBufferNotify_Ljava_lang_String_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnAudioJitterBufferNotify (p0, p1, p2);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onAudioJitterBufferNotify' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
		[Register ("onAudioJitterBufferNotify", "(Ljava/lang/String;ILjava/lang/String;)V", "GetOnAudioJitterBufferNotify_Ljava_lang_String_ILjava_lang_String_Handler")]
		public virtual unsafe void OnAudioJitterBufferNotify (string p0, int p1, string p2)
		{
			// Same signature as onAudioJitterBufferError; the two string references made here are
			// freed in finally.
			const string __id = "onAudioJitterBufferNotify.(Ljava/lang/String;ILjava/lang/String;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Handler for onAudioPlayPcmData; _JniMarshal_PPLLJII_V reads as env and this, two
		/// references (a string and a byte array), a long, two ints, and void.
		/// </summary>
		static Delegate GetOnAudioPlayPcmData_Ljava_lang_String_arrayBJIIHandler ()
		{
			if (cb_onAudioPlayPcmData_Ljava_lang_String_arrayBJII == null)
				cb_onAudioPlayPcmData_Ljava_lang_String_arrayBJII = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLLJII_V (n_OnAudioPlayPcmData_Ljava_lang_String_arrayBJII));
			return cb_onAudioPlayPcmData_Ljava_lang_String_arrayBJII;
		}

		/// <summary>
		/// Java-to-managed path for onAudioPlayPcmData: the string and the byte array arrive as
		/// handles and the rest as primitives.
		/// </summary>
		static void n_OnAudioPlayPcmData_Ljava_lang_String_arrayBJII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2, int p3, int p4)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java byte array is copied into a new managed byte[] for the call.
			var p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnAudioPlayPcmData (p0, p1, p2, p3, p4);
			// Writes the managed array back into the Java array after the call, so changes
			// OnAudioPlayPcmData makes to p1 reach Java; skipped when Java passed no array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

	}
}
