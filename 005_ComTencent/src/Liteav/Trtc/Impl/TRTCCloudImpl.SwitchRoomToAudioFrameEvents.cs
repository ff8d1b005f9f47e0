/*
 * Binds part of the Java class com/tencent/liteav/trtc/impl/TRTCCloudImpl so that managed code can
 * call its switchRoom, updateAppScene and updatePrivateMapKey methods, and so that Java can call
 * managed overrides of them. Each call to Java packs its arguments into a stack array of JNI
 * values and invokes the method by name and JNI signature through the shared _members table.
 * Java-to-managed callbacks go through cached delegates that look up the managed peer of the Java
 * object and call its virtual method. Five audio-frame events share one listener object, which is
 * registered with Java when the first handler is added and unregistered once no handler is left.
 */
using Org.Json;
namespace Com.Tencent.Liteav.Trtc.Impl {
	public partial class TRTCCloudImpl {
		/// <summary>
		/// Lookup table for the JNI class and its method IDs. Every bound call in this partial
		/// class goes through it, keyed by strings of the form "name.(signature)return".
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/tencent/liteav/trtc/impl/TRTCCloudImpl", typeof (TRTCCloudImpl));

		[Android.Runtime.Register ("switchRoom", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCSwitchRoomConfig;)V", "GetSwitchRoom_Lcom_tencent_trtc_TRTCCloudDef_TRTCSwitchRoomConfig_Handler")]
		public unsafe override void SwitchRoom (Com.Tencent.Trtc.TRTCCloudDef.TRTCSwitchRoomConfig p0)
		{
			// The key joins the Java method name with its JNI signature: one object parameter of
			// the nested TRTCSwitchRoomConfig class, and V for a void return.
			const string __id = "switchRoom.(Lcom/tencent/trtc/TRTCCloudDef$TRTCSwitchRoomConfig;)V";
			try {
				// One slot per Java parameter. The array lives on the stack for this call only, so
				// nothing needs freeing afterwards.
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				// A null config is sent to Java as a null reference (IntPtr.Zero); otherwise the
				// peer's JNI handle is passed.
				__args [0] = new Java.Interop.JniArgumentValue ((p0 == null) ? System.IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed wrapper of p0 reachable until the Java call returns, so the
				// garbage collector cannot finalize it and free its handle while Java is still
				// using it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Creates the JNI-callable delegate on first use and caches it in cb_updateAppScene_I, so
		/// later registrations reuse the same instance.
		/// </summary>
		static System.Delegate GetUpdateAppScene_IHandler ()
		{
			if (cb_updateAppScene_I == null)
				cb_updateAppScene_I = Android.Runtime.JNINativeWrapper.CreateDelegate ((System.Delegate) new _JniMarshal_PPI_V (n_UpdateAppScene_I));
			return cb_updateAppScene_I;
		}

		static void n_UpdateAppScene_I (System.IntPtr jnienv, System.IntPtr native__this, int p0)
		{
			// DoNotTransfer means the wrapper lookup does not take over the JNI reference, which
			// stays owned by the caller. The virtual call then reaches any managed override of
			// UpdateAppScene.
			var __this = Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.UpdateAppScene (p0);
		}

		[Android.Runtime.Register ("updateAppScene", "(I)V", "GetUpdateAppScene_IHandler")]
		protected virtual unsafe void UpdateAppScene (int p0)
		{
			// The signature (I)V means one Java int argument and a void return.
			const string __id = "updateAppScene.(I)V";
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				// An int is passed by value, so there is no handle to keep alive and the finally
				// block holds nothing.
				__args [0] = new Java.Interop.JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static System.Delegate GetUpdatePrivateMapKey_Lorg_json_JSONObject_Handler ()
		{
			// Same lazy caching as the other handler getters: the delegate is built once and then
			// returned from the static field.
			if (cb_updatePrivateMapKey_Lorg_json_JSONObject_ == null)
				cb_updatePrivateMapKey_Lorg_json_JSONObject_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((System.Delegate) new _JniMarshal_PPL_V (n_UpdatePrivateMapKey_Lorg_json_JSONObject_));
			return cb_updatePrivateMapKey_Lorg_json_JSONObject_;
		}

		static void n_UpdatePrivateMapKey_Lorg_json_JSONObject_ (System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<TRTCCloudImpl> (jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Turns the raw JSONObject reference into its managed peer. A zero reference from Java
			// becomes null here, and that null reaches UpdatePrivateMapKey unchanged.
			var p0 = Java.Lang.Object.GetObject<Org.Json.JSONObject> (native_p0, Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.UpdatePrivateMapKey (p0);
		}

		[Android.Runtime.Register ("updatePrivateMapKey", "(Lorg/json/JSONObject;)V", "GetUpdatePrivateMapKey_Lorg_json_JSONObject_Handler")]
		protected virtual unsafe void UpdatePrivateMapKey (Org.Json.JSONObject p0)
		{
			const string __id = "updatePrivateMapKey.(Lorg/json/JSONObject;)V";
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				// The cast to Java.Lang.Object selects the Handle of the peer object itself; a
				// null JSONObject goes to Java as a null reference.
				__args [0] = new Java.Interop.JniArgumentValue ((p0 == null) ? System.IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// All five audio-frame events share weak_implementor_SetAudioFrameListener, so one Java
		/// listener object serves every subscriber. Adding to any of them creates that listener
		/// only if none is alive, then registers it through SetAudioFrameListener.
		/// </summary>
		public event System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.CapturedRawAudioFrameEventArgs> CapturedRawAudioFrame {
			add {
				// The handler is rewrapped as a new delegate. Remove builds an equal wrapper from
				// the same value, and because delegate equality compares target and method, the -=
				// in remove can find and drop it.
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.CapturedRawAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.AddEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__v => __v.OnCapturedRawAudioFrameHandler += __h);
			}
			remove {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.CapturedRawAudioFrameEventArgs> (value);
				// After the handler is detached, __IsEmpty checks whether the shared listener
				// still has any handlers for any of the five events. Only when none is left is
				// SetAudioFrameListener(null) called, which unregisters the listener in Java.
				Java.Interop.EventHelper.RemoveEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__v => __v.OnCapturedRawAudioFrameHandler -= __h);
			}
		}

		/// <summary>
		/// Uses the same shared listener as CapturedRawAudioFrame and attaches only to the local
		/// processed frame callback.
		/// </summary>
		public event System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.LocalProcessedAudioFrameEventArgs> LocalProcessedAudioFrame {
			add {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.LocalProcessedAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.AddEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__v => __v.OnLocalProcessedAudioFrameHandler += __h);
			}
			remove {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.LocalProcessedAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.RemoveEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__v => __v.OnLocalProcessedAudioFrameHandler -= __h);
			}
		}

		/// <summary>
		/// Uses the same shared listener and attaches to the callback for the mix of all audio.
		/// </summary>
		public event System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.MixedAllAudioFrameEventArgs> MixedAllAudioFrame {
			add {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.MixedAllAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.AddEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__v => __v.OnMixedAllAudioFrameHandler += __h);
			}
			remove {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.MixedAllAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.RemoveEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__v => __v.OnMixedAllAudioFrameHandler -= __h);
			}
		}

		/// <summary>
		/// Uses the same shared listener and attaches to the callback for the mixed playback frame.
		/// </summary>
		public event System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.MixedPlayAudioFrameEventArgs> MixedPlayAudioFrame {
			add {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.MixedPlayAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.AddEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__v => __v.OnMixedPlayAudioFrameHandler += __h);
			}
			remove {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.MixedPlayAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.RemoveEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__v => __v.OnMixedPlayAudioFrameHandler -= __h);
			}
		}

		/// <summary>
		/// Uses the same shared listener and attaches to the per-remote-user frame callback.
		/// Removing this handler leaves the listener registered while any other audio-frame event
		/// still has subscribers.
		/// </summary>
		public event System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.RemoteUserAudioFrameEventArgs> RemoteUserAudioFrame {
			add {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.RemoteUserAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.AddEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						__CreateITRTCAudioFrameListenerImplementor,
						SetAudioFrameListener,
						__v => __v.OnRemoteUserAudioFrameHandler += __h);
			}
			remove {
				var __h = new System.EventHandler<Com.Tencent.Trtc.TRTCCloudListener.RemoteUserAudioFrameEventArgs> (value);
				Java.Interop.EventHelper.RemoveEventHandler<Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener, Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor> (
						ref weak_implementor_SetAudioFrameListener,
						Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor.__IsEmpty,
						__v => SetAudioFrameListener (null),
						__v => __v.OnRemoteUserAudioFrameHandler -= __h);
			}
		}

		/// <summary>
		/// Factory that EventHelper calls when no live listener exists. It passes this instance, so
		/// the new listener is bound to this TRTCCloudImpl as its sender.
		/// </summary>
		private Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor __CreateITRTCAudioFrameListenerImplementor ()
		{
			return new Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListenerImplementor (this);
		}
	}
}
