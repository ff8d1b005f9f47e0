/*
 * Lets .NET code call a Java class through JNI, and lets Java call back into managed overrides.
 * Each public property accessor and method looks up its Java counterpart in the shared _members
 * table, using a "name.signature" key, and invokes it on this object's Java handle. Objects come
 * either from the Context constructor or from the static GetInstance, and both keep the Context
 * alive until the JNI call returns. For the reverse direction, the Register attributes name static
 * Get...Handler methods that build and cache a delegate in a cb_ field. Each delegate points to an
 * n_ method that finds the managed peer and calls the virtual member, so a subclass override runs
 * when Java calls in.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Rtmp.Sharp.Jni {
	/// <summary>
	/// Register binds this type to the Java class path shown, and DoNotGenerateAcw=true means no
	/// Java wrapper class is produced for it, because the Java class already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/tencent/rtmp/sharp/jni/VivoKTVHelper", DoNotGenerateAcw=true)]
	public class VivoKTVHelper : global::Java.Lang.Object {
		/// <summary>
		/// Each cb_ field caches the marshaling delegate for one overridable Java method. It stays
		/// null until its Get...Handler is first called and is reused after that.
		/// </summary>
		static Delegate cb_getExtSpeakerParam;
		static Delegate cb_setExtSpeakerParam_I;
		static Delegate cb_isDeviceSupportKaraoke;
		static Delegate cb_getMicTypeParam;
		static Delegate cb_getMicVolParam;
		static Delegate cb_setMicVolParam_I;
		static Delegate cb_getPlayFeedbackParam;
		static Delegate cb_setPlayFeedbackParam_I;
		static Delegate cb_getPreModeParam;
		static Delegate cb_setPreModeParam_I;
		static Delegate cb_getVoiceOutParam;
		static Delegate cb_setVoiceOutParam_I;
		static Delegate cb_closeKTVDevice;
		static Delegate cb_openKTVDevice;

		/// <summary>
		/// Every JNI call below goes through this one JniPeerMembers instance, which holds the Java
		/// class reference and resolves methods by the "name.signature" keys passed to it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/rtmp/sharp/jni/VivoKTVHelper", typeof (VivoKTVHelper));

		/// <summary>
		/// Returns the raw JNI class handle of the same peer type that ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The runtime reads this, not a per-instance value, to find the members table, so all
		/// instances share _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark this binding's own Java class and managed type.
		/// The invoke helpers compare them with the object's actual type to decide whether a
		/// virtual Java dispatch is needed for a subclass.
		/// </summary>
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
		/// Used when wrapping an existing Java object; transfer tells the base class whether it
		/// takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected VivoKTVHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java object through its (Context) constructor and binds this wrapper to
		/// it.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe VivoKTVHelper (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The signature key must match the Register attribute exactly, or the constructor
			// lookup fails.
			const string __id = "(Landroid/content/Context;)V";

			// A nonzero Handle means this wrapper is already bound to a Java object, so returning
			// avoids creating a second Java instance and overwriting the handle.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The finally block runs even if construction throws, so p0 is kept alive in either
			// case.
			try {
				// A one-slot stack buffer holds the single Context argument and is freed
				// automatically when the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is passed to Java as a JNI null reference (IntPtr.Zero) and is
				// not rejected here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passing this object's runtime type lets a managed subclass get the Java object
				// that matches its own type, not the base class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// TransferLocalRef hands the returned local reference to this wrapper, which then
				// owns it; this must happen before FinishCreateInstance so the peer is already
				// bound.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and arguments used in
				// StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the JNI calls finish, so its handle stays valid while
				// Java uses it.
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute. It creates the delegate lazily through
		/// JNINativeWrapper.CreateDelegate, and without a lock two threads may each create one,
		/// with the later assignment kept.
		/// </summary>
		static Delegate GetGetExtSpeakerParamHandler ()
		{
			if (cb_getExtSpeakerParam == null)
				cb_getExtSpeakerParam = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetExtSpeakerParam);
			return cb_getExtSpeakerParam;
		}

		/// <summary>
		/// Entry point for Java calls to getExtSpeakerParam. DoNotTransfer finds or creates the
		/// managed peer without taking ownership of Java's reference, then reads the virtual
		/// property so any override's value is returned.
		/// </summary>
		static int n_GetExtSpeakerParam (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ExtSpeakerParam;
		}

		/// <summary>
		/// Same lazy caching as above, for the int setter's callback.
		/// </summary>
		static Delegate GetSetExtSpeakerParam_IHandler ()
		{
			if (cb_setExtSpeakerParam_I == null)
				cb_setExtSpeakerParam_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetExtSpeakerParam_I);
			return cb_setExtSpeakerParam_I;
		}

		/// <summary>
		/// Java's int argument p0 is passed unchanged to the virtual setter, so a subclass override
		/// receives it.
		/// </summary>
		static void n_SetExtSpeakerParam_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ExtSpeakerParam = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// An int read/write pair mapped to getExtSpeakerParam/setExtSpeakerParam; values pass
		/// through with no range checks on the managed side.
		/// </summary>
		public virtual unsafe int ExtSpeakerParam {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='getExtSpeakerParam' and count(parameter)=0]"
			[Register ("getExtSpeakerParam", "()I", "GetGetExtSpeakerParamHandler")]
			get {
				try {
					 // null is passed as the argument pointer because the Java getter takes no
					 // parameters.
					 int __ret =  _members.InstanceMethods.InvokeVirtualInt32Method ("getExtSpeakerParam.()I", this, null);
					return __ret;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='setExtSpeakerParam' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setExtSpeakerParam", "(I)V", "GetSetExtSpeakerParam_IHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int is wrapped as the one JNI argument; for example, setting 3 sends a
					// single jint 3 to setExtSpeakerParam.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setExtSpeakerParam.(I)V", this, __args);
				} finally {
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the boolean callback; it uses the _JniMarshal_PP_Z shape, which takes no
		/// arguments and returns a boolean.
		/// </summary>
		static Delegate GetIsDeviceSupportKaraokeHandler ()
		{
			if (cb_isDeviceSupportKaraoke == null)
				cb_isDeviceSupportKaraoke = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsDeviceSupportKaraoke);
			return cb_isDeviceSupportKaraoke;
		}

		/// <summary>
		/// Resolves the peer from Java's this pointer and returns the possibly overridden property
		/// value to Java.
		/// </summary>
		static bool n_IsDeviceSupportKaraoke (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsDeviceSupportKaraoke;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only, because only the Java getter isDeviceSupportKaraoke is mapped; there is no
		/// setter to register.
		/// </summary>
		public virtual unsafe bool IsDeviceSupportKaraoke {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='isDeviceSupportKaraoke' and count(parameter)=0]"
			[Register ("isDeviceSupportKaraoke", "()Z", "GetIsDeviceSupportKaraokeHandler")]
			get {
				try {
					 // The JNI boolean result is converted to a .NET bool by the invoke helper.
					 bool __ret =  _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDeviceSupportKaraoke.()Z", this, null);
					return __ret;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for the read-only MicTypeParam getter, cached in cb_getMicTypeParam after its
		/// first use.
		/// </summary>
		static Delegate GetGetMicTypeParamHandler ()
		{
			if (cb_getMicTypeParam == null)
				cb_getMicTypeParam = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMicTypeParam);
			return cb_getMicTypeParam;
		}

		/// <summary>
		/// Returns the managed property value when Java calls getMicTypeParam on a peer.
		/// </summary>
		static int n_GetMicTypeParam (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MicTypeParam;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int mapped to getMicTypeParam()I; overriding it changes what Java sees through
		/// the callback above.
		/// </summary>
		public virtual unsafe int MicTypeParam {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='getMicTypeParam' and count(parameter)=0]"
			[Register ("getMicTypeParam", "()I", "GetGetMicTypeParamHandler")]
			get {
				try {
					 int __ret =  _members.InstanceMethods.InvokeVirtualInt32Method ("getMicTypeParam.()I", this, null);
					return __ret;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the getter delegate for MicVolParam.
		/// </summary>
		static Delegate GetGetMicVolParamHandler ()
		{
			if (cb_getMicVolParam == null)
				cb_getMicVolParam = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMicVolParam);
			return cb_getMicVolParam;
		}

		/// <summary>
		/// Java-to-managed path for getMicVolParam, which reads the virtual property.
		/// </summary>
		static int n_GetMicVolParam (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MicVolParam;
		}

		/// <summary>
		/// Caches the setter delegate for MicVolParam.
		/// </summary>
		static Delegate GetSetMicVolParam_IHandler ()
		{
			if (cb_setMicVolParam_I == null)
				cb_setMicVolParam_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMicVolParam_I);
			return cb_setMicVolParam_I;
		}

		/// <summary>
		/// Forwards Java's int unchanged to the MicVolParam setter.
		/// </summary>
		static void n_SetMicVolParam_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MicVolParam = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read/write int mapped to getMicVolParam and setMicVolParam; any int, including
		/// negatives, is passed to Java as is.
		/// </summary>
		public virtual unsafe int MicVolParam {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='getMicVolParam' and count(parameter)=0]"
			[Register ("getMicVolParam", "()I", "GetGetMicVolParamHandler")]
			get {
				try {
					 int __ret =  _members.InstanceMethods.InvokeVirtualInt32Method ("getMicVolParam.()I", this, null);
					return __ret;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='setMicVolParam' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setMicVolParam", "(I)V", "GetSetMicVolParam_IHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The set value becomes the only JNI argument for setMicVolParam(I)V.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setMicVolParam.(I)V", this, __args);
				} finally {
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily builds the getter delegate for PlayFeedbackParam.
		/// </summary>
		static Delegate GetGetPlayFeedbackParamHandler ()
		{
			if (cb_getPlayFeedbackParam == null)
				cb_getPlayFeedbackParam = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPlayFeedbackParam);
			return cb_getPlayFeedbackParam;
		}

		/// <summary>
		/// Handles Java's getPlayFeedbackParam call by reading the managed property.
		/// </summary>
		static int n_GetPlayFeedbackParam (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PlayFeedbackParam;
		}

		/// <summary>
		/// Lazily builds the setter delegate for PlayFeedbackParam.
		/// </summary>
		static Delegate GetSetPlayFeedbackParam_IHandler ()
		{
			if (cb_setPlayFeedbackParam_I == null)
				cb_setPlayFeedbackParam_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPlayFeedbackParam_I);
			return cb_setPlayFeedbackParam_I;
		}

		/// <summary>
		/// Passes Java's int to the PlayFeedbackParam setter on the resolved peer.
		/// </summary>
		static void n_SetPlayFeedbackParam_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PlayFeedbackParam = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read/write int mapped to the Java methods getPlayFeedbackParam and setPlayFeedbackParam.
		/// </summary>
		public virtual unsafe int PlayFeedbackParam {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='getPlayFeedbackParam' and count(parameter)=0]"
			[Register ("getPlayFeedbackParam", "()I", "GetGetPlayFeedbackParamHandler")]
			get {
				try {
					 int __ret =  _members.InstanceMethods.InvokeVirtualInt32Method ("getPlayFeedbackParam.()I", this, null);
					return __ret;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='setPlayFeedbackParam' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setPlayFeedbackParam", "(I)V", "GetSetPlayFeedbackParam_IHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The stack slot holds the single int argument for this call.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setPlayFeedbackParam.(I)V", this, __args);
				} finally {
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Getter delegate cache for PreModeParam, built on first request.
		/// </summary>
		static Delegate GetGetPreModeParamHandler ()
		{
			if (cb_getPreModeParam == null)
				cb_getPreModeParam = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPreModeParam);
			return cb_getPreModeParam;
		}

		/// <summary>
		/// Answers Java's getPreModeParam by reading the possibly overridden property.
		/// </summary>
		static int n_GetPreModeParam (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PreModeParam;
		}

		/// <summary>
		/// Setter delegate cache for PreModeParam, built on first request.
		/// </summary>
		static Delegate GetSetPreModeParam_IHandler ()
		{
			if (cb_setPreModeParam_I == null)
				cb_setPreModeParam_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetPreModeParam_I);
			return cb_setPreModeParam_I;
		}

		/// <summary>
		/// Routes Java's int to the PreModeParam setter.
		/// </summary>
		static void n_SetPreModeParam_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PreModeParam = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read/write int mapped to getPreModeParam and setPreModeParam.
		/// </summary>
		public virtual unsafe int PreModeParam {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='getPreModeParam' and count(parameter)=0]"
			[Register ("getPreModeParam", "()I", "GetGetPreModeParamHandler")]
			get {
				try {
					 int __ret =  _members.InstanceMethods.InvokeVirtualInt32Method ("getPreModeParam.()I", this, null);
					return __ret;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='setPreModeParam' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setPreModeParam", "(I)V", "GetSetPreModeParam_IHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setPreModeParam.(I)V", this, __args);
				} finally {
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Getter delegate cache for VoiceOutParam.
		/// </summary>
		static Delegate GetGetVoiceOutParamHandler ()
		{
			if (cb_getVoiceOutParam == null)
				cb_getVoiceOutParam = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetVoiceOutParam);
			return cb_getVoiceOutParam;
		}

		/// <summary>
		/// Java's getVoiceOutParam call lands here and returns the managed property value.
		/// </summary>
		static int n_GetVoiceOutParam (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.VoiceOutParam;
		}

		/// <summary>
		/// Setter delegate cache for VoiceOutParam.
		/// </summary>
		static Delegate GetSetVoiceOutParam_IHandler ()
		{
			if (cb_setVoiceOutParam_I == null)
				cb_setVoiceOutParam_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVoiceOutParam_I);
			return cb_setVoiceOutParam_I;
		}

		/// <summary>
		/// Forwards Java's int to the VoiceOutParam setter on the peer.
		/// </summary>
		static void n_SetVoiceOutParam_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.VoiceOutParam = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read/write int mapped to getVoiceOutParam and setVoiceOutParam.
		/// </summary>
		public virtual unsafe int VoiceOutParam {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='getVoiceOutParam' and count(parameter)=0]"
			[Register ("getVoiceOutParam", "()I", "GetGetVoiceOutParamHandler")]
			get {
				try {
					 int __ret =  _members.InstanceMethods.InvokeVirtualInt32Method ("getVoiceOutParam.()I", this, null);
					return __ret;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='setVoiceOutParam' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setVoiceOutParam", "(I)V", "GetSetVoiceOutParam_IHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setVoiceOutParam.(I)V", this, __args);
				} finally {
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the no-argument void delegate for closeKTVDevice callbacks.
		/// </summary>
		static Delegate GetCloseKTVDeviceHandler ()
		{
			if (cb_closeKTVDevice == null)
				cb_closeKTVDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CloseKTVDevice);
			return cb_closeKTVDevice;
		}

		/// <summary>
		/// Lets an override of CloseKTVDevice run when Java calls closeKTVDevice on the peer.
		/// </summary>
		static void n_CloseKTVDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CloseKTVDevice ();
		}

		/// <summary>
		/// Caches the no-argument void delegate for openKTVDevice callbacks.
		/// </summary>
		static Delegate GetOpenKTVDeviceHandler ()
		{
			if (cb_openKTVDevice == null)
				cb_openKTVDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OpenKTVDevice);
			return cb_openKTVDevice;
		}

		/// <summary>
		/// Lets an override of OpenKTVDevice run when Java calls openKTVDevice on the peer.
		/// </summary>
		static void n_OpenKTVDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OpenKTVDevice ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='closeKTVDevice' and count(parameter)=0]"
		[Register ("closeKTVDevice", "()V", "GetCloseKTVDeviceHandler")]
		public virtual unsafe void CloseKTVDevice ()
		{
			// Calls Java's closeKTVDevice with no arguments; the empty finally has nothing to
			// release.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("closeKTVDevice.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getInstance", "(Landroid/content/Context;)Lcom/tencent/rtmp/sharp/jni/VivoKTVHelper;", "")]
		public static unsafe global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper GetInstance (global::Android.Content.Context p0)
		{
			// Calls the static Java factory; unlike the constructor, no new wrapper is created
			// here unless no peer exists yet for the returned object.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is sent as a JNI null reference, the same as in the constructor.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;)Lcom/tencent/rtmp/sharp/jni/VivoKTVHelper;", __args);
				// TransferLocalRef lets GetObject take over the returned local reference; it
				// returns the existing peer if one already wraps that Java object, or null if Java
				// returned null.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.VivoKTVHelper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the Context reachable until the static call has returned.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='VivoKTVHelper']/method[@name='openKTVDevice' and count(parameter)=0]"
		[Register ("openKTVDevice", "()V", "GetOpenKTVDeviceHandler")]
		public virtual unsafe void OpenKTVDevice ()
		{
			// Calls Java's openKTVDevice with no arguments, dispatching through the same members
			// table as every other instance call.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("openKTVDevice.()V", this, null);
			} finally {
			}
		}
	}
}
