/*
 * Lets C# code call a fixed set of static Java methods on one Java class over JNI, with nothing
 * returned from any of them. Each call runs the same way. Managed byte arrays become fresh Java
 * arrays, while ByteBuffer wrappers pass their existing handle. The values are then packed in
 * signature order into a stack buffer, and _members resolves and invokes the method from a
 * "name.signature" key. Afterwards a finally block writes each Java array back into its managed
 * source, frees the Java-side reference and keeps every reference argument reachable until then.
 * The only shared state is the static _members, so no call depends on another having run first.
 */
namespace Com.Fenritor.Util {
	/// <summary>
	/// Static entry points for Java methods on com/fenritor/util/YuvUtil, each reached through JNI
	/// by name and signature. Byte arrays are copied into Java and back on every call. ByteBuffers
	/// are passed by reference with no copy.
	/// </summary>
	[global::Android.Runtime.Register ("com/fenritor/util/YuvUtil", DoNotGenerateAcw=true)]
	public class YuvUtil : global::Java.Lang.Object {
		
		/// <summary>
		/// Single lookup table behind every member, keyed by the Java class path and this managed
		/// type. It resolves methods from the __id strings, so a mistyped path here or a wrong __id
		/// shows up only when that call runs.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/fenritor/util/YuvUtil", typeof (global::Com.Fenritor.Util.YuvUtil));
				/// <summary>
				/// Raw JNI handle of the Java class. The new modifier hides the base member of the
				/// same name, so code in this assembly reaching class_ref here gets YuvUtil's class
				/// and not java.lang.Object's.
				/// </summary>
				internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		/// <summary>
		/// Gives the base Java.Lang.Object this class's lookup table, so instance plumbing such as
		/// the default constructor resolves against YuvUtil. The attributes keep it out of the
		/// debugger and editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reads from the same _members as class_ref, so it reports YuvUtil's class and not a base
		/// type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Paired with ThresholdClass: the managed type recorded in _members, which is YuvUtil.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer tells the base whether this wrapper
		/// takes over the given reference or leaves it with the caller.
		/// </summary>
		protected YuvUtil (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java instance through the no-argument constructor named by "()V".
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe YuvUtil () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the base has already bound this wrapper to a Java object, so
			// the creation steps below are skipped.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				// Passing the runtime type rather than typeof(YuvUtil) lets a managed subclass get
				// a Java object matching its own class.
				global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// The wrapper takes over the local reference here, between the two creation steps
				// that share the "()V" signature.
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Calls the Java static ABGRToI420, whose signature ([BII[B)V reads as byte array, int,
		/// int, byte array, void result. Both arrays make the round trip, so anything the Java
		/// method writes into either ends up in p0 or p3. The cost is two copies per array per
		/// call: a 460,800-byte p0 and a 115,200-byte p3 move 2 × 576,000 = 1,152,000 bytes.
		/// </summary>
		[global::Android.Runtime.Register ("ABGRToI420", "([BII[B)V", "")]
		public static unsafe void ABGRToI420 (byte[] p0, int p1, int p2, byte[] p3)
		{
			// Key that _members resolves. It must match the Register attribute's name and
			// signature exactly, or the lookup fails at runtime.
			const string __id = "ABGRToI420.([BII[B)V";
			// Both Java arrays are made before the try, so they exist when the finally block reads
			// them.
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			global::System.IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				// One slot per parameter, in signature order; the space comes off the stack and
				// needs no heap allocation or freeing.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				// If the Java method throws, the exception leaves through here, but the finally
				// block still copies back and releases.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Copy-back must come before DeleteLocalRef, because the local reference is the
				// only route to the Java array's contents. A null argument skips both steps.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
				// Keeps the managed arrays reachable until the call and the copy-back are done.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Buffer source, byte-array destination. Only p3 is copied in and back. p0 goes over as
		/// its own handle, so the Java side sees and changes the same buffer the caller holds.
		/// </summary>
		[global::Android.Runtime.Register ("ABGRToI4202", "(Ljava/nio/ByteBuffer;II[B)V", "")]
		public static unsafe void ABGRToI4202 (global::Java.Nio.ByteBuffer? p0, int p1, int p2, byte[] p3)
		{
			const string __id = "ABGRToI4202.(Ljava/nio/ByteBuffer;II[B)V";
			global::System.IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				// A null buffer becomes a zero handle, which JNI passes to Java as null.
				__args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? global::System.IntPtr.Zero : p0.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
				// p0 is kept alive even though it is never copied. Only its raw handle went into
				// __args, so otherwise the wrapper could be collected and its reference released
				// while Java is still using it.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Buffer-to-buffer form: there are no array copies and no local references to free, so the
		/// finally block only keeps the two wrappers alive.
		/// </summary>
		[global::Android.Runtime.Register ("ABGRToI4203", "(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;)V", "")]
		public static unsafe void ABGRToI4203 (global::Java.Nio.ByteBuffer? p0, int p1, int p2, global::Java.Nio.ByteBuffer? p3)
		{
			const string __id = "ABGRToI4203.(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? global::System.IntPtr.Zero : p0.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3 == null ? global::System.IntPtr.Zero : p3.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Same buffer-only shape as ABGRToI4203, under the Java name ABGRToNv21. Its casing
		/// differs from ARGBToNV21 below, and each must stay as the Java class spells it, since JNI
		/// lookup is case-sensitive.
		/// </summary>
		[global::Android.Runtime.Register ("ABGRToNv21", "(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;)V", "")]
		public static unsafe void ABGRToNv21 (global::Java.Nio.ByteBuffer? p0, int p1, int p2, global::Java.Nio.ByteBuffer? p3)
		{
			const string __id = "ABGRToNv21.(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? global::System.IntPtr.Zero : p0.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3 == null ? global::System.IntPtr.Zero : p3.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Buffer-only form again, with ARGB in the Java name rather than ABGR; the argument layout
		/// is identical to ABGRToNv21.
		/// </summary>
		[global::Android.Runtime.Register ("ARGBToNV21", "(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;)V", "")]
		public static unsafe void ARGBToNV21 (global::Java.Nio.ByteBuffer? p0, int p1, int p2, global::Java.Nio.ByteBuffer? p3)
		{
			const string __id = "ARGBToNV21.(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? global::System.IntPtr.Zero : p0.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3 == null ? global::System.IntPtr.Zero : p3.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Buffer in p0, byte array in p3: the same shape as ABGRToI4202, so only p3 pays the two
		/// copies.
		/// </summary>
		[global::Android.Runtime.Register ("I420ToABGR", "(Ljava/nio/ByteBuffer;II[B)V", "")]
		public static unsafe void I420ToABGR (global::Java.Nio.ByteBuffer? p0, int p1, int p2, byte[] p3)
		{
			const string __id = "I420ToABGR.(Ljava/nio/ByteBuffer;II[B)V";
			global::System.IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? global::System.IntPtr.Zero : p0.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Array-only counterpart of I420ToABGR; both arrays make the round trip as in ABGRToI420.
		/// </summary>
		[global::Android.Runtime.Register ("I420ToABGR2", "([BII[B)V", "")]
		public static unsafe void I420ToABGR2 (byte[] p0, int p1, int p2, byte[] p3)
		{
			const string __id = "I420ToABGR2.([BII[B)V";
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			global::System.IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Buffer-only counterpart; whatever the Java method writes to p3 lands directly in the
		/// caller's buffer.
		/// </summary>
		[global::Android.Runtime.Register ("I420ToABGR3", "(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;)V", "")]
		public static unsafe void I420ToABGR3 (global::Java.Nio.ByteBuffer? p0, int p1, int p2, global::Java.Nio.ByteBuffer? p3)
		{
			const string __id = "I420ToABGR3.(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? global::System.IntPtr.Zero : p0.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3 == null ? global::System.IntPtr.Zero : p3.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Array source, buffer destination. p0 is copied in and back whenever it is non-null, even
		/// if the Java side only reads it, while results written to p3 reach the caller with no
		/// copy.
		/// </summary>
		[global::Android.Runtime.Register ("I420ToABGR4", "([BIILjava/nio/ByteBuffer;)V", "")]
		public static unsafe void I420ToABGR4 (byte[] p0, int p1, int p2, global::Java.Nio.ByteBuffer? p3)
		{
			const string __id = "I420ToABGR4.([BIILjava/nio/ByteBuffer;)V";
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3 == null ? global::System.IntPtr.Zero : p3.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Both arrays make the round trip, with the same layout and copy cost as ABGRToI420.
		/// </summary>
		[global::Android.Runtime.Register ("Nv21ToI420", "([BII[B)V", "")]
		public static unsafe void Nv21ToI420 (byte[] p0, int p1, int p2, byte[] p3)
		{
			const string __id = "Nv21ToI420.([BII[B)V";
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			global::System.IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Five slots: the trailing int p4 follows the destination array, as ([BII[BI)V requires.
		/// Placing it elsewhere in __args would hand the Java method values in the wrong
		/// parameters.
		/// </summary>
		[global::Android.Runtime.Register ("RotateI420", "([BII[BI)V", "")]
		public static unsafe void RotateI420 (byte[] p0, int p1, int p2, byte[] p3, int p4)
		{
			const string __id = "RotateI420.([BII[BI)V";
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			global::System.IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Seven slots matching (ByteBuffer, int, int, ByteBuffer, int, int, int), with p4 to p6
		/// after the destination buffer. With no arrays, nothing is copied.
		/// </summary>
		[global::Android.Runtime.Register ("ScaleARGB", "(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;III)V", "")]
		public static unsafe void ScaleARGB (global::Java.Nio.ByteBuffer? p0, int p1, int p2, global::Java.Nio.ByteBuffer? p3, int p4, int p5, int p6)
		{
			const string __id = "ScaleARGB.(Ljava/nio/ByteBuffer;IILjava/nio/ByteBuffer;III)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [7];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? global::System.IntPtr.Zero : p0.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3 == null ? global::System.IntPtr.Zero : p3.Handle);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (p6);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Same seven-slot layout as ScaleARGB, but p3 is a byte array, so it alone is copied in
		/// and back.
		/// </summary>
		[global::Android.Runtime.Register ("ScaleARGB2", "(Ljava/nio/ByteBuffer;II[BIII)V", "")]
		public static unsafe void ScaleARGB2 (global::Java.Nio.ByteBuffer? p0, int p1, int p2, byte[] p3, int p4, int p5, int p6)
		{
			const string __id = "ScaleARGB2.(Ljava/nio/ByteBuffer;II[BIII)V";
			global::System.IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [7];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? global::System.IntPtr.Zero : p0.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (p6);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// The C# name is capitalised, but __id and Register keep the Java spelling argbtoi420;
		/// since JNI matching is case-sensitive, only the C# name may change. The signature holds
		/// three array/int pairs, then a fourth array and three ints: ten slots in all.
		/// </summary>
		[global::Android.Runtime.Register ("argbtoi420", "([BI[BI[BI[BIII)V", "")]
		public static unsafe void Argbtoi420 (byte[] p0, int p1, byte[] p2, int p3, byte[] p4, int p5, byte[] p6, int p7, int p8, int p9)
		{
			const string __id = "argbtoi420.([BI[BI[BI[BIII)V";
			// Four Java arrays are live at once; each gets its own copy-back and release in the
			// finally block.
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			global::System.IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			global::System.IntPtr native_p4 = global::Android.Runtime.JNIEnv.NewArray (p4);
			global::System.IntPtr native_p6 = global::Android.Runtime.JNIEnv.NewArray (p6);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [10];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (native_p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (native_p6);
				__args [7] = new global::Java.Interop.JniArgumentValue (p7);
				__args [8] = new global::Java.Interop.JniArgumentValue (p8);
				__args [9] = new global::Java.Interop.JniArgumentValue (p9);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p2 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
				if (p4 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p4, p4);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
				}
				if (p6 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p6, p6);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p6);
				}
				// All four arrays stay reachable until every copy-back has finished.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
				global::System.GC.KeepAlive (p4);
				global::System.GC.KeepAlive (p6);
			}
		}

		/// <summary>
		/// Twelve slots: an array and an int, a second array, then nine ints p3 to p11, matching
		/// ([BI[BIIIIIIIII)V.
		/// </summary>
		[global::Android.Runtime.Register ("convertToArgb", "([BI[BIIIIIIIII)V", "")]
		public static unsafe void ConvertToArgb (byte[] p0, int p1, byte[] p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10, int p11)
		{
			const string __id = "convertToArgb.([BI[BIIIIIIIII)V";
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			global::System.IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [12];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (p6);
				__args [7] = new global::Java.Interop.JniArgumentValue (p7);
				__args [8] = new global::Java.Interop.JniArgumentValue (p8);
				__args [9] = new global::Java.Interop.JniArgumentValue (p9);
				__args [10] = new global::Java.Interop.JniArgumentValue (p10);
				__args [11] = new global::Java.Interop.JniArgumentValue (p11);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p2 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Sixteen slots: three array/int pairs, a fourth array p6, then nine ints p7 to p15. Each
		/// array costs two copies, so four 100,000-byte arrays move 800,000 bytes per call.
		/// </summary>
		[global::Android.Runtime.Register ("convertToI420", "([BI[BI[BI[BIIIIIIIII)V", "")]
		public static unsafe void ConvertToI420 (byte[] p0, int p1, byte[] p2, int p3, byte[] p4, int p5, byte[] p6, int p7, int p8, int p9, int p10, int p11, int p12, int p13, int p14, int p15)
		{
			const string __id = "convertToI420.([BI[BI[BI[BIIIIIIIII)V";
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			global::System.IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			global::System.IntPtr native_p4 = global::Android.Runtime.JNIEnv.NewArray (p4);
			global::System.IntPtr native_p6 = global::Android.Runtime.JNIEnv.NewArray (p6);
			try {
				// The slot count is fixed by the signature. Adding a parameter means changing this
				// size, the __id, the Register signature and the finally block together.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [16];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (native_p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (native_p6);
				__args [7] = new global::Java.Interop.JniArgumentValue (p7);
				__args [8] = new global::Java.Interop.JniArgumentValue (p8);
				__args [9] = new global::Java.Interop.JniArgumentValue (p9);
				__args [10] = new global::Java.Interop.JniArgumentValue (p10);
				__args [11] = new global::Java.Interop.JniArgumentValue (p11);
				__args [12] = new global::Java.Interop.JniArgumentValue (p12);
				__args [13] = new global::Java.Interop.JniArgumentValue (p13);
				__args [14] = new global::Java.Interop.JniArgumentValue (p14);
				__args [15] = new global::Java.Interop.JniArgumentValue (p15);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p2 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
				if (p4 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p4, p4);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
				}
				if (p6 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p6, p6);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p6);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
				global::System.GC.KeepAlive (p4);
				global::System.GC.KeepAlive (p6);
			}
		}

	}
}
