/*
 * Exposes a Java broadcast-receiver audio session class to .NET through Xamarin.Android JNI
 * interop. Each member of the session class packs its arguments into JNI values and calls the
 * matching Java method through one static JniPeerMembers table keyed by "name.signature" strings.
 * For overridable members, the runtime registers a cached delegate from a Get…Handler method, so a
 * Java call enters a static n_… method that finds the managed peer and calls the virtual member,
 * which lets a managed subclass override it. The nested invoker does the reverse for the callback
 * interface: it wraps any Java object that implements it and resolves method IDs against that
 * object's own class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Rtmp.Sharp.Jni
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']"
	[global::Android.Runtime.Register ("com/tencent/rtmp/sharp/jni/TraeAudioSession", DoNotGenerateAcw=true)]
	public partial class TraeAudioSession : global::Android.Content.BroadcastReceiver {
		/// <summary>
		/// JNI class handle taken from the static _members table, so every instance shares one
		/// class reference and nothing here owns or frees it; inside the nested invoker an instance
		/// field of the same name hides this property.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		/// <summary>
		/// The interop layer reads this table to resolve method IDs for this type; returning the
		/// static instance means every instance of the class shares one cache of resolved IDs.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper stands for; both come from _members, so they always agree with
		/// the class the method IDs were resolved against.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// ManagedPeerType is the type the invoke helpers compare with an instance's runtime type
		/// when deciding between a virtual call (plain wrapper) and a non-virtual call into the
		/// Java implementation (managed subclass).
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists, for example one handed back from Java with no
		/// managed peer yet; transfer says whether the wrapper takes over the reference passed in
		/// or makes its own.
		/// </summary>
		protected TraeAudioSession (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Per-type table keyed by the Java class's JNI name and the managed type; every member of
		/// the session class looks up its method ID here by the "name.signature" string in its __id
		/// constant, and the lookup is cached after the first call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/rtmp/sharp/jni/TraeAudioSession", typeof (TraeAudioSession));

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Lcom/tencent/rtmp/sharp/jni/TraeAudioSession$ITraeAudioCallback;)V", "")]
		public unsafe TraeAudioSession (global::Android.Content.Context p0, global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves Handle zero for ordinary managed construction. It is non-zero
			// only when the runtime is building the managed peer of a Java object that already
			// exists, and running the Java constructor then would create a second object, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One JNI argument slot per Java constructor parameter; a null context or callback
				// is sent as a zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The cast to Java.Lang.Object only reaches the handle; the context reference
				// stays owned by its managed wrapper.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle));
				// The callback is cast to Java.Lang.Object to get its handle, so a callback object
				// passed here has to be Java-backed, such as an invoker or a class deriving from
				// Java.Lang.Object.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Creation is split around SetHandle so the managed object owns its Java reference
				// before construction finishes; passing GetType() lets a managed subclass be
				// created as its own Java class instead of the base class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/tencent/rtmp/sharp/jni/TraeAudioSession$ITraeAudioCallback;)V", GetType (), __args);
				// From here on the wrapper owns the new reference, and every later call and
				// Dispose uses this Handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Must come after SetHandle: work done while the Java side finishes construction
				// can call back into managed code, and those calls have to find this peer.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/tencent/rtmp/sharp/jni/TraeAudioSession$ITraeAudioCallback;)V", this, __args);
			} finally {
				// The argument slots hold only raw handles, so these calls keep both managed
				// wrappers, and the Java references they own, from being collected before the
				// native work completes.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached Java-to-managed delegate for getConnectedDevice. It stays null until the runtime
		/// first asks for it while registering native methods for a managed subclass.
		/// </summary>
		static global::System.Delegate cb_getConnectedDevice;
#pragma warning restore 0649

		/// <summary>
		/// Named as the handler in the Register attribute of ConnectedDevice; it builds the
		/// delegate on the first call and returns the same instance afterwards, so the delegate
		/// stays referenced while Java may still call it.
		/// </summary>
		static global::System.Delegate GetGetConnectedDeviceHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetConnectedDevice so that a managed
			// exception is turned into a Java exception instead of crossing the native boundary
			// unhandled.
			if (cb_getConnectedDevice == null)
				cb_getConnectedDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetConnectedDevice);
			return cb_getConnectedDevice;
		}

		/// <summary>
		/// Entry point when Java calls getConnectedDevice on the Java object of a managed subclass;
		/// the receiver is looked up with DoNotTransfer because the reference belongs to the Java
		/// caller's frame.
		/// </summary>
		static int n_GetConnectedDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the virtual property runs the managed override, and its int is what Java
			// receives.
			return __this.ConnectedDevice;
		}

		/// <summary>
		/// Reads getConnectedDevice()I; the int comes back exactly as Java produced it, with no
		/// mapping to a managed type.
		/// </summary>
		public virtual unsafe int ConnectedDevice {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='getConnectedDevice' and count(parameter)=0]"
			[Register ("getConnectedDevice", "()I", "GetGetConnectedDeviceHandler")]
			get {
			const string __id = "getConnectedDevice.()I";
			try {
				// InvokeVirtualInt32Method dispatches virtually for a plain wrapper and
				// non-virtually for a managed subclass, so an override that reads
				// base.ConnectedDevice reaches the Java code instead of calling itself again. A
				// null argument pointer is passed because the method takes no parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Same lazy caching as cb_getConnectedDevice, for getConnectingDevice.
		/// </summary>
		static global::System.Delegate cb_getConnectingDevice;
#pragma warning restore 0649

		/// <summary>
		/// Builds the delegate once and returns it for later registrations of getConnectingDevice.
		/// </summary>
		static global::System.Delegate GetGetConnectingDeviceHandler ()
		{
			if (cb_getConnectingDevice == null)
				cb_getConnectingDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetConnectingDevice);
			return cb_getConnectingDevice;
		}

		/// <summary>
		/// Java's call to getConnectingDevice on a managed subclass arrives here and returns the
		/// managed ConnectingDevice value.
		/// </summary>
		static int n_GetConnectingDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConnectingDevice;
		}

		/// <summary>
		/// Int from getConnectingDevice()I, fetched through the same virtual or non-virtual
		/// dispatch rule as ConnectedDevice.
		/// </summary>
		public virtual unsafe int ConnectingDevice {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='getConnectingDevice' and count(parameter)=0]"
			[Register ("getConnectingDevice", "()I", "GetGetConnectingDeviceHandler")]
			get {
			const string __id = "getConnectingDevice.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for getDeviceList.
		/// </summary>
		static global::System.Delegate cb_getDeviceList;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the getDeviceList delegate.
		/// </summary>
		static global::System.Delegate GetGetDeviceListHandler ()
		{
			if (cb_getDeviceList == null)
				cb_getDeviceList = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDeviceList);
			return cb_getDeviceList;
		}

		/// <summary>
		/// Returns the managed DeviceList value to a Java caller of getDeviceList on a managed
		/// subclass.
		/// </summary>
		static int n_GetDeviceList (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeviceList;
		}

		public virtual unsafe int DeviceList {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='getDeviceList' and count(parameter)=0]"
			[Register ("getDeviceList", "()I", "GetGetDeviceListHandler")]
			get {
			const string __id = "getDeviceList.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for getStreamType.
		/// </summary>
		static global::System.Delegate cb_getStreamType;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the getStreamType delegate.
		/// </summary>
		static global::System.Delegate GetGetStreamTypeHandler ()
		{
			if (cb_getStreamType == null)
				cb_getStreamType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetStreamType);
			return cb_getStreamType;
		}

		/// <summary>
		/// Java's getStreamType on a managed subclass is answered by the managed StreamType
		/// property.
		/// </summary>
		static int n_GetStreamType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StreamType;
		}

		/// <summary>
		/// Int from getStreamType()I, passed through unchanged.
		/// </summary>
		public virtual unsafe int StreamType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='getStreamType' and count(parameter)=0]"
			[Register ("getStreamType", "()I", "GetGetStreamTypeHandler")]
			get {
			const string __id = "getStreamType.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for EarAction(int).
		/// </summary>
		static global::System.Delegate cb_EarAction_I;
#pragma warning restore 0649

		/// <summary>
		/// The delegate type _JniMarshal_PPI_I matches (env, this, int) returning int, the native
		/// shape of EarAction.
		/// </summary>
		static global::System.Delegate GetEarAction_IHandler ()
		{
			if (cb_EarAction_I == null)
				cb_EarAction_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_EarAction_I);
			return cb_EarAction_I;
		}

		/// <summary>
		/// The int argument needs no conversion, so it goes straight to the virtual EarAction and
		/// the result goes straight back to Java.
		/// </summary>
		static int n_EarAction_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.EarAction (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='EarAction' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("EarAction", "(I)I", "GetEarAction_IHandler")]
		public virtual unsafe int EarAction (int p0)
		{
			// The key pairs the Java name with its signature, because JNI method IDs are resolved
			// by both name and signature.
			const string __id = "EarAction.(I)I";
			try {
				// One slot carries the int argument; primitives are copied by value, so nothing
				// needs releasing in the finally block.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='ExConnectDevice' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("ExConnectDevice", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public static unsafe void ExConnectDevice (global::Android.Content.Context p0, string p1)
		{
			// Static, with an empty handler name in Register, so it cannot be overridden and has
			// no cb_ or n_ companion. The Java string is created before the try block, and a null
			// p1 becomes a null Java reference.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			const string __id = "ExConnectDevice.(Landroid/content/Context;Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle));
				__args [1] = new JniArgumentValue (native_p1);
				// Goes through StaticMethods, so no session instance is needed to call it.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// The local string reference is deleted whether Java returns or throws, because
				// JNI limits how many local references a native frame may hold.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the context wrapper alive until the static call has used its raw handle.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for connectDevice(String).
		/// </summary>
		static global::System.Delegate cb_connectDevice_Ljava_lang_String_;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates the delegate whose native shape is (env, this, object) returning int.
		/// </summary>
		static global::System.Delegate GetConnectDevice_Ljava_lang_String_Handler ()
		{
			if (cb_connectDevice_Ljava_lang_String_ == null)
				cb_connectDevice_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_ConnectDevice_Ljava_lang_String_);
			return cb_connectDevice_Ljava_lang_String_;
		}

		/// <summary>
		/// Java's connectDevice on a managed subclass arrives here with a raw string reference.
		/// </summary>
		static int n_ConnectDevice_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking ownership, since the
			// reference belongs to the Java caller; a null reference gives a null string.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed override's int result goes back to Java unchanged.
			int __ret = __this.ConnectDevice (p0);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='connectDevice' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("connectDevice", "(Ljava/lang/String;)I", "GetConnectDevice_Ljava_lang_String_Handler")]
		public virtual unsafe int ConnectDevice (string p0)
		{
			// A fresh local Java string is made for each call; a null p0 becomes a null Java
			// reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			const string __id = "connectDevice.(Ljava/lang/String;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The int result is returned before the finally block runs, but the finally block
				// still deletes the string first.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Frees the per-call string reference on every exit path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for connectHighestPriorityDevice.
		/// </summary>
		static global::System.Delegate cb_connectHighestPriorityDevice;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the connectHighestPriorityDevice delegate.
		/// </summary>
		static global::System.Delegate GetConnectHighestPriorityDeviceHandler ()
		{
			if (cb_connectHighestPriorityDevice == null)
				cb_connectHighestPriorityDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ConnectHighestPriorityDevice);
			return cb_connectHighestPriorityDevice;
		}

		/// <summary>
		/// Forwards Java's call on a managed subclass to the virtual ConnectHighestPriorityDevice.
		/// </summary>
		static int n_ConnectHighestPriorityDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConnectHighestPriorityDevice ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='connectHighestPriorityDevice' and count(parameter)=0]"
		[Register ("connectHighestPriorityDevice", "()I", "GetConnectHighestPriorityDeviceHandler")]
		public virtual unsafe int ConnectHighestPriorityDevice ()
		{
			// No arguments, so the call passes a null argument pointer and returns the Java int
			// result.
			const string __id = "connectHighestPriorityDevice.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for disableDeviceSwitch.
		/// </summary>
		static global::System.Delegate cb_disableDeviceSwitch;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the disableDeviceSwitch delegate.
		/// </summary>
		static global::System.Delegate GetDisableDeviceSwitchHandler ()
		{
			if (cb_disableDeviceSwitch == null)
				cb_disableDeviceSwitch = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DisableDeviceSwitch);
			return cb_disableDeviceSwitch;
		}

		/// <summary>
		/// Forwards Java's disableDeviceSwitch on a managed subclass to the managed override.
		/// </summary>
		static int n_DisableDeviceSwitch (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisableDeviceSwitch ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='disableDeviceSwitch' and count(parameter)=0]"
		[Register ("disableDeviceSwitch", "()I", "GetDisableDeviceSwitchHandler")]
		public virtual unsafe int DisableDeviceSwitch ()
		{
			const string __id = "disableDeviceSwitch.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for isDeviceChangabled.
		/// </summary>
		static global::System.Delegate cb_isDeviceChangabled;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the isDeviceChangabled delegate.
		/// </summary>
		static global::System.Delegate GetIsDeviceChangabledHandler ()
		{
			if (cb_isDeviceChangabled == null)
				cb_isDeviceChangabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_IsDeviceChangabled);
			return cb_isDeviceChangabled;
		}

		/// <summary>
		/// Forwards Java's isDeviceChangabled on a managed subclass to the managed method.
		/// </summary>
		static int n_IsDeviceChangabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsDeviceChangabled ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='isDeviceChangabled' and count(parameter)=0]"
		[Register ("isDeviceChangabled", "()I", "GetIsDeviceChangabledHandler")]
		public virtual unsafe int IsDeviceChangabled ()
		{
			const string __id = "isDeviceChangabled.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for onReceive, the BroadcastReceiver callback.
		/// </summary>
		static global::System.Delegate cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
#pragma warning restore 0649

		/// <summary>
		/// The delegate type _JniMarshal_PPLL_V matches (env, this, object, object) with no result.
		/// </summary>
		static global::System.Delegate GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler ()
		{
			if (cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ == null)
				cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnReceive_Landroid_content_Context_Landroid_content_Intent_);
			return cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
		}

		/// <summary>
		/// Reached when the system delivers a broadcast to the Java object of a managed subclass
		/// that overrides OnReceive.
		/// </summary>
		static void n_OnReceive_Landroid_content_Context_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Context and intent are wrapped or looked up without taking ownership; the references
			// belong to the delivering Java frame.
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent p1 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The call is virtual, so the subclass's OnReceive runs; if that override calls
			// base.OnReceive, the Java implementation runs through the non-virtual path.
			__this.OnReceive (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='onReceive' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.Intent']]"
		[Register ("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler")]
		public override unsafe void OnReceive (global::Android.Content.Context p0, global::Android.Content.Intent p1)
		{
			// Overrides BroadcastReceiver.OnReceive so that, on a plain wrapper, a managed call
			// reaches the Java class's own receive logic.
			const string __id = "onReceive.(Landroid/content/Context;Landroid/content/Intent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Null context or intent is passed to Java as null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle));
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle));
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both wrappers are kept alive until the Java call has finished with their
				// handles.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for onReceiveCallback(Intent).
		/// </summary>
		static global::System.Delegate cb_onReceiveCallback_Landroid_content_Intent_;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the onReceiveCallback delegate.
		/// </summary>
		static global::System.Delegate GetOnReceiveCallback_Landroid_content_Intent_Handler ()
		{
			if (cb_onReceiveCallback_Landroid_content_Intent_ == null)
				cb_onReceiveCallback_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnReceiveCallback_Landroid_content_Intent_);
			return cb_onReceiveCallback_Landroid_content_Intent_;
		}

		/// <summary>
		/// Java's onReceiveCallback on a managed subclass arrives here with a raw intent reference.
		/// </summary>
		static void n_OnReceiveCallback_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the intent without taking ownership before calling the managed override.
			global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnReceiveCallback (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='onReceiveCallback' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("onReceiveCallback", "(Landroid/content/Intent;)V", "GetOnReceiveCallback_Landroid_content_Intent_Handler")]
		public virtual unsafe void OnReceiveCallback (global::Android.Content.Intent p0)
		{
			// Separate from OnReceive: it takes only the intent and is a plain virtual method
			// rather than an override.
			const string __id = "onReceiveCallback.(Landroid/content/Intent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null intent is sent to Java as null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle));
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the intent wrapper from being collected while Java still uses its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for recoverAudioFocus.
		/// </summary>
		static global::System.Delegate cb_recoverAudioFocus;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the recoverAudioFocus delegate.
		/// </summary>
		static global::System.Delegate GetRecoverAudioFocusHandler ()
		{
			if (cb_recoverAudioFocus == null)
				cb_recoverAudioFocus = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_RecoverAudioFocus);
			return cb_recoverAudioFocus;
		}

		/// <summary>
		/// Forwards Java's recoverAudioFocus on a managed subclass to the managed method.
		/// </summary>
		static int n_RecoverAudioFocus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RecoverAudioFocus ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='recoverAudioFocus' and count(parameter)=0]"
		[Register ("recoverAudioFocus", "()I", "GetRecoverAudioFocusHandler")]
		public virtual unsafe int RecoverAudioFocus ()
		{
			const string __id = "recoverAudioFocus.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for release.
		/// </summary>
		static global::System.Delegate cb_release;
#pragma warning restore 0649

		/// <summary>
		/// The delegate type _JniMarshal_PP_V matches a call with no arguments and no result.
		/// </summary>
		static global::System.Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
			return cb_release;
		}

		/// <summary>
		/// Forwards Java's release on a managed subclass to the managed Release.
		/// </summary>
		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Release ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			// Only invokes the Java release method; it does not dispose this managed wrapper, so
			// Handle stays valid afterwards.
			const string __id = "release.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for requestReleaseAudioFocus.
		/// </summary>
		static global::System.Delegate cb_requestReleaseAudioFocus;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the requestReleaseAudioFocus delegate.
		/// </summary>
		static global::System.Delegate GetRequestReleaseAudioFocusHandler ()
		{
			if (cb_requestReleaseAudioFocus == null)
				cb_requestReleaseAudioFocus = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_RequestReleaseAudioFocus);
			return cb_requestReleaseAudioFocus;
		}

		/// <summary>
		/// Forwards Java's requestReleaseAudioFocus on a managed subclass to the managed method.
		/// </summary>
		static int n_RequestReleaseAudioFocus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RequestReleaseAudioFocus ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='requestReleaseAudioFocus' and count(parameter)=0]"
		[Register ("requestReleaseAudioFocus", "()I", "GetRequestReleaseAudioFocusHandler")]
		public virtual unsafe int RequestReleaseAudioFocus ()
		{
			const string __id = "requestReleaseAudioFocus.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='requestSessionId' and count(parameter)=0]"
		[Register ("requestSessionId", "()J", "")]
		public static unsafe long RequestSessionId ()
		{
			// Static, returning the 64-bit Java long (J), so it can be called before any session
			// object exists; like other static members it has no handler and cannot be overridden.
			const string __id = "requestSessionId.()J";
			try {
				var __rm = _members.StaticMethods.InvokeInt64Method (__id, null);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for setCallback.
		/// </summary>
		static global::System.Delegate cb_setCallback_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_ITraeAudioCallback_;
#pragma warning restore 0649

		/// <summary>
		/// The delegate type _JniMarshal_PPL_V matches (env, this, object) with no result.
		/// </summary>
		static global::System.Delegate GetSetCallback_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_ITraeAudioCallback_Handler ()
		{
			if (cb_setCallback_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_ITraeAudioCallback_ == null)
				cb_setCallback_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_ITraeAudioCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCallback_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_ITraeAudioCallback_);
			return cb_setCallback_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_ITraeAudioCallback_;
		}

		/// <summary>
		/// Java's setCallback on a managed subclass arrives here with a raw callback reference.
		/// </summary>
		static void n_SetCallback_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_ITraeAudioCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback becomes an existing managed peer if it has one, or otherwise an
			// ITraeAudioCallbackInvoker wrapping the Java object.
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCallback (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='setCallback' and count(parameter)=1 and parameter[1][@type='com.tencent.rtmp.sharp.jni.TraeAudioSession.ITraeAudioCallback']]"
		[Register ("setCallback", "(Lcom/tencent/rtmp/sharp/jni/TraeAudioSession$ITraeAudioCallback;)V", "GetSetCallback_Lcom_tencent_rtmp_sharp_jni_TraeAudioSession_ITraeAudioCallback_Handler")]
		public virtual unsafe void SetCallback (global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback p0)
		{
			// Passes the callback's handle to Java, which then calls its methods directly; a null
			// callback is sent as null.
			const string __id = "setCallback.(Lcom/tencent/rtmp/sharp/jni/TraeAudioSession$ITraeAudioCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object requires the callback object to be Java-backed; a
				// plain managed class implementing only the interface would fail this cast.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle));
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback wrapper alive until setCallback has read its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for the five-argument startRing. Each overload needs its own
		/// field because JNI registers native methods by name and signature together.
		/// </summary>
		static global::System.Delegate cb_startRing_IILandroid_net_Uri_Ljava_lang_String_Z;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates the delegate shaped (env, this, int, int, object, object, bool) returning
		/// int.
		/// </summary>
		static global::System.Delegate GetStartRing_IILandroid_net_Uri_Ljava_lang_String_ZHandler ()
		{
			if (cb_startRing_IILandroid_net_Uri_Ljava_lang_String_Z == null)
				cb_startRing_IILandroid_net_Uri_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIILLZ_I) n_StartRing_IILandroid_net_Uri_Ljava_lang_String_Z);
			return cb_startRing_IILandroid_net_Uri_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Java's five-argument startRing on a managed subclass arrives here.
		/// </summary>
		static int n_StartRing_IILandroid_net_Uri_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2, IntPtr native_p3, bool p4)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Uri is wrapped without ownership; ints and the bool arrive as values.
			global::Android.Net.Uri p2 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p2, JniHandleOwnership.DoNotTransfer);
			// The Java string becomes a managed copy, or null for a null reference.
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.StartRing (p0, p1, p2, p3, p4);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='startRing' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.net.Uri'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='boolean']]"
		[Register ("startRing", "(IILandroid/net/Uri;Ljava/lang/String;Z)I", "GetStartRing_IILandroid_net_Uri_Ljava_lang_String_ZHandler")]
		public virtual unsafe int StartRing (int p0, int p1, global::Android.Net.Uri p2, string p3, bool p4)
		{
			IntPtr native_p3 = JNIEnv.NewString (p3);
			const string __id = "startRing.(IILandroid/net/Uri;Ljava/lang/String;Z)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// A null Uri is passed to Java as null.
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle));
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (p4);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Only p3 was created here, so only p3 is deleted; the Uri reference belongs to
				// its wrapper, so it is kept alive instead of freed.
				JNIEnv.DeleteLocalRef (native_p3);
				global::System.GC.KeepAlive (p2);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for the seven-argument startRing overload.
		/// </summary>
		static global::System.Delegate cb_startRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates the delegate for the signature that adds an int and a second string.
		/// </summary>
		static global::System.Delegate GetStartRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_Handler ()
		{
			if (cb_startRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_ == null)
				cb_startRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIILLZIL_I) n_StartRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_);
			return cb_startRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_;
		}

		/// <summary>
		/// Converts both Java strings and the Uri before calling the seven-argument managed
		/// overload.
		/// </summary>
		static int n_StartRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2, IntPtr native_p3, bool p4, int p5, IntPtr native_p6)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p2 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			// The second string arrives after the extra int, matching signature position 7.
			string p6 = JNIEnv.GetString (native_p6, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.StartRing (p0, p1, p2, p3, p4, p5, p6);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='startRing' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.net.Uri'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='boolean'] and parameter[6][@type='int'] and parameter[7][@type='java.lang.String']]"
		[Register ("startRing", "(IILandroid/net/Uri;Ljava/lang/String;ZILjava/lang/String;)I", "GetStartRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_Handler")]
		public virtual unsafe int StartRing (int p0, int p1, global::Android.Net.Uri p2, string p3, bool p4, int p5, string p6)
		{
			// Two Java strings are created up front, one for each string parameter; both are freed
			// in the finally block.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			const string __id = "startRing.(IILandroid/net/Uri;Ljava/lang/String;ZILjava/lang/String;)I";
			try {
				// Seven slots ordered as in
				// (IILandroid/net/Uri;Ljava/lang/String;ZILjava/lang/String;)I; slot 5 holds the
				// extra int and slot 6 the second string.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle));
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue (native_p6);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Both per-call strings are deleted on every exit, including when Java throws.
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p6);
				global::System.GC.KeepAlive (p2);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for the eight-argument startRing overload.
		/// </summary>
		static global::System.Delegate cb_startRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_Z;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates the delegate whose last parameter is a second bool.
		/// </summary>
		static global::System.Delegate GetStartRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_ZHandler ()
		{
			if (cb_startRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_Z == null)
				cb_startRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIILLZILZ_I) n_StartRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_Z);
			return cb_startRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_Z;
		}

		/// <summary>
		/// Handles Java's eight-argument startRing on a managed subclass; the trailing bool p7
		/// passes through untouched.
		/// </summary>
		static int n_StartRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2, IntPtr native_p3, bool p4, int p5, IntPtr native_p6, bool p7)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p2 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			string p6 = JNIEnv.GetString (native_p6, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.StartRing (p0, p1, p2, p3, p4, p5, p6, p7);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='startRing' and count(parameter)=8 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.net.Uri'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='boolean'] and parameter[6][@type='int'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='boolean']]"
		[Register ("startRing", "(IILandroid/net/Uri;Ljava/lang/String;ZILjava/lang/String;Z)I", "GetStartRing_IILandroid_net_Uri_Ljava_lang_String_ZILjava_lang_String_ZHandler")]
		public virtual unsafe int StartRing (int p0, int p1, global::Android.Net.Uri p2, string p3, bool p4, int p5, string p6, bool p7)
		{
			// Strings p3 and p6 get fresh local references here; the bools and ints need none.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			const string __id = "startRing.(IILandroid/net/Uri;Ljava/lang/String;ZILjava/lang/String;Z)I";
			try {
				// Eight slots in signature order. For example, StartRing(1, 2, uri, "a", true, 3,
				// "b", false) puts 1, 2, the Uri handle, "a", true, 3, "b", false into slots 0–7.
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle));
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue (native_p6);
				__args [7] = new JniArgumentValue (p7);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Releases both per-call strings; the Uri stays owned by its wrapper.
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p6);
				global::System.GC.KeepAlive (p2);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for startService(String).
		/// </summary>
		static global::System.Delegate cb_startService_Ljava_lang_String_;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the startService delegate.
		/// </summary>
		static global::System.Delegate GetStartService_Ljava_lang_String_Handler ()
		{
			if (cb_startService_Ljava_lang_String_ == null)
				cb_startService_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_StartService_Ljava_lang_String_);
			return cb_startService_Ljava_lang_String_;
		}

		/// <summary>
		/// Java's startService on a managed subclass arrives here; the string is copied before the
		/// managed call.
		/// </summary>
		static int n_StartService_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.StartService (p0);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='startService' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("startService", "(Ljava/lang/String;)I", "GetStartService_Ljava_lang_String_Handler")]
		public virtual unsafe int StartService (string p0)
		{
			// Creates the Java string before the try block, so the finally block always has a
			// reference to delete (zero for a null argument).
			IntPtr native_p0 = JNIEnv.NewString (p0);
			const string __id = "startService.(Ljava/lang/String;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Frees the per-call string reference whatever the outcome.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for stopRing.
		/// </summary>
		static global::System.Delegate cb_stopRing;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the stopRing delegate.
		/// </summary>
		static global::System.Delegate GetStopRingHandler ()
		{
			if (cb_stopRing == null)
				cb_stopRing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_StopRing);
			return cb_stopRing;
		}

		/// <summary>
		/// Forwards Java's stopRing on a managed subclass to the managed method.
		/// </summary>
		static int n_StopRing (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StopRing ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='stopRing' and count(parameter)=0]"
		[Register ("stopRing", "()I", "GetStopRingHandler")]
		public virtual unsafe int StopRing ()
		{
			// No arguments; returns the Java int from stopRing()I.
			const string __id = "stopRing.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for stopService.
		/// </summary>
		static global::System.Delegate cb_stopService;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the stopService delegate.
		/// </summary>
		static global::System.Delegate GetStopServiceHandler ()
		{
			if (cb_stopService == null)
				cb_stopService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_StopService);
			return cb_stopService;
		}

		/// <summary>
		/// Forwards Java's stopService on a managed subclass to the managed method.
		/// </summary>
		static int n_StopService (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StopService ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='stopService' and count(parameter)=0]"
		[Register ("stopService", "()I", "GetStopServiceHandler")]
		public virtual unsafe int StopService ()
		{
			// Counterpart of StartService that takes no argument and returns the Java int.
			const string __id = "stopService.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for voiceCallAudioParamChanged(int, int).
		/// </summary>
		static global::System.Delegate cb_voiceCallAudioParamChanged_II;
#pragma warning restore 0649

		/// <summary>
		/// The delegate type _JniMarshal_PPII_I matches (env, this, int, int) returning int.
		/// </summary>
		static global::System.Delegate GetVoiceCallAudioParamChanged_IIHandler ()
		{
			if (cb_voiceCallAudioParamChanged_II == null)
				cb_voiceCallAudioParamChanged_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_I) n_VoiceCallAudioParamChanged_II);
			return cb_voiceCallAudioParamChanged_II;
		}

		/// <summary>
		/// Both ints pass straight through to the managed override.
		/// </summary>
		static int n_VoiceCallAudioParamChanged_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.VoiceCallAudioParamChanged (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='voiceCallAudioParamChanged' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("voiceCallAudioParamChanged", "(II)I", "GetVoiceCallAudioParamChanged_IIHandler")]
		public virtual unsafe int VoiceCallAudioParamChanged (int p0, int p1)
		{
			// Two int slots in signature order (II)I; nothing needs releasing afterwards.
			const string __id = "voiceCallAudioParamChanged.(II)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for voiceCallPostprocess.
		/// </summary>
		static global::System.Delegate cb_voiceCallPostprocess;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the voiceCallPostprocess delegate.
		/// </summary>
		static global::System.Delegate GetVoiceCallPostprocessHandler ()
		{
			if (cb_voiceCallPostprocess == null)
				cb_voiceCallPostprocess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_VoiceCallPostprocess);
			return cb_voiceCallPostprocess;
		}

		/// <summary>
		/// Forwards Java's voiceCallPostprocess on a managed subclass to the managed method.
		/// </summary>
		static int n_VoiceCallPostprocess (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.VoiceCallPostprocess ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='voiceCallPostprocess' and count(parameter)=0]"
		[Register ("voiceCallPostprocess", "()I", "GetVoiceCallPostprocessHandler")]
		public virtual unsafe int VoiceCallPostprocess ()
		{
			// No arguments; returns the Java int unchanged.
			const string __id = "voiceCallPostprocess.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0649
		/// <summary>
		/// Cached handler delegate for voiceCallPreprocess(int, int).
		/// </summary>
		static global::System.Delegate cb_voiceCallPreprocess_II;
#pragma warning restore 0649

		/// <summary>
		/// Lazily creates and then reuses the voiceCallPreprocess delegate.
		/// </summary>
		static global::System.Delegate GetVoiceCallPreprocess_IIHandler ()
		{
			if (cb_voiceCallPreprocess_II == null)
				cb_voiceCallPreprocess_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_I) n_VoiceCallPreprocess_II);
			return cb_voiceCallPreprocess_II;
		}

		/// <summary>
		/// Both ints pass unchanged to the managed VoiceCallPreprocess.
		/// </summary>
		static int n_VoiceCallPreprocess_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.VoiceCallPreprocess (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/method[@name='voiceCallPreprocess' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("voiceCallPreprocess", "(II)I", "GetVoiceCallPreprocess_IIHandler")]
		public virtual unsafe int VoiceCallPreprocess (int p0, int p1)
		{
			// Same two-int shape as VoiceCallAudioParamChanged; the int result is returned
			// unchanged.
			const string __id = "voiceCallPreprocess.(II)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']"
		[Register ("com/tencent/rtmp/sharp/jni/TraeAudioSession$ITraeAudioCallback", "", "Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker")]
		public partial interface ITraeAudioCallback : IJavaObject {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onAudioRouteSwitchEnd' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
			[Register ("onAudioRouteSwitchEnd", "(Ljava/lang/String;J)V", "GetOnAudioRouteSwitchEnd_Ljava_lang_String_JHandler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnAudioRouteSwitchEnd (string p0, long p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onAudioRouteSwitchStart' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register ("onAudioRouteSwitchStart", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_Handler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnAudioRouteSwitchStart (string p0, string p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onConnectDeviceRes' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
			[Register ("onConnectDeviceRes", "(ILjava/lang/String;Z)V", "GetOnConnectDeviceRes_ILjava_lang_String_ZHandler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnConnectDeviceRes (int p0, string p1, bool p2);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onDeviceChangabledUpdate' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("onDeviceChangabledUpdate", "(Z)V", "GetOnDeviceChangabledUpdate_ZHandler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnDeviceChangabledUpdate (bool p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onDeviceListUpdate' and count(parameter)=4 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
			[Register ("onDeviceListUpdate", "([Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetOnDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnDeviceListUpdate (string[] p0, string p1, string p2, string p3);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onGetConnectedDeviceRes' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
			[Register ("onGetConnectedDeviceRes", "(ILjava/lang/String;)V", "GetOnGetConnectedDeviceRes_ILjava_lang_String_Handler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnGetConnectedDeviceRes (int p0, string p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onGetConnectingDeviceRes' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
			[Register ("onGetConnectingDeviceRes", "(ILjava/lang/String;)V", "GetOnGetConnectingDeviceRes_ILjava_lang_String_Handler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnGetConnectingDeviceRes (int p0, string p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onGetDeviceListRes' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
			[Register ("onGetDeviceListRes", "(I[Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetOnGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnGetDeviceListRes (int p0, string[] p1, string p2, string p3, string p4);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onGetStreamTypeRes' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
			[Register ("onGetStreamTypeRes", "(II)V", "GetOnGetStreamTypeRes_IIHandler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnGetStreamTypeRes (int p0, int p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onIsDeviceChangabledRes' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
			[Register ("onIsDeviceChangabledRes", "(IZ)V", "GetOnIsDeviceChangabledRes_IZHandler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnIsDeviceChangabledRes (int p0, bool p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onRingCompletion' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
			[Register ("onRingCompletion", "(ILjava/lang/String;)V", "GetOnRingCompletion_ILjava_lang_String_Handler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnRingCompletion (int p0, string p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onServiceStateUpdate' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("onServiceStateUpdate", "(Z)V", "GetOnServiceStateUpdate_ZHandler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnServiceStateUpdate (bool p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onStreamTypeUpdate' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onStreamTypeUpdate", "(I)V", "GetOnStreamTypeUpdate_IHandler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnStreamTypeUpdate (int p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='TraeAudioSession']/interface[@name='TraeAudioSession.ITraeAudioCallback']/method[@name='onVoicecallPreprocessRes' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onVoicecallPreprocessRes", "(I)V", "GetOnVoicecallPreprocessRes_IHandler:Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession/ITraeAudioCallbackInvoker, TRTCAndroidLibrary")]
			void OnVoicecallPreprocessRes (int p0);
		}

		/// <summary>
		/// Wrapper the runtime builds when a Java object implementing the nested callback interface
		/// reaches managed code without a managed peer, as named in the interface's Register
		/// attribute. DoNotGenerateAcw means no Java class is produced for it. Its handler methods
		/// are also the ones the interface methods' Register attributes point to for managed
		/// implementers.
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/rtmp/sharp/jni/TraeAudioSession$ITraeAudioCallback", DoNotGenerateAcw=true)]
		internal class ITraeAudioCallbackInvoker : global::Java.Lang.Object, global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback {
			/// <summary>
			/// Class reference of the callback interface itself, from this invoker's _members; only
			/// Validate uses it.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the invoker's own table, keyed by the interface's JNI name rather than the
			/// session class's.
			/// </summary>
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// Unlike the session class, this returns the instance field class_ref, the concrete
			/// Java class of the wrapped object set in the constructor.
			/// </summary>
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get {
					return class_ref;
				}
			}

			/// <summary>
			/// The managed type registered with the invoker's _members, which is
			/// ITraeAudioCallbackInvoker.
			/// </summary>
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			/// <summary>
			/// Global reference to the wrapped object's runtime class; this invoker owns it,
			/// resolves every method ID against it, and frees it in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Hides the inherited GetObject so callers get the interface type directly; it returns
			/// an existing peer if there is one, or a new wrapper otherwise.
			/// </summary>
			public static new ITraeAudioCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base-constructor argument list, before any invoker state exists, so
			/// a handle whose object does not implement the interface throws InvalidCastException
			/// naming both types and no wrapper is created.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.tencent.rtmp.sharp.jni.TraeAudioSession.ITraeAudioCallback"));
				return handle;
			}

			/// <summary>
			/// Deletes the class reference once and zeroes it, so a second Dispose skips the
			/// delete; the base then releases the object reference itself.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate has already confirmed the interface, so the constructor only has to capture
			/// the object's class.
			/// </summary>
			public ITraeAudioCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current
				// native frame.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				// Promoting it to a global reference lets later callback calls, from other frames
				// or threads, still use it.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local reference is freed straight away because the global reference now
				// keeps the class.
				JNIEnv.DeleteLocalRef (local_ref);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate used when a managed class implementing the interface is registered
			/// with Java for onAudioRouteSwitchEnd.
			/// </summary>
			static Delegate cb_onAudioRouteSwitchEnd_Ljava_lang_String_J;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, object, long) with no result.
			/// </summary>
			static Delegate GetOnAudioRouteSwitchEnd_Ljava_lang_String_JHandler ()
			{
				if (cb_onAudioRouteSwitchEnd_Ljava_lang_String_J == null)
					cb_onAudioRouteSwitchEnd_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_V) n_OnAudioRouteSwitchEnd_Ljava_lang_String_J);
				return cb_onAudioRouteSwitchEnd_Ljava_lang_String_J;
			}

			/// <summary>
			/// The receiver is looked up as the interface, so any managed implementer is called,
			/// not only this invoker.
			/// </summary>
			static void n_OnAudioRouteSwitchEnd_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The string becomes a managed copy without taking ownership; the long arrives by
				// value.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnAudioRouteSwitchEnd (p0, p1);
			}

			/// <summary>
			/// Per-instance method ID cache, zero until the first call; IDs depend on the wrapped
			/// object's class, so they are not shared statically.
			/// </summary>
			IntPtr id_onAudioRouteSwitchEnd_Ljava_lang_String_J;
			public unsafe void OnAudioRouteSwitchEnd (string p0, long p1)
			{
				// Resolved against class_ref, the object's own class, by name and signature
				// (Ljava/lang/String;J)V.
				if (id_onAudioRouteSwitchEnd_Ljava_lang_String_J == IntPtr.Zero)
					id_onAudioRouteSwitchEnd_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "onAudioRouteSwitchEnd", "(Ljava/lang/String;J)V");
				// A per-call Java string; a null managed string gives a null Java reference.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// CallVoidMethod is a virtual call, so the Java implementation of the callback
				// runs.
				JNIEnv.CallVoidMethod (Handle, id_onAudioRouteSwitchEnd_Ljava_lang_String_J, __args);
				// Deletes the per-call string once Java returns.
				JNIEnv.DeleteLocalRef (native_p0);
			}
#pragma warning disable 0169
			/// <summary>
			/// Handler delegate for onAudioRouteSwitchStart, used when a managed implementer is
			/// registered.
			/// </summary>
			static Delegate cb_onAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the delegate shaped (env, this, object, object) with no result.
			/// </summary>
			static Delegate GetOnAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_onAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_onAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_);
				return cb_onAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Converts both Java strings before calling the managed implementer.
			/// </summary>
			static void n_OnAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnAudioRouteSwitchStart (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID cache for onAudioRouteSwitchStart.
			/// </summary>
			IntPtr id_onAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_;
			public unsafe void OnAudioRouteSwitchStart (string p0, string p1)
			{
				// Looked up once per invoker against the wrapped object's class.
				if (id_onAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_onAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onAudioRouteSwitchStart", "(Ljava/lang/String;Ljava/lang/String;)V");
				// Two per-call strings, one for each argument; both are deleted after the call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod (Handle, id_onAudioRouteSwitchStart_Ljava_lang_String_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onConnectDeviceRes(int, String, boolean).
			/// </summary>
			static Delegate cb_onConnectDeviceRes_ILjava_lang_String_Z;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, int, object, bool).
			/// </summary>
			static Delegate GetOnConnectDeviceRes_ILjava_lang_String_ZHandler ()
			{
				if (cb_onConnectDeviceRes_ILjava_lang_String_Z == null)
					cb_onConnectDeviceRes_ILjava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILZ_V) n_OnConnectDeviceRes_ILjava_lang_String_Z);
				return cb_onConnectDeviceRes_ILjava_lang_String_Z;
			}

			/// <summary>
			/// Only the string needs converting; the int and bool pass through.
			/// </summary>
			static void n_OnConnectDeviceRes_ILjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnConnectDeviceRes (p0, p1, p2);
			}

			/// <summary>
			/// Per-instance method ID cache for onConnectDeviceRes.
			/// </summary>
			IntPtr id_onConnectDeviceRes_ILjava_lang_String_Z;
			public unsafe void OnConnectDeviceRes (int p0, string p1, bool p2)
			{
				// Resolved by name and signature (ILjava/lang/String;Z)V on the object's class.
				if (id_onConnectDeviceRes_ILjava_lang_String_Z == IntPtr.Zero)
					id_onConnectDeviceRes_ILjava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "onConnectDeviceRes", "(ILjava/lang/String;Z)V");
				// The string argument is the only one that needs a local reference.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				// Three slots ordered int, string, bool, matching the signature.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				JNIEnv.CallVoidMethod (Handle, id_onConnectDeviceRes_ILjava_lang_String_Z, __args);
				JNIEnv.DeleteLocalRef (native_p1);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onDeviceChangabledUpdate(boolean).
			/// </summary>
			static Delegate cb_onDeviceChangabledUpdate_Z;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, bool).
			/// </summary>
			static Delegate GetOnDeviceChangabledUpdate_ZHandler ()
			{
				if (cb_onDeviceChangabledUpdate_Z == null)
					cb_onDeviceChangabledUpdate_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnDeviceChangabledUpdate_Z);
				return cb_onDeviceChangabledUpdate_Z;
			}

			/// <summary>
			/// The bool passes straight to the managed implementer.
			/// </summary>
			static void n_OnDeviceChangabledUpdate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnDeviceChangabledUpdate (p0);
			}

			/// <summary>
			/// Per-instance method ID cache for onDeviceChangabledUpdate.
			/// </summary>
			IntPtr id_onDeviceChangabledUpdate_Z;
			public unsafe void OnDeviceChangabledUpdate (bool p0)
			{
				// Resolved once against the wrapped object's class with signature (Z)V.
				if (id_onDeviceChangabledUpdate_Z == IntPtr.Zero)
					id_onDeviceChangabledUpdate_Z = JNIEnv.GetMethodID (class_ref, "onDeviceChangabledUpdate", "(Z)V");
				// A single bool slot; nothing is allocated, so there is nothing to free.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onDeviceChangabledUpdate_Z, __args);
			}
#pragma warning disable 0169
			/// <summary>
			/// Handler delegate for onDeviceListUpdate, whose first parameter is a Java String
			/// array.
			/// </summary>
			static Delegate cb_onDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the delegate shaped (env, this, object × 4).
			/// </summary>
			static Delegate GetOnDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_onDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_onDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_OnDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
				return cb_onDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Java's onDeviceListUpdate on a managed implementer arrives here with an array and
			/// three strings.
			/// </summary>
			static void n_OnDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// GetArray copies the Java String[] into a new managed array; a null reference
				// gives null.
				string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
				string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
				// The implementer may change elements of p0.
				__this.OnDeviceListUpdate (p0, p1, p2, p3);
				// Copying the managed array back into the Java array makes any element changes
				// visible to the Java caller; a null array is skipped.
				if (p0 != null)
					JNIEnv.CopyArray (p0, native_p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID cache for onDeviceListUpdate.
			/// </summary>
			IntPtr id_onDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
			public unsafe void OnDeviceListUpdate (string[] p0, string p1, string p2, string p3)
			{
				// Resolved against the wrapped object's class with the array-first signature.
				if (id_onDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_onDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onDeviceListUpdate", "([Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
				// NewArray builds a new Java array holding copies of the managed elements, or zero
				// for a null array.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				IntPtr native_p2 = JNIEnv.NewString (p2);
				IntPtr native_p3 = JNIEnv.NewString (p3);
				// Four slots: array, then three strings, in signature order.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (native_p3);
				JNIEnv.CallVoidMethod (Handle, id_onDeviceListUpdate_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
				// After the call, the Java array's contents are copied back into the caller's
				// managed array so changes made by the Java implementation show up there; the
				// array reference is freed only in this branch because a null array produced none.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// The three per-call strings are freed whatever the array was.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onGetConnectedDeviceRes(int, String).
			/// </summary>
			static Delegate cb_onGetConnectedDeviceRes_ILjava_lang_String_;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, int, object).
			/// </summary>
			static Delegate GetOnGetConnectedDeviceRes_ILjava_lang_String_Handler ()
			{
				if (cb_onGetConnectedDeviceRes_ILjava_lang_String_ == null)
					cb_onGetConnectedDeviceRes_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnGetConnectedDeviceRes_ILjava_lang_String_);
				return cb_onGetConnectedDeviceRes_ILjava_lang_String_;
			}

			/// <summary>
			/// Converts the string and passes the int unchanged to the managed implementer.
			/// </summary>
			static void n_OnGetConnectedDeviceRes_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnGetConnectedDeviceRes (p0, p1);
			}

			/// <summary>
			/// Per-instance method ID cache for onGetConnectedDeviceRes.
			/// </summary>
			IntPtr id_onGetConnectedDeviceRes_ILjava_lang_String_;
			public unsafe void OnGetConnectedDeviceRes (int p0, string p1)
			{
				// Resolved once against the wrapped object's class.
				if (id_onGetConnectedDeviceRes_ILjava_lang_String_ == IntPtr.Zero)
					id_onGetConnectedDeviceRes_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onGetConnectedDeviceRes", "(ILjava/lang/String;)V");
				// The string gets a per-call local reference that is deleted after the call.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod (Handle, id_onGetConnectedDeviceRes_ILjava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p1);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onGetConnectingDeviceRes(int, String).
			/// </summary>
			static Delegate cb_onGetConnectingDeviceRes_ILjava_lang_String_;
#pragma warning restore 0649

			/// <summary>
			/// Same native shape as onGetConnectedDeviceRes, so it reuses the _JniMarshal_PPIL_V
			/// delegate type.
			/// </summary>
			static Delegate GetOnGetConnectingDeviceRes_ILjava_lang_String_Handler ()
			{
				if (cb_onGetConnectingDeviceRes_ILjava_lang_String_ == null)
					cb_onGetConnectingDeviceRes_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnGetConnectingDeviceRes_ILjava_lang_String_);
				return cb_onGetConnectingDeviceRes_ILjava_lang_String_;
			}

			/// <summary>
			/// Converts the string and forwards both arguments to the managed implementer.
			/// </summary>
			static void n_OnGetConnectingDeviceRes_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnGetConnectingDeviceRes (p0, p1);
			}

			/// <summary>
			/// Per-instance method ID cache for onGetConnectingDeviceRes.
			/// </summary>
			IntPtr id_onGetConnectingDeviceRes_ILjava_lang_String_;
			public unsafe void OnGetConnectingDeviceRes (int p0, string p1)
			{
				// Looked up once per invoker with signature (ILjava/lang/String;)V.
				if (id_onGetConnectingDeviceRes_ILjava_lang_String_ == IntPtr.Zero)
					id_onGetConnectingDeviceRes_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onGetConnectingDeviceRes", "(ILjava/lang/String;)V");
				// A per-call string, freed once Java returns.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod (Handle, id_onGetConnectingDeviceRes_ILjava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p1);
			}
#pragma warning disable 0169
			/// <summary>
			/// Handler delegate for onGetDeviceListRes, where the String array is the second
			/// parameter.
			/// </summary>
			static Delegate cb_onGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the delegate shaped (env, this, int, object × 4).
			/// </summary>
			static Delegate GetOnGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_onGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_onGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLLL_V) n_OnGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
				return cb_onGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Java's onGetDeviceListRes on a managed implementer arrives here; the int comes first
			/// and the array second.
			/// </summary>
			static void n_OnGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the Java String[] into a new managed array, or null for a null reference.
				string[] p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
				string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
				string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
				string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
				__this.OnGetDeviceListRes (p0, p1, p2, p3, p4);
				// Writes any element changes made by the implementer back to the Java array; a
				// null array is skipped.
				if (p1 != null)
					JNIEnv.CopyArray (p1, native_p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID cache for onGetDeviceListRes.
			/// </summary>
			IntPtr id_onGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
			public unsafe void OnGetDeviceListRes (int p0, string[] p1, string p2, string p3, string p4)
			{
				// Resolved against the wrapped object's class with the int-then-array signature.
				if (id_onGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_onGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onGetDeviceListRes", "(I[Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
				// New Java array copy of p1, or zero when p1 is null.
				IntPtr native_p1 = JNIEnv.NewArray (p1);
				IntPtr native_p2 = JNIEnv.NewString (p2);
				IntPtr native_p3 = JNIEnv.NewString (p3);
				IntPtr native_p4 = JNIEnv.NewString (p4);
				// Five slots: int, array, then three strings, in signature order.
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (native_p4);
				JNIEnv.CallVoidMethod (Handle, id_onGetDeviceListRes_IarrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
				// Copies the Java array back into p1 after the call and frees it only when one was
				// created.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// The three per-call strings are always freed.
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onGetStreamTypeRes(int, int).
			/// </summary>
			static Delegate cb_onGetStreamTypeRes_II;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, int, int) with no result.
			/// </summary>
			static Delegate GetOnGetStreamTypeRes_IIHandler ()
			{
				if (cb_onGetStreamTypeRes_II == null)
					cb_onGetStreamTypeRes_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_OnGetStreamTypeRes_II);
				return cb_onGetStreamTypeRes_II;
			}

			/// <summary>
			/// Both ints pass straight to the managed implementer.
			/// </summary>
			static void n_OnGetStreamTypeRes_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnGetStreamTypeRes (p0, p1);
			}

			/// <summary>
			/// Per-instance method ID cache for onGetStreamTypeRes.
			/// </summary>
			IntPtr id_onGetStreamTypeRes_II;
			public unsafe void OnGetStreamTypeRes (int p0, int p1)
			{
				// Resolved once with signature (II)V on the object's class.
				if (id_onGetStreamTypeRes_II == IntPtr.Zero)
					id_onGetStreamTypeRes_II = JNIEnv.GetMethodID (class_ref, "onGetStreamTypeRes", "(II)V");
				// Two int slots; nothing is allocated, so nothing is freed.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onGetStreamTypeRes_II, __args);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onIsDeviceChangabledRes(int, boolean).
			/// </summary>
			static Delegate cb_onIsDeviceChangabledRes_IZ;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, int, bool).
			/// </summary>
			static Delegate GetOnIsDeviceChangabledRes_IZHandler ()
			{
				if (cb_onIsDeviceChangabledRes_IZ == null)
					cb_onIsDeviceChangabledRes_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_V) n_OnIsDeviceChangabledRes_IZ);
				return cb_onIsDeviceChangabledRes_IZ;
			}

			/// <summary>
			/// The int and bool pass through unchanged.
			/// </summary>
			static void n_OnIsDeviceChangabledRes_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnIsDeviceChangabledRes (p0, p1);
			}

			/// <summary>
			/// Per-instance method ID cache for onIsDeviceChangabledRes.
			/// </summary>
			IntPtr id_onIsDeviceChangabledRes_IZ;
			public unsafe void OnIsDeviceChangabledRes (int p0, bool p1)
			{
				// Resolved once with signature (IZ)V.
				if (id_onIsDeviceChangabledRes_IZ == IntPtr.Zero)
					id_onIsDeviceChangabledRes_IZ = JNIEnv.GetMethodID (class_ref, "onIsDeviceChangabledRes", "(IZ)V");
				// Two value slots, int then bool.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onIsDeviceChangabledRes_IZ, __args);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onRingCompletion(int, String).
			/// </summary>
			static Delegate cb_onRingCompletion_ILjava_lang_String_;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, int, object).
			/// </summary>
			static Delegate GetOnRingCompletion_ILjava_lang_String_Handler ()
			{
				if (cb_onRingCompletion_ILjava_lang_String_ == null)
					cb_onRingCompletion_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnRingCompletion_ILjava_lang_String_);
				return cb_onRingCompletion_ILjava_lang_String_;
			}

			/// <summary>
			/// Converts the string, then calls the managed implementer's OnRingCompletion.
			/// </summary>
			static void n_OnRingCompletion_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnRingCompletion (p0, p1);
			}

			/// <summary>
			/// Per-instance method ID cache for onRingCompletion.
			/// </summary>
			IntPtr id_onRingCompletion_ILjava_lang_String_;
			public unsafe void OnRingCompletion (int p0, string p1)
			{
				// Resolved once against the wrapped object's class.
				if (id_onRingCompletion_ILjava_lang_String_ == IntPtr.Zero)
					id_onRingCompletion_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRingCompletion", "(ILjava/lang/String;)V");
				// Per-call string, freed after the Java call returns.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod (Handle, id_onRingCompletion_ILjava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p1);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onServiceStateUpdate(boolean).
			/// </summary>
			static Delegate cb_onServiceStateUpdate_Z;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, bool).
			/// </summary>
			static Delegate GetOnServiceStateUpdate_ZHandler ()
			{
				if (cb_onServiceStateUpdate_Z == null)
					cb_onServiceStateUpdate_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnServiceStateUpdate_Z);
				return cb_onServiceStateUpdate_Z;
			}

			/// <summary>
			/// Passes the bool to the managed implementer.
			/// </summary>
			static void n_OnServiceStateUpdate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnServiceStateUpdate (p0);
			}

			/// <summary>
			/// Per-instance method ID cache for onServiceStateUpdate.
			/// </summary>
			IntPtr id_onServiceStateUpdate_Z;
			public unsafe void OnServiceStateUpdate (bool p0)
			{
				// Resolved once with signature (Z)V.
				if (id_onServiceStateUpdate_Z == IntPtr.Zero)
					id_onServiceStateUpdate_Z = JNIEnv.GetMethodID (class_ref, "onServiceStateUpdate", "(Z)V");
				// A single bool slot; no references to free.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onServiceStateUpdate_Z, __args);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onStreamTypeUpdate(int).
			/// </summary>
			static Delegate cb_onStreamTypeUpdate_I;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, int).
			/// </summary>
			static Delegate GetOnStreamTypeUpdate_IHandler ()
			{
				if (cb_onStreamTypeUpdate_I == null)
					cb_onStreamTypeUpdate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnStreamTypeUpdate_I);
				return cb_onStreamTypeUpdate_I;
			}

			/// <summary>
			/// Passes the int to the managed implementer.
			/// </summary>
			static void n_OnStreamTypeUpdate_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnStreamTypeUpdate (p0);
			}

			/// <summary>
			/// Per-instance method ID cache for onStreamTypeUpdate.
			/// </summary>
			IntPtr id_onStreamTypeUpdate_I;
			public unsafe void OnStreamTypeUpdate (int p0)
			{
				// Resolved once with signature (I)V.
				if (id_onStreamTypeUpdate_I == IntPtr.Zero)
					id_onStreamTypeUpdate_I = JNIEnv.GetMethodID (class_ref, "onStreamTypeUpdate", "(I)V");
				// A single int slot; no references to free.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onStreamTypeUpdate_I, __args);
			}

#pragma warning disable 0649
			/// <summary>
			/// Handler delegate for onVoicecallPreprocessRes(int).
			/// </summary>
			static Delegate cb_onVoicecallPreprocessRes_I;
#pragma warning restore 0649

			/// <summary>
			/// Lazily creates the delegate shaped (env, this, int).
			/// </summary>
			static Delegate GetOnVoicecallPreprocessRes_IHandler ()
			{
				if (cb_onVoicecallPreprocessRes_I == null)
					cb_onVoicecallPreprocessRes_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnVoicecallPreprocessRes_I);
				return cb_onVoicecallPreprocessRes_I;
			}

			/// <summary>
			/// Passes the int to the managed implementer.
			/// </summary>
			static void n_OnVoicecallPreprocessRes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.TraeAudioSession.ITraeAudioCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnVoicecallPreprocessRes (p0);
			}

			/// <summary>
			/// Per-instance method ID cache for onVoicecallPreprocessRes.
			/// </summary>
			IntPtr id_onVoicecallPreprocessRes_I;
			public unsafe void OnVoicecallPreprocessRes (int p0)
			{
				// Resolved once with signature (I)V.
				if (id_onVoicecallPreprocessRes_I == IntPtr.Zero)
					id_onVoicecallPreprocessRes_I = JNIEnv.GetMethodID (class_ref, "onVoicecallPreprocessRes", "(I)V");
				// A single int slot; the call is virtual, so the Java implementation's method
				// runs.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onVoicecallPreprocessRes_I, __args);
			}
#pragma warning disable 0169
			/// <summary>
			/// Invoker's own table, keyed by the interface's JNI name; it supplies java_class_ref
			/// for Validate and the ThresholdType, while the method IDs above come from each
			/// instance's class_ref instead.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/rtmp/sharp/jni/TraeAudioSession$ITraeAudioCallback", typeof (ITraeAudioCallbackInvoker));
#pragma warning restore 0169
		}
	}
}
