/*
 * Bridges callback-style methods of the Java class behind TRTCCloudImpl to .NET in both directions
 * through JNI. A public or protected virtual method packs its arguments into a JNI argument buffer
 * and invokes the Java method by its "name.signature" id. Most methods also have a static n_
 * method: when Java calls the method on an object whose class overrides it in managed code, the n_
 * method unwraps the JNI handles and calls the same virtual method. A static Get...Handler builds
 * that n_ delegate once and caches it in a cb_ field; the runtime finds the handler by the name
 * given in the Register attribute. Strings and byte arrays become JNI local references that are
 * released in finally blocks, and byte arrays are copied back after each call so the caller sees
 * edits made on the other side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl {
	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback {

		/// <summary>
		/// Maps the method to Java onAudioPlayPcmData taking (String, byte[], long, int, int) and
		/// returning void. The third value names the connector the runtime calls to obtain the
		/// native callback for managed overrides.
		/// </summary>
		[Register ("onAudioPlayPcmData", "(Ljava/lang/String;[BJII)V", "GetOnAudioPlayPcmData_Ljava_lang_String_arrayBJIIHandler")]
		public virtual unsafe void OnAudioPlayPcmData (string p0, byte[] p1, long p2, int p3, int p4)
		{
			// The "name.signature" key lets InvokeVirtualVoidMethod look up the Java method; a
			// virtual call means the most-derived Java implementation runs.
			const string __id = "onAudioPlayPcmData.(Ljava/lang/String;[BJII)V";
		// NewString makes a Java copy of p0 held by a JNI local reference. The finally block must
		// delete it because local reference slots are bounded while the thread stays in managed
		// code.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		// NewArray copies the managed bytes into a new Java byte[], so the Java callee works on
		// that copy rather than on p1 itself.
		IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				// Five slots, one per parameter of the JNI signature and in the same order.
				// stackalloc keeps the buffer off the GC heap, so its address cannot move during
				// the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// p2 travels as a Java long (J) and p3 and p4 as Java ints (I), matching the
				// signature's J, I, I.
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				// Dispatches on this object's Java peer. If the Java side throws, the finally
				// block below still releases the references.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the string's local reference whether the call returned normally or threw.
				JNIEnv.DeleteLocalRef (native_p0);
				// Copy-back and release happen only when a managed array was supplied.
				if (p1 != null) {
					// Copies the Java array's current contents back into p1. For example, if the
					// Java method changed byte 0 from 5 to 7, p1[0] reads 7 once this returns.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Holds p1 reachable until the Java call and the copy-back are both done.
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this through the name in the Register attribute on the (TRTCCloudImpl,
		/// int, int, int) overload. The delegate is built on first use and reused on every later
		/// lookup.
		/// </summary>
		static Delegate GetOnAudioQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIHandler ()
		{
			// CreateDelegate wraps the n_ method with exception marshalling, so a managed
			// exception is not left to unwind across the JNI boundary.
			if (cb_onAudioQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_III == null)
				cb_onAudioQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_V) n_OnAudioQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_III);
			return cb_onAudioQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_III;
		}

		/// <summary>
		/// Entry point when Java invokes onAudioQosChanged with an object argument. Both
		/// native__this and native_p0 arrive as raw JNI handles and are turned into managed peers
		/// before the virtual method runs.
		/// </summary>
		static void n_OnAudioQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_III (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3)
		{
			// DoNotTransfer leaves ownership of the handle with the JNI caller, so the managed
			// wrapper does not delete it.
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls through the virtual member so that a managed subclass override handles the
			// event; the base implementation would forward straight back to Java.
			__this.OnAudioQosChanged (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// This overload and the one taking three ints share the Java name onAudioQosChanged. Their
		/// signatures differ, so each has its own id, connector and cached delegate.
		/// </summary>
		[Register ("onAudioQosChanged", "(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;III)V", "GetOnAudioQosChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IIIHandler")]
		public virtual unsafe void OnAudioQosChanged (global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p0, int p1, int p2, int p3)
		{
			// The full signature in the id is what keeps this call apart from the (III)V overload.
			const string __id = "onAudioQosChanged.(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;III)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null p0 is sent as a null Java reference (IntPtr.Zero); otherwise the peer's
				// existing Java handle is passed as is.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0's managed peer alive until the call returns, so its handle cannot be
				// released by finalization mid-call.
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the three-int overload, cached in a field separate from the object-taking
		/// variant.
		/// </summary>
		static Delegate GetOnAudioQosChanged_IIIHandler ()
		{
			if (cb_onAudioQosChanged_III == null)
				cb_onAudioQosChanged_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_V) n_OnAudioQosChanged_III);
			return cb_onAudioQosChanged_III;
		}

		/// <summary>
		/// Only primitives arrive here, so the three ints pass straight through with no handle
		/// conversion.
		/// </summary>
		static void n_OnAudioQosChanged_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAudioQosChanged (p0, p1, p2);
		}
#pragma warning restore 0169

		[Register ("onAudioQosChanged", "(III)V", "GetOnAudioQosChanged_IIIHandler")]
		public virtual unsafe void OnAudioQosChanged (int p0, int p1, int p2)
		{
			const string __id = "onAudioQosChanged.(III)V";
			// Only ints are passed, so no JNI references are created and the finally block has
			// nothing to release.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the parameterless onBackgroudPushStop. The spelling must match the Java
		/// method name exactly, because the method is looked up by that name.
		/// </summary>
		static Delegate GetOnBackgroudPushStopHandler ()
		{
			if (cb_onBackgroudPushStop == null)
				cb_onBackgroudPushStop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnBackgroudPushStop);
			return cb_onBackgroudPushStop;
		}

		/// <summary>
		/// Only the target object needs mapping, since the Java method takes no arguments.
		/// </summary>
		static void n_OnBackgroudPushStop (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnBackgroudPushStop ();
		}
#pragma warning restore 0169

		[Register ("onBackgroudPushStop", "()V", "GetOnBackgroudPushStopHandler")]
		public virtual unsafe void OnBackgroudPushStop ()
		{
			const string __id = "onBackgroudPushStop.()V";
			try {
				// A null argument pointer is passed because the signature ()V has no parameters.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onCancelTranscoding, whose arguments are an int and a Java String.
		/// </summary>
		static Delegate GetOnCancelTranscoding_ILjava_lang_String_Handler ()
		{
			if (cb_onCancelTranscoding_ILjava_lang_String_ == null)
				cb_onCancelTranscoding_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnCancelTranscoding_ILjava_lang_String_);
			return cb_onCancelTranscoding_ILjava_lang_String_;
		}

		static void n_OnCancelTranscoding_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a managed string; with DoNotTransfer, the JNI
			// caller keeps ownership of native_p1.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnCancelTranscoding (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected on the managed side, so only this class and its subclasses call it directly;
		/// Java still reaches overrides through the registered callback.
		/// </summary>
		[Register ("onCancelTranscoding", "(ILjava/lang/String;)V", "GetOnCancelTranscoding_ILjava_lang_String_Handler")]
		protected virtual unsafe void OnCancelTranscoding (int p0, string p1)
		{
			const string __id = "onCancelTranscoding.(ILjava/lang/String;)V";
		// The local reference made here is deleted in the finally block after the call.
		IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		static Delegate GetOnEffectPlayFinish_IHandler ()
		{
			if (cb_onEffectPlayFinish_I == null)
				cb_onEffectPlayFinish_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnEffectPlayFinish_I);
			return cb_onEffectPlayFinish_I;
		}

		/// <summary>
		/// Forwards the single int from Java to the virtual handler.
		/// </summary>
		static void n_OnEffectPlayFinish_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnEffectPlayFinish (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to Java onEffectPlayFinish(int).
		/// </summary>
		[Register ("onEffectPlayFinish", "(I)V", "GetOnEffectPlayFinish_IHandler")]
		public virtual unsafe void OnEffectPlayFinish (int p0)
		{
			const string __id = "onEffectPlayFinish.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onEffectPlayStart, whose arguments are two ints.
		/// </summary>
		static Delegate GetOnEffectPlayStart_IIHandler ()
		{
			if (cb_onEffectPlayStart_II == null)
				cb_onEffectPlayStart_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_OnEffectPlayStart_II);
			return cb_onEffectPlayStart_II;
		}

		static void n_OnEffectPlayStart_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnEffectPlayStart (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to Java onEffectPlayStart(int, int).
		/// </summary>
		[Register ("onEffectPlayStart", "(II)V", "GetOnEffectPlayStart_IIHandler")]
		public virtual unsafe void OnEffectPlayStart (int p0, int p1)
		{
			const string __id = "onEffectPlayStart.(II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onEncVideo, whose argument is a TXSNALPacket object.
		/// </summary>
		static Delegate GetOnEncVideo_Lcom_tencent_liteav_basic_structs_TXSNALPacket_Handler ()
		{
			if (cb_onEncVideo_Lcom_tencent_liteav_basic_structs_TXSNALPacket_ == null)
				cb_onEncVideo_Lcom_tencent_liteav_basic_structs_TXSNALPacket_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnEncVideo_Lcom_tencent_liteav_basic_structs_TXSNALPacket_);
			return cb_onEncVideo_Lcom_tencent_liteav_basic_structs_TXSNALPacket_;
		}

		static void n_OnEncVideo_Lcom_tencent_liteav_basic_structs_TXSNALPacket_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the packet handle in its managed peer type so the handler receives a typed
			// object.
			global::Com.Tencent.Liteav.Basic.Structs.TXSNALPacket p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Structs.TXSNALPacket> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnEncVideo (p0);
		}
#pragma warning restore 0169

		[Register ("onEncVideo", "(Lcom/tencent/liteav/basic/structs/TXSNALPacket;)V", "GetOnEncVideo_Lcom_tencent_liteav_basic_structs_TXSNALPacket_Handler")]
		public virtual unsafe void OnEncVideo (global::Com.Tencent.Liteav.Basic.Structs.TXSNALPacket p0)
		{
			const string __id = "onEncVideo.(Lcom/tencent/liteav/basic/structs/TXSNALPacket;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the packet's existing Java handle, or a null reference when p0 is null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the packet peer alive until Java has finished with its handle.
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onEncVideoFormat, whose argument is an Android MediaFormat.
		/// </summary>
		static Delegate GetOnEncVideoFormat_Landroid_media_MediaFormat_Handler ()
		{
			if (cb_onEncVideoFormat_Landroid_media_MediaFormat_ == null)
				cb_onEncVideoFormat_Landroid_media_MediaFormat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnEncVideoFormat_Landroid_media_MediaFormat_);
			return cb_onEncVideoFormat_Landroid_media_MediaFormat_;
		}

		static void n_OnEncVideoFormat_Landroid_media_MediaFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the handle to the Android.Media.MediaFormat binding type.
			global::Android.Media.MediaFormat p0 = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnEncVideoFormat (p0);
		}
#pragma warning restore 0169

		[Register ("onEncVideoFormat", "(Landroid/media/MediaFormat;)V", "GetOnEncVideoFormat_Landroid_media_MediaFormat_Handler")]
		public virtual unsafe void OnEncVideoFormat (global::Android.Media.MediaFormat p0)
		{
			const string __id = "onEncVideoFormat.(Landroid/media/MediaFormat;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null maps to a null Java reference; otherwise the existing handle of the format
				// object is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onEnterRoom, whose arguments are an int and a String.
		/// </summary>
		static Delegate GetOnEnterRoom_ILjava_lang_String_Handler ()
		{
			if (cb_onEnterRoom_ILjava_lang_String_ == null)
				cb_onEnterRoom_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnEnterRoom_ILjava_lang_String_);
			return cb_onEnterRoom_ILjava_lang_String_;
		}

		static void n_OnEnterRoom_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnEnterRoom (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected like OnCancelTranscoding, with the same (ILjava/lang/String;)V argument shape.
		/// </summary>
		[Register ("onEnterRoom", "(ILjava/lang/String;)V", "GetOnEnterRoom_ILjava_lang_String_Handler")]
		protected virtual unsafe void OnEnterRoom (int p0, string p1)
		{
			const string __id = "onEnterRoom.(ILjava/lang/String;)V";
		// Creates a Java copy of p1 as a local reference; the finally block frees it after the
		// call.
		IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the onIdrFpsChanged overload that takes an object and an int.
		/// </summary>
		static Delegate GetOnIdrFpsChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IHandler ()
		{
			if (cb_onIdrFpsChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I == null)
				cb_onIdrFpsChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnIdrFpsChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I);
			return cb_onIdrFpsChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I;
		}

		static void n_OnIdrFpsChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Maps the second handle to a TRTCCloudImpl peer, which may be a different instance
			// from __this.
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnIdrFpsChanged (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Shares its Java name with the int-only overload; the distinct signature keeps their ids
		/// apart.
		/// </summary>
		[Register ("onIdrFpsChanged", "(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;I)V", "GetOnIdrFpsChanged_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IHandler")]
		public virtual unsafe void OnIdrFpsChanged (global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p0, int p1)
		{
			const string __id = "onIdrFpsChanged.(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the int-only onIdrFpsChanged, cached separately from the object-taking
		/// overload.
		/// </summary>
		static Delegate GetOnIdrFpsChanged_IHandler ()
		{
			if (cb_onIdrFpsChanged_I == null)
				cb_onIdrFpsChanged_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnIdrFpsChanged_I);
			return cb_onIdrFpsChanged_I;
		}

		static void n_OnIdrFpsChanged_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnIdrFpsChanged (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to Java onIdrFpsChanged(int).
		/// </summary>
		[Register ("onIdrFpsChanged", "(I)V", "GetOnIdrFpsChanged_IHandler")]
		public virtual unsafe void OnIdrFpsChanged (int p0)
		{
			const string __id = "onIdrFpsChanged.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onMixedAllData, whose arguments are a byte[] and two ints.
		/// </summary>
		static Delegate GetOnMixedAllData_arrayBIIHandler ()
		{
			if (cb_onMixedAllData_arrayBII == null)
				cb_onMixedAllData_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_V) n_OnMixedAllData_arrayBII);
			return cb_onMixedAllData_arrayBII;
		}

		static void n_OnMixedAllData_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java byte[] into a new managed array, so the handler works on a
			// managed copy.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnMixedAllData (p0, p1, p2);
			// Copies the handler's edits back into the Java array so the Java caller sees them.
			// This is skipped when Java passed null and there is nothing to copy.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		[Register ("onMixedAllData", "([BII)V", "GetOnMixedAllData_arrayBIIHandler")]
		public virtual unsafe void OnMixedAllData (byte[] p0, int p1, int p2)
		{
			const string __id = "onMixedAllData.([BII)V";
		// Copies p0 into a new Java array for the duration of the call.
		IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// As in OnAudioPlayPcmData, the copy-back and release run only when a managed
				// array was supplied.
				if (p0 != null) {
					// Copies any changes the Java method made to the buffer back into p0 before
					// the local reference is dropped.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onNotifyEvent, whose arguments are an int and an Android Bundle.
		/// </summary>
		static Delegate GetOnNotifyEvent_ILandroid_os_Bundle_Handler ()
		{
			if (cb_onNotifyEvent_ILandroid_os_Bundle_ == null)
				cb_onNotifyEvent_ILandroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnNotifyEvent_ILandroid_os_Bundle_);
			return cb_onNotifyEvent_ILandroid_os_Bundle_;
		}

		static void n_OnNotifyEvent_ILandroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Bundle handle in its managed binding so the handler can read it as a typed
			// object.
			global::Android.OS.Bundle p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnNotifyEvent (p0, p1);
		}
#pragma warning restore 0169

		[Register ("onNotifyEvent", "(ILandroid/os/Bundle;)V", "GetOnNotifyEvent_ILandroid_os_Bundle_Handler")]
		public virtual unsafe void OnNotifyEvent (int p0, global::Android.OS.Bundle p1)
		{
			const string __id = "onNotifyEvent.(ILandroid/os/Bundle;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// The Bundle's own Java handle is passed, or a null reference when p1 is null.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		static Delegate GetOnPlayEnd_IHandler ()
		{
			if (cb_onPlayEnd_I == null)
				cb_onPlayEnd_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnPlayEnd_I);
			return cb_onPlayEnd_I;
		}

		/// <summary>
		/// Forwards the single int from Java to the virtual handler.
		/// </summary>
		static void n_OnPlayEnd_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPlayEnd (p0);
		}
#pragma warning restore 0169

		[Register ("onPlayEnd", "(I)V", "GetOnPlayEnd_IHandler")]
		public virtual unsafe void OnPlayEnd (int p0)
		{
			const string __id = "onPlayEnd.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onPlayProgress, whose arguments are two Java longs (JJ).
		/// </summary>
		static Delegate GetOnPlayProgress_JJHandler ()
		{
			if (cb_onPlayProgress_JJ == null)
				cb_onPlayProgress_JJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJJ_V) n_OnPlayProgress_JJ);
			return cb_onPlayProgress_JJ;
		}

		/// <summary>
		/// Both values arrive as 64-bit longs and pass through unchanged.
		/// </summary>
		static void n_OnPlayProgress_JJ (IntPtr jnienv, IntPtr native__this, long p0, long p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPlayProgress (p0, p1);
		}
#pragma warning restore 0169

		[Register ("onPlayProgress", "(JJ)V", "GetOnPlayProgress_JJHandler")]
		public virtual unsafe void OnPlayProgress (long p0, long p1)
		{
			const string __id = "onPlayProgress.(JJ)V";
			try {
				// Two slots, both Java longs, matching the (JJ)V signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the parameterless onPlayStart.
		/// </summary>
		static Delegate GetOnPlayStartHandler ()
		{
			if (cb_onPlayStart == null)
				cb_onPlayStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnPlayStart);
			return cb_onPlayStart;
		}

		static void n_OnPlayStart (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPlayStart ();
		}
#pragma warning restore 0169

		[Register ("onPlayStart", "()V", "GetOnPlayStartHandler")]
		public virtual unsafe void OnPlayStart ()
		{
			const string __id = "onPlayStart.()V";
			try {
				// No arguments, so no buffer is allocated and nothing needs releasing.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onRecordEncData, whose arguments are a byte[], a long and three ints.
		/// </summary>
		static Delegate GetOnRecordEncData_arrayBJIIIHandler ()
		{
			if (cb_onRecordEncData_arrayBJIII == null)
				cb_onRecordEncData_arrayBJIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJIII_V) n_OnRecordEncData_arrayBJIII);
			return cb_onRecordEncData_arrayBJIII;
		}

		static void n_OnRecordEncData_arrayBJIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, int p2, int p3, int p4)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the incoming Java byte[] into a managed array before calling the handler.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnRecordEncData (p0, p1, p2, p3, p4);
			// Writes the handler's changes back into the Java array; skipped when Java passed
			// null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		[Register ("onRecordEncData", "([BJIII)V", "GetOnRecordEncData_arrayBJIIIHandler")]
		public virtual unsafe void OnRecordEncData (byte[] p0, long p1, int p2, int p3, int p4)
		{
			const string __id = "onRecordEncData.([BJIII)V";
		// Creates the Java copy of p0 that the call below hands to Java.
		IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// Five slots: the array handle, then a long, then three ints, in signature order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies back and frees the Java array only when p0 was non-null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for onRecordError, whose arguments are an int and a String.
		/// </summary>
		static Delegate GetOnRecordError_ILjava_lang_String_Handler ()
		{
			if (cb_onRecordError_ILjava_lang_String_ == null)
				cb_onRecordError_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnRecordError_ILjava_lang_String_);
			return cb_onRecordError_ILjava_lang_String_;
		}

		static void n_OnRecordError_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into managed memory; the JNI caller keeps ownership of
			// native_p1.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnRecordError (p0, p1);
		}
#pragma warning restore 0169

		[Register ("onRecordError", "(ILjava/lang/String;)V", "GetOnRecordError_ILjava_lang_String_Handler")]
		public virtual unsafe void OnRecordError (int p0, string p1)
		{
			const string __id = "onRecordError.(ILjava/lang/String;)V";
		// The Java copy of p1 lives until the finally block deletes its local reference.
		IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the string's local reference even if the Java call threw.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}
	}
}
