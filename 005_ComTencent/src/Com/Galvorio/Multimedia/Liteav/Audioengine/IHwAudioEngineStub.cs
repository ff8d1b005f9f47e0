/*
 * Managed binding for the Java class IHwAudioEngine$Stub. The abstract HwAudioEngineStub is an
 * Android Binder that implements IHwAudioEngine. AsBinder and OnTransact call the Java
 * implementations through virtual dispatch, and AsInterface turns an IBinder into an
 * IHwAudioEngine. Init, IsFeatureSupported and SupportedFeatures are abstract and must be supplied
 * by a managed subclass. The Register attributes tie each Java method to a handler getter in the
 * other part of this class. HwAudioEngineStubInvoker wraps Java-side stub instances that have no
 * managed subclass and forwards those abstract members to Java.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Multimedia.Liteav.Audioengine {
	[global::Android.Runtime.Register ("com/galvorio/multimedia/liteav/audioengine/IHwAudioEngine$Stub", DoNotGenerateAcw=true)]
	public abstract partial class HwAudioEngineStub : global::Android.OS.Binder, global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine {

		/// <summary>
		/// Member table for the Stub class, shared by this file's calls and by class_ref in the
		/// other part of the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/multimedia/liteav/audioengine/IHwAudioEngine$Stub", typeof (global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStub));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Unlike the interface invoker, this uses the declared Stub class and not each instance's
		/// runtime class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle; ownership follows the transfer argument.
		/// </summary>
		protected HwAudioEngineStub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe HwAudioEngineStub () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be set when this object is being created on behalf of an
			// existing Java instance; creating a second Java object then is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				// GetType() is passed so that a managed subclass gets its own matching Java peer
				// type rather than the bare Stub.
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Takes ownership of the local reference for the new Java object before
				// construction finishes.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
		public virtual unsafe global::Android.OS.IBinder? AsBinder ()
		{
			try {
				// Virtual invoke, so a Java subclass override of asBinder runs.
				JniObjectReference o = _members.InstanceMethods.InvokeVirtualObjectMethod ("asBinder.()Landroid/os/IBinder;", this, null);
				return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (o.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("asInterface", "(Landroid/os/IBinder;)Lcom/galvorio/multimedia/liteav/audioengine/IHwAudioEngine;", "")]
		public static unsafe global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine? AsInterface (global::Android.OS.IBinder? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JniObjectReference o = _members.StaticMethods.InvokeObjectMethod ("asInterface.(Landroid/os/IBinder;)Lcom/galvorio/multimedia/liteav/audioengine/IHwAudioEngine;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Multimedia.Liteav.Audioengine.IHwAudioEngine> (o.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the binder wrapper alive until Java has finished using its raw handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe bool OnTransact (int p0, global::Android.OS.Parcel? p1, global::Android.OS.Parcel? p2, int p3)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				// Virtual invoke of Java onTransact with the code, the two parcels (null passed as
				// a null reference) and the flags.
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", this, __args);
				return __ret;
			} finally {
				// Both parcel wrappers are kept alive through the call so their handles stay
				// valid.
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		[global::Android.Runtime.Register ("init", "(Ljava/lang/String;Ljava/lang/String;)V", "GetInit_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract void Init (string? p0, string? p1);

		[global::Android.Runtime.Register ("isFeatureSupported", "(I)Z", "GetIsFeatureSupported_IHandler")]
		public abstract bool IsFeatureSupported (int p0);

		/// <summary>
		/// Abstract list of supported features; the getter's Register attribute maps Java
		/// getSupportedFeatures to it.
		/// </summary>
		public abstract global::System.Collections.IList? SupportedFeatures {
			[global::Android.Runtime.Register ("getSupportedFeatures", "()Ljava/util/List;", "GetGetSupportedFeaturesHandler")]
			get;
		}

	}

	[global::Android.Runtime.Register ("com/galvorio/multimedia/liteav/audioengine/IHwAudioEngine$Stub", DoNotGenerateAcw=true)]
	internal class HwAudioEngineStubInvoker : HwAudioEngineStub {

		/// <summary>
		/// Separate member table keyed to the invoker type, used for JniPeerMembers and
		/// ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/multimedia/liteav/audioengine/IHwAudioEngine$Stub", typeof (global::Com.Galvorio.Multimedia.Liteav.Audioengine.HwAudioEngineStubInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public HwAudioEngineStubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::Android.Runtime.Register ("init", "(Ljava/lang/String;Ljava/lang/String;)V", "GetInit_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void Init (string? p0, string? p1)
		{
			// Strings are converted before the try, and the finally frees both local references
			// even if the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Abstract invoke dispatches to whatever Java class actually implements init.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("init.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[global::Android.Runtime.Register ("isFeatureSupported", "(I)Z", "GetIsFeatureSupported_IHandler")]
		public override unsafe bool IsFeatureSupported (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Forwards the feature id and returns Java's answer unchanged.
				bool __ret = _members.InstanceMethods.InvokeAbstractBooleanMethod ("isFeatureSupported.(I)Z", this, __args);
				return __ret;
			} finally {
			}
		}

		public override unsafe global::System.Collections.IList? SupportedFeatures {
			[global::Android.Runtime.Register ("getSupportedFeatures", "()Ljava/util/List;", "GetGetSupportedFeaturesHandler")]
			get {
				try {
					// The returned local list reference is handed to the JavaList wrapper, which
					// takes ownership of it.
					JniObjectReference o = _members.InstanceMethods.InvokeAbstractObjectMethod ("getSupportedFeatures.()Ljava/util/List;", this, null);
					return JavaList.FromJniHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}
}
