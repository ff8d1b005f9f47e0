/*
 * Exposes a Java video encoder class to managed code through JNI. Each managed member packs its
 * arguments into JniArgumentValue entries and calls the Java method named by a "name.signature" id
 * string. That id is resolved against the Java class held in the shared _members table, through
 * InstanceMethods or StaticMethods. Virtual members also have a static n_ callback and a lazily
 * cached delegate, named in their Register attribute, so Java can reach a managed subclass
 * override by looking up the managed peer of the Java handle. Byte arrays are copied into Java and
 * back, while ByteBuffer, int and long arguments cross as a reference or a plain value with no
 * copy.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Videoengine {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']"
	[global::Android.Runtime.Register ("com/videoengine/NTMediaCodecVideoEncoder", DoNotGenerateAcw=true)]
	public partial class NTMediaCodecVideoEncoder : global::Java.Lang.Object {

		/// <summary>
		/// Keyed on the JNI class name; every id string below is resolved against this class when
		/// the call is made, so an id that does not match a real Java method fails only at call
		/// time, not at build time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/videoengine/NTMediaCodecVideoEncoder", typeof (NTMediaCodecVideoEncoder));

		/// <summary>
		/// Raw JNI handle of the Java class, for binding code that needs the jclass itself rather
		/// than going through _members.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer states whether this wrapper takes over the given
		/// JNI reference or leaves it with the caller.
		/// </summary>
		protected NTMediaCodecVideoEncoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/constructor[@name='NTMediaCodecVideoEncoder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NTMediaCodecVideoEncoder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A non-zero handle means this object is already bound to its Java peer, so no second
			// Java instance may be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// The runtime type is passed so a managed subclass gets its own Java class
				// allocated. SetHandle then takes over the returned local reference, and
				// FinishCreateInstance runs the no-argument constructor on that handle, which is
				// why the handle must be set first.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cached on first request by the handler below; Java uses it to call
		/// getColorFormat on a managed subclass.
		/// </summary>
		static Delegate cb_getColorFormat;
#pragma warning disable 0169
		/// <summary>
		/// Named in ColorFormat's Register attribute; the delegate is built only when the field is
		/// still null, and later requests return the same instance.
		/// </summary>
		static Delegate GetGetColorFormatHandler ()
		{
			if (cb_getColorFormat == null)
				cb_getColorFormat = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetColorFormat);
			return cb_getColorFormat;
		}

		static int n_GetColorFormat (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the JNI call frame. The managed
			// object found for the Java this is asked for the virtual ColorFormat, so a subclass
			// override supplies the value.
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ColorFormat;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java getColorFormat on every read; nothing is cached on the managed side.
		/// </summary>
		public virtual unsafe int ColorFormat {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='getColorFormat' and count(parameter)=0]"
			[Register ("getColorFormat", "()I", "GetGetColorFormatHandler")]
			get {
				const string __id = "getColorFormat.()I";
				try {
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Static query forwarded to Java isH264HwSupported on every read; being static, it has no
		/// callback and cannot be overridden by a subclass.
		/// </summary>
		public static unsafe bool IsH264HwSupported {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='isH264HwSupported' and count(parameter)=0]"
			[Register ("isH264HwSupported", "()Z", "")]
			get {
				const string __id = "isH264HwSupported.()Z";
				try {
					bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Same pattern as IsH264HwSupported, forwarding to isH264HwSupportedUsingTextures on every
		/// read.
		/// </summary>
		public static unsafe bool IsH264HwSupportedUsingTextures {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='isH264HwSupportedUsingTextures' and count(parameter)=0]"
			[Register ("isH264HwSupportedUsingTextures", "()Z", "")]
			get {
				const string __id = "isH264HwSupportedUsingTextures.()Z";
				try {
					bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_createEncByteBuffer_I;
#pragma warning disable 0169
		static Delegate GetCreateEncByteBuffer_IHandler ()
		{
			if (cb_createEncByteBuffer_I == null)
				cb_createEncByteBuffer_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_CreateEncByteBuffer_I);
			return cb_createEncByteBuffer_I;
		}

		/// <summary>
		/// The ByteBuffer returned by the managed override goes back to Java as a new local
		/// reference, which JNI frees when this native frame returns.
		/// </summary>
		static IntPtr n_CreateEncByteBuffer_I (IntPtr jnienv, IntPtr native__this, int capacity)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateEncByteBuffer (capacity));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='createEncByteBuffer' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("createEncByteBuffer", "(I)Ljava/nio/ByteBuffer;", "GetCreateEncByteBuffer_IHandler")]
		public virtual unsafe global::Java.Nio.ByteBuffer CreateEncByteBuffer (int capacity)
		{
			const string __id = "createEncByteBuffer.(I)Ljava/nio/ByteBuffer;";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (capacity);
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef makes the returned wrapper own the call's local reference, so
				// nothing else deletes it; a null Java result gives a null wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_dequeueOutputBuffer_J;
#pragma warning disable 0169
		static Delegate GetDequeueOutputBuffer_JHandler ()
		{
			if (cb_dequeueOutputBuffer_J == null)
				cb_dequeueOutputBuffer_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_Z) n_DequeueOutputBuffer_J);
			return cb_dequeueOutputBuffer_J;
		}

		/// <summary>
		/// The long arrives and is passed on unchanged; the managed side never dereferences or
		/// converts it.
		/// </summary>
		static bool n_DequeueOutputBuffer_J (IntPtr jnienv, IntPtr native__this, long mediacodecPtr)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DequeueOutputBuffer (mediacodecPtr);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='dequeueOutputBuffer' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("dequeueOutputBuffer", "(J)Z", "GetDequeueOutputBuffer_JHandler")]
		public virtual unsafe bool DequeueOutputBuffer (long mediacodecPtr)
		{
			const string __id = "dequeueOutputBuffer.(J)Z";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Sent as a 64-bit JNI long, so every bit of the value reaches Java as given.
			__args [0] = new JniArgumentValue (mediacodecPtr);
			try {
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='disableH264HwCodec' and count(parameter)=0]"
		[Register ("disableH264HwCodec", "()V", "")]
		public static unsafe void DisableH264HwCodec ()
		{
			// Static call with no arguments and no callback, so subclasses cannot intercept it.
			const string __id = "disableH264HwCodec.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		static Delegate cb_encodeBuffer_ZarrayBJ;
#pragma warning disable 0169
		static Delegate GetEncodeBuffer_ZarrayBJHandler ()
		{
			if (cb_encodeBuffer_ZarrayBJ == null)
				cb_encodeBuffer_ZarrayBJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZLJ_Z) n_EncodeBuffer_ZarrayBJ);
			return cb_encodeBuffer_ZarrayBJ;
		}

		/// <summary>
		/// GetArray copies the Java byte array into a new managed array. After the override
		/// returns, CopyArray writes that managed array back into the same Java array, so changes
		/// made in managed code reach the Java caller. When the Java array is null, no copy-back
		/// happens.
		/// </summary>
		static bool n_EncodeBuffer_ZarrayBJ (IntPtr jnienv, IntPtr native__this, bool isKeyframe, IntPtr native_yuv420, long timestamp)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] yuv420 = (byte[]) JNIEnv.GetArray (native_yuv420, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.EncodeBuffer (isKeyframe, yuv420, timestamp);
			if (yuv420 != null)
				JNIEnv.CopyArray (yuv420, native_yuv420);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='encodeBuffer' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='byte[]'] and parameter[3][@type='long']]"
		[Register ("encodeBuffer", "(Z[BJ)Z", "GetEncodeBuffer_ZarrayBJHandler")]
		public virtual unsafe bool EncodeBuffer (bool isKeyframe, byte[] yuv420, long timestamp)
		{
			const string __id = "encodeBuffer.(Z[BJ)Z";
			// NewArray copies the whole managed array into a new Java array before the call. An
			// array of 1,382,400 bytes therefore crosses JNI twice on each call: once here and
			// once in the copy-back.
			IntPtr native_yuv420 = JNIEnv.NewArray (yuv420);try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (isKeyframe);
				__args [1] = new JniArgumentValue (native_yuv420);
				__args [2] = new JniArgumentValue (timestamp);
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Both steps run in finally, so they happen whether or not the call threw. Copying
				// back after the Java method has finished makes anything it wrote visible in the
				// caller's byte[], and the local reference is then deleted. A null array skips
				// both steps.
				if (yuv420 != null) {
					JNIEnv.CopyArray (native_yuv420, yuv420);
					JNIEnv.DeleteLocalRef (native_yuv420);
				}
				// Keeps the managed array reachable until all JNI work on it is finished.
				GC.KeepAlive (yuv420);
			}
		}

		static Delegate cb_encodeBufferV2_ZLjava_nio_ByteBuffer_IIJ;
#pragma warning disable 0169
		static Delegate GetEncodeBufferV2_ZLjava_nio_ByteBuffer_IIJHandler ()
		{
			if (cb_encodeBufferV2_ZLjava_nio_ByteBuffer_IIJ == null)
				cb_encodeBufferV2_ZLjava_nio_ByteBuffer_IIJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZLIIJ_Z) n_EncodeBufferV2_ZLjava_nio_ByteBuffer_IIJ);
			return cb_encodeBufferV2_ZLjava_nio_ByteBuffer_IIJ;
		}

		static bool n_EncodeBufferV2_ZLjava_nio_ByteBuffer_IIJ (IntPtr jnienv, IntPtr native__this, bool is_key_frame, IntPtr native_yuv420, int src_offset, int src_size, long timestamp)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java ByteBuffer without copying its contents, so the override works on the
			// same buffer object the Java caller passed.
			global::Java.Nio.ByteBuffer yuv420 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_yuv420, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.EncodeBufferV2 (is_key_frame, yuv420, src_offset, src_size, timestamp);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='encodeBufferV2' and count(parameter)=5 and parameter[1][@type='boolean'] and parameter[2][@type='java.nio.ByteBuffer'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='long']]"
		[Register ("encodeBufferV2", "(ZLjava/nio/ByteBuffer;IIJ)Z", "GetEncodeBufferV2_ZLjava_nio_ByteBuffer_IIJHandler")]
		public virtual unsafe bool EncodeBufferV2 (bool is_key_frame, global::Java.Nio.ByteBuffer yuv420, int src_offset, int src_size, long timestamp)
		{
			const string __id = "encodeBufferV2.(ZLjava/nio/ByteBuffer;IIJ)Z";

			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (is_key_frame);
			// Only the buffer's handle crosses JNI, unlike EncodeBuffer, which copies a whole
			// array; a null buffer becomes a null Java reference. src_offset and src_size are
			// passed exactly as given and are not checked against the buffer here.
			__args [1] = new JniArgumentValue (yuv420 == null ? IntPtr.Zero : ((global::Java.Lang.Object) yuv420).Handle);
			__args [2] = new JniArgumentValue (src_offset);
			__args [3] = new JniArgumentValue (src_size);
			__args [4] = new JniArgumentValue (timestamp);
			try {
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the ByteBuffer wrapper, and with it the handle placed in __args, alive
				// until the Java call has returned.
				GC.KeepAlive (yuv420);
			}
		}

		static Delegate cb_encodeBufferV3_ZIIJJ;
#pragma warning disable 0169
		static Delegate GetEncodeBufferV3_ZIIJJHandler ()
		{
			if (cb_encodeBufferV3_ZIIJJ == null)
				cb_encodeBufferV3_ZIIJJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZIIJJ_Z) n_EncodeBufferV3_ZIIJJ);
			return cb_encodeBufferV3_ZIIJJ;
		}

		static bool n_EncodeBufferV3_ZIIJJ (IntPtr jnienv, IntPtr native__this, bool is_key_frame, int dst_size, int dst_color_format, long timestamp, long src_frame)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Every argument is a primitive, so no wrapping or copying is needed before the
			// override runs.
			return __this.EncodeBufferV3 (is_key_frame, dst_size, dst_color_format, timestamp, src_frame);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='encodeBufferV3' and count(parameter)=5 and parameter[1][@type='boolean'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='long'] and parameter[5][@type='long']]"
		[Register ("encodeBufferV3", "(ZIIJJ)Z", "GetEncodeBufferV3_ZIIJJHandler")]
		public virtual unsafe bool EncodeBufferV3 (bool is_key_frame, int dst_size, int dst_color_format, long timestamp, long src_frame)
		{
			const string __id = "encodeBufferV3.(ZIIJJ)Z";

			// Five primitives go across in declared order. src_frame is a 64-bit long that the
			// managed side never interprets; timestamp and src_frame are both J in the signature,
			// so swapping them would still match it.
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (is_key_frame);
			__args [1] = new JniArgumentValue (dst_size);
			__args [2] = new JniArgumentValue (dst_color_format);
			__args [3] = new JniArgumentValue (timestamp);
			__args [4] = new JniArgumentValue (src_frame);
			try {
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_executeEncodedData_IJLjava_nio_ByteBuffer_JJ;
#pragma warning disable 0169
		static Delegate GetExecuteEncodedData_IJLjava_nio_ByteBuffer_JJHandler ()
		{
			if (cb_executeEncodedData_IJLjava_nio_ByteBuffer_JJ == null)
				cb_executeEncodedData_IJLjava_nio_ByteBuffer_JJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIJLJJ_V) n_ExecuteEncodedData_IJLjava_nio_ByteBuffer_JJ);
			return cb_executeEncodedData_IJLjava_nio_ByteBuffer_JJ;
		}

		/// <summary>
		/// Wraps the single ByteBuffer without copying and passes the int and the three longs
		/// through in their Java order.
		/// </summary>
		static void n_ExecuteEncodedData_IJLjava_nio_ByteBuffer_JJ (IntPtr jnienv, IntPtr native__this, int p0, long p1, IntPtr native_p2, long p3, long p4)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.ByteBuffer p2 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.ExecuteEncodedData (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='executeEncodedData' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='java.nio.ByteBuffer'] and parameter[4][@type='long'] and parameter[5][@type='long']]"
		[Register ("executeEncodedData", "(IJLjava/nio/ByteBuffer;JJ)V", "GetExecuteEncodedData_IJLjava_nio_ByteBuffer_JJHandler")]
		public virtual unsafe void ExecuteEncodedData (int p0, long p1, global::Java.Nio.ByteBuffer p2, long p3, long p4)
		{
			const string __id = "executeEncodedData.(IJLjava/nio/ByteBuffer;JJ)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			// A null p2 sends a null reference; p2 is kept alive in finally until the call
			// returns.
			__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p2);
			}
		}

		static Delegate cb_executeEncodedDataV2_IJLjava_nio_ByteBuffer_IILjava_nio_ByteBuffer_IIJ;
#pragma warning disable 0169
		static Delegate GetExecuteEncodedDataV2_IJLjava_nio_ByteBuffer_IILjava_nio_ByteBuffer_IIJHandler ()
		{
			if (cb_executeEncodedDataV2_IJLjava_nio_ByteBuffer_IILjava_nio_ByteBuffer_IIJ == null)
				cb_executeEncodedDataV2_IJLjava_nio_ByteBuffer_IILjava_nio_ByteBuffer_IIJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIJLIILIIJ_V) n_ExecuteEncodedDataV2_IJLjava_nio_ByteBuffer_IILjava_nio_ByteBuffer_IIJ);
			return cb_executeEncodedDataV2_IJLjava_nio_ByteBuffer_IILjava_nio_ByteBuffer_IIJ;
		}

		/// <summary>
		/// Each of the two ByteBuffers is wrapped separately, so either may be null without
		/// affecting the other.
		/// </summary>
		static void n_ExecuteEncodedDataV2_IJLjava_nio_ByteBuffer_IILjava_nio_ByteBuffer_IIJ (IntPtr jnienv, IntPtr native__this, int p0, long p1, IntPtr native_p2, int p3, int p4, IntPtr native_p5, int p6, int p7, long p8)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.ByteBuffer p2 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.ByteBuffer p5 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p5, JniHandleOwnership.DoNotTransfer);
			__this.ExecuteEncodedDataV2 (p0, p1, p2, p3, p4, p5, p6, p7, p8);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='executeEncodedDataV2' and count(parameter)=9 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='java.nio.ByteBuffer'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='java.nio.ByteBuffer'] and parameter[7][@type='int'] and parameter[8][@type='int'] and parameter[9][@type='long']]"
		[Register ("executeEncodedDataV2", "(IJLjava/nio/ByteBuffer;IILjava/nio/ByteBuffer;IIJ)V", "GetExecuteEncodedDataV2_IJLjava_nio_ByteBuffer_IILjava_nio_ByteBuffer_IIJHandler")]
		public virtual unsafe void ExecuteEncodedDataV2 (int p0, long p1, global::Java.Nio.ByteBuffer p2, int p3, int p4, global::Java.Nio.ByteBuffer p5, int p6, int p7, long p8)
		{
			const string __id = "executeEncodedDataV2.(IJLjava/nio/ByteBuffer;IILjava/nio/ByteBuffer;IIJ)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [9];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			// Each buffer is null-checked on its own, and both are kept alive in finally, because
			// both handles sit in __args during the call.
			__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			__args [5] = new JniArgumentValue (p5 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
			__args [6] = new JniArgumentValue (p6);
			__args [7] = new JniArgumentValue (p7);
			__args [8] = new JniArgumentValue (p8);
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p2);
				GC.KeepAlive (p5);
			}
		}

		static Delegate cb_fillEncodeFrame_Ljava_nio_ByteBuffer_IIJ;
#pragma warning disable 0169
		static Delegate GetFillEncodeFrame_Ljava_nio_ByteBuffer_IIJHandler ()
		{
			if (cb_fillEncodeFrame_Ljava_nio_ByteBuffer_IIJ == null)
				cb_fillEncodeFrame_Ljava_nio_ByteBuffer_IIJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIJ_Z) n_FillEncodeFrame_Ljava_nio_ByteBuffer_IIJ);
			return cb_fillEncodeFrame_Ljava_nio_ByteBuffer_IIJ;
		}

		static bool n_FillEncodeFrame_Ljava_nio_ByteBuffer_IIJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, long p3)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the ByteBuffer in place with no copy, then hands all four values to the
			// virtual FillEncodeFrame.
			global::Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.FillEncodeFrame (p0, p1, p2, p3);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='fillEncodeFrame' and count(parameter)=4 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='long']]"
		[Register ("fillEncodeFrame", "(Ljava/nio/ByteBuffer;IIJ)Z", "GetFillEncodeFrame_Ljava_nio_ByteBuffer_IIJHandler")]
		public virtual unsafe bool FillEncodeFrame (global::Java.Nio.ByteBuffer p0, int p1, int p2, long p3)
		{
			const string __id = "fillEncodeFrame.(Ljava/nio/ByteBuffer;IIJ)Z";

			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// A null p0 sends a null reference; the two ints and the long follow in order,
			// unchecked.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			try {
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_initEncode_IIIII;
#pragma warning disable 0169
		static Delegate GetInitEncode_IIIIIHandler ()
		{
			if (cb_initEncode_IIIII == null)
				cb_initEncode_IIIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIII_Z) n_InitEncode_IIIII);
			return cb_initEncode_IIIII;
		}

		/// <summary>
		/// All five ints are passed straight through to the virtual InitEncode in the order Java
		/// supplied them.
		/// </summary>
		static bool n_InitEncode_IIIII (IntPtr jnienv, IntPtr native__this, int type, int width, int height, int kbps, int fps)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InitEncode (type, width, height, kbps, fps);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='initEncode' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("initEncode", "(IIIII)Z", "GetInitEncode_IIIIIHandler")]
		public virtual unsafe bool InitEncode (int type, int width, int height, int kbps, int fps)
		{
			const string __id = "initEncode.(IIIII)Z";

			// The five ints are positional: a call such as InitEncode(t, 1280, 720, 2000, 30)
			// sends width 1280, height 720, kbps 2000 and fps 30. Swapping width and height would
			// still match the (IIIII)Z signature, so the JNI lookup cannot catch such a mix-up.
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (type);
			__args [1] = new JniArgumentValue (width);
			__args [2] = new JniArgumentValue (height);
			__args [3] = new JniArgumentValue (kbps);
			__args [4] = new JniArgumentValue (fps);
			try {
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='printStackTrace' and count(parameter)=0]"
		[Register ("printStackTrace", "()V", "")]
		public static unsafe void PrintStackTrace ()
		{
			// Static call with no arguments; the result of the Java method is not seen on the
			// managed side.
			const string __id = "printStackTrace.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		static Delegate cb_release;
#pragma warning disable 0169
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
			return cb_release;
		}

		/// <summary>
		/// Resolves the managed peer and calls the virtual Release, so a subclass override runs
		/// when Java calls release.
		/// </summary>
		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Videoengine.NTMediaCodecVideoEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Release ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			// Forwards to Java release only; the managed wrapper and its JNI reference stay alive
			// until Dispose is called separately.
			const string __id = "release.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder']/method[@name='setErrorCallback' and count(parameter)=1 and parameter[1][@type='com.videoengine.NTMediaCodecVideoEncoder.MediaCodecVideoEncoderErrorCallback']]"
		[Register ("setErrorCallback", "(Lcom/videoengine/NTMediaCodecVideoEncoder$MediaCodecVideoEncoderErrorCallback;)V", "")]
		public static unsafe void SetErrorCallback (global::Com.Videoengine.NTMediaCodecVideoEncoder.IMediaCodecVideoEncoderErrorCallback errorCallback)
		{
			// Static, so it takes no encoder instance. The cast to Java.Lang.Object means an
			// implementation must derive from Java.Lang.Object; any other IJavaObject throws
			// InvalidCastException before the JNI call. Passing null sends a null reference.
			const string __id = "setErrorCallback.(Lcom/videoengine/NTMediaCodecVideoEncoder$MediaCodecVideoEncoderErrorCallback;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (errorCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) errorCallback).Handle);
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the callback wrapper reachable until the Java call has taken its handle.
				GC.KeepAlive (errorCallback);
			}
		}
	}
}
