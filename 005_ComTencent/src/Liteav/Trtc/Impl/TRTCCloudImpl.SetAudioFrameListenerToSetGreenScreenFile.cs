/*
 * Binds a set of Java instance methods of TRTCCloudImpl to managed C# members through JNI, in both
 * directions. Each managed method packs its arguments into a stack-allocated JniArgumentValue
 * array, names the Java method by a name-plus-signature string, and invokes it virtually on the
 * object's Java peer. Reference arguments are held alive until that call returns. For calls going
 * the other way, each static Get...Handler lazily builds and caches a delegate over its n_
 * callback. That callback turns raw JNI handles back into managed objects before calling the
 * matching managed method. The Register attribute ties the Java name, its JNI signature and the
 * handler getter together, so all three must agree.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Trtc.Impl {
	[global::Android.Runtime.Register ("com/tencent/liteav/trtc/impl/TRTCCloudImpl", DoNotGenerateAcw=true)]
	public partial class TRTCCloudImpl : global::Com.Tencent.Trtc.TRTCCloud, global::Android.Views.ISurfaceHolderCallback {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setAudioFrameListener' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudListener.TRTCAudioFrameListener']]"
		[Register ("setAudioFrameListener", "(Lcom/tencent/trtc/TRTCCloudListener$TRTCAudioFrameListener;)V", "GetSetAudioFrameListener_Lcom_tencent_trtc_TRTCCloudListener_TRTCAudioFrameListener_Handler")]
		public override unsafe void SetAudioFrameListener (global::Com.Tencent.Trtc.TRTCCloudListener.ITRTCAudioFrameListener p0)
		{
			// The id is the Java method name, a dot, then its JNI signature. Here it is one object
			// parameter of the nested type TRTCCloudListener$TRTCAudioFrameListener and a V (void)
			// return. A mismatch with the Java class makes the method lookup fail at call time.
			const string __id = "setAudioFrameListener.(Lcom/tencent/trtc/TRTCCloudListener$TRTCAudioFrameListener;)V";
			try {
				// One slot per Java parameter. stackalloc keeps the array on the stack, so it
				// needs no cleanup and lives only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is sent as IntPtr.Zero, which Java sees as null and can use to
				// clear the listener. Otherwise the interface is cast to Java.Lang.Object to reach
				// its JNI handle. An implementation that is not a Java.Lang.Object makes this cast
				// throw InvalidCastException before any Java call is made.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// A virtual invoke lets Java dispatch pick the most derived Java override of
				// setAudioFrameListener for this object's peer.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed listener wrapper reachable until the Java call has returned.
				// Without this, the collector could finalize the wrapper while its handle is still
				// in use by the call.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate Java uses to reach n_SetAudioQuality_I, building it only on first
		/// request and reusing it afterwards. The null check has no lock, so concurrent first calls
		/// may each build a delegate, and the last one stored wins.
		/// </summary>
		static Delegate GetSetAudioQuality_IHandler ()
		{
			// The cached delegate stays referenced by the static field, which keeps it from being
			// collected while the Java side may still call through it.
			if (cb_setAudioQuality_I == null)
				cb_setAudioQuality_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioQuality_I);
			return cb_setAudioQuality_I;
		}

		/// <summary>
		/// Entry point for Java calling setAudioQuality: jnienv is the calling thread's JNI
		/// environment and native__this is the Java object's handle. Its shape matches the
		/// _JniMarshal_PPI_V cast: env pointer, object pointer, one int, no return.
		/// </summary>
		static void n_SetAudioQuality_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// DoNotTransfer leaves ownership of native__this with the JNI caller, so the wrapper
			// does not release it. The trailing ! asserts that a managed peer is always found for
			// a live Java object.
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual managed method, so a managed subclass override runs. Without one,
			// this class's own body runs and calls back into Java.
			__this.SetAudioQuality (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setAudioQuality' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAudioQuality", "(I)V", "GetSetAudioQuality_IHandler")]
		public override unsafe void SetAudioQuality (int p0)
		{
			// (I)V: one Java int parameter, void return.
			const string __id = "setAudioQuality.(I)V";
			try {
				// A primitive argument is copied by value into its slot, so nothing needs to be
				// kept alive or released afterwards.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Any Java exception raised by setAudioQuality surfaces here as a managed
				// exception. The try/finally adds no handling of its own.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for n_SetAudioRoute_I, following the same
		/// unsynchronized first-use pattern as the other handler getters.
		/// </summary>
		static Delegate GetSetAudioRoute_IHandler ()
		{
			if (cb_setAudioRoute_I == null)
				cb_setAudioRoute_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAudioRoute_I);
			return cb_setAudioRoute_I;
		}

		/// <summary>
		/// Java-to-managed path for setAudioRoute: resolves the peer and forwards the int
		/// unchanged.
		/// </summary>
		static void n_SetAudioRoute_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// The handle is borrowed, not owned, so the callback never deletes it.
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetAudioRoute (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setAudioRoute' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAudioRoute", "(I)V", "GetSetAudioRoute_IHandler")]
		public override unsafe void SetAudioRoute (int p0)
		{
			// Must match the Register signature "(I)V" exactly; both name the same Java overload.
			const string __id = "setAudioRoute.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The route value passes through as-is. No range check is made here, so whatever
				// the caller gives reaches Java untouched.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for setBGMPlayoutVolume. The cast picks the marshal delegate whose
		/// parameter list matches n_SetBGMPlayoutVolume_I.
		/// </summary>
		static Delegate GetSetBGMPlayoutVolume_IHandler ()
		{
			if (cb_setBGMPlayoutVolume_I == null)
				cb_setBGMPlayoutVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBGMPlayoutVolume_I);
			return cb_setBGMPlayoutVolume_I;
		}

		/// <summary>
		/// Converts the Java call into a managed SetBGMPlayoutVolume call on the resolved peer.
		/// </summary>
		static void n_SetBGMPlayoutVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBGMPlayoutVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setBGMPlayoutVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBGMPlayoutVolume", "(I)V", "GetSetBGMPlayoutVolume_IHandler")]
		public override unsafe void SetBGMPlayoutVolume (int p0)
		{
			// One int in, nothing out.
			const string __id = "setBGMPlayoutVolume.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Volume is passed without clamping. For example, 150 or -1 reaches the Java
				// method exactly as given.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The cast here is to _JniMarshal_PPI_I, not PPI_V, because n_SetBGMPosition_I returns an
		/// int that must flow back to Java.
		/// </summary>
		static Delegate GetSetBGMPosition_IHandler ()
		{
			if (cb_setBGMPosition_I == null)
				cb_setBGMPosition_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_SetBGMPosition_I);
			return cb_setBGMPosition_I;
		}

		/// <summary>
		/// Unlike the void callbacks, this one returns the managed method's int result to the Java
		/// caller as the JNI return value.
		/// </summary>
		static int n_SetBGMPosition_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Whatever SetBGMPosition returns, including any override's value, becomes the Java
			// method's result.
			return __this.SetBGMPosition (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setBGMPosition' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBGMPosition", "(I)I", "GetSetBGMPosition_IHandler")]
		public override unsafe int SetBGMPosition (int p0)
		{
			// (I)I: one int parameter and an int return, which is why the call below uses the
			// Int32 invoke.
			const string __id = "setBGMPosition.(I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// InvokeVirtualInt32Method reads the Java int result. Using the void variant with
				// this "(I)I" id would drop the value.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				// The result is passed back unchanged. For example, a Java return of 0 becomes 0
				// here.
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Creates and caches the delegate for n_SetBGMPublishVolume_I on first use.
		/// </summary>
		static Delegate GetSetBGMPublishVolume_IHandler ()
		{
			if (cb_setBGMPublishVolume_I == null)
				cb_setBGMPublishVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBGMPublishVolume_I);
			return cb_setBGMPublishVolume_I;
		}

		/// <summary>
		/// Java-to-managed entry for setBGMPublishVolume, forwarding the single int.
		/// </summary>
		static void n_SetBGMPublishVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBGMPublishVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setBGMPublishVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBGMPublishVolume", "(I)V", "GetSetBGMPublishVolume_IHandler")]
		public override unsafe void SetBGMPublishVolume (int p0)
		{
			// Separate from setBGMPlayoutVolume and setBGMVolume: each id names a different Java
			// method, even though all three share the "(I)V" shape.
			const string __id = "setBGMPublishVolume.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int is boxed into a JniArgumentValue by value; no handle is involved.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for setBGMVolume, cached in its own static field so each method has an
		/// independent delegate.
		/// </summary>
		static Delegate GetSetBGMVolume_IHandler ()
		{
			if (cb_setBGMVolume_I == null)
				cb_setBGMVolume_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBGMVolume_I);
			return cb_setBGMVolume_I;
		}

		/// <summary>
		/// Resolves the managed peer of the calling Java object and forwards the volume int.
		/// </summary>
		static void n_SetBGMVolume_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBGMVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setBGMVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBGMVolume", "(I)V", "GetSetBGMVolume_IHandler")]
		public override unsafe void SetBGMVolume (int p0)
		{
			// One int parameter, void return.
			const string __id = "setBGMVolume.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Dispatched virtually on the Java side, so a Java subclass override of
				// setBGMVolume would be the one that runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Four-int variant: the cast to _JniMarshal_PPIIII_V matches a callback taking the env,
		/// the object and four ints.
		/// </summary>
		static Delegate GetSetBeautyStyle_IIIIHandler ()
		{
			if (cb_setBeautyStyle_IIII == null)
				cb_setBeautyStyle_IIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIII_V) n_SetBeautyStyle_IIII);
			return cb_setBeautyStyle_IIII;
		}

		/// <summary>
		/// Receives all four Java ints in declaration order and forwards them in the same order.
		/// </summary>
		static void n_SetBeautyStyle_IIII (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, int p3)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Argument order is positional, so swapping any two here would silently change meaning
			// on the managed side.
			__this.SetBeautyStyle (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setBeautyStyle' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("setBeautyStyle", "(IIII)V", "GetSetBeautyStyle_IIIIHandler")]
		public override unsafe void SetBeautyStyle (int p0, int p1, int p2, int p3)
		{
			// (IIII)V: four Java ints and a void return. The count must equal the stackalloc size
			// below.
			const string __id = "setBeautyStyle.(IIII)V";
			try {
				// Four slots, one per Java parameter. Slot i carries p{i}.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// For example, SetBeautyStyle(1, 5, 3, 2) fills slots 0..3 with 1, 5, 3, 2, and
				// Java receives them as its first through fourth ints.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for a callback that takes one object reference and returns an int, hence
		/// _JniMarshal_PPL_I.
		/// </summary>
		static Delegate GetSetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler ()
		{
			if (cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ == null)
				cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_);
			return cb_setCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_;
		}

		/// <summary>
		/// native_p0 is a raw JNI reference to the Java format object, which may be null.
		/// </summary>
		static int n_SetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null handle yields a null managed value, so p0 is nullable and is passed on as
			// such. DoNotTransfer means the wrapper does not take ownership of native_p0.
			global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The int produced by the managed method, from an override or from the Java call
			// below, is what Java receives.
			int __ret = __this.SetCapturedRawAudioFrameCallbackFormat (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setCapturedRawAudioFrameCallbackFormat' and count(parameter)=1 and parameter[1][@type='com.tencent.trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat']]"
		[Register ("setCapturedRawAudioFrameCallbackFormat", "(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat;)I", "GetSetCapturedRawAudioFrameCallbackFormat_Lcom_tencent_trtc_TRTCCloudDef_TRTCAudioFrameCallbackFormat_Handler")]
		public override unsafe int SetCapturedRawAudioFrameCallbackFormat (global::Com.Tencent.Trtc.TRTCCloudDef.TRTCAudioFrameCallbackFormat? p0)
		{
			// The Java method takes a TRTCCloudDef$TRTCAudioFrameCallbackFormat object and returns
			// an int; the $ marks a nested class in JNI naming.
			const string __id = "setCapturedRawAudioFrameCallbackFormat.(Lcom/tencent/trtc/TRTCCloudDef$TRTCAudioFrameCallbackFormat;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null format is sent as a Java null. Otherwise the wrapper's existing JNI
				// handle is passed without creating a new reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Reads the Java int return value, which this method hands straight back to its
				// caller.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Runs after the return value is computed. It keeps the format wrapper alive for
				// the whole call, even on the exception path.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for setChinLevel, built once and reused.
		/// </summary>
		static Delegate GetSetChinLevel_IHandler ()
		{
			if (cb_setChinLevel_I == null)
				cb_setChinLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChinLevel_I);
			return cb_setChinLevel_I;
		}

		/// <summary>
		/// Java-to-managed entry for setChinLevel, forwarding the int level unchanged.
		/// </summary>
		static void n_SetChinLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetChinLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setChinLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setChinLevel", "(I)V", "GetSetChinLevel_IHandler")]
		public override unsafe void SetChinLevel (int p0)
		{
			// One int parameter, void return.
			const string __id = "setChinLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// No range checking is done here; the level goes to Java as given.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The delegate type _JniMarshal_PPLL_V matches a callback taking two object references and
		/// returning nothing.
		/// </summary>
		static Delegate GetSetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_Handler ()
		{
			if (cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_ == null)
				cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_);
			return cb_setDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_;
		}

		/// <summary>
		/// native_p0 is a Java String reference and native_p1 a TRTCViewMargin reference; either
		/// may be null.
		/// </summary>
		static void n_SetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the Java string into a managed string. DoNotTransfer leaves the caller's
			// local reference for the JNI frame to release.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the margin object, giving null when the handle is null.
			global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin? p1 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The two values are forwarded in Java parameter order: string first, margin second.
			__this.SetDebugViewMargin (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setDebugViewMargin' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.tencent.trtc.TRTCCloud.TRTCViewMargin']]"
		[Register ("setDebugViewMargin", "(Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$TRTCViewMargin;)V", "GetSetDebugViewMargin_Ljava_lang_String_Lcom_tencent_trtc_TRTCCloud_TRTCViewMargin_Handler")]
		public override unsafe void SetDebugViewMargin (string? p0, global::Com.Tencent.Trtc.TRTCCloud.TRTCViewMargin? p1)
		{
			// Two parameters, java.lang.String and the nested TRTCCloud$TRTCViewMargin, with a
			// void return.
			const string __id = "setDebugViewMargin.(Ljava/lang/String;Lcom/tencent/trtc/TRTCCloud$TRTCViewMargin;)V";
			// A managed string has no Java handle, so a new Java String is created for the call.
			// Since this happens before try, a failure here skips the finally and leaves nothing
			// to delete.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The freshly created Java string goes in slot 0, matching the first Java
				// parameter.
				__args [0] = new JniArgumentValue (native_p0);
				// The margin uses its existing handle, or a Java null when it is null.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The string reference was created just for this call, so it is deleted here
				// whether the call succeeded or threw. Otherwise local references would pile up on
				// threads that make many calls.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				// The margin was not copied into a new reference, so only its wrapper's lifetime
				// needs extending until the call has finished.
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Two-boolean callback shape, hence _JniMarshal_PPZZ_V; Z is the JNI letter for boolean.
		/// </summary>
		static Delegate GetSetDefaultStreamRecvMode_ZZHandler ()
		{
			if (cb_setDefaultStreamRecvMode_ZZ == null)
				cb_setDefaultStreamRecvMode_ZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZZ_V) n_SetDefaultStreamRecvMode_ZZ);
			return cb_setDefaultStreamRecvMode_ZZ;
		}

		/// <summary>
		/// The JNI booleans arrive already marshalled as C# bool values.
		/// </summary>
		static void n_SetDefaultStreamRecvMode_ZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards both flags in order; their positions, not names, decide which Java
			// parameter each fills.
			__this.SetDefaultStreamRecvMode (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setDefaultStreamRecvMode' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='boolean']]"
		[Register ("setDefaultStreamRecvMode", "(ZZ)V", "GetSetDefaultStreamRecvMode_ZZHandler")]
		public override unsafe void SetDefaultStreamRecvMode (bool p0, bool p1)
		{
			// (ZZ)V: two Java booleans, void return.
			const string __id = "setDefaultStreamRecvMode.(ZZ)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// For example, SetDefaultStreamRecvMode(true, false) puts true in slot 0 and false
				// in slot 1, which is the order Java reads them.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for a callback taking one org.json.JSONObject reference and returning
		/// nothing.
		/// </summary>
		static Delegate GetSetEncodedDataProcessingListener_Lorg_json_JSONObject_Handler ()
		{
			if (cb_setEncodedDataProcessingListener_Lorg_json_JSONObject_ == null)
				cb_setEncodedDataProcessingListener_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetEncodedDataProcessingListener_Lorg_json_JSONObject_);
			return cb_setEncodedDataProcessingListener_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Entry for Java calls to setEncodedDataProcessingListener on this object.
		/// </summary>
		static void n_SetEncodedDataProcessingListener_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the JSONObject handle without taking ownership. A null handle gives a null p0.
			global::Org.Json.JSONObject? p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the managed virtual method, so a subclass override sees the Java call.
			__this.SetEncodedDataProcessingListener (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setEncodedDataProcessingListener' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("setEncodedDataProcessingListener", "(Lorg/json/JSONObject;)V", "GetSetEncodedDataProcessingListener_Lorg_json_JSONObject_Handler")]
		public virtual unsafe void SetEncodedDataProcessingListener (global::Org.Json.JSONObject? p0)
		{
			// Despite its name, the Java parameter here is a JSONObject, not a listener interface.
			const string __id = "setEncodedDataProcessingListener.(Lorg/json/JSONObject;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A JSONObject is a Java.Lang.Object, so its handle is passed directly; a null
				// value is sent as a Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Unlike most members here, this method is declared virtual rather than override.
				// Managed subclasses can still override it, and the handler named in Register
				// routes Java calls to it.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the JSON wrapper until Java has finished using its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for setEyeScaleLevel, cached after the first build.
		/// </summary>
		static Delegate GetSetEyeScaleLevel_IHandler ()
		{
			if (cb_setEyeScaleLevel_I == null)
				cb_setEyeScaleLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetEyeScaleLevel_I);
			return cb_setEyeScaleLevel_I;
		}

		/// <summary>
		/// Resolves the managed peer and forwards the int level.
		/// </summary>
		static void n_SetEyeScaleLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetEyeScaleLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setEyeScaleLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setEyeScaleLevel", "(I)V", "GetSetEyeScaleLevel_IHandler")]
		public override unsafe void SetEyeScaleLevel (int p0)
		{
			// One int parameter, void return.
			const string __id = "setEyeScaleLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The level is passed by value; no release step is needed, which is why the
				// finally is empty.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for setFaceShortLevel, built once per process and reused.
		/// </summary>
		static Delegate GetSetFaceShortLevel_IHandler ()
		{
			if (cb_setFaceShortLevel_I == null)
				cb_setFaceShortLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFaceShortLevel_I);
			return cb_setFaceShortLevel_I;
		}

		/// <summary>
		/// Java-to-managed entry for setFaceShortLevel, forwarding the int unchanged.
		/// </summary>
		static void n_SetFaceShortLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFaceShortLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setFaceShortLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFaceShortLevel", "(I)V", "GetSetFaceShortLevel_IHandler")]
		public override unsafe void SetFaceShortLevel (int p0)
		{
			// One int parameter, void return.
			const string __id = "setFaceShortLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Slot 0 carries the level exactly as given.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for setFaceSlimLevel, using the shared one-int void delegate shape.
		/// </summary>
		static Delegate GetSetFaceSlimLevel_IHandler ()
		{
			if (cb_setFaceSlimLevel_I == null)
				cb_setFaceSlimLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFaceSlimLevel_I);
			return cb_setFaceSlimLevel_I;
		}

		/// <summary>
		/// Forwards Java's int to the managed SetFaceSlimLevel.
		/// </summary>
		static void n_SetFaceSlimLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFaceSlimLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setFaceSlimLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFaceSlimLevel", "(I)V", "GetSetFaceSlimLevel_IHandler")]
		public override unsafe void SetFaceSlimLevel (int p0)
		{
			// One int parameter, void return.
			const string __id = "setFaceSlimLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The level is passed by value with no checking.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for setFaceVLevel, cached in its own static field.
		/// </summary>
		static Delegate GetSetFaceVLevel_IHandler ()
		{
			if (cb_setFaceVLevel_I == null)
				cb_setFaceVLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFaceVLevel_I);
			return cb_setFaceVLevel_I;
		}

		/// <summary>
		/// Forwards Java's int to the managed SetFaceVLevel.
		/// </summary>
		static void n_SetFaceVLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFaceVLevel (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setFaceVLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFaceVLevel", "(I)V", "GetSetFaceVLevel_IHandler")]
		public override unsafe void SetFaceVLevel (int p0)
		{
			// One int parameter, void return.
			const string __id = "setFaceVLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Virtual dispatch on the Java side selects the implementation for this object's
				// class.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for a callback receiving one android.graphics.Bitmap reference.
		/// </summary>
		static Delegate GetSetFilter_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_setFilter_Landroid_graphics_Bitmap_ == null)
				cb_setFilter_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFilter_Landroid_graphics_Bitmap_);
			return cb_setFilter_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// native_p0 is a borrowed reference to the Java Bitmap, or null.
		/// </summary>
		static void n_SetFilter_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Bitmap without taking ownership; a null handle gives a null managed value.
			global::Android.Graphics.Bitmap? p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFilter (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setFilter' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("setFilter", "(Landroid/graphics/Bitmap;)V", "GetSetFilter_Landroid_graphics_Bitmap_Handler")]
		public override unsafe void SetFilter (global::Android.Graphics.Bitmap? p0)
		{
			// One android.graphics.Bitmap parameter, void return.
			const string __id = "setFilter.(Landroid/graphics/Bitmap;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null bitmap is sent as a Java null. Otherwise the bitmap's own handle is
				// passed, with no pixel data copied on this side.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Bitmap wrapper reachable, so its handle stays valid until setFilter
				// returns.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Float callback shape, hence _JniMarshal_PPF_V; F is the JNI letter for float.
		/// </summary>
		static Delegate GetSetFilterConcentration_FHandler ()
		{
			if (cb_setFilterConcentration_F == null)
				cb_setFilterConcentration_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetFilterConcentration_F);
			return cb_setFilterConcentration_F;
		}

		/// <summary>
		/// Receives the Java float already converted to a C# float.
		/// </summary>
		static void n_SetFilterConcentration_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			// The peer lookup borrows native__this and never releases it.
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFilterConcentration (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setFilterConcentration' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setFilterConcentration", "(F)V", "GetSetFilterConcentration_FHandler")]
		public override unsafe void SetFilterConcentration (float p0)
		{
			// (F)V: one Java float, void return.
			const string __id = "setFilterConcentration.(F)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The float is carried bit-for-bit. For example, 0.5f arrives in Java as 0.5, and
				// NaN or out-of-range values are not filtered here.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Two-int callback shape, matching n_SetFocusPosition_II.
		/// </summary>
		static Delegate GetSetFocusPosition_IIHandler ()
		{
			if (cb_setFocusPosition_II == null)
				cb_setFocusPosition_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetFocusPosition_II);
			return cb_setFocusPosition_II;
		}

		/// <summary>
		/// Receives the two Java ints in parameter order.
		/// </summary>
		static void n_SetFocusPosition_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards them unchanged; p0 is the first Java int and p1 the second.
			__this.SetFocusPosition (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setFocusPosition' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setFocusPosition", "(II)V", "GetSetFocusPosition_IIHandler")]
		public override unsafe void SetFocusPosition (int p0, int p1)
		{
			// (II)V: two Java ints, void return.
			const string __id = "setFocusPosition.(II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// For example, SetFocusPosition(120, 340) sends 120 as the first Java int and 340
				// as the second.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler getter for setGSensorMode, cached after first use.
		/// </summary>
		static Delegate GetSetGSensorMode_IHandler ()
		{
			if (cb_setGSensorMode_I == null)
				cb_setGSensorMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetGSensorMode_I);
			return cb_setGSensorMode_I;
		}

		/// <summary>
		/// Forwards Java's int mode to the managed SetGSensorMode.
		/// </summary>
		static void n_SetGSensorMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Trtc.Impl.TRTCCloudImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetGSensorMode (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.trtc.impl']/class[@name='TRTCCloudImpl']/method[@name='setGSensorMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setGSensorMode", "(I)V", "GetSetGSensorMode_IHandler")]
		public override unsafe void SetGSensorMode (int p0)
		{
			// One int parameter, void return.
			const string __id = "setGSensorMode.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The mode value is passed through without checking it against any set of allowed
				// values.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Builds and caches the delegate for Java calls to setGreenScreenFile. Its marshal type,
		/// by the same naming as the others (PPI_V for one int and no return, PPL_I for one
		/// reference and an int return), takes one object reference and returns a boolean, Z in
		/// JNI.
		/// </summary>
		static Delegate GetSetGreenScreenFile_Ljava_lang_String_Handler ()
		{
			// Same lazy, unsynchronized first-use caching as the other getters. Once stored, the
			// delegate is reused for every later request.
			if (cb_setGreenScreenFile_Ljava_lang_String_ == null)
				cb_setGreenScreenFile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_SetGreenScreenFile_Ljava_lang_String_);
			return cb_setGreenScreenFile_Ljava_lang_String_;
		}
#pragma warning restore 0169
	}
}
