/*
 * Connects Java instance methods of this class to managed code in both directions over JNI. For
 * each method, a static handler getter builds and caches a delegate to a static n_ callback. The
 * Register attribute names that getter, so Java calls can reach managed overrides. The callback
 * finds the managed peer of the Java object, converts the raw arguments and calls the virtual
 * managed method. The managed method goes the other way: it packs its arguments into a stack array
 * of JNI values and asks _members to invoke the Java method named by a name-plus-descriptor
 * string.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl
{
	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback {
#pragma warning disable 0169
		/// <summary>
		/// Entry point for Java calls to exitRoomInternal with descriptor (ZLjava/lang/String;)V.
		/// The Z arrives as a bool, and the String arrives as a raw reference that is converted
		/// below before the managed method runs.
		/// </summary>
		static void n_ExitRoomInternal_ZLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			// Finds or creates the managed peer for the Java object. DoNotTransfer leaves the
			// incoming JNI reference owned by the caller's frame, so nothing here must free it.
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without releasing the incoming
			// reference.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed override of ExitRoomInternal receives the call.
			__this.ExitRoomInternal (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='exitRoomInternal' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='java.lang.String']]"
		[Register ("exitRoomInternal", "(ZLjava/lang/String;)V", "GetExitRoomInternal_ZLjava_lang_String_Handler")]
		protected virtual unsafe void ExitRoomInternal (bool p0, string p1)
		{
			// NewString creates a JNI local reference holding a copy of p1. It must be deleted in
			// the finally block, because local references are a limited per-frame resource and a
			// long-lived calling thread would otherwise pile them up.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// The argument array lives on the stack, so it needs no freeing. It holds exactly
				// two JNI slots, the boolean first and then the String, in the order the
				// descriptor lists them.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The key joins the Java method name and its JNI descriptor with a dot, and
				// _members uses it to find the method ID. If either part no longer matches the
				// Java side, the lookup fails at run time.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("exitRoomInternal.(ZLjava/lang/String;)V", this, __args);
			} finally {
				// Runs even when the Java call throws, so the local reference from NewString is
				// never left behind.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate for the finalize callback. The Register attribute below names this
		/// getter, and it is found by that name.
		/// </summary>
		static Delegate GetFinalizeHandler ()
		{
			// The delegate is built only on the first request and is then cached in cb_finalize.
			// Holding it in a static field also keeps it from being garbage collected while native
			// code still holds a pointer to it.
			if (cb_finalize == null)
				cb_finalize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Finalize);
			return cb_finalize;
		}

		/// <summary>
		/// The callback shape _JniMarshal_PP_V carries only the JNI environment and the object
		/// pointer and returns void, matching the ()V descriptor.
		/// </summary>
		static void n_Finalize (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes control to the managed Finalize of the peer object found above.
			__this.Finalize ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='finalize' and count(parameter)=0]"
		[Register ("finalize", "()V", "GetFinalizeHandler")]
		public virtual unsafe void Finalize ()
		{
			try {
				// Passes null instead of an argument array because the ()V descriptor takes no
				// parameters.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("finalize.()V", this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the delegate for generateCustomPTS. The type _JniMarshal_PP_J marks a
		/// call with no extra arguments that returns a Java long (J).
		/// </summary>
		static Delegate GetGenerateCustomPTSHandler ()
		{
			if (cb_generateCustomPTS == null)
				cb_generateCustomPTS = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GenerateCustomPTS);
			return cb_generateCustomPTS;
		}

		/// <summary>
		/// Returns the managed result directly as the value Java receives. A C# long and a Java
		/// long are both signed 64-bit, so no conversion is needed.
		/// </summary>
		static long n_GenerateCustomPTS (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GenerateCustomPTS ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='generateCustomPTS' and count(parameter)=0]"
		[Register ("generateCustomPTS", "()J", "GetGenerateCustomPTSHandler")]
		public override unsafe long GenerateCustomPTS ()
		{
			try {
				// InvokeVirtualInt64Method matches the J return in ()J, so the call's return width
				// agrees with the Java method's result type.
				long __ret = _members.InstanceMethods.InvokeVirtualInt64Method ("generateCustomPTS.()J", this, null);
				return __ret;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for getBGMDuration. _JniMarshal_PPL_I matches a callback that takes one
		/// object reference (L) and returns an int (I).
		/// </summary>
		static Delegate GetGetBGMDuration_Ljava_lang_String_Handler ()
		{
			if (cb_getBGMDuration_Ljava_lang_String_ == null)
				cb_getBGMDuration_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetBGMDuration_Ljava_lang_String_);
			return cb_getBGMDuration_Ljava_lang_String_;
		}

		static int n_GetBGMDuration_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The String argument arrives as a raw JNI reference and must become a managed string
			// before the managed method can use it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Whatever int the managed GetBGMDuration returns is handed back to Java unchanged.
			int __ret = __this.GetBGMDuration (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='getBGMDuration' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getBGMDuration", "(Ljava/lang/String;)I", "GetGetBGMDuration_Ljava_lang_String_Handler")]
		public override unsafe int GetBGMDuration (string p0)
		{
			// The Java string built from p0 is a local reference, and the finally block frees it
			// after the call whether or not the call succeeds.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// For example, with p0 = "a" the call fills one slot with the new string reference
				// and reads the Java int result, which is returned as is.
				int __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("getBGMDuration.(Ljava/lang/String;)I", this, __args);
				return __ret;
			} finally {
				// Frees the local reference only after the Java call has finished with it.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetGetNetworkQuality_IIHandler ()
		{
			if (cb_getNetworkQuality_II == null)
				cb_getNetworkQuality_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_I) n_GetNetworkQuality_II);
			return cb_getNetworkQuality_II;
		}

		/// <summary>
		/// Both int arguments are primitives, so they arrive by value and need no conversion or
		/// cleanup.
		/// </summary>
		static int n_GetNetworkQuality_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetNetworkQuality (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='getNetworkQuality' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("getNetworkQuality", "(II)I", "GetGetNetworkQuality_IIHandler")]
		protected virtual unsafe int GetNetworkQuality (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Only primitives are passed and no local references are created, so nothing has
				// to be released afterwards.
				int __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("getNetworkQuality.(II)I", this, __args);
				return __ret;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for isPublishingInCloud. _JniMarshal_PPLI_Z takes an object reference and
		/// an int and returns a boolean (Z).
		/// </summary>
		static Delegate GetIsPublishingInCloud_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IHandler ()
		{
			if (cb_isPublishingInCloud_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I == null)
				cb_isPublishingInCloud_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_Z) n_IsPublishingInCloud_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I);
			return cb_isPublishingInCloud_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I;
		}

		static bool n_IsPublishingInCloud_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The first argument is itself an instance of this class, and GetObject turns its raw
			// reference into the matching managed peer.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The boolean result goes back to Java as the Z value of the descriptor.
			bool __ret = __this.IsPublishingInCloud (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='isPublishingInCloud' and count(parameter)=2 and parameter[1][@type='com.tencent.liteav.trtc.impl.TRTCCloudImpl'] and parameter[2][@type='int']]"
		[Register ("isPublishingInCloud", "(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;I)Z", "GetIsPublishingInCloud_Lcom_tencent_liteav_trtc_impl_TRTCCloudImpl_IHandler")]
		public virtual unsafe bool IsPublishingInCloud (global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null p0 becomes IntPtr.Zero, which Java sees as null. Otherwise the peer's
				// existing Handle is passed, with no new reference created.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isPublishingInCloud.(Lcom/tencent/liteav/trtc/impl/TRTCCloudImpl;I)Z", this, __args);
				return __ret;
			} finally {
				// GC.KeepAlive keeps p0 reachable until after the Java call. This stops the peer
				// from being collected, and its handle released, while Java is still using it.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for makeStreamsEffectiveAfterNetworkInited, a void call with no arguments
		/// (()V) like finalize.
		/// </summary>
		static Delegate GetMakeStreamsEffectiveAfterNetworkInitedHandler ()
		{
			if (cb_makeStreamsEffectiveAfterNetworkInited == null)
				cb_makeStreamsEffectiveAfterNetworkInited = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MakeStreamsEffectiveAfterNetworkInited);
			return cb_makeStreamsEffectiveAfterNetworkInited;
		}

		static void n_MakeStreamsEffectiveAfterNetworkInited (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Runs the managed method on the peer. There are no arguments to convert.
			__this.MakeStreamsEffectiveAfterNetworkInited ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='makeStreamsEffectiveAfterNetworkInited' and count(parameter)=0]"
		[Register ("makeStreamsEffectiveAfterNetworkInited", "()V", "GetMakeStreamsEffectiveAfterNetworkInitedHandler")]
		public virtual unsafe void MakeStreamsEffectiveAfterNetworkInited ()
		{
			try {
				// A null argument pointer is passed because the Java method takes no parameters.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("makeStreamsEffectiveAfterNetworkInited.()V", this, null);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for mixExternalAudioFrame. Its callback takes one object reference and returns
		/// nothing (_JniMarshal_PPL_V).
		/// </summary>
		static Delegate GetMixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler ()
		{
			if (cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ == null)
				cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_MixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_);
			return cb_mixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_;
		}

		static void n_MixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The frame argument refers to a nested Java class that this side sees as
			// TRTCCloudDef.TRTCAudioFrame, and GetObject wraps the raw reference in that type.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MixExternalAudioFrame (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='mixExternalAudioFrame' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrame']]"
		[Register ("mixExternalAudioFrame", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", "GetMixExternalAudioFrame_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrame_Handler")]
		public override unsafe void MixExternalAudioFrame (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrame p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is passed to Java as a null reference and is not rejected here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The descriptor writes the nested class with $, as JNI requires, while the C#
				// type name uses a dot.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("mixExternalAudioFrame.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrame;)V", this, __args);
			} finally {
				// Keeps the frame wrapper alive until the Java call returns.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for muteAllRemoteAudio. _JniMarshal_PPZ_V carries one boolean and returns
		/// nothing.
		/// </summary>
		static Delegate GetMuteAllRemoteAudio_ZHandler ()
		{
			if (cb_muteAllRemoteAudio_Z == null)
				cb_muteAllRemoteAudio_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MuteAllRemoteAudio_Z);
			return cb_muteAllRemoteAudio_Z;
		}

		/// <summary>
		/// The JNI boolean already arrives as a C# bool, so it is passed straight through.
		/// </summary>
		static void n_MuteAllRemoteAudio_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MuteAllRemoteAudio (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteAllRemoteAudio' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("muteAllRemoteAudio", "(Z)V", "GetMuteAllRemoteAudio_ZHandler")]
		public override unsafe void MuteAllRemoteAudio (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool constructor stores the flag as a JNI boolean, matching the Z in (Z)V.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteAllRemoteAudio.(Z)V", this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Same shape as the handler above, for muteAllRemoteVideoStreams.
		/// </summary>
		static Delegate GetMuteAllRemoteVideoStreams_ZHandler ()
		{
			if (cb_muteAllRemoteVideoStreams_Z == null)
				cb_muteAllRemoteVideoStreams_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MuteAllRemoteVideoStreams_Z);
			return cb_muteAllRemoteVideoStreams_Z;
		}

		static void n_MuteAllRemoteVideoStreams_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MuteAllRemoteVideoStreams (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteAllRemoteVideoStreams' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("muteAllRemoteVideoStreams", "(Z)V", "GetMuteAllRemoteVideoStreams_ZHandler")]
		public override unsafe void MuteAllRemoteVideoStreams (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Forwards the flag to the Java method, which returns nothing.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteAllRemoteVideoStreams.(Z)V", this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the one-argument muteLocalAudio. The two-argument overload below has its own
		/// delegate field and callback, and the two are told apart by descriptor.
		/// </summary>
		static Delegate GetMuteLocalAudio_ZHandler ()
		{
			if (cb_muteLocalAudio_Z == null)
				cb_muteLocalAudio_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MuteLocalAudio_Z);
			return cb_muteLocalAudio_Z;
		}

		static void n_MuteLocalAudio_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MuteLocalAudio (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteLocalAudio' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("muteLocalAudio", "(Z)V", "GetMuteLocalAudio_ZHandler")]
		public override unsafe void MuteLocalAudio (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The descriptor, not C# overload resolution, picks which Java muteLocalAudio
				// runs, here the (Z)V one.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteLocalAudio.(Z)V", this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the two-argument muteLocalAudio overload. _JniMarshal_PPZL_V takes a boolean
		/// and then an object reference.
		/// </summary>
		static Delegate GetMuteLocalAudio_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_Handler ()
		{
			if (cb_muteLocalAudio_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_ == null)
				cb_muteLocalAudio_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_MuteLocalAudio_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_);
			return cb_muteLocalAudio_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_;
		}

		static void n_MuteLocalAudio_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The second argument is another instance of this class, resolved to its managed peer.
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.MuteLocalAudio (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteLocalAudio' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.tencent.liteav.trtc.impl.TRTCCloudImpl']]"
		[Register ("muteLocalAudio", "(ZLcom/tencent/liteav/trtc/impl/TRTCCloudImpl;)V", "GetMuteLocalAudio_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_Handler")]
		public virtual unsafe void MuteLocalAudio (bool p0, global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// A null p1 is sent as a null Java reference.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteLocalAudio.(ZLcom/tencent/liteav/trtc/impl/TRTCCloudImpl;)V", this, __args);
			} finally {
				// Only p1 needs KeepAlive, since p0 is a plain value and not a managed wrapper.
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the one-argument muteLocalVideo, paired with the two-argument overload
		/// further down.
		/// </summary>
		static Delegate GetMuteLocalVideo_ZHandler ()
		{
			if (cb_muteLocalVideo_Z == null)
				cb_muteLocalVideo_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_MuteLocalVideo_Z);
			return cb_muteLocalVideo_Z;
		}

		static void n_MuteLocalVideo_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MuteLocalVideo (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteLocalVideo' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("muteLocalVideo", "(Z)V", "GetMuteLocalVideo_ZHandler")]
		public override unsafe void MuteLocalVideo (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteLocalVideo.(Z)V", this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the muteLocalVideo overload whose descriptor adds an object of this class
		/// after the boolean.
		/// </summary>
		static Delegate GetMuteLocalVideo_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_Handler ()
		{
			if (cb_muteLocalVideo_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_ == null)
				cb_muteLocalVideo_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_MuteLocalVideo_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_);
			return cb_muteLocalVideo_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_;
		}

		static void n_MuteLocalVideo_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.MuteLocalVideo (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteLocalVideo' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.tencent.liteav.trtc.impl.TRTCCloudImpl']]"
		[Register ("muteLocalVideo", "(ZLcom/tencent/liteav/trtc/impl/TRTCCloudImpl;)V", "GetMuteLocalVideo_ZLcom_tencent_liteav_trtc_impl_TRTCCloudImpl_Handler")]
		public virtual unsafe void MuteLocalVideo (bool p0, global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// Same null mapping as the audio overload: a null p1 becomes IntPtr.Zero.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteLocalVideo.(ZLcom/tencent/liteav/trtc/impl/TRTCCloudImpl;)V", this, __args);
			} finally {
				// Keeps p1 reachable until Java returns.
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for muteRemoteAudio. _JniMarshal_PPLZ_V takes an object reference followed by a
		/// boolean.
		/// </summary>
		static Delegate GetMuteRemoteAudio_Ljava_lang_String_ZHandler ()
		{
			if (cb_muteRemoteAudio_Ljava_lang_String_Z == null)
				cb_muteRemoteAudio_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_MuteRemoteAudio_Ljava_lang_String_Z);
			return cb_muteRemoteAudio_Ljava_lang_String_Z;
		}

		static void n_MuteRemoteAudio_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string in the first argument to a managed string. The boolean
			// needs no conversion.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MuteRemoteAudio (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteRemoteAudio' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("muteRemoteAudio", "(Ljava/lang/String;Z)V", "GetMuteRemoteAudio_Ljava_lang_String_ZHandler")]
		public override unsafe void MuteRemoteAudio (string p0, bool p1)
		{
			// Only the string argument needs a local reference. The boolean goes straight into its
			// slot.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Arguments go in descriptor order, with the String slot first and then the
				// boolean.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteRemoteAudio.(Ljava/lang/String;Z)V", this, __args);
			} finally {
				// Releases the string reference after the call, including when the call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for muteRemoteAudioInSpeaker, which takes an org.json JSONObject.
		/// </summary>
		static Delegate GetMuteRemoteAudioInSpeaker_Lorg_json_JSONObject_Handler ()
		{
			if (cb_muteRemoteAudioInSpeaker_Lorg_json_JSONObject_ == null)
				cb_muteRemoteAudioInSpeaker_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_MuteRemoteAudioInSpeaker_Lorg_json_JSONObject_);
			return cb_muteRemoteAudioInSpeaker_Lorg_json_JSONObject_;
		}

		static void n_MuteRemoteAudioInSpeaker_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming reference as a managed Org.Json.JSONObject.
			var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MuteRemoteAudioInSpeaker (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteRemoteAudioInSpeaker' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("muteRemoteAudioInSpeaker", "(Lorg/json/JSONObject;)V", "GetMuteRemoteAudioInSpeaker_Lorg_json_JSONObject_Handler")]
		protected virtual unsafe void MuteRemoteAudioInSpeaker (global::Org.Json.JSONObject p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The JSON object is passed by its existing handle and is not turned into text.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteRemoteAudioInSpeaker.(Lorg/json/JSONObject;)V", this, __args);
			} finally {
				// Keeps the JSON wrapper alive for the duration of the call.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for muteRemoteVideoStream, with the same string-plus-boolean shape as
		/// muteRemoteAudio.
		/// </summary>
		static Delegate GetMuteRemoteVideoStream_Ljava_lang_String_ZHandler ()
		{
			if (cb_muteRemoteVideoStream_Ljava_lang_String_Z == null)
				cb_muteRemoteVideoStream_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_MuteRemoteVideoStream_Ljava_lang_String_Z);
			return cb_muteRemoteVideoStream_Ljava_lang_String_Z;
		}

		static void n_MuteRemoteVideoStream_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MuteRemoteVideoStream (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='muteRemoteVideoStream' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("muteRemoteVideoStream", "(Ljava/lang/String;Z)V", "GetMuteRemoteVideoStream_Ljava_lang_String_ZHandler")]
		public override unsafe void MuteRemoteVideoStream (string p0, bool p1)
		{
			// Same string handling as MuteRemoteAudio: a local reference is created here and freed
			// in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("muteRemoteVideoStream.(Ljava/lang/String;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for nativeAddUpstream. _JniMarshal_PPJI_I takes a long and an int and returns an
		/// int.
		/// </summary>
		static Delegate GetNativeAddUpstream_JIHandler ()
		{
			if (cb_nativeAddUpstream_JI == null)
				cb_nativeAddUpstream_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_I) n_NativeAddUpstream_JI);
			return cb_nativeAddUpstream_JI;
		}

		/// <summary>
		/// Both arguments are primitives: the Java long arrives as a C# long and the int as an int.
		/// </summary>
		static int n_NativeAddUpstream_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NativeAddUpstream (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeAddUpstream' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='int']]"
		[Register ("nativeAddUpstream", "(JI)I", "GetNativeAddUpstream_JIHandler")]
		protected virtual unsafe int NativeAddUpstream (long p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The long goes first and the int second, as in (JI)I. For example, p0 = 5 and p1
				// = 2 fill slot 0 with a 64-bit 5 and slot 1 with a 32-bit 2.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// The int result of the Java method is returned unchanged.
				int __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("nativeAddUpstream.(JI)I", this, __args);
				return __ret;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for nativeCreateContext. _JniMarshal_PPIII_J takes three ints and returns a
		/// long.
		/// </summary>
		static Delegate GetNativeCreateContext_IIIHandler ()
		{
			if (cb_nativeCreateContext_III == null)
				cb_nativeCreateContext_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_J) n_NativeCreateContext_III);
			return cb_nativeCreateContext_III;
		}

		static long n_NativeCreateContext_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed long to Java as the J result of (III)J.
			return __this.NativeCreateContext (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='nativeCreateContext' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("nativeCreateContext", "(III)J", "GetNativeCreateContext_IIIHandler")]
		protected virtual unsafe long NativeCreateContext (int p0, int p1, int p2)
		{
			try {
				// Three stack slots hold the ints in parameter order. They share a type, so no
				// descriptor check would catch a mix-up.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// The 64-bit result is read with InvokeVirtualInt64Method to match the J return
				// type.
				long __ret = _members.InstanceMethods.InvokeVirtualInt64Method ("nativeCreateContext.(III)J", this, __args);
				return __ret;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for nativeDestroyContext. _JniMarshal_PPJ_V takes one long and returns nothing.
		/// </summary>
		static Delegate GetNativeDestroyContext_JHandler ()
		{
			if (cb_nativeDestroyContext_J == null)
				cb_nativeDestroyContext_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_NativeDestroyContext_J);
			return cb_nativeDestroyContext_J;
		}

		/// <summary>
		/// Receives the long from Java and hands it unchanged to the managed NativeDestroyContext
		/// on the peer.
		/// </summary>
		static void n_NativeDestroyContext_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.NativeDestroyContext (p0);
		}
#pragma warning restore 0169
	}
}
