/*
 * Maps one alphabetical run of the Java TRTCCloud instance methods, pauseScreenCapture through
 * setGreenScreenFile, onto the managed abstract TRTCCloud in both directions. Calls from C# go
 * through a public member that packs its arguments into a stack array and invokes the Java method
 * by a "name.signature" key through _members. Calls from Java arrive at a static n_ method. Each
 * Register attribute names a Get...Handler method, which builds the delegate for that n_ method
 * once and caches it in a static cb_ field. The n_ method turns JNI handles back into managed
 * objects and calls the virtual or abstract member, which a subclass must supply when abstract.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Trtc
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']"
	[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloud", DoNotGenerateAcw=true)]
	public abstract partial class TRTCCloud : global::Java.Lang.Object {

#pragma warning disable 0169
		/// <summary>
		/// Entry point from Java for pauseScreenCapture. It receives only the JNI environment and
		/// the receiver handle, because the Java method takes no parameters and returns void.
		/// </summary>
		static void n_PauseScreenCapture (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves ownership of the incoming reference with the JNI caller, so
			// this lookup neither frees nor takes over the handle. It only finds or makes the
			// managed wrapper for it.
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// This is a virtual call, so a managed subclass that overrides PauseScreenCapture has
			// its override run here instead of the base body below.
			__this.PauseScreenCapture ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='pauseScreenCapture' and count(parameter)=0]"
		[Register ("pauseScreenCapture", "()V", "GetPauseScreenCaptureHandler")]
		public virtual unsafe void PauseScreenCapture ()
		{
			// The key is the Java method name, a dot and its JNI signature; "()V" means no
			// parameters and a void return. _members resolves this string to the Java method, so
			// it must match the Register attribute exactly or the lookup fails at run time.
			const string __id = "pauseScreenCapture.()V";
			try {
				// A null argument pointer is passed because the signature has no parameters, so no
				// argument array is needed.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cache for the delegate handed to Java for playAudioEffect. It stays null until the
		/// handler getter first runs, and every later request reuses the same delegate.
		/// </summary>
		static Delegate cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on PlayAudioEffect names this getter as its connector, so this is
		/// how the method's native callback delegate is obtained.
		/// </summary>
		static Delegate GetPlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_Handler ()
		{
			// The delegate is created lazily on the first request. The cast picks a delegate type
			// whose parameters (environment, receiver, one object reference, void return) must
			// line up with the n_ method's list.
			if (cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_ == null)
				cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_);
			return cb_playAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_;
		}

		/// <summary>
		/// Receives a Java call to playAudioEffect. native_p0 is a JNI reference to the Java
		/// TRTCAudioEffectParam object, or zero when Java passed null.
		/// </summary>
		static void n_PlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The parameter object is wrapped in its managed binding type without taking ownership
			// of the reference. A zero handle yields a null p0, so the managed method sees the
			// same null that Java passed.
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioEffectParam p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioEffectParam> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PlayAudioEffect (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='playAudioEffect' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioEffectParam']]"
		[Register ("playAudioEffect", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam;)V", "GetPlayAudioEffect_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioEffectParam_Handler")]
		public virtual unsafe void PlayAudioEffect (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioEffectParam p0)
		{
			// The JNI signature "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam;)V" names
			// the nested class with '$', as JNI requires for inner classes, and returns void.
			const string __id = "playAudioEffect.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioEffectParam;)V";
			try {
				// The argument array lives on the stack and is released when the method returns,
				// so no heap allocation happens per call. Its length, 1, must equal the number of
				// parameters in the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null parameter is sent to Java as a zero handle, which Java receives as null.
				// Otherwise the wrapper's existing JNI handle is passed as is.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the Java call has returned. Without it, the collector
				// could finalize the wrapper after its Handle was read and release the reference
				// while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for playBGM, filled on the first request by the getter below.
		/// </summary>
		static Delegate cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector by the Register attribute on the abstract PlayBGM, so Java can
		/// reach the managed override through it.
		/// </summary>
		static Delegate GetPlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_Handler ()
		{
			if (cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_ == null)
				cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_PlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_);
			return cb_playBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_;
		}

		/// <summary>
		/// Receives Java calls to playBGM with two object references: a Java string and a BGMNotify
		/// listener.
		/// </summary>
		static void n_PlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string. A zero reference gives a null string
			// rather than an empty one.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The listener arrives as the managed IBGMNotify interface binding, looked up from its
			// handle without taking ownership.
			global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify> (native_p1, JniHandleOwnership.DoNotTransfer);
			// PlayBGM is abstract in this class, so this call always reaches a subclass
			// implementation; there is no base body that forwards to Java.
			__this.PlayBGM (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='playBGM' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.tencent.trtc.TRTCCloud.BGMNotify']]"
		[Register ("playBGM", "(Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$BGMNotify;)V", "GetPlayBGM_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_BGMNotify_Handler")]
		public abstract void PlayBGM (string p0, global::Com.Tencent.Trtc.TRTCCloud.IBGMNotify p1);

		/// <summary>
		/// Delegate cache for resumeAudioEffect, keyed by its "(I)V" overload.
		/// </summary>
		static Delegate cb_resumeAudioEffect_I;
#pragma warning disable 0169
		static Delegate GetResumeAudioEffect_IHandler ()
		{
			if (cb_resumeAudioEffect_I == null)
				cb_resumeAudioEffect_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_ResumeAudioEffect_I);
			return cb_resumeAudioEffect_I;
		}

		/// <summary>
		/// The int parameter arrives as a plain value from JNI and needs no conversion before it is
		/// handed to the managed method.
		/// </summary>
		static void n_ResumeAudioEffect_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeAudioEffect (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='resumeAudioEffect' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("resumeAudioEffect", "(I)V", "GetResumeAudioEffect_IHandler")]
		public virtual unsafe void ResumeAudioEffect (int p0)
		{
			// "(I)V" means one Java int parameter and a void return.
			const string __id = "resumeAudioEffect.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int is stored by value in the argument slot; there is no reference to
				// release afterwards, which is why the finally block has nothing to do.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for resumeBGM, created on first request.
		/// </summary>
		static Delegate cb_resumeBGM;
#pragma warning disable 0169
		static Delegate GetResumeBGMHandler ()
		{
			if (cb_resumeBGM == null)
				cb_resumeBGM = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResumeBGM);
			return cb_resumeBGM;
		}

		/// <summary>
		/// Receives Java calls to resumeBGM and forwards them to the abstract ResumeBGM, which a
		/// subclass must implement.
		/// </summary>
		static void n_ResumeBGM (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeBGM ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='resumeBGM' and count(parameter)=0]"
		[Register ("resumeBGM", "()V", "GetResumeBGMHandler")]
		public abstract void ResumeBGM ();

		/// <summary>
		/// Delegate cache for resumeScreenCapture.
		/// </summary>
		static Delegate cb_resumeScreenCapture;
#pragma warning disable 0169
		/// <summary>
		/// Connector for ResumeScreenCapture; like the other getters it hands back the same cached
		/// delegate after the first call.
		/// </summary>
		static Delegate GetResumeScreenCaptureHandler ()
		{
			if (cb_resumeScreenCapture == null)
				cb_resumeScreenCapture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResumeScreenCapture);
			return cb_resumeScreenCapture;
		}

		/// <summary>
		/// Receives Java calls to resumeScreenCapture, forwarding them to the virtual member so an
		/// override can intercept them.
		/// </summary>
		static void n_ResumeScreenCapture (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeScreenCapture ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='resumeScreenCapture' and count(parameter)=0]"
		[Register ("resumeScreenCapture", "()V", "GetResumeScreenCaptureHandler")]
		public virtual unsafe void ResumeScreenCapture ()
		{
			// Same no-argument pattern as pauseScreenCapture: "()V" with no argument array.
			const string __id = "resumeScreenCapture.()V";
			try {
				// Passing null for the arguments matches the empty parameter list; passing an
				// array here would not match the signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for selectMotionTmpl.
		/// </summary>
		static Delegate cb_selectMotionTmpl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSelectMotionTmpl_Ljava_lang_String_Handler ()
		{
			if (cb_selectMotionTmpl_Ljava_lang_String_ == null)
				cb_selectMotionTmpl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SelectMotionTmpl_Ljava_lang_String_);
			return cb_selectMotionTmpl_Ljava_lang_String_;
		}

		/// <summary>
		/// Receives Java calls to selectMotionTmpl with one Java string reference.
		/// </summary>
		static void n_SelectMotionTmpl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into managed memory before the call, so the managed method
			// never touches the JNI reference directly.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SelectMotionTmpl (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='selectMotionTmpl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("selectMotionTmpl", "(Ljava/lang/String;)V", "GetSelectMotionTmpl_Ljava_lang_String_Handler")]
		public virtual unsafe void SelectMotionTmpl (string p0)
		{
			// "(Ljava/lang/String;)V" takes one Java String and returns void.
			const string __id = "selectMotionTmpl.(Ljava/lang/String;)V";
			// Creates a new Java string from the managed one before the try block. This gives a
			// local reference that this method owns and must release.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The argument slot holds the new local reference, not the managed string.
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the local reference in finally so it is released even if the Java call
				// throws. Leaving local references in place across many calls can fill the JNI
				// local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for sendCustomAudioData.
		/// </summary>
		static Delegate cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
#pragma warning disable 0169
		static Delegate GetSendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler ()
		{
			if (cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ == null)
				cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_);
			return cb_sendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
		}

		/// <summary>
		/// Receives Java calls to sendCustomAudioData with a reference to a TRTCAudioFrame object.
		/// </summary>
		static void n_SendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The frame is wrapped without taking ownership, so the managed implementation must
			// not assume it owns or may dispose the underlying Java object.
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SendCustomAudioData (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendCustomAudioData' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrame']]"
		[Register ("sendCustomAudioData", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetSendCustomAudioData_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
		public abstract void SendCustomAudioData (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame p0);

		/// <summary>
		/// Delegate cache for sendCustomCmdMsg, whose Java form "(I[BZZ)Z" takes an int, a byte
		/// array and two booleans, and returns a boolean.
		/// </summary>
		static Delegate cb_sendCustomCmdMsg_IarrayBZZ;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the abstract SendCustomCmdMsg. Its delegate type differs from the others
		/// because the n_ method has mixed value and reference parameters and a boolean return.
		/// </summary>
		static Delegate GetSendCustomCmdMsg_IarrayBZZHandler ()
		{
			if (cb_sendCustomCmdMsg_IarrayBZZ == null)
				cb_sendCustomCmdMsg_IarrayBZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILZZ_Z) n_SendCustomCmdMsg_IarrayBZZ);
			return cb_sendCustomCmdMsg_IarrayBZZ;
		}

		/// <summary>
		/// Receives Java calls to sendCustomCmdMsg. The byte array arrives as a JNI reference in
		/// native_p1, while the int and both booleans come as values.
		/// </summary>
		static bool n_SendCustomCmdMsg_IarrayBZZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2, bool p3)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java byte array into a new managed byte[]. A zero reference yields null,
			// and the cast is needed because GetArray returns an untyped Array.
			byte[] p1 = (byte[])JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.SendCustomCmdMsg (p0, p1, p2, p3);
			// After the call, any changes the managed method made to the copy are written back to
			// the Java array, so the Java caller sees them. When Java passed null there is nothing
			// to copy back, so this step is skipped.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			// The managed boolean result becomes the Java boolean return value.
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendCustomCmdMsg' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
		[Register ("sendCustomCmdMsg", "(I[BZZ)Z", "GetSendCustomCmdMsg_IarrayBZZHandler")]
		public abstract bool SendCustomCmdMsg (int p0, byte[] p1, bool p2, bool p3);

		/// <summary>
		/// Delegate cache for the one-argument sendCustomVideoData overload. Each overload needs
		/// its own field because the delegates differ by signature.
		/// </summary>
		static Delegate cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
#pragma warning disable 0169
		static Delegate GetSendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler ()
		{
			if (cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ == null)
				cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_);
			return cb_sendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
		}

		/// <summary>
		/// Receives Java calls to sendCustomVideoData(TRTCVideoFrame) and forwards the wrapped
		/// frame to the abstract one-argument overload.
		/// </summary>
		static void n_SendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SendCustomVideoData (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendCustomVideoData' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCVideoFrame']]"
		[Register ("sendCustomVideoData", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", "GetSendCustomVideoData_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler")]
		public abstract void SendCustomVideoData (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame p0);

		/// <summary>
		/// Delegate cache for the two-argument sendCustomVideoData overload,
		/// "(ILcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", kept apart from the one-argument
		/// cache above.
		/// </summary>
		static Delegate cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
#pragma warning disable 0169
		static Delegate GetSendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler ()
		{
			if (cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ == null)
				cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_SendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_);
			return cb_sendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_;
		}

		/// <summary>
		/// Receives the int first and then the frame reference, matching the order in the JNI
		/// signature. The n_ method's parameter order has to follow that signature.
		/// </summary>
		static void n_SendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Overload resolution on (int, TRTCVideoFrame) picks the two-argument abstract member,
			// not the one-argument one.
			__this.SendCustomVideoData (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendCustomVideoData' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.tencent.trtc.TRTCCloudDef.TRTCVideoFrame']]"
		[Register ("sendCustomVideoData", "(ILcom/tencent/trtc/TRTCCloudDef$TRTCVideoFrame;)V", "GetSendCustomVideoData_ILcom_tencent_trtc_TRTCCloudDef_TRTCVideoFrame_Handler")]
		public abstract void SendCustomVideoData (int p0, global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoFrame p1);

		/// <summary>
		/// Delegate cache for sendSEIMsg, "([BI)Z": a byte array and an int, returning a boolean.
		/// </summary>
		static Delegate cb_sendSEIMsg_arrayBI;
#pragma warning disable 0169
		static Delegate GetSendSEIMsg_arrayBIHandler ()
		{
			if (cb_sendSEIMsg_arrayBI == null)
				cb_sendSEIMsg_arrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_Z) n_SendSEIMsg_arrayBI);
			return cb_sendSEIMsg_arrayBI;
		}

		/// <summary>
		/// Receives Java calls to sendSEIMsg. The array reference comes first and the int second,
		/// as in the signature.
		/// </summary>
		static bool n_SendSEIMsg_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Makes a managed copy of the Java byte array, or null when Java passed a null array.
			byte[] p0 = (byte[])JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.SendSEIMsg (p0, p1);
			// Writes the managed copy back into the Java array after the call, so edits made by
			// the implementation show up on the Java side. Null arrays skip this step.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			// The boolean returned by the abstract SendSEIMsg is passed back to Java unchanged.
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='sendSEIMsg' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("sendSEIMsg", "([BI)Z", "GetSendSEIMsg_arrayBIHandler")]
		public abstract bool SendSEIMsg (byte[] p0, int p1);

		/// <summary>
		/// Delegate cache for setAllAudioEffectsVolume.
		/// </summary>
		static Delegate cb_setAllAudioEffectsVolume_I;
#pragma warning disable 0169
		static Delegate GetSetAllAudioEffectsVolume_IHandler ()
		{
			if (cb_setAllAudioEffectsVolume_I == null)
				cb_setAllAudioEffectsVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAllAudioEffectsVolume_I);
			return cb_setAllAudioEffectsVolume_I;
		}

		/// <summary>
		/// Receives Java calls to setAllAudioEffectsVolume and passes the int straight to the
		/// virtual member.
		/// </summary>
		static void n_SetAllAudioEffectsVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAllAudioEffectsVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAllAudioEffectsVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAllAudioEffectsVolume", "(I)V", "GetSetAllAudioEffectsVolume_IHandler")]
		public virtual unsafe void SetAllAudioEffectsVolume (int p0)
		{
			// The outbound call packs a single int, following the "(I)V" signature.
			const string __id = "setAllAudioEffectsVolume.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setAudioEffectVolume, "(II)V".
		/// </summary>
		static Delegate cb_setAudioEffectVolume_II;
#pragma warning disable 0169
		static Delegate GetSetAudioEffectVolume_IIHandler ()
		{
			if (cb_setAudioEffectVolume_II == null)
				cb_setAudioEffectVolume_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetAudioEffectVolume_II);
			return cb_setAudioEffectVolume_II;
		}

		/// <summary>
		/// Receives two int values from Java in signature order and passes them on unchanged.
		/// </summary>
		static void n_SetAudioEffectVolume_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioEffectVolume (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAudioEffectVolume' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setAudioEffectVolume", "(II)V", "GetSetAudioEffectVolume_IIHandler")]
		public virtual unsafe void SetAudioEffectVolume (int p0, int p1)
		{
			// "(II)V" takes two Java ints, so the argument array below has two slots.
			const string __id = "setAudioEffectVolume.(II)V";
			try {
				// Slot order must follow the signature: __args[0] carries p0 and __args[1] carries
				// p1. Swapping them would swap the Java parameters without any error.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setAudioFrameListener.
		/// </summary>
		static Delegate cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_;
#pragma warning disable 0169
		static Delegate GetSetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_Handler ()
		{
			if (cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_ == null)
				cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_);
			return cb_setAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_;
		}

		/// <summary>
		/// Receives Java calls to setAudioFrameListener with a reference to a
		/// TRTCAudioFrameListener.
		/// </summary>
		static void n_SetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java listener is exposed through the managed ITRTCAudioFrameListener interface
			// binding. A zero handle becomes null, which the abstract implementation receives as
			// is.
			global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioFrameListener (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAudioFrameListener' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudListener.TRTCAudioFrameListener']]"
		[Register ("setAudioFrameListener", "(Lcom/tencent/trtc/TRTCCloudListener$TRTCAudioFrameListener;)V", "GetSetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_Handler")]
		public abstract void SetAudioFrameListener (global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener p0);

		/// <summary>
		/// Delegate cache for setAudioQuality.
		/// </summary>
		static Delegate cb_setAudioQuality_I;
#pragma warning disable 0169
		static Delegate GetSetAudioQuality_IHandler ()
		{
			if (cb_setAudioQuality_I == null)
				cb_setAudioQuality_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioQuality_I);
			return cb_setAudioQuality_I;
		}

		/// <summary>
		/// Receives Java calls to setAudioQuality, forwarding the int to the virtual member.
		/// </summary>
		static void n_SetAudioQuality_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioQuality (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAudioQuality' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAudioQuality", "(I)V", "GetSetAudioQuality_IHandler")]
		public virtual unsafe void SetAudioQuality (int p0)
		{
			// The key "setAudioQuality.(I)V" selects the int overload of the Java method.
			const string __id = "setAudioQuality.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setAudioRoute.
		/// </summary>
		static Delegate cb_setAudioRoute_I;
#pragma warning disable 0169
		static Delegate GetSetAudioRoute_IHandler ()
		{
			if (cb_setAudioRoute_I == null)
				cb_setAudioRoute_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioRoute_I);
			return cb_setAudioRoute_I;
		}

		/// <summary>
		/// Receives Java calls to setAudioRoute with one int.
		/// </summary>
		static void n_SetAudioRoute_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioRoute (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setAudioRoute' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAudioRoute", "(I)V", "GetSetAudioRoute_IHandler")]
		public virtual unsafe void SetAudioRoute (int p0)
		{
			// The int route value is passed to Java without any range check on this side.
			const string __id = "setAudioRoute.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setBGMPlayoutVolume.
		/// </summary>
		static Delegate cb_setBGMPlayoutVolume_I;
#pragma warning disable 0169
		static Delegate GetSetBGMPlayoutVolume_IHandler ()
		{
			if (cb_setBGMPlayoutVolume_I == null)
				cb_setBGMPlayoutVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBGMPlayoutVolume_I);
			return cb_setBGMPlayoutVolume_I;
		}

		/// <summary>
		/// Receives Java calls to setBGMPlayoutVolume with one int.
		/// </summary>
		static void n_SetBGMPlayoutVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetBGMPlayoutVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBGMPlayoutVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBGMPlayoutVolume", "(I)V", "GetSetBGMPlayoutVolume_IHandler")]
		public virtual unsafe void SetBGMPlayoutVolume (int p0)
		{
			// One int argument, packed into a single-slot array as "(I)V" requires.
			const string __id = "setBGMPlayoutVolume.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setBGMPosition, the only "(I)I" method here: it takes an int and
		/// returns an int.
		/// </summary>
		static Delegate cb_setBGMPosition_I;
#pragma warning disable 0169
		static Delegate GetSetBGMPosition_IHandler ()
		{
			if (cb_setBGMPosition_I == null)
				cb_setBGMPosition_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_SetBGMPosition_I);
			return cb_setBGMPosition_I;
		}

		/// <summary>
		/// Receives Java calls to setBGMPosition. Unlike the void handlers, it must return the
		/// managed result so Java gets the int.
		/// </summary>
		static int n_SetBGMPosition_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Whatever the virtual member returns, possibly from an override, is passed back to
			// Java unchanged.
			int __ret = __this.SetBGMPosition (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBGMPosition' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBGMPosition", "(I)I", "GetSetBGMPosition_IHandler")]
		public virtual unsafe int SetBGMPosition (int p0)
		{
			const string __id = "setBGMPosition.(I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The int-returning invoke is used because the Java method returns int. Using the
				// void invoke would drop the result.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setBGMPublishVolume.
		/// </summary>
		static Delegate cb_setBGMPublishVolume_I;
#pragma warning disable 0169
		static Delegate GetSetBGMPublishVolume_IHandler ()
		{
			if (cb_setBGMPublishVolume_I == null)
				cb_setBGMPublishVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBGMPublishVolume_I);
			return cb_setBGMPublishVolume_I;
		}

		/// <summary>
		/// Receives Java calls to setBGMPublishVolume with one int.
		/// </summary>
		static void n_SetBGMPublishVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetBGMPublishVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBGMPublishVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBGMPublishVolume", "(I)V", "GetSetBGMPublishVolume_IHandler")]
		public virtual unsafe void SetBGMPublishVolume (int p0)
		{
			// Same single-int outbound pattern, keyed by "setBGMPublishVolume.(I)V".
			const string __id = "setBGMPublishVolume.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setBGMVolume.
		/// </summary>
		static Delegate cb_setBGMVolume_I;
#pragma warning disable 0169
		static Delegate GetSetBGMVolume_IHandler ()
		{
			if (cb_setBGMVolume_I == null)
				cb_setBGMVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBGMVolume_I);
			return cb_setBGMVolume_I;
		}

		/// <summary>
		/// Receives Java calls to setBGMVolume with one int.
		/// </summary>
		static void n_SetBGMVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetBGMVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBGMVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBGMVolume", "(I)V", "GetSetBGMVolume_IHandler")]
		public virtual unsafe void SetBGMVolume (int p0)
		{
			// The signature key is "setBGMVolume.(I)V"; every key must be unique per overload, and
			// the signature part keeps it that way.
			const string __id = "setBGMVolume.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setBeautyStyle, which takes four ints, "(IIII)V".
		/// </summary>
		static Delegate cb_setBeautyStyle_IIII;
#pragma warning disable 0169
		static Delegate GetSetBeautyStyle_IIIIHandler ()
		{
			if (cb_setBeautyStyle_IIII == null)
				cb_setBeautyStyle_IIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIII_V) n_SetBeautyStyle_IIII);
			return cb_setBeautyStyle_IIII;
		}

		/// <summary>
		/// Receives four ints from Java, in signature order.
		/// </summary>
		static void n_SetBeautyStyle_IIII (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, int p3)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetBeautyStyle (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setBeautyStyle' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("setBeautyStyle", "(IIII)V", "GetSetBeautyStyle_IIIIHandler")]
		public virtual unsafe void SetBeautyStyle (int p0, int p1, int p2, int p3)
		{
			const string __id = "setBeautyStyle.(IIII)V";
			try {
				// Four slots, one for each int in "(IIII)V". Each slot index matches the parameter
				// position: p0 goes to 0 and p3 goes to 3.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setCapturedRawAudioFrameCallbackFormat, which takes an object and
		/// returns an int.
		/// </summary>
		static Delegate cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
#pragma warning disable 0169
		static Delegate GetSetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler ()
		{
			if (cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ == null)
				cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_);
			return cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
		}

		/// <summary>
		/// Receives a TRTCAudioFrameCallbackFormat reference and must return an int to Java.
		/// </summary>
		static int n_SetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The int result of the abstract implementation is what Java sees as the return value.
			int __ret = __this.SetCapturedRawAudioFrameCallbackFormat (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setCapturedRawAudioFrameCallbackFormat' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat']]"
		[Register ("setCapturedRawAudioFrameCallbackFormat", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat;)I", "GetSetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler")]
		public abstract int SetCapturedRawAudioFrameCallbackFormat (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat p0);

		/// <summary>
		/// Delegate cache for setChinLevel.
		/// </summary>
		static Delegate cb_setChinLevel_I;
#pragma warning disable 0169
		static Delegate GetSetChinLevel_IHandler ()
		{
			if (cb_setChinLevel_I == null)
				cb_setChinLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChinLevel_I);
			return cb_setChinLevel_I;
		}

		/// <summary>
		/// Receives Java calls to setChinLevel with one int.
		/// </summary>
		static void n_SetChinLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetChinLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setChinLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setChinLevel", "(I)V", "GetSetChinLevel_IHandler")]
		public virtual unsafe void SetChinLevel (int p0)
		{
			// Outbound single-int call, keyed by "setChinLevel.(I)V".
			const string __id = "setChinLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setConsoleEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setConsoleEnabled", "(Z)V", "")]
		public static unsafe void SetConsoleEnabled (bool p0)
		{
			// Static Java method. Its Register attribute has an empty connector, so there is no
			// handler, no cb_ field and no n_ method: a static method cannot be overridden, so
			// Java never needs to call back into managed code for it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Uses the static-method invoker with no receiver. The key is written inline here
				// instead of in an __id constant. "(Z)V" takes one Java boolean.
				_members.StaticMethods.InvokeVoidMethod ("setConsoleEnabled.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setDebugViewMargin.
		/// </summary>
		static Delegate cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_;
#pragma warning disable 0169
		static Delegate GetSetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_Handler ()
		{
			if (cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_ == null)
				cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_);
			return cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_;
		}

		/// <summary>
		/// Receives Java calls to setDebugViewMargin with a string reference and a TRTCViewMargin
		/// reference.
		/// </summary>
		static void n_SetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string, and a zero reference gives null.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// TRTCViewMargin is a nested type of TRTCCloud, so the JNI name uses '$' while the
			// managed name uses a dot.
			global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetDebugViewMargin (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setDebugViewMargin' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.tencent.trtc.TRTCCloud.TRTCViewMargin']]"
		[Register ("setDebugViewMargin", "(Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$TRTCViewMargin;)V", "GetSetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_Handler")]
		public abstract void SetDebugViewMargin (string p0, global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin p1);

		/// <summary>
		/// Delegate cache for setDefaultStreamRecvMode, "(ZZ)V": two booleans.
		/// </summary>
		static Delegate cb_setDefaultStreamRecvMode_ZZ;
#pragma warning disable 0169
		static Delegate GetSetDefaultStreamRecvMode_ZZHandler ()
		{
			if (cb_setDefaultStreamRecvMode_ZZ == null)
				cb_setDefaultStreamRecvMode_ZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZZ_V) n_SetDefaultStreamRecvMode_ZZ);
			return cb_setDefaultStreamRecvMode_ZZ;
		}

		/// <summary>
		/// The two Java booleans arrive as managed bool values, so no conversion step is needed
		/// before forwarding.
		/// </summary>
		static void n_SetDefaultStreamRecvMode_ZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDefaultStreamRecvMode (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setDefaultStreamRecvMode' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='boolean']]"
		[Register ("setDefaultStreamRecvMode", "(ZZ)V", "GetSetDefaultStreamRecvMode_ZZHandler")]
		public abstract void SetDefaultStreamRecvMode (bool p0, bool p1);

		/// <summary>
		/// Delegate cache for setEyeScaleLevel.
		/// </summary>
		static Delegate cb_setEyeScaleLevel_I;
#pragma warning disable 0169
		static Delegate GetSetEyeScaleLevel_IHandler ()
		{
			if (cb_setEyeScaleLevel_I == null)
				cb_setEyeScaleLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetEyeScaleLevel_I);
			return cb_setEyeScaleLevel_I;
		}

		/// <summary>
		/// Receives Java calls to setEyeScaleLevel with one int.
		/// </summary>
		static void n_SetEyeScaleLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetEyeScaleLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setEyeScaleLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setEyeScaleLevel", "(I)V", "GetSetEyeScaleLevel_IHandler")]
		public virtual unsafe void SetEyeScaleLevel (int p0)
		{
			// Outbound single-int call, keyed by "setEyeScaleLevel.(I)V".
			const string __id = "setEyeScaleLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setFaceShortLevel.
		/// </summary>
		static Delegate cb_setFaceShortLevel_I;
#pragma warning disable 0169
		static Delegate GetSetFaceShortLevel_IHandler ()
		{
			if (cb_setFaceShortLevel_I == null)
				cb_setFaceShortLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFaceShortLevel_I);
			return cb_setFaceShortLevel_I;
		}

		/// <summary>
		/// Receives Java calls to setFaceShortLevel with one int.
		/// </summary>
		static void n_SetFaceShortLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFaceShortLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFaceShortLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFaceShortLevel", "(I)V", "GetSetFaceShortLevel_IHandler")]
		public virtual unsafe void SetFaceShortLevel (int p0)
		{
			// Outbound single-int call, keyed by "setFaceShortLevel.(I)V".
			const string __id = "setFaceShortLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setFaceSlimLevel.
		/// </summary>
		static Delegate cb_setFaceSlimLevel_I;
#pragma warning disable 0169
		static Delegate GetSetFaceSlimLevel_IHandler ()
		{
			if (cb_setFaceSlimLevel_I == null)
				cb_setFaceSlimLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFaceSlimLevel_I);
			return cb_setFaceSlimLevel_I;
		}

		/// <summary>
		/// Receives Java calls to setFaceSlimLevel with one int.
		/// </summary>
		static void n_SetFaceSlimLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFaceSlimLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFaceSlimLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFaceSlimLevel", "(I)V", "GetSetFaceSlimLevel_IHandler")]
		public virtual unsafe void SetFaceSlimLevel (int p0)
		{
			// Outbound single-int call, keyed by "setFaceSlimLevel.(I)V".
			const string __id = "setFaceSlimLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setFaceVLevel.
		/// </summary>
		static Delegate cb_setFaceVLevel_I;
#pragma warning disable 0169
		static Delegate GetSetFaceVLevel_IHandler ()
		{
			if (cb_setFaceVLevel_I == null)
				cb_setFaceVLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFaceVLevel_I);
			return cb_setFaceVLevel_I;
		}

		/// <summary>
		/// Receives Java calls to setFaceVLevel with one int.
		/// </summary>
		static void n_SetFaceVLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFaceVLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFaceVLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFaceVLevel", "(I)V", "GetSetFaceVLevel_IHandler")]
		public virtual unsafe void SetFaceVLevel (int p0)
		{
			// Outbound single-int call, keyed by "setFaceVLevel.(I)V".
			const string __id = "setFaceVLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setFilter, which takes an Android Bitmap.
		/// </summary>
		static Delegate cb_setFilter_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
		static Delegate GetSetFilter_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_setFilter_Landroid_graphics_Bitmap_ == null)
				cb_setFilter_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFilter_Landroid_graphics_Bitmap_);
			return cb_setFilter_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Receives Java calls to setFilter with a Bitmap reference.
		/// </summary>
		static void n_SetFilter_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Bitmap is wrapped in the Android.Graphics binding without taking ownership. Java
			// null becomes a managed null.
			global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFilter (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFilter' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("setFilter", "(Landroid/graphics/Bitmap;)V", "GetSetFilter_Landroid_graphics_Bitmap_Handler")]
		public virtual unsafe void SetFilter (global::Android.Graphics.Bitmap p0)
		{
			// "(Landroid/graphics/Bitmap;)V" takes one Bitmap and returns void.
			const string __id = "setFilter.(Landroid/graphics/Bitmap;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null bitmap becomes a zero handle, so Java receives null. Otherwise the
				// Bitmap's own handle is passed without any copy.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the Bitmap wrapper alive through the Java call, as with PlayAudioEffect,
				// so its handle stays valid while Java reads it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for setFilterConcentration, the one float-taking method here.
		/// </summary>
		static Delegate cb_setFilterConcentration_F;
#pragma warning disable 0169
		static Delegate GetSetFilterConcentration_FHandler ()
		{
			if (cb_setFilterConcentration_F == null)
				cb_setFilterConcentration_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetFilterConcentration_F);
			return cb_setFilterConcentration_F;
		}

		/// <summary>
		/// The Java float arrives as a managed float and is forwarded as is.
		/// </summary>
		static void n_SetFilterConcentration_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFilterConcentration (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFilterConcentration' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setFilterConcentration", "(F)V", "GetSetFilterConcentration_FHandler")]
		public virtual unsafe void SetFilterConcentration (float p0)
		{
			// "(F)V" takes one Java float.
			const string __id = "setFilterConcentration.(F)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The float is stored by value in the argument slot, and its JNI type follows from
				// the constructor overload chosen for a float.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setFocusPosition, "(II)V".
		/// </summary>
		static Delegate cb_setFocusPosition_II;
#pragma warning disable 0169
		static Delegate GetSetFocusPosition_IIHandler ()
		{
			if (cb_setFocusPosition_II == null)
				cb_setFocusPosition_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetFocusPosition_II);
			return cb_setFocusPosition_II;
		}

		/// <summary>
		/// Receives two ints from Java and passes them on in the same order.
		/// </summary>
		static void n_SetFocusPosition_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFocusPosition (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setFocusPosition' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setFocusPosition", "(II)V", "GetSetFocusPosition_IIHandler")]
		public virtual unsafe void SetFocusPosition (int p0, int p1)
		{
			const string __id = "setFocusPosition.(II)V";
			try {
				// Two slots for the two ints. Their order follows the signature, p0 first and then
				// p1.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setGSensorMode.
		/// </summary>
		static Delegate cb_setGSensorMode_I;
#pragma warning disable 0169
		static Delegate GetSetGSensorMode_IHandler ()
		{
			if (cb_setGSensorMode_I == null)
				cb_setGSensorMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetGSensorMode_I);
			return cb_setGSensorMode_I;
		}

		/// <summary>
		/// Receives Java calls to setGSensorMode with one int.
		/// </summary>
		static void n_SetGSensorMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetGSensorMode (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/method[@name='setGSensorMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setGSensorMode", "(I)V", "GetSetGSensorMode_IHandler")]
		public virtual unsafe void SetGSensorMode (int p0)
		{
			// Outbound single-int call, keyed by "setGSensorMode.(I)V".
			const string __id = "setGSensorMode.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setGreenScreenFile, which takes a string and returns a boolean,
		/// "(Ljava/lang/String;)Z".
		/// </summary>
		static Delegate cb_setGreenScreenFile_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on first request and returns the cached one afterwards. Its delegate
		/// type has a boolean return to carry the result back to Java.
		/// </summary>
		static Delegate GetSetGreenScreenFile_Ljava_lang_String_Handler ()
		{
			if (cb_setGreenScreenFile_Ljava_lang_String_ == null)
				cb_setGreenScreenFile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_SetGreenScreenFile_Ljava_lang_String_);
			return cb_setGreenScreenFile_Ljava_lang_String_;
		}

		/// <summary>
		/// Receives Java calls to setGreenScreenFile. It converts the path argument and returns the
		/// managed boolean result to Java.
		/// </summary>
		static bool n_SetGreenScreenFile_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Trtc.TRTCCloud __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string becomes a managed string, and a null Java argument becomes null.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The boolean from SetGreenScreenFile is returned to Java as the method's result.
			bool __ret = __this.SetGreenScreenFile (p0);
			return __ret;
		}
#pragma warning restore 0169
	}
}
