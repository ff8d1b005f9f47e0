/*
 * Each section here connects one `TRTCCloud` Java method to managed code through JNI, in one of
 * two directions. For most methods, a static `Delegate` field caches a callback that a
 * `Get…Handler` method builds on first use with `JNINativeWrapper.CreateDelegate`. The callback
 * wraps an `n_…` method, which rebuilds the managed `TRTCCloud` and its arguments from raw JNI
 * handles and then calls the matching virtual managed method. The four logging methods go the
 * other way: they pack their arguments into a stack-allocated `JniArgumentValue` buffer and invoke
 * a static Java method through `_members.StaticMethods`. No state is shared except the lazily
 * filled delegate fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Trtc {
	public abstract partial class TRTCCloud : global::Java.Lang.Object {
		/// <summary>
		/// Holds the delegate for the Java `setListener` callback, so that every later request
		/// returns the same instance and the static field keeps it referenced for the life of the
		/// type.
		/// </summary>
		static Delegate cb_setListener_Lcom_tencent_trtc_TRTCCloudListener_;
		#pragma warning disable 0169
		/// <summary>
		/// Builds the callback delegate on the first call and returns the cached one afterwards.
		/// The cast to `_JniMarshal_PPL_V` fixes the native shape: env pointer, `this` pointer, one
		/// object reference, void return.
		/// </summary>
		static Delegate GetSetListener_Lcom_tencent_trtc_TRTCCloudListener_Handler ()
		{
			// The delegate is created only while the field is still null, so repeated lookups
			// reuse one delegate instead of wrapping `n_SetListener…` again each time.
			if (cb_setListener_Lcom_tencent_trtc_TRTCCloudListener_ == null)
				cb_setListener_Lcom_tencent_trtc_TRTCCloudListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetListener_Lcom_tencent_trtc_TRTCCloudListener_);
			return cb_setListener_Lcom_tencent_trtc_TRTCCloudListener_;
		}

		/// <summary>
		/// Entry point reached from Java: `jnienv` is the JNI environment, `native__this` is the
		/// Java `TRTCCloud` reference and `native_p0` is the listener reference. None of these are
		/// raw managed objects, so each must be mapped back before use.
		/// </summary>
		static void n_SetListener_Lcom_tencent_trtc_TRTCCloudListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// `DoNotTransfer` makes the managed wrapper leave ownership of the JNI reference with
			// the caller, so this method never deletes a reference it was only lent.
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The trailing `!` only silences the compiler's nullable warning; it adds no runtime
			// check, so a null listener from Java reaches `SetListener` unchanged.
			global::Com.Tencent.Trtc.TRTCCloudListener p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual managed method, so a subclass override receives the call made from
			// Java.
			__this.SetListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setListenerHandler` callback delegate; it follows the same one-time
		/// creation rule as the other delegate fields.
		/// </summary>
		static Delegate cb_setListenerHandler_Landroid_os_Handler_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the cached `_JniMarshal_PPL_V` delegate and creates it on the first call; the
		/// single `L` is the `Android.OS.Handler` reference.
		/// </summary>
		static Delegate GetSetListenerHandler_Landroid_os_Handler_Handler ()
		{
			if (cb_setListenerHandler_Landroid_os_Handler_ == null)
				cb_setListenerHandler_Landroid_os_Handler_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetListenerHandler_Landroid_os_Handler_);
			return cb_setListenerHandler_Landroid_os_Handler_;
		}

		static void n_SetListenerHandler_Landroid_os_Handler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java `Handler` is wrapped as an `Android.OS.Handler` without taking ownership of
			// the JNI reference.
			global::Android.OS.Handler p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetListenerHandler (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setLocalProcessedAudioFrameCallbackFormat`, one of the
		/// callbacks here whose Java method returns an `int`.
		/// </summary>
		static Delegate cb_setLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
#pragma warning disable 0169
		/// <summary>
		/// The `_I` suffix in `_JniMarshal_PPL_I`, unlike `_V`, tells the marshaller that the
		/// wrapped method returns an int to Java.
		/// </summary>
		static Delegate GetSetLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler ()
		{
			if (cb_setLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ == null)
				cb_setLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_);
			return cb_setLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
		}

		/// <summary>
		/// Unlike the void callbacks, this one passes the managed method's integer result back to
		/// the Java caller unchanged.
		/// </summary>
		static int n_SetLocalProcessedAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The result comes straight from the managed override; no value is checked or mapped
			// on the way back.
			int __ret = __this.SetLocalProcessedAudioFrameCallbackFormat (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setLocalRenderParams`.
		/// </summary>
		static Delegate cb_setLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_;
#pragma warning disable 0169
		static Delegate GetSetLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_Handler ()
		{
			if (cb_setLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_ == null)
				cb_setLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_);
			return cb_setLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_;
		}

		/// <summary>
		/// Maps the `TRTCRenderParams` argument, a nested type of `TRTCCloudDef`, and forwards it
		/// to the managed `SetLocalRenderParams`.
		/// </summary>
		static void n_SetLocalRenderParams_Lcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCRenderParams p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCRenderParams> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetLocalRenderParams (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setLocalVideoProcessListener`, whose Java method takes
		/// two ints and a listener and returns an int.
		/// </summary>
		static Delegate cb_setLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_;
#pragma warning disable 0169
		static Delegate GetSetLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_Handler ()
		{
			// `_JniMarshal_PPIIL_I` lines up with the `n_` parameters: env and `this` (PP), `p0`
			// and `p1` (I, I), `native_p2` (L), and an int return (`_I`).
			if (cb_setLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_ == null)
				cb_setLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIL_I) n_SetLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_);
			return cb_setLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_;
		}

		/// <summary>
		/// The two int arguments arrive as plain values and need no mapping; only the listener
		/// reference at `native_p2` is converted.
		/// </summary>
		static int n_SetLocalVideoProcessListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoFrameListener_ (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The listener is mapped to the interface `ITRTCVideoFrameListener`, so any managed or
			// Java object implementing that interface can stand behind the reference.
			global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoFrameListener p2 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoFrameListener> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.SetLocalVideoProcessListener (p0, p1, p2);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setLocalVideoRenderListener`; its shape matches the
		/// video-process callback above.
		/// </summary>
		static Delegate cb_setLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_;
#pragma warning disable 0169
		static Delegate GetSetLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_Handler ()
		{
			if (cb_setLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_ == null)
				cb_setLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIL_I) n_SetLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_);
			return cb_setLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_;
		}

		/// <summary>
		/// Maps the `ITRTCVideoRenderListener` reference, passes the two ints through and returns
		/// the managed method's int result to Java.
		/// </summary>
		static int n_SetLocalVideoRenderListener_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_ (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoRenderListener p2 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoRenderListener> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.SetLocalVideoRenderListener (p0, p1, p2);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setLocalViewFillMode` callback, which takes one int and returns nothing.
		/// </summary>
		static Delegate cb_setLocalViewFillMode_I;
#pragma warning disable 0169
		/// <summary>
		/// `_JniMarshal_PPI_V` has env, `this`, one int and a void return, matching
		/// `n_SetLocalViewFillMode_I`.
		/// </summary>
		static Delegate GetSetLocalViewFillMode_IHandler ()
		{
			if (cb_setLocalViewFillMode_I == null)
				cb_setLocalViewFillMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLocalViewFillMode_I);
			return cb_setLocalViewFillMode_I;
		}

		/// <summary>
		/// Only `this` needs mapping; the int argument goes to the managed method as it was
		/// received.
		/// </summary>
		static void n_SetLocalViewFillMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetLocalViewFillMode (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setLocalViewMirror` callback, which has the same int-in, void-out shape
		/// as the fill-mode callback.
		/// </summary>
		static Delegate cb_setLocalViewMirror_I;
#pragma warning disable 0169
		static Delegate GetSetLocalViewMirror_IHandler ()
		{
			if (cb_setLocalViewMirror_I == null)
				cb_setLocalViewMirror_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLocalViewMirror_I);
			return cb_setLocalViewMirror_I;
		}

		/// <summary>
		/// Forwards the int mirror argument to the managed `SetLocalViewMirror` with no range
		/// check.
		/// </summary>
		static void n_SetLocalViewMirror_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetLocalViewMirror (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setLocalViewRotation` callback.
		/// </summary>
		static Delegate cb_setLocalViewRotation_I;
#pragma warning disable 0169
		static Delegate GetSetLocalViewRotation_IHandler ()
		{
			if (cb_setLocalViewRotation_I == null)
				cb_setLocalViewRotation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLocalViewRotation_I);
			return cb_setLocalViewRotation_I;
		}

		/// <summary>
		/// Forwards the int rotation argument unchanged. Any validation of the value belongs to the
		/// managed override.
		/// </summary>
		static void n_SetLocalViewRotation_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetLocalViewRotation (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc.TRTCCloud']/method[@name='setLogCompressEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setLogCompressEnabled", "(Z)V", "")]
		public static unsafe void SetLogCompressEnabled (bool p0)
		{
			// The key joins the Java method name and its JNI signature with a dot; `(Z)V` means
			// one boolean argument and a void return.
			const string __id = "setLogCompressEnabled.(Z)V";

			try {
				// A one-slot argument buffer on the stack needs no heap allocation and is released
				// when the method returns. This is why the method must be `unsafe`.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Calls the static Java method through `_members` instead of an instance, because
				// `SetLogCompressEnabled` is static on both sides.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc.TRTCCloud']/method[@name='setLogDirPath' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setLogDirPath", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetLogDirPath (string? p0)
		{
			// `(Ljava/lang/String;)V` means one `java.lang.String` argument and a void return.
			const string __id = "setLogDirPath.(Ljava/lang/String;)V";

			// Makes a JNI local reference to a Java copy of the managed string before the `try`,
			// so the `finally` block can release exactly what was created.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The buffer holds only the raw string reference; the Java side never sees the
				// managed `string`.
				__args [0] = new JniArgumentValue (native_p0);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Frees the local reference even when the Java call throws, so repeated calls do
				// not fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc.TRTCCloud']/method[@name='setLogLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setLogLevel", "(I)V", "")]
		public static unsafe void SetLogLevel (int p0)
		{
			// `(I)V` means one int argument and a void return; the log level goes across as a
			// plain value.
			const string __id = "setLogLevel.(I)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Since an int is passed by value, nothing has to be freed afterwards.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc.TRTCCloud']/method[@name='setLogListener' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudListener.TRTCLogListener']]"
		[global::Android.Runtime.Register ("setLogListener", "(Lcom/tencent/trtc/TRTCCloudListener$TRTCLogListener;)V", "")]
		public static unsafe void SetLogListener (global::Com.Tencent.Trtc.TRTCCloudListener.TRTCLogListener? p0)
		{
			// The `$` in the signature is the JNI form of the nested type
			// `TRTCCloudListener.TRTCLogListener`.
			const string __id = "setLogListener.(Lcom/tencent/trtc/TRTCCloudListener$TRTCLogListener;)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener becomes `IntPtr.Zero`, which Java receives as `null`. Any other
				// listener is sent as its existing Java handle, so no new reference has to be
				// created or freed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Only the raw handle went into the buffer, so this keeps `p0` reachable until the
				// Java call has finished and the collector cannot finalize the wrapper while Java
				// is still using that handle.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for the `setMicVolumeOnMixing` callback, which takes one int and returns nothing.
		/// </summary>
		static Delegate cb_setMicVolumeOnMixing_I;
#pragma warning disable 0169
		static Delegate GetSetMicVolumeOnMixing_IHandler ()
		{
			if (cb_setMicVolumeOnMixing_I == null)
				cb_setMicVolumeOnMixing_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMicVolumeOnMixing_I);
			return cb_setMicVolumeOnMixing_I;
		}

		/// <summary>
		/// Passes the int volume value to the managed `SetMicVolumeOnMixing` exactly as Java sent
		/// it.
		/// </summary>
		static void n_SetMicVolumeOnMixing_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMicVolumeOnMixing (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setMixTranscodingConfig`.
		/// </summary>
		static Delegate cb_setMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_;
#pragma warning disable 0169
		static Delegate GetSetMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_Handler ()
		{
			if (cb_setMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_ == null)
				cb_setMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_);
			return cb_setMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_;
		}

		/// <summary>
		/// Wraps the `TRTCTranscodingConfig` reference without taking ownership, then forwards it
		/// to the managed method.
		/// </summary>
		static void n_SetMixTranscodingConfig_Lcom_tencent_trtc_TRTCCloudDef_TRTCTranscodingConfig_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCTranscodingConfig p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCTranscodingConfig> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMixTranscodingConfig (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setMixedPlayAudioFrameCallbackFormat`. Like the local
		/// processed-audio variant, this method returns an int.
		/// </summary>
		static Delegate cb_setMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
#pragma warning disable 0169
		static Delegate GetSetMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler ()
		{
			if (cb_setMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ == null)
				cb_setMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_);
			return cb_setMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
		}

		/// <summary>
		/// Maps the `TRTCAudioFrameCallbackFormat` argument and returns the managed method's int
		/// result to Java.
		/// </summary>
		static int n_SetMixedPlayAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.SetMixedPlayAudioFrameCallbackFormat (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setMotionMute` callback, the only one here with a boolean argument.
		/// </summary>
		static Delegate cb_setMotionMute_Z;
#pragma warning disable 0169
		/// <summary>
		/// In `_JniMarshal_PPZ_V`, the `Z` is the JNI letter for boolean, which matches the `bool
		/// p0` parameter of `n_SetMotionMute_Z`.
		/// </summary>
		static Delegate GetSetMotionMute_ZHandler ()
		{
			if (cb_setMotionMute_Z == null)
				cb_setMotionMute_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetMotionMute_Z);
			return cb_setMotionMute_Z;
		}

		/// <summary>
		/// The boolean arrives as a managed `bool` and is forwarded without conversion.
		/// </summary>
		static void n_SetMotionMute_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMotionMute (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setNetworkQosParam`.
		/// </summary>
		static Delegate cb_setNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_;
#pragma warning disable 0169
		static Delegate GetSetNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_Handler ()
		{
			if (cb_setNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_ == null)
				cb_setNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_);
			return cb_setNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_;
		}

		/// <summary>
		/// Maps the `TRTCNetworkQosParam` reference and forwards it to the managed method; the
		/// method returns nothing to Java.
		/// </summary>
		static void n_SetNetworkQosParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCNetworkQosParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCNetworkQosParam p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCNetworkQosParam> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetNetworkQosParam (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setNoseSlimLevel` callback, which takes one int and returns nothing.
		/// </summary>
		static Delegate cb_setNoseSlimLevel_I;
#pragma warning disable 0169
		static Delegate GetSetNoseSlimLevel_IHandler ()
		{
			if (cb_setNoseSlimLevel_I == null)
				cb_setNoseSlimLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetNoseSlimLevel_I);
			return cb_setNoseSlimLevel_I;
		}

		/// <summary>
		/// Passes the int level through unchanged. This callback has no range handling of its own.
		/// </summary>
		static void n_SetNoseSlimLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetNoseSlimLevel (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setPriorRemoteVideoStreamType` callback, which takes an int and returns
		/// one.
		/// </summary>
		static Delegate cb_setPriorRemoteVideoStreamType_I;
#pragma warning disable 0169
		static Delegate GetSetPriorRemoteVideoStreamType_IHandler ()
		{
			// `_JniMarshal_PPI_I` differs from the other single-int shapes only in its `_I`
			// suffix, which carries an int result back to Java.
			if (cb_setPriorRemoteVideoStreamType_I == null)
				cb_setPriorRemoteVideoStreamType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_SetPriorRemoteVideoStreamType_I);
			return cb_setPriorRemoteVideoStreamType_I;
		}

		/// <summary>
		/// Returns the managed `SetPriorRemoteVideoStreamType` result to the Java caller.
		/// </summary>
		static int n_SetPriorRemoteVideoStreamType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.SetPriorRemoteVideoStreamType (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setRemoteAudioVolume` callback, which takes a string and an int.
		/// </summary>
		static Delegate cb_setRemoteAudioVolume_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetSetRemoteAudioVolume_Ljava_lang_String_IHandler ()
		{
			// In `_JniMarshal_PPLI_V`, the `L` is the Java string reference and the `I` is the
			// volume int, with a void return.
			if (cb_setRemoteAudioVolume_Ljava_lang_String_I == null)
				cb_setRemoteAudioVolume_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetRemoteAudioVolume_Ljava_lang_String_I);
			return cb_setRemoteAudioVolume_Ljava_lang_String_I;
		}

		static void n_SetRemoteAudioVolume_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a managed `string`; `DoNotTransfer` leaves the local
			// reference to the JNI caller.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// `p0!` only quiets the nullable warning; a null Java string still arrives in
			// `SetRemoteAudioVolume` as null.
			__this.SetRemoteAudioVolume (p0!, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setRemoteRenderParams`, which takes a string, an int and
		/// a render-params object.
		/// </summary>
		static Delegate cb_setRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_;
#pragma warning disable 0169
		static Delegate GetSetRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_Handler ()
		{
			// `_JniMarshal_PPLIL_V` has string reference, int, then object reference, the same
			// order as `native_p0`, `p1` and `native_p2`.
			if (cb_setRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_ == null)
				cb_setRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_SetRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_);
			return cb_setRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_;
		}

		static void n_SetRemoteRenderParams_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudDef_TRTCRenderParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The string and the render-params object are converted separately, while the int `p1`
			// between them passes straight through.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCRenderParams p2 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCRenderParams> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// Arguments are forwarded in their Java order, so the string comes first and the
			// params object last.
			__this.SetRemoteRenderParams (p0!, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setRemoteSubStreamViewFillMode` callback, which takes a string and an
		/// int.
		/// </summary>
		static Delegate cb_setRemoteSubStreamViewFillMode_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetSetRemoteSubStreamViewFillMode_Ljava_lang_String_IHandler ()
		{
			if (cb_setRemoteSubStreamViewFillMode_Ljava_lang_String_I == null)
				cb_setRemoteSubStreamViewFillMode_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetRemoteSubStreamViewFillMode_Ljava_lang_String_I);
			return cb_setRemoteSubStreamViewFillMode_Ljava_lang_String_I;
		}

		static void n_SetRemoteSubStreamViewFillMode_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the string reference to a managed copy before forwarding it with the int
			// fill-mode value.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetRemoteSubStreamViewFillMode (p0!, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setRemoteSubStreamViewRotation` callback; its shape matches the
		/// sub-stream fill-mode callback.
		/// </summary>
		static Delegate cb_setRemoteSubStreamViewRotation_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetSetRemoteSubStreamViewRotation_Ljava_lang_String_IHandler ()
		{
			if (cb_setRemoteSubStreamViewRotation_Ljava_lang_String_I == null)
				cb_setRemoteSubStreamViewRotation_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetRemoteSubStreamViewRotation_Ljava_lang_String_I);
			return cb_setRemoteSubStreamViewRotation_Ljava_lang_String_I;
		}

		static void n_SetRemoteSubStreamViewRotation_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Only the string needs conversion; the rotation int is used as received.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetRemoteSubStreamViewRotation (p0!, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setRemoteVideoRenderListener`, the widest signature here:
		/// string, two ints and a listener, returning an int.
		/// </summary>
		static Delegate cb_setRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_;
#pragma warning disable 0169
		static Delegate GetSetRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_Handler ()
		{
			// `_JniMarshal_PPLIIL_I` matches `native_p0` (L), `p1` and `p2` (I, I), `native_p3`
			// (L) and the int return.
			if (cb_setRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_ == null)
				cb_setRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIL_I) n_SetRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_);
			return cb_setRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_;
		}

		static int n_SetRemoteVideoRenderListener_Ljava_lang_String_IILcom_tencent_trtc_TRTCCloudListener_TRTCVideoRenderListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, IntPtr native_p3)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The string is converted first, then the listener reference at `native_p3`, while
			// `p1` and `p2` need no mapping.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoRenderListener p3 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoRenderListener> (native_p3, JniHandleOwnership.DoNotTransfer)!;
			// Forwards all four arguments in their Java order and returns the managed int result
			// to Java.
			int __ret = __this.SetRemoteVideoRenderListener (p0!, p1, p2, p3);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setRemoteVideoStreamType` callback, which takes a string and an int and
		/// returns an int.
		/// </summary>
		static Delegate cb_setRemoteVideoStreamType_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetSetRemoteVideoStreamType_Ljava_lang_String_IHandler ()
		{
			if (cb_setRemoteVideoStreamType_Ljava_lang_String_I == null)
				cb_setRemoteVideoStreamType_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_I) n_SetRemoteVideoStreamType_Ljava_lang_String_I);
			return cb_setRemoteVideoStreamType_Ljava_lang_String_I;
		}

		static int n_SetRemoteVideoStreamType_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result is returned as is, the same as in the other int-returning
			// callbacks.
			int __ret = __this.SetRemoteVideoStreamType (p0!, p1);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setRemoteViewFillMode` callback, which takes a string and an int and
		/// returns nothing.
		/// </summary>
		static Delegate cb_setRemoteViewFillMode_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetSetRemoteViewFillMode_Ljava_lang_String_IHandler ()
		{
			if (cb_setRemoteViewFillMode_Ljava_lang_String_I == null)
				cb_setRemoteViewFillMode_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetRemoteViewFillMode_Ljava_lang_String_I);
			return cb_setRemoteViewFillMode_Ljava_lang_String_I;
		}

		static void n_SetRemoteViewFillMode_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards the converted string and the int fill mode to the managed override.
			__this.SetRemoteViewFillMode (p0!, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setRemoteViewRotation` callback.
		/// </summary>
		static Delegate cb_setRemoteViewRotation_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetSetRemoteViewRotation_Ljava_lang_String_IHandler ()
		{
			if (cb_setRemoteViewRotation_Ljava_lang_String_I == null)
				cb_setRemoteViewRotation_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetRemoteViewRotation_Ljava_lang_String_I);
			return cb_setRemoteViewRotation_Ljava_lang_String_I;
		}

		static void n_SetRemoteViewRotation_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards the converted string and the int rotation; null handling is left to the
			// managed method.
			__this.SetRemoteViewRotation (p0!, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the `setReverbType` callback, which takes one int and returns nothing.
		/// </summary>
		static Delegate cb_setReverbType_I;
#pragma warning disable 0169
		static Delegate GetSetReverbType_IHandler ()
		{
			if (cb_setReverbType_I == null)
				cb_setReverbType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetReverbType_I);
			return cb_setReverbType_I;
		}

		/// <summary>
		/// Passes the int reverb value to `SetReverbType` exactly as Java sent it.
		/// </summary>
		static void n_SetReverbType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetReverbType (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind `setSubStreamEncoderParam`, which takes one
		/// `TRTCVideoEncParam` object.
		/// </summary>
		static Delegate cb_setSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
#pragma warning disable 0169
		static Delegate GetSetSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Handler ()
		{
			// The delegate is created once, the first time a handler is requested, and then
			// reused, the same as for every other field here.
			if (cb_setSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ == null)
				cb_setSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_);
			return cb_setSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
		}

		static void n_SetSubStreamEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the encoder-params reference without taking ownership, so the Java caller
			// still owns it after this method returns.
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual managed `SetSubStreamEncoderParam`, so an override receives the
			// call; nothing is returned to Java.
			__this.SetSubStreamEncoderParam (p0);
		}
#pragma warning restore 0169

	}
}
