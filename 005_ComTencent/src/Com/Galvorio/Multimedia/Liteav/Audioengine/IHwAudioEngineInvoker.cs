/*
 * Lets managed code call into any Java object that implements the IHwAudioEngine interface. The
 * constructor first checks the handle's type. It then keeps a global reference to the object's
 * runtime class. Each call looks up its JNI method id against that class on first use, caches it
 * per instance, and invokes it through JNIEnv. Dispose releases the class reference. The static n_
 * handlers carry calls in the opposite direction, from Java into a managed implementation of the
 * interface.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Multimedia.Liteav.Audioengine {
	/// <summary>
	/// DoNotGenerateAcw means no Java callable wrapper is created for this type; it only wraps
	/// objects that already exist in Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/galvorio/multimedia/liteav/audioengine/IHwAudioEngine", DoNotGenerateAcw=true)]
	internal class IHwAudioEngineInvoker : global::Java.Lang.Object, global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine {

		/// <summary>
		/// Member table keyed by the interface's Java name; it backs JniPeerMembers, ThresholdType
		/// and the static class handle used by Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/multimedia/liteav/audioengine/IHwAudioEngine", typeof (global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngineInvoker));

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, set in the constructor and
		/// cleared in Dispose; the instance method ids are looked up against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Uses the object's concrete class instead of the interface's class, so method lookups and
		/// calls resolve on the real implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle. For example, a handle to an object
		/// that does not implement IHwAudioEngine throws InvalidCastException naming both types
		/// instead of being wrapped.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                                               JNIEnv.GetClassNameFromInstance (handle), "com.galvorio.multimedia.liteav.audioengine.IHwAudioEngine"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference at most once: it is zeroed afterwards, so a second
		/// Dispose skips the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate is evaluated in the base initializer, so an invalid handle never becomes a
		/// wrapper.
		/// </summary>
		public IHwAudioEngineInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid during the current
			// native call. It is promoted to a global reference and the local one is freed right
			// away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_asBinder;
#pragma warning disable 0169
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null)
				cb_asBinder = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AsBinder);
			return cb_asBinder;
		}

		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169
		/// <summary>
		/// Method id for asBinder, zero until the first call and then reused for every later call
		/// on this instance.
		/// </summary>
		IntPtr id_asBinder;
		public global::Android.OS.IBinder? AsBinder ()
		{
			if (id_asBinder == IntPtr.Zero)
				id_asBinder = JNIEnv.GetMethodID (class_ref, "asBinder", "()Landroid/os/IBinder;");
			// TransferLocalRef hands the returned local reference to the new IBinder wrapper,
			// which then owns and releases it.
			return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (JNIEnv.CallObjectMethod  (Handle, id_asBinder), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_getSupportedFeatures;
#pragma warning disable 0169
		static Delegate GetGetSupportedFeaturesHandler ()
		{
			if (cb_getSupportedFeatures == null)
				cb_getSupportedFeatures = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSupportedFeatures);
			return cb_getSupportedFeatures;
		}

		static IntPtr n_GetSupportedFeatures (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList.ToLocalJniHandle (__this.SupportedFeatures);
		}
#pragma warning restore 0169
		/// <summary>
		/// Cached id for getSupportedFeatures, filled on first access to SupportedFeatures.
		/// </summary>
		IntPtr id_getSupportedFeatures;
		public global::System.Collections.IList? SupportedFeatures {
			get {
				if (id_getSupportedFeatures == IntPtr.Zero)
					id_getSupportedFeatures = JNIEnv.GetMethodID (class_ref, "getSupportedFeatures", "()Ljava/util/List;");
				// Each read calls into Java again; the result is a new JavaList wrapping the
				// returned java.util.List, or null if Java returned null.
				return JavaList.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getSupportedFeatures), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_init_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInit_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_init_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_init_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Init_Ljava_lang_String_Ljava_lang_String_);
			return cb_init_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_Init_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Strings here are nullable, so a Java null reaches Init as null.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Init (p0, p1);
		}
#pragma warning restore 0169
		IntPtr id_init_Ljava_lang_String_Ljava_lang_String_;
		public unsafe void Init (string? p0, string? p1)
		{
			if (id_init_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_init_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "init", "(Ljava/lang/String;Ljava/lang/String;)V");
			// Both arguments are converted to new Java strings with local references before the
			// call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The argument array lives on the stack and is only read during the JNI call below.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (Handle, id_init_Ljava_lang_String_Ljava_lang_String_, __args);
			// The two local string references are freed after the call so that repeated calls do
			// not fill the JNI local reference table.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static Delegate cb_isFeatureSupported_I;
#pragma warning disable 0169
		static Delegate GetIsFeatureSupported_IHandler ()
		{
			if (cb_isFeatureSupported_I == null)
				cb_isFeatureSupported_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsFeatureSupported_I);
			return cb_isFeatureSupported_I;
		}

		static bool n_IsFeatureSupported_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsFeatureSupported (p0);
		}
#pragma warning restore 0169
		IntPtr id_isFeatureSupported_I;
		/// <summary>
		/// Passes the int feature id and returns Java's boolean result directly; the id is looked
		/// up once per instance.
		/// </summary>
		public unsafe bool IsFeatureSupported (int p0)
		{
			if (id_isFeatureSupported_I == IntPtr.Zero)
				id_isFeatureSupported_I = JNIEnv.GetMethodID (class_ref, "isFeatureSupported", "(I)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (Handle, id_isFeatureSupported_I, __args);
		}

	}
}
