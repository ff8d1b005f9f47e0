/*
 * Lets managed code drive a Java rendering object that takes video frames, and lets managed
 * subclasses override its instance methods. Each instance member marshals its arguments into a
 * JniArgumentValue array and calls the matching Java method through the static _members table.
 * Frames travel as Java object handles; ints and bools travel as plain values. Each overridable
 * method has a lazily cached delegate around an n_ callback, which maps the Java object back to
 * its managed peer and calls the virtual managed method. NativeLoadTexture is the one static call,
 * and it copies an int array to Java and back around the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Renderer {
	[global::Android.Runtime.Register ("com/tencent/liteav/renderer/TXCYuvTextureRender", DoNotGenerateAcw=true)]
	public class TXCYuvTextureRender : global::Java.Lang.Object {


		/// <summary>
		/// JNI class handle for the registered Java class, read from the shared members table and
		/// reachable from other types in this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the per-class member table it uses to look up Java
		/// methods.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance; transfer decides who owns the passed reference.
		/// </summary>
		protected TXCYuvTextureRender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates the Java object through its no-argument constructor, unless this peer is already
		/// bound to a Java object. With no arguments, null stands in for the argument array in both
		/// creation steps.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TXCYuvTextureRender ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Replaces the local reference from creation with a reference owned by this
				// wrapper.
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate built on first request and reused afterwards, like every other cb_ field here.
		/// </summary>
		static Delegate cb_checkError;
#pragma warning disable 0169
		static Delegate GetCheckErrorHandler ()
		{
			if (cb_checkError == null)
				cb_checkError = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_CheckError);
			return cb_checkError;
		}

		/// <summary>
		/// Called from Java when a managed subclass overrides CheckError. The managed result goes
		/// back to Java as a plain int.
		/// </summary>
		static int n_CheckError (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CheckError ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the int from Java checkError unchanged; this code does not interpret it.
		/// </summary>
		[global::Android.Runtime.Register ("checkError", "()I", "GetCheckErrorHandler")]
		public virtual unsafe int CheckError ()
		{
			try {
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("checkError.()I", this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_createTexture;
#pragma warning disable 0169
		static Delegate GetCreateTextureHandler ()
		{
			if (cb_createTexture == null)
				cb_createTexture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CreateTexture);
			return cb_createTexture;
		}

		/// <summary>
		/// Looks up the managed peer without taking over the JNI reference, then calls the virtual
		/// CreateTexture so that an override runs.
		/// </summary>
		static void n_CreateTexture (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CreateTexture ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("createTexture", "()V", "GetCreateTextureHandler")]
		public virtual unsafe void CreateTexture ()
		{
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("createTexture.()V", this, null);
			} finally {
			}
		}

		static Delegate cb_drawFrame_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_;
#pragma warning disable 0169
		static Delegate GetDrawFrame_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_Handler ()
		{
			if (cb_drawFrame_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_ == null)
				cb_drawFrame_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DrawFrame_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_);
			return cb_drawFrame_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_;
		}

		/// <summary>
		/// Maps both the renderer handle and the frame handle to managed peers without taking over
		/// either reference. A zero frame handle yields a null frame.
		/// </summary>
		static void n_DrawFrame_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.DrawFrame (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// A null frame is sent as a zero handle, which Java receives as null. GC.KeepAlive in the
		/// finally block keeps the managed frame reachable until the Java call returns, so its
		/// handle cannot be released mid-call.
		/// </summary>
		[global::Android.Runtime.Register ("drawFrame", "(Lcom/tencent/liteav/basic/structs/TXSVideoFrame;)V", "GetDrawFrame_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_Handler")]
		public virtual unsafe void DrawFrame (global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("drawFrame.(Lcom/tencent/liteav/basic/structs/TXSVideoFrame;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_drawToTexture_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_;
#pragma warning disable 0169
		static Delegate GetDrawToTexture_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_Handler ()
		{
			if (cb_drawToTexture_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_ == null)
				cb_drawToTexture_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_DrawToTexture_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_);
			return cb_drawToTexture_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_;
		}

		static int n_DrawToTexture_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.DrawToTexture (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Marshals the frame the same way as DrawFrame, but returns the int from Java
		/// drawToTexture unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("drawToTexture", "(Lcom/tencent/liteav/basic/structs/TXSVideoFrame;)I", "GetDrawToTexture_Lcom_tencent_liteav_basic_structs_TXSVideoFrame_Handler")]
		public virtual unsafe int DrawToTexture (global::Com.Tencent.Liteav.Basic.Structs.TXSVideoFrame p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("drawToTexture.(Lcom/tencent/liteav/basic/structs/TXSVideoFrame;)I", this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_flipVertical_Z;
#pragma warning disable 0169
		static Delegate GetFlipVertical_ZHandler ()
		{
			if (cb_flipVertical_Z == null)
				cb_flipVertical_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_FlipVertical_Z);
			return cb_flipVertical_Z;
		}

		static void n_FlipVertical_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.FlipVertical (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards the flag as a Java boolean to flipVertical.
		/// </summary>
		[global::Android.Runtime.Register ("flipVertical", "(Z)V", "GetFlipVertical_ZHandler")]
		public virtual unsafe void FlipVertical (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("flipVertical.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Static Java method registered with an empty connector. There is no callback for it, so
		/// managed subclasses cannot override it.
		/// </summary>
		[global::Android.Runtime.Register ("nativeLoadTexture", "(Ljava/nio/ByteBuffer;II[I)V", "")]
		public static unsafe void NativeLoadTexture (global::Java.Nio.ByteBuffer? p0, int p1, int p2, int[]? p3)
		{
			// NewArray copies the managed ints into a new Java int array. For a null array, the
			// handle stays zero and Java receives null.
			IntPtr native_p3 = JNIEnv.NewArray (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (native_p3);
				_members.StaticMethods.InvokeVoidMethod ("nativeLoadTexture.(Ljava/nio/ByteBuffer;II[I)V", __args);
			} finally {
				// After the call, the Java array's contents are copied back into p3, so the caller
				// sees any values Java wrote; the local array reference is then freed. Both steps
				// are skipped for null, where no Java array exists. Example: if p3 is {0} and Java
				// stores 7 in element 0, the caller then sees p3[0] == 7.
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				// Keeps the buffer and array wrappers reachable until the Java call has finished.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		static Delegate cb_onSurfaceDestroy;
#pragma warning disable 0169
		static Delegate GetOnSurfaceDestroyHandler ()
		{
			if (cb_onSurfaceDestroy == null)
				cb_onSurfaceDestroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSurfaceDestroy);
			return cb_onSurfaceDestroy;
		}

		/// <summary>
		/// Runs the managed OnSurfaceDestroy, or its override, when Java calls onSurfaceDestroy on
		/// a managed subclass.
		/// </summary>
		static void n_OnSurfaceDestroy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnSurfaceDestroy ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onSurfaceDestroy", "()V", "GetOnSurfaceDestroyHandler")]
		public virtual unsafe void OnSurfaceDestroy ()
		{
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSurfaceDestroy.()V", this, null);
			} finally {
			}
		}

		static Delegate cb_setHasFrameBuffer_II;
#pragma warning disable 0169
		static Delegate GetSetHasFrameBuffer_IIHandler ()
		{
			if (cb_setHasFrameBuffer_II == null)
				cb_setHasFrameBuffer_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetHasFrameBuffer_II);
			return cb_setHasFrameBuffer_II;
		}

		static void n_SetHasFrameBuffer_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetHasFrameBuffer (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the two ints to Java setHasFrameBuffer in the order given.
		/// </summary>
		[global::Android.Runtime.Register ("setHasFrameBuffer", "(II)V", "GetSetHasFrameBuffer_IIHandler")]
		public virtual unsafe void SetHasFrameBuffer (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setHasFrameBuffer.(II)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setVideoSize_II;
#pragma warning disable 0169
		static Delegate GetSetVideoSize_IIHandler ()
		{
			if (cb_setVideoSize_II == null)
				cb_setVideoSize_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetVideoSize_II);
			return cb_setVideoSize_II;
		}

		static void n_SetVideoSize_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Renderer.TXCYuvTextureRender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetVideoSize (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the two ints to Java setVideoSize in the order given; no check is made on either
		/// value here.
		/// </summary>
		[global::Android.Runtime.Register ("setVideoSize", "(II)V", "GetSetVideoSize_IIHandler")]
		public virtual unsafe void SetVideoSize (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVideoSize.(II)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Shared member table mapping the Java class name to this managed type. It caches method
		/// IDs by the signature strings above and is created by static initialization before any
		/// member is used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/renderer/TXCYuvTextureRender", typeof (TXCYuvTextureRender));
	}
}
