/*
 * Two-way bridge between managed code and the Java methods of the TRTC cloud implementation,
 * covering background music, audio effects, screen capture, thread dispatch, custom media frames
 * and command messages. Each Java method has three parts. A static getter builds and caches a
 * delegate for the Java-to-managed direction. A static n_ callback unwraps JNI handles into
 * managed objects and calls the virtual member. The managed member packs its arguments into JNI
 * values and invokes the Java method by name and signature. Strings and arrays are turned into JNI
 * local references and released in finally blocks, and object arguments are kept alive until the
 * Java call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl {
	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback {
	
#pragma warning disable 0169
		/// <summary>
		/// Registration looks this getter up by the name given in the RegisterAttribute, so the two
		/// must stay in step. It returns a delegate that the Java side can call into.
		/// </summary>
		static Delegate GetPlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_Handler ()
		{
			// The delegate is created on first request only and then reused from the static field,
			// so every later registration hands back the same instance. The cast picks the
			// marshalling shape: two pointers for environment and receiver, then two object
			// references, returning void.
			if (cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_ == null)
				cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_PlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_);
			return cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_;
		}

		/// <summary>
		/// Entry point from Java into managed code. It receives raw JNI handles and converts each
		/// one before calling the managed PlayBGM, so any managed override runs with ordinary .NET
		/// values.
		/// </summary>
		static void n_PlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer wraps the incoming reference without taking ownership of it, so the
			// JNI reference stays with the calling Java frame and is not released here.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The listener arrives as a Java object and is looked up as the BGMNotify interface
			// type rather than converted to a string or array.
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.PlayBGM (p0, p1);
		}
	
		/// <summary>
		/// The three strings are the Java method name, its JNI descriptor (a String and a BGMNotify
		/// in, void out), and the name of the handler getter above.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("playBGM", "(Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$BGMNotify;)V", "GetPlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_Handler")]
		public override unsafe void PlayBGM (string p0, global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify p1)
		{
			// Creates a Java string as a JNI local reference. The finally block below must delete
			// it on every path, including when the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The slots are filled in the order of the descriptor. Mismatching the count or
				// the order would pass values to the wrong Java parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A null listener becomes a Java null. Otherwise the interface is cast to
				// Java.Lang.Object to reach its handle, so an implementation not derived from that
				// class would fail this cast.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The Java method is found through the combined "name.descriptor" key. This key
				// must match the RegisterAttribute signature exactly.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("playBGM.(Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$BGMNotify;)V", this, __args);
			} finally {
				// Releasing the local reference here stops the JNI local reference table from
				// growing when PlayBGM is called many times in one native frame.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the managed listener reachable until the Java call has finished, so its
				// peer handle cannot be collected while Java is still using it.
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Same caching pattern, with a marshaller that takes one int after the environment and
		/// receiver pointers.
		/// </summary>
		static Delegate GetResumeAudioEffect_IHandler ()
		{
			if (cb_resumeAudioEffect_I == null)
				cb_resumeAudioEffect_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_ResumeAudioEffect_I);
			return cb_resumeAudioEffect_I;
		}

		/// <summary>
		/// Primitive int arguments cross JNI by value, so no conversion or cleanup is needed here,
		/// unlike the string and object callbacks.
		/// </summary>
		static void n_ResumeAudioEffect_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeAudioEffect (p0);
		}
	
		[global::Android.Runtime.RegisterAttribute ("resumeAudioEffect", "(I)V", "GetResumeAudioEffect_IHandler")]
		public override unsafe void ResumeAudioEffect (int p0)
		{
			// The finally block is empty because an int argument creates no JNI reference that
			// would need releasing.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("resumeAudioEffect.(I)V", this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for a parameterless Java method. Its marshaller carries only the environment and
		/// receiver pointers.
		/// </summary>
		static Delegate GetResumeBGMHandler ()
		{
			if (cb_resumeBGM == null)
				cb_resumeBGM = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResumeBGM);
			return cb_resumeBGM;
		}

		static void n_ResumeBGM (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeBGM ();
		}
	
		[global::Android.Runtime.RegisterAttribute ("resumeBGM", "()V", "GetResumeBGMHandler")]
		public override unsafe void ResumeBGM ()
		{
			try {
				// Null is passed as the argument pointer because the "()V" descriptor takes no
				// parameters.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("resumeBGM.()V", this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Same no-argument pattern as ResumeBGM, bound to the Java resumeScreenCapture method.
		/// </summary>
		static Delegate GetResumeScreenCaptureHandler ()
		{
			if (cb_resumeScreenCapture == null)
				cb_resumeScreenCapture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResumeScreenCapture);
			return cb_resumeScreenCapture;
		}

		static void n_ResumeScreenCapture (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeScreenCapture ();
		}
	
		[global::Android.Runtime.RegisterAttribute ("resumeScreenCapture", "()V", "GetResumeScreenCaptureHandler")]
		public override unsafe void ResumeScreenCapture ()
		{
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("resumeScreenCapture.()V", this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the thread-dispatch method that takes a Runnable. The listener-, main- and
		/// SDK-thread variants below follow this exact shape.
		/// </summary>
		static Delegate GetRunOnListenerThread_Ljava_lang_Runnable_Handler ()
		{
			if (cb_runOnListenerThread_Ljava_lang_Runnable_ == null)
				cb_runOnListenerThread_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RunOnListenerThread_Ljava_lang_Runnable_);
			return cb_runOnListenerThread_Ljava_lang_Runnable_;
		}

		static void n_RunOnListenerThread_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Runnable is wrapped as IRunnable, so a managed override receives an object it
			// can run or pass on.
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RunOnListenerThread (p0);
		}
	
		/// <summary>
		/// Declared protected virtual rather than override, so subclasses can replace it and Java
		/// calls are still routed to the override through n_RunOnListenerThread.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("runOnListenerThread", "(Ljava/lang/Runnable;)V", "GetRunOnListenerThread_Ljava_lang_Runnable_Handler")]
		protected virtual unsafe void RunOnListenerThread (global::Java.Lang.IRunnable p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Runnable is sent as a Java null. A non-null one must derive from
				// Java.Lang.Object for the cast to succeed.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("runOnListenerThread.(Ljava/lang/Runnable;)V", this, __args);
			} finally {
				// Keeps the Runnable alive across the call, even though Java may queue it and run
				// it later on another thread.
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Same Runnable handler pattern, tied to runOnMainThread.
		/// </summary>
		static Delegate GetRunOnMainThread_Ljava_lang_Runnable_Handler ()
		{
			if (cb_runOnMainThread_Ljava_lang_Runnable_ == null)
				cb_runOnMainThread_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RunOnMainThread_Ljava_lang_Runnable_);
			return cb_runOnMainThread_Ljava_lang_Runnable_;
		}

		static void n_RunOnMainThread_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RunOnMainThread (p0);
		}
	
		/// <summary>
		/// Protected virtual like the listener-thread variant. Only the target Java method name
		/// differs.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("runOnMainThread", "(Ljava/lang/Runnable;)V", "GetRunOnMainThread_Ljava_lang_Runnable_Handler")]
		protected virtual unsafe void RunOnMainThread (global::Java.Lang.IRunnable p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("runOnMainThread.(Ljava/lang/Runnable;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Same Runnable handler pattern again, tied to runOnSDKThread.
		/// </summary>
		static Delegate GetRunOnSDKThread_Ljava_lang_Runnable_Handler ()
		{
			if (cb_runOnSDKThread_Ljava_lang_Runnable_ == null)
				cb_runOnSDKThread_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RunOnSDKThread_Ljava_lang_Runnable_);
			return cb_runOnSDKThread_Ljava_lang_Runnable_;
		}

		static void n_RunOnSDKThread_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RunOnSDKThread (p0);
		}
	
		/// <summary>
		/// The marshalling matches the other two thread-dispatch methods, so a change to one
		/// usually belongs in all three.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("runOnSDKThread", "(Ljava/lang/Runnable;)V", "GetRunOnSDKThread_Ljava_lang_Runnable_Handler")]
		protected virtual unsafe void RunOnSDKThread (global::Java.Lang.IRunnable p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("runOnSDKThread.(Ljava/lang/Runnable;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetSelectMotionTmpl_Ljava_lang_String_Handler ()
		{
			if (cb_selectMotionTmpl_Ljava_lang_String_ == null)
				cb_selectMotionTmpl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SelectMotionTmpl_Ljava_lang_String_);
			return cb_selectMotionTmpl_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java string to a managed string before calling SelectMotionTmpl.
		/// </summary>
		static void n_SelectMotionTmpl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer copies the text into a managed string and leaves the
			// Java reference owned by the caller.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SelectMotionTmpl (p0);
		}
	
		[global::Android.Runtime.RegisterAttribute ("selectMotionTmpl", "(Ljava/lang/String;)V", "GetSelectMotionTmpl_Ljava_lang_String_Handler")]
		public override unsafe void SelectMotionTmpl (string p0)
		{
			// The managed string is copied into a new Java string. Only that local reference needs
			// cleanup, so there is no KeepAlive here.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("selectMotionTmpl.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetSendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler ()
		{
			if (cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ == null)
				cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_);
			return cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
		}

		/// <summary>
		/// The audio frame is wrapped as the managed TRTCAudioFrame class, not as an interface.
		/// </summary>
		static void n_SendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SendCustomAudioData (p0);
		}
	
		[global::Android.Runtime.RegisterAttribute ("sendCustomAudioData", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetSendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
		public override unsafe void SendCustomAudioData (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// TRTCAudioFrame is a class with its own Handle, so no cast to Java.Lang.Object is
				// needed, unlike the interface arguments.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendCustomAudioData.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The marshaller type lists the shape in order: int, object reference, two booleans,
		/// returning a boolean.
		/// </summary>
		static Delegate GetSendCustomCmdMsg_IarrayBZZHandler ()
		{
			if (cb_sendCustomCmdMsg_IarrayBZZ == null)
				cb_sendCustomCmdMsg_IarrayBZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILZZ_Z) n_SendCustomCmdMsg_IarrayBZZ);
			return cb_sendCustomCmdMsg_IarrayBZZ;
		}

		/// <summary>
		/// Callback for a Java method that returns a value. The boolean result of the managed call
		/// is handed back to Java.
		/// </summary>
		static bool n_SendCustomCmdMsg_IarrayBZZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2, bool p3)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java byte array into a new managed array, so changes made by the
			// managed method do not reach Java on their own.
			var p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.SendCustomCmdMsg (p0, p1, p2, p3);
			// Copies the possibly changed managed bytes back into the Java array, so the Java
			// caller sees what the managed override wrote. A null array skips this step.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
	
		/// <summary>
		/// The descriptor "(I[BZZ)Z" means an int, a byte array and two booleans in, and a boolean
		/// out.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("sendCustomCmdMsg", "(I[BZZ)Z", "GetSendCustomCmdMsg_IarrayBZZHandler")]
		public override unsafe bool SendCustomCmdMsg (int p0, byte[] p1, bool p2, bool p3)
		{
			// NewArray copies the managed bytes into a fresh Java array held as a local reference.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// Uses the boolean-returning invoke so that Java's result is returned to the
				// caller, while the finally block still runs afterwards.
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("sendCustomCmdMsg.(I[BZZ)Z", this, __args);
				return __ret;
			} finally {
				// The copy back must happen before the reference is deleted, because the handle is
				// no longer valid after DeleteLocalRef. For example, if Java rewrites byte 0 of a
				// 4-byte payload, p1[0] reflects that change after the call.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		static Delegate GetSendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler ()
		{
			if (cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ == null)
				cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_);
			return cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
		}

		/// <summary>
		/// Handler path for the overload that takes only a video frame.
		/// </summary>
		static void n_SendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SendCustomVideoData (p0);
		}
	
		[global::Android.Runtime.RegisterAttribute ("sendCustomVideoData", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", "GetSendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler")]
		public override unsafe void SendCustomVideoData (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The video frame class exposes Handle directly. Null becomes a Java null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendCustomVideoData.(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the overload that takes an int before the frame. Its distinct name and
		/// marshaller keep the two overloads apart at registration.
		/// </summary>
		static Delegate GetSendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler ()
		{
			if (cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ == null)
				cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_SendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_);
			return cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
		}

		/// <summary>
		/// The int arrives by value and only the frame handle needs wrapping.
		/// </summary>
		static void n_SendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendCustomVideoData (p0, p1);
		}
	
		/// <summary>
		/// Same Java name as the one-argument overload. The descriptor
		/// "(ILcom/...TRTCVideoFrame;)V" is what selects this overload on the Java side.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("sendCustomVideoData", "(ILcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", "GetSendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler")]
		public override unsafe void SendCustomVideoData (int p0, global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendCustomVideoData.(ILcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the JSON command method, which takes an org.json object followed by a
		/// string.
		/// </summary>
		static Delegate GetSendJsonCmd_Lorg_json_JSONObject_Ljava_lang_String_Handler ()
		{
			if (cb_sendJsonCmd_Lorg_json_JSONObject_Ljava_lang_String_ == null)
				cb_sendJsonCmd_Lorg_json_JSONObject_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SendJsonCmd_Lorg_json_JSONObject_Ljava_lang_String_);
			return cb_sendJsonCmd_Lorg_json_JSONObject_Ljava_lang_String_;
		}

		static void n_SendJsonCmd_Lorg_json_JSONObject_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The JSON argument is wrapped as the platform JSONObject binding, and the second
			// argument is copied as a string.
			var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendJsonCmd (p0, p1);
		}
	
		/// <summary>
		/// Protected virtual, so subclasses can intercept JSON commands that Java sends through
		/// n_SendJsonCmd.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("sendJsonCmd", "(Lorg/json/JSONObject;Ljava/lang/String;)V", "GetSendJsonCmd_Lorg_json_JSONObject_Ljava_lang_String_Handler")]
		protected virtual unsafe void SendJsonCmd (global::Org.Json.JSONObject p0, string p1)
		{
			// Only the string argument needs a new local reference. The JSONObject already has a
			// handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The cast reaches the handle of the JSONObject. Null maps to a Java null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendJsonCmd.(Lorg/json/JSONObject;Ljava/lang/String;)V", this, __args);
			} finally {
				// Both cleanups run on every path: the string reference is deleted and the JSON
				// object is kept alive until the call ends.
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Marshaller order here is object reference then int, returning a boolean, matching the
		/// descriptor "([BI)Z".
		/// </summary>
		static Delegate GetSendSEIMsg_arrayBIHandler ()
		{
			if (cb_sendSEIMsg_arrayBI == null)
				cb_sendSEIMsg_arrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_Z) n_SendSEIMsg_arrayBI);
			return cb_sendSEIMsg_arrayBI;
		}

		static bool n_SendSEIMsg_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The byte array is copied into managed memory, and the copy is written back after the
			// call if it is not null.
			var p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.SendSEIMsg (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
	
		[global::Android.Runtime.RegisterAttribute ("sendSEIMsg", "([BI)Z", "GetSendSEIMsg_arrayBIHandler")]
		public override unsafe bool SendSEIMsg (byte[] p0, int p1)
		{
			// The managed bytes are copied into a new Java array before the call.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// The boolean result from Java is returned after the finally block has copied back
				// and released the array.
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("sendSEIMsg.([BI)Z", this, __args);
				return __ret;
			} finally {
				// The same copy-back-then-delete order as SendCustomCmdMsg, skipped when no array
				// was passed.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Int-only handler for setting one volume value across all audio effects.
		/// </summary>
		static Delegate GetSetAllAudioEffectsVolume_IHandler ()
		{
			if (cb_setAllAudioEffectsVolume_I == null)
				cb_setAllAudioEffectsVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAllAudioEffectsVolume_I);
			return cb_setAllAudioEffectsVolume_I;
		}

		static void n_SetAllAudioEffectsVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAllAudioEffectsVolume (p0);
		}
	
		/// <summary>
		/// The int is passed to Java unchanged, so any clamping of its range happens on the Java
		/// side.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("setAllAudioEffectsVolume", "(I)V", "GetSetAllAudioEffectsVolume_IHandler")]
		public override unsafe void SetAllAudioEffectsVolume (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAllAudioEffectsVolume.(I)V", this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Marshaller with two ints. The first and second values reach Java in that order.
		/// </summary>
		static Delegate GetSetAudioEffectVolume_IIHandler ()
		{
			if (cb_setAudioEffectVolume_II == null)
				cb_setAudioEffectVolume_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetAudioEffectVolume_II);
			return cb_setAudioEffectVolume_II;
		}

		static void n_SetAudioEffectVolume_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioEffectVolume (p0, p1);
		}
	
		/// <summary>
		/// Two int slots in descriptor order "(II)V". Swapping them would exchange the meaning of
		/// the two Java parameters.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("setAudioEffectVolume", "(II)V", "GetSetAudioEffectVolume_IIHandler")]
		public override unsafe void SetAudioEffectVolume (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAudioEffectVolume.(II)V", this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for registering an audio frame listener, typed as an interface from the TRTC
		/// listener class.
		/// </summary>
		static Delegate GetSetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_Handler ()
		{
			if (cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_ == null)
				cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_);
			return cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_;
		}

		static void n_SetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener is wrapped as its interface type and passed to the managed
			// SetAudioFrameListener, which overrides can intercept.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioFrameListener (p0);
		}
	}
}
