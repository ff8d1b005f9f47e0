/*
 * Bridges TRTCCloudImpl's snapshot and start operations between managed code and the Java class
 * com.tencent.liteav.trtc.impl.TRTCCloudImpl over JNI, in both directions. Outgoing calls start in
 * the public or protected methods, which turn their arguments into JNI values and invoke the Java
 * method identified by a "name.signature" id through the shared _members table. Incoming calls
 * from Java land in the static n_ methods, which resolve the managed instance and arguments from
 * raw handles and forward to the managed virtual method, so a managed subclass override runs. Each
 * Get...Handler method builds the delegate that a Register attribute names as its connector,
 * caches it in a static cb_ field, and lets the runtime wire the Java method to its n_ method.
 * Java strings made for outgoing calls are local references deleted in finally blocks, and each
 * non-string object argument is passed to GC.KeepAlive after the call.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']"
	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback {
#pragma warning disable 0169
		/// <summary>
		/// Entry point for a call arriving from Java, where jnienv is the JNI environment and
		/// native__this the Java object. Every reference passed in is borrowed from the Java
		/// caller, which is why each lookup below uses DoNotTransfer and nothing is deleted here.
		/// </summary>
		static void n_SnapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			// GetObject finds or creates the managed peer for the Java object. The trailing ! only
			// silences nullable analysis and performs no check at run time.
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a managed string; a null Java reference gives a null p0,
			// which the nullable parameter of SnapshotVideo accepts.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The listener arrives typed as an interface. If Java passed null, p2 is null here
			// despite the non-nullable local, and the managed method receives that null.
			global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCSnapshotListener p2 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCSnapshotListener> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// This is a virtual call, so when a managed subclass overrides SnapshotVideo, its
			// override runs instead of the Java-forwarding body below.
			__this.SnapshotVideo (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='snapshotVideo' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='com.tencent.trtc.TRTCCloudListener.TRTCSnapshotListener']]"
		[Register ("snapshotVideo", "(Ljava/lang/String;ILcom/tencent/trtc/TRTCCloudListener$TRTCSnapshotListener;)V", "GetSnapshotVideo_Ljava_lang_String_ILcom_tencent_trtc_TRTCCloudListener_TRTCSnapshotListener_Handler")]
		public override unsafe void SnapshotVideo (string? p0, int p1, global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCSnapshotListener? p2)
		{
			// __id joins the Java method name and its JNI signature: a String, an int (I) and the
			// nested listener type ($ separates outer and inner class), with a void (V) return.
			// _members uses this string to find the Java method, so it must match the Register
			// attribute exactly.
			const string __id = "snapshotVideo.(Ljava/lang/String;ILcom/tencent/trtc/TRTCCloudListener$TRTCSnapshotListener;)V";
			// Creates a Java string as a JNI local reference. This happens before the try, so the
			// finally block only deletes a reference that was actually created.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The argument buffer lives on the stack for this call only. Its length of 3 must
				// equal the parameter count in __id, and the slots must follow the Java parameter
				// order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// The listener is an interface, so it is cast to Java.Lang.Object to reach its JNI
				// handle, which means an implementation must derive from Java.Lang.Object. A null
				// listener is sent as IntPtr.Zero, which Java receives as null.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// Calls snapshotVideo on this object's Java peer. If the call throws, the finally
				// block still runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the local reference from NewString right away instead of leaving it to
				// JNI, so repeated calls do not fill the local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
				// Java received only p2's raw handle, so this keeps the managed wrapper reachable
				// until the call has returned. Without it the GC could collect the wrapper and
				// release its handle while Java is still using it.
				global::System.GC.KeepAlive (p2);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Returns the connector delegate named by the Register attribute on StartAudioRecording.
		/// It is created on first request and then reused from the static cb_ field.
		/// </summary>
		static Delegate GetStartAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_Handler ()
		{
			if (cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_ == null)
				cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_StartAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_);
			return cb_startAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_;
		}

		/// <summary>
		/// Java-to-managed path for startAudioRecording. Unlike the void bridges, it returns an
		/// int, which JNI passes back to the Java caller unchanged.
		/// </summary>
		static int n_StartAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The params object is resolved to its managed wrapper without taking ownership of the
			// Java reference.
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioRecordingParams p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioRecordingParams> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.StartAudioRecording (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startAudioRecording' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioRecordingParams']]"
		[Register ("startAudioRecording", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioRecordingParams;)I", "GetStartAudioRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioRecordingParams_Handler")]
		public override unsafe int StartAudioRecording (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioRecordingParams? p0)
		{
			const string __id = "startAudioRecording.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioRecordingParams;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null params object is sent as a Java null; there is no managed-side check.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				// The Java method's int result is returned to the caller without translation.
				int __ret = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __ret;
			} finally {
				// Keeps the params wrapper alive until Java has finished with its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the parameterless startCollectStatus. Its delegate is created once on
		/// first request and then cached in cb_startCollectStatus.
		/// </summary>
		static Delegate GetStartCollectStatusHandler ()
		{
			if (cb_startCollectStatus == null)
				cb_startCollectStatus = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StartCollectStatus);
			return cb_startCollectStatus;
		}

		/// <summary>
		/// Only the instance needs resolving, because startCollectStatus takes no arguments.
		/// </summary>
		static void n_StartCollectStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StartCollectStatus ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startCollectStatus' and count(parameter)=0]"
		[Register ("startCollectStatus", "()V", "GetStartCollectStatusHandler")]
		protected virtual unsafe void StartCollectStatus ()
		{
			// Unlike the other methods here, StartCollectStatus is protected virtual, not an
			// override, so only this class and its subclasses can call it. The ()V signature takes
			// and returns nothing.
			const string __id = "startCollectStatus.()V";
			try {
				// null stands in for the argument pointer because there is nothing to marshal, and
				// the empty finally has nothing to release.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the parameterless startLocalAudio overload. It is cached separately from
		/// the int overload's handler.
		/// </summary>
		static Delegate GetStartLocalAudioHandler ()
		{
			if (cb_startLocalAudio == null)
				cb_startLocalAudio = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StartLocalAudio);
			return cb_startLocalAudio;
		}

		/// <summary>
		/// Forwards a parameterless Java call to the managed StartLocalAudio, which a subclass may
		/// override.
		/// </summary>
		static void n_StartLocalAudio (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StartLocalAudio ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startLocalAudio' and count(parameter)=0]"
		[Register ("startLocalAudio", "()V", "GetStartLocalAudioHandler")]
		public override unsafe void StartLocalAudio ()
		{
			// JNI tells this overload apart from the (I)V one by signature alone. Each overload
			// therefore has its own __id, cached delegate and connector method.
			const string __id = "startLocalAudio.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the int overload of startLocalAudio. Its field, cb_startLocalAudio_I, is
		/// distinct from cb_startLocalAudio, so the two overloads never share a delegate.
		/// </summary>
		static Delegate GetStartLocalAudio_IHandler ()
		{
			if (cb_startLocalAudio_I == null)
				cb_startLocalAudio_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_StartLocalAudio_I);
			return cb_startLocalAudio_I;
		}

		/// <summary>
		/// The int arrives as a plain value, so unlike object arguments it needs no lookup or
		/// ownership handling.
		/// </summary>
		static void n_StartLocalAudio_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StartLocalAudio (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startLocalAudio' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("startLocalAudio", "(I)V", "GetStartLocalAudio_IHandler")]
		public override unsafe void StartLocalAudio (int p0)
		{
			const string __id = "startLocalAudio.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A primitive int needs no JNI reference, so the finally block has nothing to
				// delete or keep alive.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for startLocalPreview, created once and then reused from its cb_ field.
		/// </summary>
		static Delegate GetStartLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_Handler ()
		{
			if (cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_ == null)
				cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_StartLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_);
			return cb_startLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_;
		}

		/// <summary>
		/// Z in the Java signature marks a boolean, which arrives here directly as a managed bool.
		/// </summary>
		static void n_StartLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Resolves the view to its managed TXCloudVideoView wrapper, reusing the existing peer
			// when one is registered for that Java object.
			global::Com.Tencent.Rtmp.UI.TXCloudVideoView p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.StartLocalPreview (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startLocalPreview' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.tencent.rtmp.ui.TXCloudVideoView']]"
		[Register ("startLocalPreview", "(ZLcom/tencent/rtmp/ui/TXCloudVideoView;)V", "GetStartLocalPreview_ZLcom_tencent_rtmp_ui_TXCloudVideoView_Handler")]
		public override unsafe void StartLocalPreview (bool p0, global::Com.Tencent.Rtmp.UI.TXCloudVideoView? p1)
		{
			const string __id = "startLocalPreview.(ZLcom/tencent/rtmp/ui/TXCloudVideoView;)V";
			try {
				// Two slots: the boolean goes first and the view second, matching the order in the
				// ZL signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// A null view is sent as a Java null; otherwise only the view's handle crosses
				// into Java.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Because Java received only the view's handle, the wrapper is held until the call
				// returns.
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for startLocalRecording, built lazily like the others.
		/// </summary>
		static Delegate GetStartLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_Handler ()
		{
			if (cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_ == null)
				cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StartLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_);
			return cb_startLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_;
		}

		/// <summary>
		/// Resolves the recording params without taking ownership, then forwards them to the
		/// managed method.
		/// </summary>
		static void n_StartLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCLocalRecordingParams p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCLocalRecordingParams> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.StartLocalRecording (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startLocalRecording' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCLocalRecordingParams']]"
		[Register ("startLocalRecording", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCLocalRecordingParams;)V", "GetStartLocalRecording_Lcom_tencent_trtc_TRTCCloudDef_TRTCLocalRecordingParams_Handler")]
		public override unsafe void StartLocalRecording (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCLocalRecordingParams? p0)
		{
			const string __id = "startLocalRecording.(Lcom/tencent/trtc/TRTCCloudDef$TRTCLocalRecordingParams;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null params object becomes IntPtr.Zero, meaning a Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the params wrapper reachable until the Java call is done with its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for startPublishCDNStream. It uses the same delegate type as
		/// startLocalRecording because both take one object and return void.
		/// </summary>
		static Delegate GetStartPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_Handler ()
		{
			if (cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_ == null)
				cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StartPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_);
			return cb_startPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_;
		}

		/// <summary>
		/// Resolves the CDN params wrapper from the borrowed reference and forwards it.
		/// </summary>
		static void n_StartPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCPublishCDNParam p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCPublishCDNParam> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.StartPublishCDNStream (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startPublishCDNStream' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCPublishCDNParam']]"
		[Register ("startPublishCDNStream", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCPublishCDNParam;)V", "GetStartPublishCDNStream_Lcom_tencent_trtc_TRTCCloudDef_TRTCPublishCDNParam_Handler")]
		public override unsafe void StartPublishCDNStream (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCPublishCDNParam? p0)
		{
			const string __id = "startPublishCDNStream.(Lcom/tencent/trtc/TRTCCloudDef$TRTCPublishCDNParam;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null param object is sent as a Java null; no validation happens on the managed
				// side.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for startPublishing, whose Java signature takes a String followed by an int.
		/// </summary>
		static Delegate GetStartPublishing_Ljava_lang_String_IHandler ()
		{
			if (cb_startPublishing_Ljava_lang_String_I == null)
				cb_startPublishing_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_StartPublishing_Ljava_lang_String_I);
			return cb_startPublishing_Ljava_lang_String_I;
		}

		static void n_StartPublishing_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The String becomes a managed string, and the int p1 follows as a raw value.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartPublishing (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startPublishing' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("startPublishing", "(Ljava/lang/String;I)V", "GetStartPublishing_Ljava_lang_String_IHandler")]
		public override unsafe void StartPublishing (string? p0, int p1)
		{
			const string __id = "startPublishing.(Ljava/lang/String;I)V";
			// Local string reference created ahead of the try so that the finally block can always
			// delete it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the string needs cleanup here; the int needs no reference, and there is no
				// object argument to keep alive.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for startRemoteSubStreamView. Its two object arguments give it the same
		/// delegate type as the two-argument startRemoteView and startScreenCapture.
		/// </summary>
		static Delegate GetStartRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_Handler ()
		{
			if (cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ == null)
				cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_StartRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_);
			return cb_startRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
		}

		/// <summary>
		/// Both arguments are borrowed references: one is converted to a string and the other
		/// resolved to a view wrapper.
		/// </summary>
		static void n_StartRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Rtmp.UI.TXCloudVideoView p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.StartRemoteSubStreamView (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startRemoteSubStreamView' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.tencent.rtmp.ui.TXCloudVideoView']]"
		[Register ("startRemoteSubStreamView", "(Ljava/lang/String;Lcom/tencent/rtmp/ui/TXCloudVideoView;)V", "GetStartRemoteSubStreamView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_Handler")]
		public override unsafe void StartRemoteSubStreamView (string? p0, global::Com.Tencent.Rtmp.UI.TXCloudVideoView? p1)
		{
			const string __id = "startRemoteSubStreamView.(Ljava/lang/String;Lcom/tencent/rtmp/ui/TXCloudVideoView;)V";
			// The string is created before the try, so DeleteLocalRef in finally always has a
			// reference that was actually created.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The view is cast to Java.Lang.Object only to reach its Handle; a null view is
				// passed as IntPtr.Zero.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Cleanup order here is: release the string's local reference, then keep the view
				// wrapper alive past the call.
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the two-argument startRemoteView. The three-argument overload has its own
		/// field and handler because its signature also includes an int.
		/// </summary>
		static Delegate GetStartRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_Handler ()
		{
			if (cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ == null)
				cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_StartRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_);
			return cb_startRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_;
		}

		/// <summary>
		/// Same shape as the sub-stream bridge: one string and one view are resolved, then
		/// forwarded.
		/// </summary>
		static void n_StartRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Rtmp.UI.TXCloudVideoView p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.StartRemoteView (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startRemoteView' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.tencent.rtmp.ui.TXCloudVideoView']]"
		[Register ("startRemoteView", "(Ljava/lang/String;Lcom/tencent/rtmp/ui/TXCloudVideoView;)V", "GetStartRemoteView_Ljava_lang_String_Lcom_tencent_rtmp_ui_TXCloudVideoView_Handler")]
		public override unsafe void StartRemoteView (string? p0, global::Com.Tencent.Rtmp.UI.TXCloudVideoView? p1)
		{
			const string __id = "startRemoteView.(Ljava/lang/String;Lcom/tencent/rtmp/ui/TXCloudVideoView;)V";
			// Each call makes a fresh local Java string, which this method then deletes.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the view wrapper alive until Java has finished with its handle.
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the three-argument startRemoteView, keyed by a signature that adds an int
		/// between the String and the view.
		/// </summary>
		static Delegate GetStartRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_Handler ()
		{
			if (cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_ == null)
				cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_StartRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_);
			return cb_startRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_;
		}

		/// <summary>
		/// Parameter order follows the Java signature String, int, view, so the raw int p1 sits
		/// between the two references.
		/// </summary>
		static void n_StartRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Rtmp.UI.TXCloudVideoView p2 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.UI.TXCloudVideoView> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			__this.StartRemoteView (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startRemoteView' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='com.tencent.rtmp.ui.TXCloudVideoView']]"
		[Register ("startRemoteView", "(Ljava/lang/String;ILcom/tencent/rtmp/ui/TXCloudVideoView;)V", "GetStartRemoteView_Ljava_lang_String_ILcom_tencent_rtmp_ui_TXCloudVideoView_Handler")]
		public override unsafe void StartRemoteView (string? p0, int p1, global::Com.Tencent.Rtmp.UI.TXCloudVideoView? p2)
		{
			const string __id = "startRemoteView.(Ljava/lang/String;ILcom/tencent/rtmp/ui/TXCloudVideoView;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Three slots, filled in signature order: string handle, int value, view handle.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// A null view becomes IntPtr.Zero, while the int in slot 1 is passed unchanged.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// The string is deleted and the view is held alive, mirroring the two-argument
				// overload.
				global::System.GC.KeepAlive (p2);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for startScreenCapture, whose two arguments are the encoder params and the
		/// screen-share params.
		/// </summary>
		static Delegate GetStartScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_Handler ()
		{
			if (cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_ == null)
				cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_StartScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_);
			return cb_startScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_;
		}

		/// <summary>
		/// Each parameter object is resolved on its own; either can be null when Java passes null.
		/// </summary>
		static void n_StartScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCScreenShareParams p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCScreenShareParams> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.StartScreenCapture (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startScreenCapture' and count(parameter)=2 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCVideoEncParam'] and parameter[2][@type='com.tencent.trtc.TRTCCloudDef.TRTCScreenShareParams']]"
		[Register ("startScreenCapture", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;Lcom/tencent/trtc/TRTCCloudDef$TRTCScreenShareParams;)V", "GetStartScreenCapture_Lcom_tencent_trtc_TRTCCloudDef_TRTCVideoEncParam_Lcom_tencent_trtc_TRTCCloudDef_TRTCScreenShareParams_Handler")]
		public override unsafe void StartScreenCapture (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCVideoEncParam? p0, global::Com.Tencent.Trtc.TRTCCloudDef.TRTCScreenShareParams? p1)
		{
			const string __id = "startScreenCapture.(Lcom/tencent/trtc/TRTCCloudDef$TRTCVideoEncParam;Lcom/tencent/trtc/TRTCCloudDef$TRTCScreenShareParams;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each nullable object maps to IntPtr.Zero on its own, so one argument may be null
				// while the other is not.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both wrappers are kept alive, with one KeepAlive each, because both were passed
				// to Java only as raw handles.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for startSpeedTest, whose signature takes an int followed by two Strings.
		/// </summary>
		static Delegate GetStartSpeedTest_ILjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_ == null)
				cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_V) n_StartSpeedTest_ILjava_lang_String_Ljava_lang_String_);
			return cb_startSpeedTest_ILjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Here the int comes first and two strings follow, the reverse of the other methods that
		/// take a string and an int. The names p0 to p2 track the Java order.
		/// </summary>
		static void n_StartSpeedTest_ILjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.StartSpeedTest (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='startSpeedTest' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("startSpeedTest", "(ILjava/lang/String;Ljava/lang/String;)V", "GetStartSpeedTest_ILjava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void StartSpeedTest (int p0, string? p1, string? p2)
		{
			const string __id = "startSpeedTest.(ILjava/lang/String;Ljava/lang/String;)V";
			// Both local string references are created before the try, so a failure in the call
			// still lets the finally block delete both.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The int p0 goes first, as its position in the Java signature requires.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The two string references are deleted whether or not the Java call succeeded;
				// there are no object wrappers to keep alive.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}
	}
}
