/*
 * Exposes a Java class to managed code through JNI, together with its nested AVOptions class.
 * AVOptions carries five int settings, and each one is read or written directly on the Java object
 * on every access. The outer class creates its Java object with a no-argument constructor, and its
 * overloaded A, B and C methods forward their arguments to the Java methods of the same
 * signatures. Each Java method also has a cached delegate and a static connector. These let Java
 * call back into a managed subclass that overrides the method, with the JNI handles converted back
 * into managed objects first. The nested and the outer class each keep their own `_members` lookup
 * table.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Tencent.Liteav.Muxer.Jni {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']"
	[global::Android.Runtime.Register ("com/tencent/liteav/muxer/jni/TXSWMuxerJNI", DoNotGenerateAcw=true)]
	public class TXSWMuxerJNI : global::Java.Lang.Object {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI.AVOptions']"
		[global::Android.Runtime.Register ("com/tencent/liteav/muxer/jni/TXSWMuxerJNI$AVOptions", DoNotGenerateAcw=true)]
		public class AVOptions : global::Java.Lang.Object {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI.AVOptions']/field[@name='audioChannels']"
			[Register ("audioChannels")]
			public int AudioChannels {
				// There is no managed copy of the value, so the getter always returns the Java
				// field's current value.
				get {
					const string __id = "audioChannels.I";

					var __v = _members.InstanceFields.GetInt32Value (__id, this);
					return __v;
				}
				set {
					const string __id = "audioChannels.I";

					try {
						// The write goes straight to the Java object, so any Java code that holds
						// the same instance sees the new value at once.
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI.AVOptions']/field[@name='audioSampleRate']"
			[Register ("audioSampleRate")]
			public int AudioSampleRate {
				get {
					const string __id = "audioSampleRate.I";

					var __v = _members.InstanceFields.GetInt32Value (__id, this);
					return __v;
				}
				set {
					const string __id = "audioSampleRate.I";

					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI.AVOptions']/field[@name='videoGOP']"
			[Register ("videoGOP")]
			public int VideoGOP {
				get {
					const string __id = "videoGOP.I";

					var __v = _members.InstanceFields.GetInt32Value (__id, this);
					return __v;
				}
				set {
					const string __id = "videoGOP.I";

					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI.AVOptions']/field[@name='videoHeight']"
			[Register ("videoHeight")]
			public int VideoHeight {
				get {
					const string __id = "videoHeight.I";

					var __v = _members.InstanceFields.GetInt32Value (__id, this);
					return __v;
				}
				set {
					const string __id = "videoHeight.I";

					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI.AVOptions']/field[@name='videoWidth']"
			[Register ("videoWidth")]
			public int VideoWidth {
				get {
					const string __id = "videoWidth.I";

					var __v = _members.InstanceFields.GetInt32Value (__id, this);
					return __v;
				}
				set {
					const string __id = "videoWidth.I";

					try {
						_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			/// <summary>
			/// Resolves the nested Java class, which is separate from the outer class that the
			/// outer `_members` resolves.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// This handle and ThresholdType tell the runtime which Java class this wrapper binds.
			/// Calls from a managed subclass are then steered to this class's Java implementation.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// This is a lookup table for the nested Java class alone, so field ids such as
			/// "videoWidth.I" resolve against that class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/muxer/jni/TXSWMuxerJNI$AVOptions", typeof (AVOptions));

			/// <summary>
			/// Wraps an existing Java reference without calling the Java constructor.
			/// </summary>
			protected AVOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI.AVOptions']/constructor[@name='TXSWMuxerJNI.AVOptions' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe AVOptions () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// If a handle is already set, for example because Java created the object and then
				// activated the managed peer, no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// StartCreateInstance allocates the Java object for the runtime type from
					// GetType(), so a managed subclass gets its own Java class. SetHandle must run
					// before FinishCreateInstance so that any Java callbacks made during the ()V
					// constructor can find this managed object.
					var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/muxer/jni/TXSWMuxerJNI", typeof (TXSWMuxerJNI));

		protected TXSWMuxerJNI (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/constructor[@name='TXSWMuxerJNI' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TXSWMuxerJNI () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This is the same guard as in AVOptions: an instance that already has a handle keeps
			// its existing Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The steps here follow the same three-step order as the AVOptions constructor:
				// allocate, attach the handle, then run the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate that Java calls when a managed subclass overrides A(). The Register
		/// attribute names GetAHandler as its source.
		/// </summary>
		static Delegate? cb_a;

		static Delegate GetAHandler ()
		{
			// The delegate is created on first request and reused after that. JNINativeWrapper
			// wraps it so that managed exceptions are passed back to Java.
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_A);
			return cb_a;
		}

		/// <summary>
		/// Java calls this connector. It turns the Java `this` reference into its managed wrapper
		/// and then makes a virtual call, so a subclass override runs.
		/// </summary>
		static int n_A (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the JNI caller and must not
			// be deleted here.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.A ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/method[@name='a' and count(parameter)=0]"
		[global::Android.Runtime.Register ("a", "()I", "GetAHandler")]
		public virtual unsafe int A ()
		{
			try {
				// Calls the Java method `a` with no arguments and returns its int result. When the
				// instance is a managed subclass, the call reaches this class's Java
				// implementation rather than coming back into the override.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("a.()I", this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_a_Lcom_tencent_liteav_muxer_jni_TXSWMuxerJNI_AVOptions_;

		/// <summary>
		/// Lazily builds and caches the delegate for the AVOptions overload, in the same way as
		/// GetAHandler.
		/// </summary>
		static Delegate GetA_Lcom_tencent_liteav_muxer_jni_TXSWMuxerJNI_AVOptions_Handler ()
		{
			if (cb_a_Lcom_tencent_liteav_muxer_jni_TXSWMuxerJNI_AVOptions_ == null)
				cb_a_Lcom_tencent_liteav_muxer_jni_TXSWMuxerJNI_AVOptions_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Lcom_tencent_liteav_muxer_jni_TXSWMuxerJNI_AVOptions_);
			return cb_a_Lcom_tencent_liteav_muxer_jni_TXSWMuxerJNI_AVOptions_;
		}

		static void n_A_Lcom_tencent_liteav_muxer_jni_TXSWMuxerJNI_AVOptions_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// If Java passed null, GetObject yields null, and that null reaches the override as it
			// is.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI.AVOptions> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/method[@name='a' and count(parameter)=1 and parameter[1][@type='com.tencent.liteav.muxer.jni.TXSWMuxerJNI.AVOptions']]"
		[global::Android.Runtime.Register ("a", "(Lcom/tencent/liteav/muxer/jni/TXSWMuxerJNI$AVOptions;)V", "GetA_Lcom_tencent_liteav_muxer_jni_TXSWMuxerJNI_AVOptions_Handler")]
		public virtual unsafe void A (global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI.AVOptions? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null managed argument is sent as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Lcom/tencent/liteav/muxer/jni/TXSWMuxerJNI$AVOptions;)V", this, __args);
			} finally {
				// Keeps p0 reachable until the JNI call returns, so its Java handle cannot be
				// released while Java still uses it.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_a_Ljava_lang_String_;

		static Delegate GetA_Ljava_lang_String_Handler ()
		{
			if (cb_a_Ljava_lang_String_ == null)
				cb_a_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_lang_String_);
			return cb_a_Ljava_lang_String_;
		}

		static void n_A_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a new managed string and leaves the caller's
			// reference untouched.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("a", "(Ljava/lang/String;)V", "GetA_Ljava_lang_String_Handler")]
		public virtual unsafe void A (string p0)
		{
			// NewString makes a local Java string reference here, and the finally block deletes it
			// after the call, whether or not the call succeeded.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_a_Ljava_nio_ByteBuffer_I;

		static Delegate GetA_Ljava_nio_ByteBuffer_IHandler ()
		{
			if (cb_a_Ljava_nio_ByteBuffer_I == null)
				cb_a_Ljava_nio_ByteBuffer_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_A_Ljava_nio_ByteBuffer_I);
			return cb_a_Ljava_nio_ByteBuffer_I;
		}

		/// <summary>
		/// The int parameter p1 is passed through as it is, while the buffer handle is wrapped
		/// without taking ownership of it.
		/// </summary>
		static void n_A_Ljava_nio_ByteBuffer_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/method[@name='a' and count(parameter)=2 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("a", "(Ljava/nio/ByteBuffer;I)V", "GetA_Ljava_nio_ByteBuffer_IHandler")]
		public virtual unsafe void A (global::Java.Nio.ByteBuffer? p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The cast picks the Java.Lang.Object Handle. A null buffer becomes a Java null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/nio/ByteBuffer;I)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_a_Ljava_nio_ByteBuffer_IIIIJ;

		static Delegate GetA_Ljava_nio_ByteBuffer_IIIIJHandler ()
		{
			if (cb_a_Ljava_nio_ByteBuffer_IIIIJ == null)
				cb_a_Ljava_nio_ByteBuffer_IIIIJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIIIJ_I) n_A_Ljava_nio_ByteBuffer_IIIIJ);
			return cb_a_Ljava_nio_ByteBuffer_IIIIJ;
		}

		/// <summary>
		/// This connector returns the override's int result to Java unchanged.
		/// </summary>
		static int n_A_Ljava_nio_ByteBuffer_IIIIJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3, int p4, long p5)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.A (p0, p1, p2, p3, p4, p5);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/method[@name='a' and count(parameter)=6 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='long']]"
		[global::Android.Runtime.Register ("a", "(Ljava/nio/ByteBuffer;IIIIJ)I", "GetA_Ljava_nio_ByteBuffer_IIIIJHandler")]
		public virtual unsafe int A (global::Java.Nio.ByteBuffer? p0, int p1, int p2, int p3, int p4, long p5)
		{
			try {
				// The six slots follow the descriptor order (Ljava/nio/ByteBuffer;IIIIJ)I: one
				// buffer, four ints, and one long (J), with an int result. Slot k must hold the
				// k-th parameter, or the JNI call reads wrong values.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("a.(Ljava/nio/ByteBuffer;IIIIJ)I", this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_a_Ljava_nio_ByteBuffer_ILjava_nio_ByteBuffer_I;

		static Delegate GetA_Ljava_nio_ByteBuffer_ILjava_nio_ByteBuffer_IHandler ()
		{
			if (cb_a_Ljava_nio_ByteBuffer_ILjava_nio_ByteBuffer_I == null)
				cb_a_Ljava_nio_ByteBuffer_ILjava_nio_ByteBuffer_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLILI_V) n_A_Ljava_nio_ByteBuffer_ILjava_nio_ByteBuffer_I);
			return cb_a_Ljava_nio_ByteBuffer_ILjava_nio_ByteBuffer_I;
		}

		static void n_A_Ljava_nio_ByteBuffer_ILjava_nio_ByteBuffer_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, int p3)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Both buffers are wrapped separately, and either one may be null.
			var p2 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.A (p0, p1, p2, p3);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/method[@name='a' and count(parameter)=4 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='int'] and parameter[3][@type='java.nio.ByteBuffer'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("a", "(Ljava/nio/ByteBuffer;ILjava/nio/ByteBuffer;I)V", "GetA_Ljava_nio_ByteBuffer_ILjava_nio_ByteBuffer_IHandler")]
		public virtual unsafe void A (global::Java.Nio.ByteBuffer? p0, int p1, global::Java.Nio.ByteBuffer? p2, int p3)
		{
			try {
				// The signature (ByteBuffer; I ByteBuffer; I)V takes a buffer, an int, a buffer
				// and an int, and returns nothing. The argument slots follow that order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/nio/ByteBuffer;ILjava/nio/ByteBuffer;I)V", this, __args);
			} finally {
				// Both buffers must stay reachable until Java returns, because both of their
				// handles were passed.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
			}
		}

		static Delegate? cb_b;

		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_B);
			return cb_b;
		}

		/// <summary>
		/// Forwards a Java call to the managed B() and returns its int result to Java.
		/// </summary>
		static int n_B (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.B ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/method[@name='b' and count(parameter)=0]"
		[global::Android.Runtime.Register ("b", "()I", "GetBHandler")]
		public virtual unsafe int B ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("b.()I", this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_c;

		static Delegate GetCHandler ()
		{
			if (cb_c == null)
				cb_c = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_C);
			return cb_c;
		}

		/// <summary>
		/// Forwards a Java call to the managed C(). It passes no arguments and returns no result.
		/// </summary>
		static void n_C (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Muxer.Jni.TXSWMuxerJNI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.C ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.muxer.jni']/class[@name='TXSWMuxerJNI']/method[@name='c' and count(parameter)=0]"
		[global::Android.Runtime.Register ("c", "()V", "GetCHandler")]
		public virtual unsafe void C ()
		{
			try {
				// Calls the Java method `c` with no arguments and no return value. As with the
				// other calls, an override in a managed subclass that calls base ends up in the
				// Java implementation.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("c.()V", this, null);
			} finally {
			}
		}

	}
}
