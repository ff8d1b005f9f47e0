/*
 * Lets managed code call a Java object that implements the Java SmartEventCallback interface
 * through JNI. It also routes Java calls of onCallback into a managed ISmartEventCallback. The
 * constructor checks the handle's class and stores a global reference to the object's concrete
 * class in class_ref. OnCallback uses class_ref to look up and cache its method ID, and Dispose
 * releases it. In the other direction, n_OnCallback is the native entry point: the delegate built
 * once by the handler getter converts the JNI arguments into managed values and forwards them to
 * the managed implementation.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;

namespace Com.Eventhandle {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.eventhandle']/interface[@name='SmartEventCallback']"
	[global::Android.Runtime.RegisterAttribute ("com/eventhandle/SmartEventCallback", DoNotGenerateAcw=true)]
	internal class ISmartEventCallbackInvoker : global::Java.Lang.Object, global::Com.Eventhandle.ISmartEventCallback {
		/// <summary>
		/// Global reference to the runtime class of this particular Java object, not to the
		/// interface, so GetMethodID resolves onCallback on the implementing class; it is zero
		/// before construction finishes and after Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Class reference of the interface itself, taken from _members; Validate uses it to check
		/// incoming handles.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public static new global::Com.Eventhandle.ISmartEventCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Eventhandle.ISmartEventCallback> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, before the handle is stored, so a handle of the
		/// wrong Java type throws InvalidCastException and no wrapper is ever bound to it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.eventhandle.SmartEventCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and reset make a second Dispose skip the delete instead of releasing
			// the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISmartEventCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame, so it is promoted to a global one and the local slot is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetOnCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			// The marshalling delegate is created on first request and cached in the static field;
			// later requests return the same delegate.
			if (cb_onCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_onCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIJJLLL_V) n_OnCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_);
			return cb_onCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_;
		}

		static void n_OnCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, int p0, long p1, long p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5)
		{
			// DoNotTransfer is used because the JNI references belong to the calling Java frame;
			// the strings are copied into managed strings, and p5 stays null when Java passes
			// null.
			global::Com.Eventhandle.ISmartEventCallback __this = global::Java.Lang.Object.GetObject<global::Com.Eventhandle.ISmartEventCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer)!;
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? p5 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p5, JniHandleOwnership.DoNotTransfer);
			__this.OnCallback (p0, p1, p2, p3, p4, p5);
		}
#pragma warning restore 0169

		IntPtr id_onCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_;
		public unsafe void OnCallback (int p0, long p1, long p2, string? p3, string? p4, global::Java.Lang.Object? p5)
		{
			// The method ID is looked up once per instance on the first call; zero means it has
			// not been resolved yet.
			if (id_onCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_ == IntPtr.Zero)
				id_onCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "onCallback", "(IJJLjava/lang/String;Ljava/lang/String;Ljava/lang/Object;)V");
			// NewString creates JNI local references that must be deleted after the call, which
			// happens right after CallVoidMethod.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			JValue* __args = stackalloc JValue [6];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (native_p3);
			__args [4] = new JValue (native_p4);
			// A null managed object is passed as a null JNI reference.
			__args [5] = new JValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_, __args);
			JNIEnv.DeleteLocalRef (native_p3);
			JNIEnv.DeleteLocalRef (native_p4);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/eventhandle/SmartEventCallback", typeof (ISmartEventCallbackInvoker));

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Returns the per-instance class reference captured in the constructor.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

	}
}
