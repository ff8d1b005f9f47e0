/*
 * Java-to-managed callback plumbing for HwAudioEngineStub: when Java calls asBinder, onTransact,
 * init, isFeatureSupported or getSupportedFeatures on an object backed by a managed subclass, the
 * runtime gets a delegate from the matching Get…Handler method. The Register attributes on the
 * members in the other part of this class name these handler getters. Each getter builds its
 * delegate once and caches it in a static field. Each n_ method finds the managed peer for the
 * Java handle without taking ownership of it. It converts the JNI arguments, calls the managed
 * member, and turns any object result back into a local JNI handle.
 */
using System;
using Android.Runtime;

namespace Com.Galvorio.Multimedia.Liteav.Audioengine {
	public abstract partial class HwAudioEngineStub {
		/// <summary>
		/// Cached delegate for asBinder; it stays null until the runtime first asks for the
		/// handler.
		/// </summary>
		static Delegate cb_asBinder;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_AsBinder with JNINativeWrapper.CreateDelegate and reuses the same
		/// delegate on later calls.
		/// </summary>
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null)
				cb_asBinder = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AsBinder);
			return cb_asBinder;
		}

		/// <summary>
		/// Runs when Java calls asBinder on this peer and returns a new local reference to the
		/// managed result, which Java then owns.
		/// </summary>
		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the caller's reference alone; the lookup only maps the handle
			// to its existing managed peer.
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169

#pragma warning disable 0649
		/// <summary>
		/// JNI class handle taken from the shared _members table, so it names the
		/// IHwAudioEngine$Stub Java class rather than the runtime class of any one instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
#pragma warning restore 0649

		/// <summary>
		/// Cached delegate for onTransact, built on first request like the others.
		/// </summary>
		static Delegate cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I == null)
				cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr, int, bool>) n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
			return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// p0 and p3 arrive as plain ints; the two parcel arguments arrive as JNI handles and need
		/// converting.
		/// </summary>
		static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, int p3)
		{
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null Java parcel handle gives a null wrapper here, which OnTransact receives as
			// is.
			global::Android.OS.Parcel? p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Parcel? p2 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p2, JniHandleOwnership.DoNotTransfer);
			// OnTransact is virtual, so a managed subclass override handles the transaction when
			// one exists.
			bool __ret = __this.OnTransact (p0, p1, p2, p3);
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_init_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInit_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_init_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_init_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Init_Ljava_lang_String_Ljava_lang_String_);
			return cb_init_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for Java init(String, String); it returns nothing, so the delegate type is
		/// an Action.
		/// </summary>
		static void n_Init_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The null-forgiving operator only silences the compiler; a null Java string still
			// reaches Init as null.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Init (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_isFeatureSupported_I;
#pragma warning disable 0169
		static Delegate GetIsFeatureSupported_IHandler ()
		{
			if (cb_isFeatureSupported_I == null)
				cb_isFeatureSupported_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsFeatureSupported_I);
			return cb_isFeatureSupported_I;
		}

		/// <summary>
		/// The int feature id passes through unchanged, and the bool result goes straight back to
		/// Java.
		/// </summary>
		static bool n_IsFeatureSupported_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsFeatureSupported (p0);
		}
#pragma warning restore 0169

		static Delegate cb_getSupportedFeatures;
#pragma warning disable 0169
		static Delegate GetGetSupportedFeaturesHandler ()
		{
			if (cb_getSupportedFeatures == null)
				cb_getSupportedFeatures = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSupportedFeatures);
			return cb_getSupportedFeatures;
		}

		/// <summary>
		/// Returns the managed SupportedFeatures list as a new local java.util.List reference.
		/// </summary>
		static IntPtr n_GetSupportedFeatures (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList.ToLocalJniHandle (__this.SupportedFeatures);
		}
#pragma warning restore 0169
	}
}
