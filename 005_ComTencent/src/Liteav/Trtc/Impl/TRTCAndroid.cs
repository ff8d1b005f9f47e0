using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']"
	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback {
		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onRecordPcmData' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='long'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("onRecordPcmData", "([BJIII)V", "GetOnRecordPcmData_arrayBJIIIHandler")]
		public virtual unsafe void OnRecordPcmData (byte[] p0, long p1, int p2, int p3, int p4)
		{
			// The id joins the Java method name and its JNI signature. Here "([BJIII)V" reads as
			// byte[], long, int, int, int, returning void, and it must match the Register
			// attribute so the right Java method is found.
			const string __id = "onRecordPcmData.([BJIII)V";

			// Copies the managed bytes into a new Java byte array reached through a local
			// reference, which the finally block releases.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				// Slots follow Java parameter order: the array handle, then the long, then the
				// three ints. stackalloc keeps the argument block on the stack only for the length
				// of this call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				// Invokes the Java method on this object's Java peer. Any writes Java makes go to
				// the Java copy of the bytes, not to p0, until the finally block copies them back.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Runs even if the Java call throws. The copy-back and release happen only when a
				// managed array was supplied, so no local reference is left behind and the
				// caller's array reflects what Java wrote.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps the managed array reachable until the native call and the copy-back are
				// done.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Creates the JNI-callable delegate for n_OnRecordPcmData_arrayBJIII on the first request
		/// and returns the cached one after that. The static field keeps the delegate referenced
		/// for as long as Java may call it.
		/// </summary>
		static Delegate GetOnRecordPcmData_arrayBJIIIHandler ()
		{
			if (cb_onRecordPcmData_arrayBJIII == null)
				cb_onRecordPcmData_arrayBJIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJIII_V) n_OnRecordPcmData_arrayBJIII);
			return cb_onRecordPcmData_arrayBJIII;
		}

		/// <summary>
		/// Java enters here when onRecordPcmData runs on an object that has a managed peer.
		/// native__this is the Java receiver and native_p0 is the Java byte array; the long and
		/// ints arrive as plain values.
		/// </summary>
		static void n_OnRecordPcmData_arrayBJIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, int p2, int p3, int p4)
		{
			// DoNotTransfer leaves the receiver handle owned by the JNI caller, so this method
			// neither deletes nor takes over that reference.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Builds a managed byte array from the Java one. The null check below covers the case
			// where no array comes back.
			var p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The call is virtual, so a managed subclass that overrides OnRecordPcmData receives
			// the bytes.
			__this.OnRecordPcmData (p0, p1, p2, p3, p4);
			// Writes the managed array back into the Java array so that edits made by a managed
			// override reach the Java caller. For example, an override that zeroes every byte
			// leaves Java holding a zeroed buffer.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onRecordRawPcmData' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='long'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='boolean']]"
		[Register ("onRecordRawPcmData", "([BJIIIZ)V", "GetOnRecordRawPcmData_arrayBJIIIZHandler")]
		public virtual unsafe void OnRecordRawPcmData (byte[] p0, long p1, int p2, int p3, int p4, bool p5)
		{
			// Same pattern as onRecordPcmData with a trailing boolean: "([BJIIIZ)V" is byte[],
			// long, three ints and a boolean, returning void.
			const string __id = "onRecordRawPcmData.([BJIIIZ)V";

			// Creates a Java copy of the bytes. It is released in the finally block only when p0
			// is non-null.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				// Six slots: the array handle, the long, the three ints, and the boolean last.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [6];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				// Java may write into its copy of the array. Those writes reach p0 only through
				// the CopyArray in the finally block.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The copy-back must come before DeleteLocalRef, because once the local reference
				// is deleted the Java array can no longer be read through native_p0.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				// Prevents p0 from being collected while Java and the copy-back still use its
				// contents.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Lazily caches the delegate for n_OnRecordRawPcmData_arrayBJIIIZ: the first call creates
		/// it and later calls return the same object.
		/// </summary>
		static Delegate GetOnRecordRawPcmData_arrayBJIIIZHandler ()
		{
			if (cb_onRecordRawPcmData_arrayBJIIIZ == null)
				cb_onRecordRawPcmData_arrayBJIIIZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJIIIZ_V) n_OnRecordRawPcmData_arrayBJIIIZ);
			return cb_onRecordRawPcmData_arrayBJIIIZ;
		}

		/// <summary>
		/// Java enters here for onRecordRawPcmData. The boolean arrives already as a managed bool,
		/// and the long and ints pass through unchanged.
		/// </summary>
		static void n_OnRecordRawPcmData_arrayBJIIIZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, int p2, int p3, int p4, bool p5)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Gives a managed copy of the Java array for the override to read or change.
			var p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnRecordRawPcmData (p0, p1, p2, p3, p4, p5);
			// Returns any changes made by the override to the Java array. This is skipped when no
			// managed array was produced.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onRenderVideoFrame' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='com.tencent.liteav.basic.structs.TXSVideoFrame']]"
		[Register ("onRenderVideoFrame", "(Ljava/lang/String;ILcom/tencent/liteav/basic/structs/TXSVideoFrame;)V", "GetOnRenderVideoFrame_Ljava_lang_String_ILcom_tencent_liteav_basic_structs_TXSVideoFrame_Handler")]
		public virtual unsafe void OnRenderVideoFrame (string p0, int p1, global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame p2)
		{
			// The signature takes a String, an int and a TXSVideoFrame object, and returns void.
			const string __id = "onRenderVideoFrame.(Ljava/lang/String;ILcom/tencent/liteav/basic/structs/TXSVideoFrame;)V";

			// Converts the managed string into a new Java string held by a local reference, which
			// the finally block deletes.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				// A null frame is sent as a zero handle so that Java receives null. Otherwise the
				// frame's existing Java handle is passed, so Java sees the same object rather than
				// a copy.
				__args [2] = new global::Java.Interop.JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes only the string reference. The frame's handle belongs to p2 and stays
				// valid after this call.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p2 alive so that its handle stays valid for the whole Java call. The
				// string needs no such step because its Java copy is separate.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Creates the delegate for the onRenderVideoFrame callback once and returns the cached one
		/// on later requests.
		/// </summary>
		static Delegate GetOnRenderVideoFrame_Ljava_lang_String_ILcom_tencent_liteav_basic_structs_TXSVideoFrame_Handler ()
		{
			if (cb_onRenderVideoFrame_Ljava_lang_String_ILcom_tencent_liteav_basic_structs_TXSVideoFrame_ == null)
				cb_onRenderVideoFrame_Ljava_lang_String_ILcom_tencent_liteav_basic_structs_TXSVideoFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_OnRenderVideoFrame_Ljava_lang_String_ILcom_tencent_liteav_basic_structs_TXSVideoFrame_);
			return cb_onRenderVideoFrame_Ljava_lang_String_ILcom_tencent_liteav_basic_structs_TXSVideoFrame_;
		}

		/// <summary>
		/// Java enters here for onRenderVideoFrame. The string and the frame both arrive as handles
		/// that must be converted before the managed call.
		/// </summary>
		static void n_OnRenderVideoFrame_Ljava_lang_String_ILcom_tencent_liteav_basic_structs_TXSVideoFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Reads the Java string into a managed one without taking ownership of native_p0.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Finds or creates the managed wrapper for the Java frame. Unlike the byte-array
			// callbacks, nothing is copied back after the call.
			global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame p2 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnRenderVideoFrame (p0, p1, p2);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onRequestKeyFrame' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("onRequestKeyFrame", "(Ljava/lang/String;I)V", "GetOnRequestKeyFrame_Ljava_lang_String_IHandler")]
		public virtual unsafe void OnRequestKeyFrame (string p0, int p1)
		{
			// "(Ljava/lang/String;I)V": a String and an int, returning void.
			const string __id = "onRequestKeyFrame.(Ljava/lang/String;I)V";

			// The new Java string is released in the finally block whether or not the call
			// succeeds.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				// Passes the string reference and the int in Java parameter order.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the string needs releasing, because the int is passed by value.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Caches the key-frame request delegate after its first creation.
		/// </summary>
		static Delegate GetOnRequestKeyFrame_Ljava_lang_String_IHandler ()
		{
			if (cb_onRequestKeyFrame_Ljava_lang_String_I == null)
				cb_onRequestKeyFrame_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnRequestKeyFrame_Ljava_lang_String_I);
			return cb_onRequestKeyFrame_Ljava_lang_String_I;
		}

		/// <summary>
		/// Java enters here for onRequestKeyFrame. It converts the string and forwards the int
		/// unchanged to the virtual managed method.
		/// </summary>
		static void n_OnRequestKeyFrame_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer here means native_p0 is still released by JNI, not by this method.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnRequestKeyFrame (p0, p1);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onScreenCapturePaused' and count(parameter)=0]"
		[Register ("onScreenCapturePaused", "()V", "GetOnScreenCapturePausedHandler")]
		public virtual unsafe void OnScreenCapturePaused ()
		{
			// There are no parameters, so null stands in for the argument array, and the empty
			// finally has nothing to release.
			const string __id = "onScreenCapturePaused.()V";
			try {
				// Calls the Java method with only the receiver.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Builds the delegate on the first request and then reuses it.
		/// </summary>
		static Delegate GetOnScreenCapturePausedHandler ()
		{
			if (cb_onScreenCapturePaused == null)
				cb_onScreenCapturePaused = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnScreenCapturePaused);
			return cb_onScreenCapturePaused;
		}

		/// <summary>
		/// Forwards a Java call on onScreenCapturePaused to the managed method of the receiver's
		/// peer. A managed override therefore sees Java-side pause notifications.
		/// </summary>
		static void n_OnScreenCapturePaused (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnScreenCapturePaused ();
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onScreenCaptureResumed' and count(parameter)=0]"
		[Register ("onScreenCaptureResumed", "()V", "GetOnScreenCaptureResumedHandler")]
		public virtual unsafe void OnScreenCaptureResumed ()
		{
			// Same pattern as onScreenCapturePaused: there are no arguments, and the signature is
			// "()V".
			const string __id = "onScreenCaptureResumed.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the resume delegate on the first request.
		/// </summary>
		static Delegate GetOnScreenCaptureResumedHandler ()
		{
			if (cb_onScreenCaptureResumed == null)
				cb_onScreenCaptureResumed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnScreenCaptureResumed);
			return cb_onScreenCaptureResumed;
		}

		/// <summary>
		/// Routes Java's onScreenCaptureResumed to the managed peer. There are no arguments to
		/// convert.
		/// </summary>
		static void n_OnScreenCaptureResumed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnScreenCaptureResumed ();
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onScreenCaptureStarted' and count(parameter)=0]"
		[Register ("onScreenCaptureStarted", "()V", "GetOnScreenCaptureStartedHandler")]
		public virtual unsafe void OnScreenCaptureStarted ()
		{
			// Another parameterless callback. Only the id differs from the paused and resumed
			// wrappers.
			const string __id = "onScreenCaptureStarted.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Lazily creates and caches the start notification delegate.
		/// </summary>
		static Delegate GetOnScreenCaptureStartedHandler ()
		{
			if (cb_onScreenCaptureStarted == null)
				cb_onScreenCaptureStarted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnScreenCaptureStarted);
			return cb_onScreenCaptureStarted;
		}

		/// <summary>
		/// Resolves the managed receiver and calls OnScreenCaptureStarted on it.
		/// </summary>
		static void n_OnScreenCaptureStarted (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnScreenCaptureStarted ();
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onScreenCaptureStopped' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onScreenCaptureStopped", "(I)V", "GetOnScreenCaptureStopped_IHandler")]
		public virtual unsafe void OnScreenCaptureStopped (int p0)
		{
			// "(I)V": a single int, returning void.
			const string __id = "onScreenCaptureStopped.(I)V";
			try {
				// There is one slot for the int. The value is passed by value, so the finally
				// block has no cleanup.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate whose shape carries one int after the env and receiver pointers.
		/// </summary>
		static Delegate GetOnScreenCaptureStopped_IHandler ()
		{
			if (cb_onScreenCaptureStopped_I == null)
				cb_onScreenCaptureStopped_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnScreenCaptureStopped_I);
			return cb_onScreenCaptureStopped_I;
		}

		/// <summary>
		/// The int reaches the managed method exactly as Java sent it.
		/// </summary>
		static void n_OnScreenCaptureStopped_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnScreenCaptureStopped (p0);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onSendFirstLocalAudioFrame' and count(parameter)=0]"
		[Register ("onSendFirstLocalAudioFrame", "()V", "GetOnSendFirstLocalAudioFrameHandler")]
		protected virtual unsafe void OnSendFirstLocalAudioFrame ()
		{
			// This method is protected, so only this class and its subclasses can call it
			// directly. Java can still reach a managed override through
			// n_OnSendFirstLocalAudioFrame.
			const string __id = "onSendFirstLocalAudioFrame.()V";
			try {
				// There are no arguments; the call goes straight to the Java method by its id.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Creates and reuses the delegate for the first-audio-frame callback.
		/// </summary>
		static Delegate GetOnSendFirstLocalAudioFrameHandler ()
		{
			if (cb_onSendFirstLocalAudioFrame == null)
				cb_onSendFirstLocalAudioFrame = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSendFirstLocalAudioFrame);
			return cb_onSendFirstLocalAudioFrame;
		}

		/// <summary>
		/// Lets Java invoke the protected managed method. Access rules do not apply here because
		/// this static member belongs to the same class.
		/// </summary>
		static void n_OnSendFirstLocalAudioFrame (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnSendFirstLocalAudioFrame ();
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onSendFirstLocalVideoFrame' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onSendFirstLocalVideoFrame", "(I)V", "GetOnSendFirstLocalVideoFrame_IHandler")]
		protected virtual unsafe void OnSendFirstLocalVideoFrame (int p0)
		{
			// Also protected; it takes one int and returns void.
			const string __id = "onSendFirstLocalVideoFrame.(I)V";
			try {
				// A single int slot is used, so nothing needs releasing afterward.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Returns the cached delegate, creating it on first use.
		/// </summary>
		static Delegate GetOnSendFirstLocalVideoFrame_IHandler ()
		{
			if (cb_onSendFirstLocalVideoFrame_I == null)
				cb_onSendFirstLocalVideoFrame_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnSendFirstLocalVideoFrame_I);
			return cb_onSendFirstLocalVideoFrame_I;
		}

		/// <summary>
		/// Forwards Java's int argument to the protected managed method.
		/// </summary>
		static void n_OnSendFirstLocalVideoFrame_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnSendFirstLocalVideoFrame (p0);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onVideoConfigChanged' and count(parameter)=3 and parameter[1][@type='com.tencent.liteav.trtc.impl.TRTCCloudImpl'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("onVideoConfigChanged", "(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;IZ)V", "GetOnVideoConfigChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IZHandler")]
		public virtual unsafe void OnVideoConfigChanged (global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p0, int p1, bool p2)
		{
			// This overload of onVideoConfigChanged takes a TRTCCloudImpl first. The signature in
			// the id keeps it apart from the "(IZ)V" overload, which shares its Java name.
			const string __id = "onVideoConfigChanged.(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;IZ)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				// Passes the argument's Java handle, or zero for null. The argument may be this
				// object or another instance.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 from being collected while Java holds its handle during the call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the delegate for the object-taking overload. The "(IZ)V" overload has its own
		/// field and delegate.
		/// </summary>
		static Delegate GetOnVideoConfigChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IZHandler ()
		{
			if (cb_onVideoConfigChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IZ == null)
				cb_onVideoConfigChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIZ_V) n_OnVideoConfigChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IZ);
			return cb_onVideoConfigChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IZ;
		}

		/// <summary>
		/// Java enters here for the object-taking overload of onVideoConfigChanged.
		/// </summary>
		static void n_OnVideoConfigChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, bool p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Gets the managed peer of the TRTCCloudImpl argument. A zero handle is expected to
			// give null rather than an object.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnVideoConfigChanged (p0, p1, p2);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onVideoConfigChanged' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("onVideoConfigChanged", "(IZ)V", "GetOnVideoConfigChanged_IZHandler")]
		public virtual unsafe void OnVideoConfigChanged (int p0, bool p1)
		{
			// "(IZ)V": an int and a boolean, returning void. This id selects the overload without
			// an object parameter.
			const string __id = "onVideoConfigChanged.(IZ)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Slots follow parameter order: the int first, then the boolean.
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Uses a delegate shape separate from the object-taking overload because the parameter
		/// lists differ.
		/// </summary>
		static Delegate GetOnVideoConfigChanged_IZHandler ()
		{
			if (cb_onVideoConfigChanged_IZ == null)
				cb_onVideoConfigChanged_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_V) n_OnVideoConfigChanged_IZ);
			return cb_onVideoConfigChanged_IZ;
		}

		/// <summary>
		/// Forwards both values to the two-argument managed overload.
		/// </summary>
		static void n_OnVideoConfigChanged_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnVideoConfigChanged (p0, p1);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onVideoQosChanged' and count(parameter)=7 and parameter[1][@type='com.tencent.liteav.trtc.impl.TRTCCloudImpl'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int']]"
		[Register ("onVideoQosChanged", "(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;IIIIII)V", "GetOnVideoQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIIIIHandler")]
		public virtual unsafe void OnVideoQosChanged (global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p0, int p1, int p2, int p3, int p4, int p5, int p6)
		{
			// This is the QoS overload that starts with a TRTCCloudImpl argument. It is told apart
			// from the seven-int overload only by this signature.
			const string __id = "onVideoQosChanged.(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;IIIIII)V";
			try {
				// Seven slots: p0's handle followed by the six ints p1 through p6, in the order
				// given by the signature.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [7];
				// Passes a zero handle when p0 is null, and otherwise p0's own Java handle.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (p6);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the Java method returns.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the delegate for the object-taking QoS overload.
		/// </summary>
		static Delegate GetOnVideoQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIIIIHandler ()
		{
			if (cb_onVideoQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIIII == null)
				cb_onVideoQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIIIII_V) n_OnVideoQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIIII);
			return cb_onVideoQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIIII;
		}

		/// <summary>
		/// Java enters here for the QoS overload that passes an object and six ints.
		/// </summary>
		static void n_OnVideoQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3, int p4, int p5, int p6)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Resolves the TRTCCloudImpl argument to its managed peer before forwarding the six
			// ints unchanged.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnVideoQosChanged (p0, p1, p2, p3, p4, p5, p6);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='onVideoQosChanged' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int']]"
		[Register ("onVideoQosChanged", "(IIIIIII)V", "GetOnVideoQosChanged_IIIIIIIHandler")]
		public virtual unsafe void OnVideoQosChanged (int p0, int p1, int p2, int p3, int p4, int p5, int p6)
		{
			// Same Java name as the overload above but seven ints and no object parameter; the
			// argument array has seven slots, one for each int.
			const string __id = "onVideoQosChanged.(IIIIIII)V";
			// There is no reference argument, so the finally block is empty.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [7];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (p6);
				// Each of the seven ints is passed by value to the Java method.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Has its own cached delegate, separate from the object-taking overload with the same Java
		/// name.
		/// </summary>
		static Delegate GetOnVideoQosChanged_IIIIIIIHandler ()
		{
			if (cb_onVideoQosChanged_IIIIIII == null)
				cb_onVideoQosChanged_IIIIIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIIIII_V) n_OnVideoQosChanged_IIIIIII);
			return cb_onVideoQosChanged_IIIIIII;
		}

		/// <summary>
		/// Forwards the seven ints unchanged to the matching managed overload.
		/// </summary>
		static void n_OnVideoQosChanged_IIIIIII (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, int p3, int p4, int p5, int p6)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnVideoQosChanged (p0, p1, p2, p3, p4, p5, p6);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='pauseAudioEffect' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("pauseAudioEffect", "(I)V", "GetPauseAudioEffect_IHandler")]
		public override unsafe void PauseAudioEffect (int p0)
		{
			// This is an override because the base TRTCCloud declares pauseAudioEffect. A call
			// through a base-typed reference ends up here and then in Java.
			const string __id = "pauseAudioEffect.(I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The effect id goes in the single int slot.
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate Java uses to reach a managed override of PauseAudioEffect.
		/// </summary>
		static Delegate GetPauseAudioEffect_IHandler ()
		{
			if (cb_pauseAudioEffect_I == null)
				cb_pauseAudioEffect_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PauseAudioEffect_I);
			return cb_pauseAudioEffect_I;
		}

		/// <summary>
		/// Forwards the int to the virtual managed method, so a subclass override of this override
		/// still runs.
		/// </summary>
		static void n_PauseAudioEffect_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PauseAudioEffect (p0);
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='pauseBGM' and count(parameter)=0]"
		[Register ("pauseBGM", "()V", "GetPauseBGMHandler")]
		public override unsafe void PauseBGM ()
		{
			// There are no parameters, and the id selects pauseBGM with signature "()V".
			const string __id = "pauseBGM.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Creates the pauseBGM delegate once and reuses it.
		/// </summary>
		static Delegate GetPauseBGMHandler ()
		{
			if (cb_pauseBGM == null)
				cb_pauseBGM = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PauseBGM);
			return cb_pauseBGM;
		}

		/// <summary>
		/// Resolves the receiver's peer and calls the managed PauseBGM.
		/// </summary>
		static void n_PauseBGM (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PauseBGM ();
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='pauseScreenCapture' and count(parameter)=0]"
		[Register ("pauseScreenCapture", "()V", "GetPauseScreenCaptureHandler")]
		public override unsafe void PauseScreenCapture ()
		{
			// A parameterless override that pauses screen capture through the Java method.
			const string __id = "pauseScreenCapture.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for pauseScreenCapture after its first creation.
		/// </summary>
		static Delegate GetPauseScreenCaptureHandler ()
		{
			if (cb_pauseScreenCapture == null)
				cb_pauseScreenCapture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PauseScreenCapture);
			return cb_pauseScreenCapture;
		}

		/// <summary>
		/// Java enters here for pauseScreenCapture. There are no arguments to convert.
		/// </summary>
		static void n_PauseScreenCapture (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PauseScreenCapture ();
		}

		// Metadata.xml XPath metadata-xslt reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='playAudioEffect' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioEffectParam']]"
		[Register ("playAudioEffect", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam;)V", "GetPlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_Handler")]
		public override unsafe void PlayAudioEffect (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioEffectParam p0)
		{
			// The signature uses "$" to name the nested class TRTCCloudDef.TRTCAudioEffectParam,
			// as JNI writes nested types.
			const string __id = "playAudioEffect.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Passes the parameter object's existing Java handle, or zero when p0 is null. The
				// object is not copied.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the parameter object alive while Java reads it through its handle.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the delegate for playAudioEffect on its first request.
		/// </summary>
		static Delegate GetPlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_Handler ()
		{
			if (cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_ == null)
				cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_);
			return cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_;
		}

		/// <summary>
		/// Java enters here for playAudioEffect. It wraps the parameter handle before calling the
		/// managed override.
		/// </summary>
		static void n_PlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Finds or creates the managed wrapper for the Java parameter object without taking
			// ownership of native_p0.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioEffectParam> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.PlayAudioEffect (p0);
		}
	}
}
