/*
 * Lets the Java side of the TRTCCloud class call into managed code for the setters and the start
 * and stop operations, from setSystemVolumeType through stopPublishing, and lets managed code call
 * the static Java factory. Each Java method has a static delegate field, a getter that builds that
 * delegate with JNINativeWrapper.CreateDelegate on first use and then returns the stored one, and
 * a static n_ callback that the delegate wraps. When Java invokes a callback, it looks up the
 * TRTCCloud peer for the receiving Java object, converts any string or object handles to managed
 * values, and forwards everything in order to the managed instance method of the same name. The
 * Java caller keeps ownership of the handles it passes in, which is why every lookup uses
 * DoNotTransfer. SharedInstance goes the other way: it calls the static Java method and takes
 * ownership of the reference that comes back.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Trtc {
	[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloud", DoNotGenerateAcw=true)]
	public abstract partial class TRTCCloud : global::Java.Lang.Object {
		/// <summary>
		/// Holds the delegate for setSystemVolumeType(int). It stays null until the getter below
		/// first runs. Because the field is static, the delegate stays reachable, so the garbage
		/// collector cannot reclaim it while it is registered as the native implementation.
		/// </summary>
		static Delegate cb_setSystemVolumeType_I;
		/// <summary>
		/// Lazy getter. The first call wraps n_SetSystemVolumeType_I and stores the result, and
		/// every later call returns that same instance. The cast selects the delegate type whose
		/// parameter list matches the callback's env, this and int parameters, so CreateDelegate
		/// can bind it.
		/// </summary>
		static Delegate GetSetSystemVolumeType_IHandler ()
		{
			if (cb_setSystemVolumeType_I == null)
				cb_setSystemVolumeType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSystemVolumeType_I);
			return cb_setSystemVolumeType_I;
		}

		/// <summary>
		/// Receives the JNI environment pointer, the handle of the Java object the method was
		/// called on, and the int argument exactly as Java passed it.
		/// </summary>
		static void n_SetSystemVolumeType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Finds the managed peer for the Java receiver. DoNotTransfer leaves the reference
			// with the JNI caller, because local references passed into a native method are
			// released by JNI when that method returns.
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSystemVolumeType (p0);
		}

		/// <summary>
		/// Holds the delegate for setVideoEncoderMirror(boolean). It is built the same way as the
		/// other cached fields.
		/// </summary>
		static Delegate cb_setVideoEncoderMirror_Z;
		static Delegate GetSetVideoEncoderMirror_ZHandler ()
		{
			if (cb_setVideoEncoderMirror_Z == null)
				cb_setVideoEncoderMirror_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetVideoEncoderMirror_Z);
			return cb_setVideoEncoderMirror_Z;
		}

		/// <summary>
		/// The Java boolean reaches this callback already marshalled as a C# bool, so it is
		/// forwarded without conversion.
		/// </summary>
		static void n_SetVideoEncoderMirror_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetVideoEncoderMirror (p0);
		}

		/// <summary>
		/// Holds the delegate for the overload of setVideoEncoderParam that takes a
		/// TRTCVideoEncParam object.
		/// </summary>
		static Delegate cb_setVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
		static Delegate GetSetVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Handler ()
		{
			if (cb_setVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ == null)
				cb_setVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_);
			return cb_setVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_;
		}

		/// <summary>
		/// The parameter arrives as a raw object handle rather than a managed value, so it must be
		/// converted before the call.
		/// </summary>
		static void n_SetVideoEncoderParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the parameter handle as a TRTCVideoEncParam. Like the receiver, it uses
			// DoNotTransfer because the handle still belongs to the caller.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetVideoEncoderParam (p0);
		}

		/// <summary>
		/// Holds the delegate for setVideoEncoderRotation(int).
		/// </summary>
		static Delegate cb_setVideoEncoderRotation_I;
		static Delegate GetSetVideoEncoderRotation_IHandler ()
		{
			if (cb_setVideoEncoderRotation_I == null)
				cb_setVideoEncoderRotation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVideoEncoderRotation_I);
			return cb_setVideoEncoderRotation_I;
		}

		static void n_SetVideoEncoderRotation_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetVideoEncoderRotation (p0);
		}

		/// <summary>
		/// Holds the delegate for setVideoMuteImage, which takes a Bitmap handle followed by an
		/// int.
		/// </summary>
		static Delegate cb_setVideoMuteImage_Landroid_graphics_Bitmap_I;
		static Delegate GetSetVideoMuteImage_Landroid_graphics_Bitmap_IHandler ()
		{
			if (cb_setVideoMuteImage_Landroid_graphics_Bitmap_I == null)
				cb_setVideoMuteImage_Landroid_graphics_Bitmap_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetVideoMuteImage_Landroid_graphics_Bitmap_I);
			return cb_setVideoMuteImage_Landroid_graphics_Bitmap_I;
		}

		/// <summary>
		/// Both Java arguments appear after env and this in their Java order: the Bitmap handle
		/// first, then the int.
		/// </summary>
		static void n_SetVideoMuteImage_Landroid_graphics_Bitmap_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Bitmap handle to an Android.Graphics.Bitmap wrapper, while the int is
			// passed through unchanged.
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetVideoMuteImage (p0, p1);
		}

		/// <summary>
		/// Holds the delegate for setVoiceChangerType(int). Unlike most of the setters in this
		/// class, it returns a value, so its delegate type has a bool result.
		/// </summary>
		static Delegate cb_setVoiceChangerType_I;
		static Delegate GetSetVoiceChangerType_IHandler ()
		{
			if (cb_setVoiceChangerType_I == null)
				cb_setVoiceChangerType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_SetVoiceChangerType_I);
			return cb_setVoiceChangerType_I;
		}

		/// <summary>
		/// The bool returned by the managed SetVoiceChangerType becomes the return value of the
		/// Java call.
		/// </summary>
		static bool n_SetVoiceChangerType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetVoiceChangerType (p0);
		}

		/// <summary>
		/// Holds the delegate for setWatermark, which takes a Bitmap followed by an int and three
		/// floats.
		/// </summary>
		static Delegate cb_setWatermark_Landroid_graphics_Bitmap_IFFF;
		static Delegate GetSetWatermark_Landroid_graphics_Bitmap_IFFFHandler ()
		{
			if (cb_setWatermark_Landroid_graphics_Bitmap_IFFF == null)
				cb_setWatermark_Landroid_graphics_Bitmap_IFFF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIFFF_V) n_SetWatermark_Landroid_graphics_Bitmap_IFFF);
			return cb_setWatermark_Landroid_graphics_Bitmap_IFFF;
		}

		/// <summary>
		/// All five Java arguments are forwarded in their original positions; only the Bitmap needs
		/// converting, and the int and floats are used directly.
		/// </summary>
		static void n_SetWatermark_Landroid_graphics_Bitmap_IFFF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, float p2, float p3, float p4)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetWatermark (p0, p1, p2, p3, p4);
		}

		/// <summary>
		/// Holds the delegate for setZoom(int).
		/// </summary>
		static Delegate cb_setZoom_I;
		static Delegate GetSetZoom_IHandler ()
		{
			if (cb_setZoom_I == null)
				cb_setZoom_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetZoom_I);
			return cb_setZoom_I;
		}

		static void n_SetZoom_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetZoom (p0);
		}

		/// <summary>
		/// Maps SharedInstance to the static Java method sharedInstance, which takes an
		/// android.content.Context and returns a TRTCCloud, using standard JNI signature notation.
		/// The connector string is empty because a static Java method cannot be overridden, so
		/// there is no handler getter to name.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("sharedInstance", "(Landroid/content/Context;)Lcom/tencent/trtc/TRTCCloud;", "")]
		public unsafe static global::Com.Tencent.Trtc.TRTCCloud SharedInstance (global::Android.Content.Context p0)
		{
			// Combines the method name and its JNI signature into the key that
			// _members.StaticMethods uses to find the Java method.
			const string __id = "sharedInstance.(Landroid/content/Context;)Lcom/tencent/trtc/TRTCCloud;";
			try {
				// Reserves one argument slot on the stack for the single Context parameter, so the
				// call needs no heap allocation.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is sent as a null JNI reference (IntPtr.Zero); any other Context
				// is sent as the Java handle of its wrapper.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Invokes the static Java method and receives the returned object as a JNI local
				// reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the local reference to GetObject, which releases it once
				// it has produced the managed peer. Without this, each call would leave one more
				// entry in the JNI local reference table; for example, calling this a thousand
				// times in one native frame would leave a thousand.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the Context wrapper reachable until the Java call has returned. Otherwise
				// the collector could reclaim it right after its Handle was read, and the handle
				// could become invalid while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Holds the delegate for showDebugView(int).
		/// </summary>
		static Delegate cb_showDebugView_I;
		static Delegate GetShowDebugView_IHandler ()
		{
			if (cb_showDebugView_I == null)
				cb_showDebugView_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_ShowDebugView_I);
			return cb_showDebugView_I;
		}

		/// <summary>
		/// Forwards the int argument unchanged to the managed ShowDebugView.
		/// </summary>
		static void n_ShowDebugView_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowDebugView (p0);
		}

		/// <summary>
		/// Holds the delegate for snapshotVideo, which takes a String, an int and a
		/// TRTCSnapshotListener.
		/// </summary>
		static Delegate cb_snapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_;
		static Delegate GetSnapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_Handler ()
		{
			if (cb_snapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_ == null)
				cb_snapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_SnapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_);
			return cb_snapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_;
		}

		/// <summary>
		/// The string and the listener arrive as raw handles, while the int between them arrives as
		/// a plain value.
		/// </summary>
		static void n_SnapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.GetString copies the Java string's characters into a new .NET string, so the
			// managed method does not depend on the Java reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the listener handle as the ITRTCSnapshotListener interface type, which is the
			// parameter type SnapshotVideo expects.
			var p2 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCSnapshotListener> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.SnapshotVideo (p0, p1, p2);
		}

		/// <summary>
		/// Holds the delegate for startAudioRecording. Its delegate type has an int result because
		/// the Java method returns int.
		/// </summary>
		static Delegate cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_;
		static Delegate GetStartAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_Handler ()
		{
			if (cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_ == null)
				cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_StartAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_);
			return cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_;
		}

		/// <summary>
		/// Whatever int StartAudioRecording returns is passed back unchanged as the Java method's
		/// result.
		/// </summary>
		static int n_StartAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioRecordingParams> (native_p0, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.StartAudioRecording (p0);
			return __ret;
		}

		/// <summary>
		/// Holds the delegate for the overload of startLocalAudio with no parameters. The int
		/// overload below needs its own field, because each JNI signature binds a delegate of a
		/// different type.
		/// </summary>
		static Delegate cb_startLocalAudio;
		static Delegate GetStartLocalAudioHandler ()
		{
			if (cb_startLocalAudio == null)
				cb_startLocalAudio = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StartLocalAudio);
			return cb_startLocalAudio;
		}

		/// <summary>
		/// Callback for a method with no arguments, so only the environment pointer and the
		/// receiver handle are passed in.
		/// </summary>
		static void n_StartLocalAudio (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartLocalAudio ();
		}

		/// <summary>
		/// Holds the delegate for the startLocalAudio(int) overload.
		/// </summary>
		static Delegate cb_startLocalAudio_I;
		static Delegate GetStartLocalAudio_IHandler ()
		{
			if (cb_startLocalAudio_I == null)
				cb_startLocalAudio_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_StartLocalAudio_I);
			return cb_startLocalAudio_I;
		}

		/// <summary>
		/// Calls the managed overload that takes the int, which is kept separate from the one with
		/// no arguments above.
		/// </summary>
		static void n_StartLocalAudio_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartLocalAudio (p0);
		}

		/// <summary>
		/// Holds the delegate for startLocalPreview, which takes a boolean and a TXCloudVideoView.
		/// </summary>
		static Delegate cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_;
		static Delegate GetStartLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_Handler ()
		{
			if (cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_ == null)
				cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_StartLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_);
			return cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_;
		}

		/// <summary>
		/// The bool arrives as a value and the view arrives as a handle; they are forwarded in that
		/// order.
		/// </summary>
		static void n_StartLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the view handle as a TXCloudVideoView before the managed call.
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.StartLocalPreview (p0, p1);
		}

		/// <summary>
		/// Holds the delegate for startLocalRecording with a TRTCLocalRecordingParams argument.
		/// </summary>
		static Delegate cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_;
		static Delegate GetStartLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_Handler ()
		{
			if (cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_ == null)
				cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StartLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_);
			return cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_;
		}

		static void n_StartLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCLocalRecordingParams> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartLocalRecording (p0);
		}

		/// <summary>
		/// Holds the delegate for startPublishCDNStream with a TRTCPublishCDNParam argument.
		/// </summary>
		static Delegate cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_;
		static Delegate GetStartPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_Handler ()
		{
			if (cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_ == null)
				cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StartPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_);
			return cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_;
		}

		static void n_StartPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the parameter handle to its TRTCPublishCDNParam wrapper without taking
			// ownership of it.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCPublishCDNParam> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartPublishCDNStream (p0);
		}

		/// <summary>
		/// Holds the delegate for startPublishing, which takes a String and an int.
		/// </summary>
		static Delegate cb_startPublishing_Ljava_lang_String_I;
		static Delegate GetStartPublishing_Ljava_lang_String_IHandler ()
		{
			if (cb_startPublishing_Ljava_lang_String_I == null)
				cb_startPublishing_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_StartPublishing_Ljava_lang_String_I);
			return cb_startPublishing_Ljava_lang_String_I;
		}

		static void n_StartPublishing_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string, then forwards it together with the
			// int.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartPublishing (p0, p1);
		}

		/// <summary>
		/// Holds the delegate for startRemoteSubStreamView, which takes a String and a
		/// TXCloudVideoView.
		/// </summary>
		static Delegate cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
		static Delegate GetStartRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_Handler ()
		{
			if (cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ == null)
				cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_StartRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_);
			return cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
		}

		/// <summary>
		/// Both Java arguments arrive as handles: one is converted to a string and the other to a
		/// view wrapper.
		/// </summary>
		static void n_StartRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.StartRemoteSubStreamView (p0, p1);
		}

		/// <summary>
		/// Holds the delegate for the two-argument startRemoteView overload. The three-argument
		/// overload below uses its own field, getter and callback.
		/// </summary>
		static Delegate cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
		static Delegate GetStartRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_Handler ()
		{
			if (cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ == null)
				cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_StartRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_);
			return cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
		}

		/// <summary>
		/// Converts the string and view handles, then calls the managed StartRemoteView overload
		/// that takes two arguments.
		/// </summary>
		static void n_StartRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.StartRemoteView (p0, p1);
		}

		/// <summary>
		/// Holds the delegate for the startRemoteView overload that has an int between the String
		/// and the view.
		/// </summary>
		static Delegate cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_;
		static Delegate GetStartRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_Handler ()
		{
			if (cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_ == null)
				cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_StartRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_);
			return cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_;
		}

		/// <summary>
		/// The int in the middle position is passed straight through, and it sits between the two
		/// converted handles in the managed call.
		/// </summary>
		static void n_StartRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.StartRemoteView (p0, p1, p2);
		}

		/// <summary>
		/// Holds the delegate for startScreenCapture, which takes a TRTCVideoEncParam and a
		/// TRTCScreenShareParams.
		/// </summary>
		static Delegate cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_;
		static Delegate GetStartScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_Handler ()
		{
			if (cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_ == null)
				cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_StartScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_);
			return cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_;
		}

		/// <summary>
		/// Each object parameter is wrapped separately with DoNotTransfer, and the two are
		/// forwarded in their Java order.
		/// </summary>
		static void n_StartScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCScreenShareParams> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.StartScreenCapture (p0, p1);
		}

		/// <summary>
		/// Holds the delegate for startSpeedTest, which takes an int followed by two Strings.
		/// </summary>
		static Delegate cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_;
		static Delegate GetStartSpeedTest_ILjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_ == null)
				cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_V) n_StartSpeedTest_ILjava_lang_String_Ljava_lang_String_);
			return cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// The int comes first here, ahead of the two string handles, which matches the Java
		/// parameter order.
		/// </summary>
		static void n_StartSpeedTest_ILjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each string handle is copied into its own managed string before the call.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.StartSpeedTest (p0, p1, p2);
		}

		/// <summary>
		/// Holds the delegate for stopAllAudioEffects, which has no parameters.
		/// </summary>
		static Delegate cb_stopAllAudioEffects;
		static Delegate GetStopAllAudioEffectsHandler ()
		{
			if (cb_stopAllAudioEffects == null)
				cb_stopAllAudioEffects = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopAllAudioEffects);
			return cb_stopAllAudioEffects;
		}

		/// <summary>
		/// Takes only the environment and receiver and forwards to the managed StopAllAudioEffects.
		/// </summary>
		static void n_StopAllAudioEffects (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopAllAudioEffects ();
		}

		/// <summary>
		/// Holds the delegate for stopAllRemoteView.
		/// </summary>
		static Delegate cb_stopAllRemoteView;
		static Delegate GetStopAllRemoteViewHandler ()
		{
			if (cb_stopAllRemoteView == null)
				cb_stopAllRemoteView = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopAllRemoteView);
			return cb_stopAllRemoteView;
		}

		static void n_StopAllRemoteView (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopAllRemoteView ();
		}

		/// <summary>
		/// Holds the delegate for stopAudioEffect(int).
		/// </summary>
		static Delegate cb_stopAudioEffect_I;
		static Delegate GetStopAudioEffect_IHandler ()
		{
			if (cb_stopAudioEffect_I == null)
				cb_stopAudioEffect_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_StopAudioEffect_I);
			return cb_stopAudioEffect_I;
		}

		/// <summary>
		/// Forwards the int argument unchanged to the managed StopAudioEffect.
		/// </summary>
		static void n_StopAudioEffect_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopAudioEffect (p0);
		}

		/// <summary>
		/// Holds the delegate for stopAudioRecording, which has no parameters.
		/// </summary>
		static Delegate cb_stopAudioRecording;
		static Delegate GetStopAudioRecordingHandler ()
		{
			if (cb_stopAudioRecording == null)
				cb_stopAudioRecording = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopAudioRecording);
			return cb_stopAudioRecording;
		}

		static void n_StopAudioRecording (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopAudioRecording ();
		}

		/// <summary>
		/// Holds the delegate for stopBGM.
		/// </summary>
		static Delegate cb_stopBGM;
		static Delegate GetStopBGMHandler ()
		{
			if (cb_stopBGM == null)
				cb_stopBGM = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopBGM);
			return cb_stopBGM;
		}

		static void n_StopBGM (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopBGM ();
		}

		/// <summary>
		/// Holds the delegate for the stopLocalAudio method with no parameters.
		/// </summary>
		static Delegate cb_stopLocalAudio;
		static Delegate GetStopLocalAudioHandler ()
		{
			if (cb_stopLocalAudio == null)
				cb_stopLocalAudio = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopLocalAudio);
			return cb_stopLocalAudio;
		}

		static void n_StopLocalAudio (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopLocalAudio ();
		}

		/// <summary>
		/// Holds the delegate for stopLocalPreview.
		/// </summary>
		static Delegate cb_stopLocalPreview;
		static Delegate GetStopLocalPreviewHandler ()
		{
			if (cb_stopLocalPreview == null)
				cb_stopLocalPreview = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopLocalPreview);
			return cb_stopLocalPreview;
		}

		static void n_StopLocalPreview (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopLocalPreview ();
		}

		/// <summary>
		/// Holds the delegate for stopLocalRecording.
		/// </summary>
		static Delegate cb_stopLocalRecording;
		static Delegate GetStopLocalRecordingHandler ()
		{
			if (cb_stopLocalRecording == null)
				cb_stopLocalRecording = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopLocalRecording);
			return cb_stopLocalRecording;
		}

		static void n_StopLocalRecording (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopLocalRecording ();
		}

		/// <summary>
		/// Holds the delegate for stopPublishCDNStream.
		/// </summary>
		static Delegate cb_stopPublishCDNStream;
		static Delegate GetStopPublishCDNStreamHandler ()
		{
			if (cb_stopPublishCDNStream == null)
				cb_stopPublishCDNStream = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopPublishCDNStream);
			return cb_stopPublishCDNStream;
		}

		/// <summary>
		/// Forwards to the managed StopPublishCDNStream. No arguments need converting, only the
		/// receiver.
		/// </summary>
		static void n_StopPublishCDNStream (IntPtr jnienv, IntPtr native__this)
		{
			TRTCCloud __this = global::Java.Lang.Object.GetObject<TRTCCloud> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopPublishCDNStream ();
		}

		/// <summary>
		/// Holds the delegate for stopPublishing. It is filled on first use like the other fields.
		/// </summary>
		static Delegate cb_stopPublishing;
		/// <summary>
		/// Lazy getter for the stopPublishing delegate. It creates the wrapper once and then
		/// returns the stored instance on every later call.
		/// </summary>
		static Delegate GetStopPublishingHandler ()
		{
			if (cb_stopPublishing == null)
				cb_stopPublishing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopPublishing);
			return cb_stopPublishing;
		}

	}
}
