/*
 * Exposes a Java configuration class to managed code by forwarding calls across JNI. Each public
 * setter packs its one argument into a single JNI argument slot and calls the Java method of the
 * same name through the shared static _members descriptor. Each n_ callback runs the other way,
 * turning a call that arrives from Java into a call on the managed peer, so managed subclasses can
 * override the setters. The matching Get…Handler method creates that callback delegate on first
 * request. MHeaders reads and writes the Java field mHeaders directly, without calling a Java
 * method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Rtmp {
	/// <summary>
	/// DoNotGenerateAcw=true means no Java wrapper class is emitted for this type, so it binds to
	/// the Java class already named in the attribute.
	/// </summary>
	[global::Android.Runtime.Register ("com/tencent/rtmp/TXLivePlayConfig", DoNotGenerateAcw=true)]
	public class TXLivePlayConfig : global::Java.Lang.Object {
		/// <summary>
		/// Binds to the Java instance field mHeaders rather than to a method, so each get reads the
		/// field's current value from the Java object.
		/// </summary>
		[global::Android.Runtime.Register ("mHeaders")]
		protected global::System.Collections.IDictionary MHeaders {
			get {
				// GetObjectValue returns a new local reference; TransferLocalRef hands it to the
				// returned dictionary wrapper, which is why no DeleteLocalRef follows here.
				return global::Android.Runtime.JavaDictionary.FromJniHandle (_members.InstanceFields.GetObjectValue ("mHeaders.Ljava/util/Map;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}

			set {
				// Turns the managed dictionary into a local JNI reference that can be stored in
				// the Java field.
				var __dest = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (value);
				try {
					// The key is the field name plus its JNI type descriptor; both must match the
					// Java field or the lookup fails.
					_members.InstanceFields.SetValue ("mHeaders.Ljava/util/Map;", this, new global::Java.Interop.JniObjectReference (__dest));
				} finally {
					// Once the Java field holds the map, the local reference is no longer needed;
					// the finally block releases it even if SetValue throws.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__dest);
				}
			}
		}

		/// <summary>
		/// Raw JNI handle of the bound Java class, taken from the same _members descriptor that all
		/// other members use.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// An explicit static constructor, even an empty one, means the static field initializers,
		/// including _members, run on first use of the type rather than at a time the runtime
		/// chooses.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Explicit static constructor is used to control when the type is initialized")]
		static TXLivePlayConfig ()
		{
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the class's own _members makes the base class resolve fields and methods
			// against this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Class handle the runtime compares against when choosing how to dispatch calls on
			// instances of this type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Managed counterpart of ThresholdClass; both read from _members so they name the same
			// class.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// wrapper takes over the given reference.
		/// </summary>
		protected TXLivePlayConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Single static descriptor shared by every instance; all lookups below use
		/// "name.signature" keys against it, so a key must match the Java member exactly.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/rtmp/TXLivePlayConfig", typeof (TXLivePlayConfig));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/constructor[@name='TXLivePlayConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TXLivePlayConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached, so creating another one
			// would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass be created as its own Java type rather
				// than as the base class.
				JniObjectReference __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// SetHandle takes ownership of the local reference before FinishCreateInstance
				// runs, so the managed peer is already bound when construction completes.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same "()V" signature used to start it; the two
				// calls must stay paired and in this order.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback for enableAEC; it stays null until the handler method first runs.
		/// </summary>
		static Delegate cb_enableAEC_Z;
#pragma warning disable 0169
		/// <summary>
		/// The name of this method appears in the Register attribute on EnableAEC; the runtime
		/// calls it to get the delegate it binds to the Java method.
		/// </summary>
		static Delegate GetEnableAEC_ZHandler ()
		{
			// Creates the delegate only when the field is null, so later calls reuse the one
			// already stored.
			if (cb_enableAEC_Z == null)
				cb_enableAEC_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableAEC_Z);
			return cb_enableAEC_Z;
		}

		/// <summary>
		/// Entry point for calls that arrive from Java: jnienv and native__this come first, then
		/// the Java boolean as p0.
		/// </summary>
		static void n_EnableAEC_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// DoNotTransfer because the caller still owns native__this; GetObject finds or wraps
			// the managed peer for it.
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so a managed subclass's override of EnableAEC receives the call.
			__this.EnableAEC (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='enableAEC' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("enableAEC", "(Z)V", "GetEnableAEC_ZHandler")]
		public virtual unsafe void EnableAEC (bool p0)
		{
			// The same one-argument pattern is repeated by every setter below; only the value type
			// and the "name.signature" key change.
			try {
				// One slot on the stack is enough because the Java signature takes exactly one
				// argument; it is freed when the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// "(Z)V" is the JNI signature for one boolean parameter and a void return.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("enableAEC.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Same lazy caching as for enableAEC, keyed to setAutoAdjustCacheTime.
		/// </summary>
		static Delegate cb_setAutoAdjustCacheTime_Z;
#pragma warning disable 0169
		static Delegate GetSetAutoAdjustCacheTime_ZHandler ()
		{
			if (cb_setAutoAdjustCacheTime_Z == null)
				cb_setAutoAdjustCacheTime_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetAutoAdjustCacheTime_Z);
			return cb_setAutoAdjustCacheTime_Z;
		}

		static void n_SetAutoAdjustCacheTime_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands the boolean to the managed virtual method, so an override runs instead of the
			// Java body.
			__this.SetAutoAdjustCacheTime (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setAutoAdjustCacheTime' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setAutoAdjustCacheTime", "(Z)V", "GetSetAutoAdjustCacheTime_ZHandler")]
		public virtual unsafe void SetAutoAdjustCacheTime (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The boolean goes to Java unchanged; any effect it has is decided on the Java
				// side.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAutoAdjustCacheTime.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the string setter; its delegate type takes an object reference (L)
		/// instead of a primitive.
		/// </summary>
		static Delegate cb_setCacheFolderPath_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCacheFolderPath_Ljava_lang_String_Handler ()
		{
			if (cb_setCacheFolderPath_Ljava_lang_String_ == null)
				cb_setCacheFolderPath_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCacheFolderPath_Ljava_lang_String_);
			return cb_setCacheFolderPath_Ljava_lang_String_;
		}

		static void n_SetCacheFolderPath_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string into a managed string; DoNotTransfer leaves the reference
			// with the Java caller, who releases it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCacheFolderPath (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setCacheFolderPath' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setCacheFolderPath", "(Ljava/lang/String;)V", "GetSetCacheFolderPath_Ljava_lang_String_Handler")]
		public virtual unsafe void SetCacheFolderPath (string p0)
		{
			// Creates a Java string as a local reference; it must outlive the call and is released
			// in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// For object parameters the slot holds the JNI reference rather than the value
				// itself.
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCacheFolderPath.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees the local reference even if the Java call throws; without this, repeated
				// calls could exhaust the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_setCacheTime_F;
#pragma warning disable 0169
		/// <summary>
		/// The float variant uses a delegate whose last parameter is a float (F), matching "(F)V".
		/// </summary>
		static Delegate GetSetCacheTime_FHandler ()
		{
			if (cb_setCacheTime_F == null)
				cb_setCacheTime_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetCacheTime_F);
			return cb_setCacheTime_F;
		}

		static void n_SetCacheTime_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// p0 arrives as a Java float and is forwarded without conversion or range checking.
			__this.SetCacheTime (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setCacheTime' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("setCacheTime", "(F)V", "GetSetCacheTime_FHandler")]
		public virtual unsafe void SetCacheTime (float p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The float is passed as given; negative, zero or NaN values reach the Java method
				// unchanged.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCacheTime.(F)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setConnectRetryCount_I;
#pragma warning disable 0169
		/// <summary>
		/// Int variant: the delegate's last parameter is a 32-bit int, matching "(I)V".
		/// </summary>
		static Delegate GetSetConnectRetryCount_IHandler ()
		{
			if (cb_setConnectRetryCount_I == null)
				cb_setConnectRetryCount_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetConnectRetryCount_I);
			return cb_setConnectRetryCount_I;
		}

		static void n_SetConnectRetryCount_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the Java int unchanged to the managed virtual method.
			__this.SetConnectRetryCount (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setConnectRetryCount' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setConnectRetryCount", "(I)V", "GetSetConnectRetryCount_IHandler")]
		public virtual unsafe void SetConnectRetryCount (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// No range check on this side; zero or negative counts reach Java as given.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setConnectRetryCount.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setConnectRetryInterval_I;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy creation as the other handlers, here for setConnectRetryInterval.
		/// </summary>
		static Delegate GetSetConnectRetryInterval_IHandler ()
		{
			if (cb_setConnectRetryInterval_I == null)
				cb_setConnectRetryInterval_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetConnectRetryInterval_I);
			return cb_setConnectRetryInterval_I;
		}

		static void n_SetConnectRetryInterval_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetConnectRetryInterval (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setConnectRetryInterval' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setConnectRetryInterval", "(I)V", "GetSetConnectRetryInterval_IHandler")]
		public virtual unsafe void SetConnectRetryInterval (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The int is passed unchanged; its unit and valid range are set by the Java
				// method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setConnectRetryInterval.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setEnableMessage_Z;
#pragma warning disable 0169
		static Delegate GetSetEnableMessage_ZHandler ()
		{
			if (cb_setEnableMessage_Z == null)
				cb_setEnableMessage_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetEnableMessage_Z);
			// Returns the cached delegate, which is built once by the null check above.
			return cb_setEnableMessage_Z;
		}

		static void n_SetEnableMessage_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so an overriding subclass sees the boolean first.
			__this.SetEnableMessage (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setEnableMessage' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setEnableMessage", "(Z)V", "GetSetEnableMessage_ZHandler")]
		public virtual unsafe void SetEnableMessage (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Boolean forwarded under the key "setEnableMessage.(Z)V"; a mismatch with the
				// Java method would fail the lookup.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setEnableMessage.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setEnableMetaData_Z;
#pragma warning disable 0169
		static Delegate GetSetEnableMetaData_ZHandler ()
		{
			if (cb_setEnableMetaData_Z == null)
				cb_setEnableMetaData_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetEnableMetaData_Z);
			return cb_setEnableMetaData_Z;
		}

		static void n_SetEnableMetaData_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// The peer lookup is the same as in the other callbacks; only the target method
			// differs.
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetEnableMetaData (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setEnableMetaData' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setEnableMetaData", "(Z)V", "GetSetEnableMetaData_ZHandler")]
		public virtual unsafe void SetEnableMetaData (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Forwards the boolean to the Java method setEnableMetaData.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setEnableMetaData.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setEnableNearestIP_Z;
#pragma warning disable 0169
		static Delegate GetSetEnableNearestIP_ZHandler ()
		{
			if (cb_setEnableNearestIP_Z == null)
				cb_setEnableNearestIP_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetEnableNearestIP_Z);
			return cb_setEnableNearestIP_Z;
		}

		static void n_SetEnableNearestIP_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes the Java call into the managed SetEnableNearestIP override, if there is one.
			__this.SetEnableNearestIP (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setEnableNearestIP' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setEnableNearestIP", "(Z)V", "GetSetEnableNearestIP_ZHandler")]
		public virtual unsafe void SetEnableNearestIP (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The boolean is passed to the Java method with no check or conversion in between.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setEnableNearestIP.(Z)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setFlvSessionKey_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetFlvSessionKey_Ljava_lang_String_Handler ()
		{
			if (cb_setFlvSessionKey_Ljava_lang_String_ == null)
				cb_setFlvSessionKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFlvSessionKey_Ljava_lang_String_);
			return cb_setFlvSessionKey_Ljava_lang_String_;
		}

		static void n_SetFlvSessionKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Java string becomes a managed string before the managed override runs.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFlvSessionKey (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setFlvSessionKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setFlvSessionKey", "(Ljava/lang/String;)V", "GetSetFlvSessionKey_Ljava_lang_String_Handler")]
		public virtual unsafe void SetFlvSessionKey (string p0)
		{
			// As in SetCacheFolderPath, the Java string is a local reference that the finally
			// block below releases.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setFlvSessionKey.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Releases the string reference whether or not the Java call succeeded.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Callback cache for setHeaders, whose argument is a java.util.Map of strings to strings.
		/// </summary>
		static Delegate cb_setHeaders_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetSetHeaders_Ljava_util_Map_Handler ()
		{
			if (cb_setHeaders_Ljava_util_Map_ == null)
				cb_setHeaders_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetHeaders_Ljava_util_Map_);
			return cb_setHeaders_Ljava_util_Map_;
		}

		static void n_SetHeaders_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java map as a string-to-string dictionary without taking over its
			// reference.
			global::System.Collections.Generic.IDictionary<string, string> p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetHeaders (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setHeaders' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("setHeaders", "(Ljava/util/Map;)V", "GetSetHeaders_Ljava_util_Map_Handler")]
		public virtual unsafe void SetHeaders (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Gives a local reference to a Java map for the managed dictionary; the generic form
			// matches the String-to-String signature.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The Java signature names only java.util.Map; the string key and value types are
				// not part of the JNI descriptor.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setHeaders.(Ljava/util/Map;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p0 reachable until after the Java call, so it is not collected while
				// native_p0 is still in use.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_setMaxAutoAdjustCacheTime_F;
#pragma warning disable 0169
		static Delegate GetSetMaxAutoAdjustCacheTime_FHandler ()
		{
			if (cb_setMaxAutoAdjustCacheTime_F == null)
				cb_setMaxAutoAdjustCacheTime_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetMaxAutoAdjustCacheTime_F);
			// Returns the float handler, creating it on first request.
			return cb_setMaxAutoAdjustCacheTime_F;
		}

		static void n_SetMaxAutoAdjustCacheTime_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMaxAutoAdjustCacheTime (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setMaxAutoAdjustCacheTime' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("setMaxAutoAdjustCacheTime", "(F)V", "GetSetMaxAutoAdjustCacheTime_FHandler")]
		public virtual unsafe void SetMaxAutoAdjustCacheTime (float p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The upper bound is forwarded as given; nothing here checks it against the value
				// passed to SetMinAutoAdjustCacheTime.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMaxAutoAdjustCacheTime.(F)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setMaxCacheItems_I;
#pragma warning disable 0169
		static Delegate GetSetMaxCacheItems_IHandler ()
		{
			if (cb_setMaxCacheItems_I == null)
				cb_setMaxCacheItems_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMaxCacheItems_I);
			return cb_setMaxCacheItems_I;
		}

		static void n_SetMaxCacheItems_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the Java int to the managed virtual method.
			__this.SetMaxCacheItems (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setMaxCacheItems' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setMaxCacheItems", "(I)V", "GetSetMaxCacheItems_IHandler")]
		public virtual unsafe void SetMaxCacheItems (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The int reaches Java unchanged, including zero and negative values.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMaxCacheItems.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setMinAutoAdjustCacheTime_F;
#pragma warning disable 0169
		static Delegate GetSetMinAutoAdjustCacheTime_FHandler ()
		{
			if (cb_setMinAutoAdjustCacheTime_F == null)
				cb_setMinAutoAdjustCacheTime_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetMinAutoAdjustCacheTime_F);
			return cb_setMinAutoAdjustCacheTime_F;
		}

		static void n_SetMinAutoAdjustCacheTime_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the float to the managed virtual method, where an override can act on it.
			__this.SetMinAutoAdjustCacheTime (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setMinAutoAdjustCacheTime' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("setMinAutoAdjustCacheTime", "(F)V", "GetSetMinAutoAdjustCacheTime_FHandler")]
		public virtual unsafe void SetMinAutoAdjustCacheTime (float p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The lower bound is sent on its own; ordering it against the maximum is left to
				// the Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMinAutoAdjustCacheTime.(F)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setRtmpChannelType_I;
#pragma warning disable 0169
		static Delegate GetSetRtmpChannelType_IHandler ()
		{
			if (cb_setRtmpChannelType_I == null)
				cb_setRtmpChannelType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRtmpChannelType_I);
			// Handler for the int setter setRtmpChannelType, cached after first creation.
			return cb_setRtmpChannelType_I;
		}

		static void n_SetRtmpChannelType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetRtmpChannelType (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setRtmpChannelType' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setRtmpChannelType", "(I)V", "GetSetRtmpChannelType_IHandler")]
		public virtual unsafe void SetRtmpChannelType (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The int passes through unchanged; which values are accepted is decided by the
				// Java method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setRtmpChannelType.(I)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_setVideoBlockThreshold_I;
#pragma warning disable 0169
		static Delegate GetSetVideoBlockThreshold_IHandler ()
		{
			if (cb_setVideoBlockThreshold_I == null)
				cb_setVideoBlockThreshold_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVideoBlockThreshold_I);
			// Last handler in the class; it follows the same create-once pattern as the others.
			return cb_setVideoBlockThreshold_I;
		}

		static void n_SetVideoBlockThreshold_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TXLivePlayConfig __this = global::Java.Lang.Object.GetObject<Com.Tencent.Rtmp.TXLivePlayConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the Java int to the managed SetVideoBlockThreshold.
			__this.SetVideoBlockThreshold (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp']/class[@name='TXLivePlayConfig']/method[@name='setVideoBlockThreshold' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setVideoBlockThreshold", "(I)V", "GetSetVideoBlockThreshold_IHandler")]
		public virtual unsafe void SetVideoBlockThreshold (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The int threshold is passed to Java with no conversion or validation on this
				// side.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVideoBlockThreshold.(I)V", this, __args);
			} finally {
			}
		}

	}
}
