/*
 * Exposes the Java methods of SmartPublisherJniV2 to C# as overridable int-returning methods and
 * lets Java calls reach managed overrides. Each method has a public virtual wrapper that converts
 * its arguments to JNI values and invokes the Java method through the class's peer members. It
 * also has a static n_ callback that Java reaches for managed subclasses: the callback finds the
 * managed peer, rebuilds the managed arguments and calls the virtual method. A Get...Handler
 * connector, named in each Register attribute, creates and caches the delegate for that callback.
 * Strings and byte arrays become Java local references that are released in finally blocks, and
 * Java object arguments are passed by handle and kept alive until the call returns.
 */
using System;
using Android.Runtime;

namespace Com.Ixnovel.Smartpublisher {
	public partial class SmartPublisherJniV2 : global::Java.Lang.Object {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SetRtmpEncryptionOption' and count(parameter)=4 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("SetRtmpEncryptionOption", "(JLjava/lang/String;II)I", "GetSetRtmpEncryptionOption_JLjava_lang_String_IIHandler")]
		public unsafe virtual int SetRtmpEncryptionOption (long p0, string p1, int p2, int p3)
		{
			// NewString creates a Java string local reference holding a copy of p1; it is made
			// before the try so the finally block below can always release it.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				// One stack slot per JNI parameter, in the order of the signature
				// "(JLjava/lang/String;II)I": long, String, int, int. Stack memory avoids a heap
				// allocation per call and lives only until this method returns.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// The Java side receives the JNI handle of the new Java string, not the managed
				// string itself.
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				// The key is the Java method name, a dot, then its JNI signature; it must match
				// the Java declaration exactly or the method lookup fails. The Java int result is
				// returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetRtmpEncryptionOption.(JLjava/lang/String;II)I", this, __args);
				return __rm;
			} finally {
				// Deleting in finally frees the local reference even when the Java call throws, so
				// repeated calls do not pile up references in the JNI local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of SetRtmpPublishingType, used when Java calls
		/// must be routed to a managed override. The first call creates the delegate and later
		/// calls return the same cached instance, which also stays reachable from the static field
		/// while native code may hold its function pointer.
		/// </summary>
		static Delegate GetSetRtmpPublishingType_JIHandler ()
		{
			// Lazy creation; the cast selects the delegate type whose shape matches
			// n_SetRtmpPublishingType_JI: two pointers, a long, an int, and an int result.
			if (cb_SetRtmpPublishingType_JI == null)
				cb_SetRtmpPublishingType_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_I) n_SetRtmpPublishingType_JI);
			return cb_SetRtmpPublishingType_JI;
		}

		/// <summary>
		/// Reached from Java. GetObject with DoNotTransfer finds or creates the managed peer for
		/// native__this without taking ownership of the JNI handle, so the reference owned by the
		/// Java caller is not released here.
		/// </summary>
		static int n_SetRtmpPublishingType_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch, so a subclass override runs here; its int goes straight back to
			// Java.
			return __this.SetRtmpPublishingType (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds the Java name, the JNI signature "(JI)I" (long, int, returning int) and the
		/// connector name; renaming the method or changing its parameters means all three strings
		/// and the invoke key below must change together.
		/// </summary>
		[global::Android.Runtime.Register ("SetRtmpPublishingType", "(JI)I", "GetSetRtmpPublishingType_JIHandler")]
		public unsafe virtual int SetRtmpPublishingType (long p0, int p1)
		{
			try {
				// Two slots: the long p0 first, then the int p1, matching "(JI)I".
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				// Both arguments are primitives, so no local references are created and nothing
				// needs releasing afterwards.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetRtmpPublishingType.(JI)I", this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetRtspServerMulticast; same lazy caching, with the same delegate shape as
		/// the publishing-type connector because both Java methods take a long and an int.
		/// </summary>
		static Delegate GetSetRtspServerMulticast_JIHandler ()
		{
			if (cb_SetRtspServerMulticast_JI == null)
				cb_SetRtspServerMulticast_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_I) n_SetRtspServerMulticast_JI);
			return cb_SetRtspServerMulticast_JI;
		}

		/// <summary>
		/// Java-to-managed entry for SetRtspServerMulticast; the peer lookup does not take
		/// ownership of native__this.
		/// </summary>
		static int n_SetRtspServerMulticast_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override in a subclass receives the call.
			return __this.SetRtspServerMulticast (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// "(JI)I" must stay in step with the invoke key below and with the Java declaration.
		/// </summary>
		[global::Android.Runtime.Register ("SetRtspServerMulticast", "(JI)I", "GetSetRtspServerMulticast_JIHandler")]
		public unsafe virtual int SetRtspServerMulticast (long p0, int p1)
		{
			try {
				// Slot order follows the signature: long first, then int.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				// Returns the int produced by the Java method without interpretation.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetRtspServerMulticast.(JI)I", this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetRtspServerMulticastAddress; its delegate shape takes a long and one
		/// reference, because the String reaches the callback as a JNI handle.
		/// </summary>
		static Delegate GetSetRtspServerMulticastAddress_JLjava_lang_String_Handler ()
		{
			if (cb_SetRtspServerMulticastAddress_JLjava_lang_String_ == null)
				cb_SetRtspServerMulticastAddress_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_I) n_SetRtspServerMulticastAddress_JLjava_lang_String_);
			return cb_SetRtspServerMulticastAddress_JLjava_lang_String_;
		}

		/// <summary>
		/// native_p1 is a JNI reference to a Java String, and it becomes a managed string before
		/// dispatch.
		/// </summary>
		static int n_SetRtspServerMulticastAddress_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a managed string; DoNotTransfer leaves the
			// local reference owned by the JNI caller, so it is not deleted here.
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The override sees an ordinary managed string; its int result is handed back to Java.
			int __ret = __this.SetRtspServerMulticastAddress (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SetRtspServerMulticastAddress' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SetRtspServerMulticastAddress", "(JLjava/lang/String;)I", "GetSetRtspServerMulticastAddress_JLjava_lang_String_Handler")]
		public unsafe virtual int SetRtspServerMulticastAddress (long p0, string p1)
		{
			// The managed string is copied into a new Java string local reference, which the
			// finally block releases.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// The signature "(JLjava/lang/String;)I" tells JNI that slot 1 holds an object
				// reference, not a primitive.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetRtspServerMulticastAddress.(JLjava/lang/String;)I", this, __args);
				return __rm;
			} finally {
				// Releases the Java string whether the call returns or throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetRtspServerPort, built and cached the same way as the other long-and-int
		/// connectors.
		/// </summary>
		static Delegate GetSetRtspServerPort_JIHandler ()
		{
			if (cb_SetRtspServerPort_JI == null)
				cb_SetRtspServerPort_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_I) n_SetRtspServerPort_JI);
			return cb_SetRtspServerPort_JI;
		}

		/// <summary>
		/// Java-to-managed entry; both arguments are primitives and need no conversion.
		/// </summary>
		static int n_SetRtspServerPort_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually to any managed override.
			return __this.SetRtspServerPort (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Ties SetRtspServerPort to the Java method with signature "(JI)I".
		/// </summary>
		[global::Android.Runtime.Register ("SetRtspServerPort", "(JI)I", "GetSetRtspServerPort_JIHandler")]
		public unsafe virtual int SetRtspServerPort (long p0, int p1)
		{
			try {
				// Two primitive slots, long then int.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				// The Java int result is returned as is.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetRtspServerPort.(JI)I", this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetRtspServerUserNamePassword; the delegate shape takes a long and two
		/// references, one for each String parameter.
		/// </summary>
		static Delegate GetSetRtspServerUserNamePassword_JLjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_SetRtspServerUserNamePassword_JLjava_lang_String_Ljava_lang_String_ == null)
				cb_SetRtspServerUserNamePassword_JLjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLL_I) n_SetRtspServerUserNamePassword_JLjava_lang_String_Ljava_lang_String_);
			return cb_SetRtspServerUserNamePassword_JLjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both native_p1 and native_p2 are Java String handles owned by the caller.
		/// </summary>
		static int n_SetRtspServerUserNamePassword_JLjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Each string is copied out with DoNotTransfer, so neither Java reference is released
			// by this callback.
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p2 = global::Android.Runtime.JNIEnv.GetString (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The override receives both managed strings in the same order as the Java parameters.
			int __ret = __this.SetRtspServerUserNamePassword (p0, p1, p2);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SetRtspServerUserNamePassword' and count(parameter)=3 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SetRtspServerUserNamePassword", "(JLjava/lang/String;Ljava/lang/String;)I", "GetSetRtspServerUserNamePassword_JLjava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual int SetRtspServerUserNamePassword (long p0, string p1, string p2)
		{
			// Two Java strings are created, one for each managed string, and the finally block
			// releases both.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewString (p2);
			try {
				// Three slots in signature order: long, String, String.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				// The key's signature lists both String parameters; a mismatch with the Java
				// declaration makes the method lookup fail.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetRtspServerUserNamePassword.(JLjava/lang/String;Ljava/lang/String;)I", this, __args);
				return __rm;
			} finally {
				// Both local references are deleted after the call, in creation order.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetRtspStreamName; it uses the long-plus-one-reference delegate shape like
		/// the multicast-address connector.
		/// </summary>
		static Delegate GetSetRtspStreamName_JLjava_lang_String_Handler ()
		{
			if (cb_SetRtspStreamName_JLjava_lang_String_ == null)
				cb_SetRtspStreamName_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_I) n_SetRtspStreamName_JLjava_lang_String_);
			return cb_SetRtspStreamName_JLjava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry with one string argument.
		/// </summary>
		static int n_SetRtspStreamName_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking over its reference.
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			int __ret = __this.SetRtspStreamName (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SetRtspStreamName' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SetRtspStreamName", "(JLjava/lang/String;)I", "GetSetRtspStreamName_JLjava_lang_String_Handler")]
		public unsafe virtual int SetRtspStreamName (long p0, string p1)
		{
			// The Java string created here is released in the finally block below.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// Invokes "(JLjava/lang/String;)I" and returns its int.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetRtspStreamName.(JLjava/lang/String;)I", this, __args);
				return __rm;
			} finally {
				// Frees the string reference even if the Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetSmartPublisherEventCallbackV2; the callback object reaches it as one
		/// reference after the long.
		/// </summary>
		static Delegate GetSetSmartPublisherEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_Handler ()
		{
			if (cb_SetSmartPublisherEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_ == null)
				cb_SetSmartPublisherEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_I) n_SetSmartPublisherEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_);
			return cb_SetSmartPublisherEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_;
		}

		/// <summary>
		/// native_p1 is the Java callback object passed by the Java caller.
		/// </summary>
		static int n_SetSmartPublisherEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// GetObject wraps the Java object as the managed INTSmartEventCallbackV2 interface,
			// without taking ownership of the handle.
			global::Com.Eventhandle.INTSmartEventCallbackV2 p1 = global::Java.Lang.Object.GetObject<global::Com.Eventhandle.INTSmartEventCallbackV2> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The override receives the wrapped callback and returns its int to Java.
			int __ret = __this.SetSmartPublisherEventCallbackV2 (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SetSmartPublisherEventCallbackV2' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='com.eventhandle.NTSmartEventCallbackV2']]"
		[global::Android.Runtime.Register ("SetSmartPublisherEventCallbackV2", "(JLcom/eventhandle/NTSmartEventCallbackV2;)I", "GetSetSmartPublisherEventCallbackV2_JLcom_eventhandle_NTSmartEventCallbackV2_Handler")]
		public unsafe virtual int SetSmartPublisherEventCallbackV2 (long p0, global::Com.Eventhandle.INTSmartEventCallbackV2? p1)
		{
			// The callback object is passed to Java by handle, so no new local reference is
			// created here.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// A null p1 becomes IntPtr.Zero, which Java sees as null; otherwise p1 is cast to
				// Java.Lang.Object to read its handle, so an implementation not derived from it
				// makes the cast throw InvalidCastException.
				__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The key's signature "(JLcom/eventhandle/NTSmartEventCallbackV2;)I" must match
				// the Java parameter type exactly.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetSmartPublisherEventCallbackV2.(JLcom/eventhandle/NTSmartEventCallbackV2;)I", this, __args);
				return __rm;
			} finally {
				// Keeps the managed wrapper reachable until the Java call has returned, so its
				// handle stays valid for the whole call.
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetSmartPublisherVideoHWEncoder; it uses the same long-and-int delegate
		/// shape as the other "(JI)I" methods.
		/// </summary>
		static Delegate GetSetSmartPublisherVideoHWEncoder_JIHandler ()
		{
			if (cb_SetSmartPublisherVideoHWEncoder_JI == null)
				cb_SetSmartPublisherVideoHWEncoder_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_I) n_SetSmartPublisherVideoHWEncoder_JI);
			return cb_SetSmartPublisherVideoHWEncoder_JI;
		}

		/// <summary>
		/// Java-to-managed entry; both arguments are passed through unchanged.
		/// </summary>
		static int n_SetSmartPublisherVideoHWEncoder_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch to any override.
			return __this.SetSmartPublisherVideoHWEncoder (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// JNI signature "(JI)I": a long and an int, returning int.
		/// </summary>
		[global::Android.Runtime.Register ("SetSmartPublisherVideoHWEncoder", "(JI)I", "GetSetSmartPublisherVideoHWEncoder_JIHandler")]
		public unsafe virtual int SetSmartPublisherVideoHWEncoder (long p0, int p1)
		{
			try {
				// Slots in signature order, long then int.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				// Returns the Java method's int result.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetSmartPublisherVideoHWEncoder.(JI)I", this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetSmartPublisherVideoHevcHWEncoder, cached on first use.
		/// </summary>
		static Delegate GetSetSmartPublisherVideoHevcHWEncoder_JIHandler ()
		{
			if (cb_SetSmartPublisherVideoHevcHWEncoder_JI == null)
				cb_SetSmartPublisherVideoHevcHWEncoder_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_I) n_SetSmartPublisherVideoHevcHWEncoder_JI);
			return cb_SetSmartPublisherVideoHevcHWEncoder_JI;
		}

		/// <summary>
		/// Java-to-managed entry for the "(JI)I" method.
		/// </summary>
		static int n_SetSmartPublisherVideoHevcHWEncoder_JI (IntPtr jnienv, IntPtr native__this, long p0, int p1)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method so overrides take part.
			return __this.SetSmartPublisherVideoHevcHWEncoder (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Register strings here must match the Java declaration and the invoke key below.
		/// </summary>
		[global::Android.Runtime.Register ("SetSmartPublisherVideoHevcHWEncoder", "(JI)I", "GetSetSmartPublisherVideoHevcHWEncoder_JIHandler")]
		public unsafe virtual int SetSmartPublisherVideoHevcHWEncoder (long p0, int p1)
		{
			try {
				// Long then int, per "(JI)I".
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				// The Java int result passes through unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SetSmartPublisherVideoHevcHWEncoder.(JI)I", this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SmartPublisherClearPostUserDataQueue; its delegate shape takes only the
		/// long after the two pointers.
		/// </summary>
		static Delegate GetSmartPublisherClearPostUserDataQueue_JHandler ()
		{
			if (cb_SmartPublisherClearPostUserDataQueue_J == null)
				cb_SmartPublisherClearPostUserDataQueue_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_I) n_SmartPublisherClearPostUserDataQueue_J);
			return cb_SmartPublisherClearPostUserDataQueue_J;
		}

		/// <summary>
		/// Single-argument callback; only the peer lookup is needed before dispatch.
		/// </summary>
		static int n_SmartPublisherClearPostUserDataQueue_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Returns the override's int to Java.
			return __this.SmartPublisherClearPostUserDataQueue (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// JNI signature "(J)I": one long, returning int.
		/// </summary>
		[global::Android.Runtime.Register ("SmartPublisherClearPostUserDataQueue", "(J)I", "GetSmartPublisherClearPostUserDataQueue_JHandler")]
		public unsafe virtual int SmartPublisherClearPostUserDataQueue (long p0)
		{
			try {
				// A single slot for the one long argument.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// No references are created, so nothing is released afterwards.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPublisherClearPostUserDataQueue.(J)I", this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SmartPublisherClose; same single-long delegate shape as the clear-queue
		/// connector.
		/// </summary>
		static Delegate GetSmartPublisherClose_JHandler ()
		{
			if (cb_SmartPublisherClose_J == null)
				cb_SmartPublisherClose_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_I) n_SmartPublisherClose_J);
			return cb_SmartPublisherClose_J;
		}

		/// <summary>
		/// Java-to-managed entry for SmartPublisherClose.
		/// </summary>
		static int n_SmartPublisherClose_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually to any managed override.
			return __this.SmartPublisherClose (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds SmartPublisherClose to "(J)I".
		/// </summary>
		[global::Android.Runtime.Register ("SmartPublisherClose", "(J)I", "GetSmartPublisherClose_JHandler")]
		public unsafe virtual int SmartPublisherClose (long p0)
		{
			try {
				// One slot for p0.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// Returns the Java int result as is.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPublisherClose.(J)I", this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SmartPublisherCreateFileDirectory; this method has no long parameter, so
		/// the delegate takes only one reference after the two pointers.
		/// </summary>
		static Delegate GetSmartPublisherCreateFileDirectory_Ljava_lang_String_Handler ()
		{
			if (cb_SmartPublisherCreateFileDirectory_Ljava_lang_String_ == null)
				cb_SmartPublisherCreateFileDirectory_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SmartPublisherCreateFileDirectory_Ljava_lang_String_);
			return cb_SmartPublisherCreateFileDirectory_Ljava_lang_String_;
		}

		/// <summary>
		/// native_p0 is the Java string argument; here it is the first and only parameter.
		/// </summary>
		static int n_SmartPublisherCreateFileDirectory_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string; the caller keeps ownership of its
			// reference.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The override receives the managed path string and returns an int.
			int __ret = __this.SmartPublisherCreateFileDirectory (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SmartPublisherCreateFileDirectory' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SmartPublisherCreateFileDirectory", "(Ljava/lang/String;)I", "GetSmartPublisherCreateFileDirectory_Ljava_lang_String_Handler")]
		public unsafe virtual int SmartPublisherCreateFileDirectory (string p0)
		{
			// Creates a Java string local reference from p0; the finally block deletes it.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The only slot holds the Java string handle, matching "(Ljava/lang/String;)I".
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				// Invokes the Java method and returns its int.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPublisherCreateFileDirectory.(Ljava/lang/String;)I", this, __args);
				return __rm;
			} finally {
				// Releases the string reference on every exit path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SmartPublisherOnCaptureVideoABGRFlipVerticalData; the delegate shape takes
		/// a long, one reference for the ByteBuffer, and three ints.
		/// </summary>
		static Delegate GetSmartPublisherOnCaptureVideoABGRFlipVerticalData_JLjava_nio_ByteBuffer_IIIHandler ()
		{
			if (cb_SmartPublisherOnCaptureVideoABGRFlipVerticalData_JLjava_nio_ByteBuffer_III == null)
				cb_SmartPublisherOnCaptureVideoABGRFlipVerticalData_JLjava_nio_ByteBuffer_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLIII_I) n_SmartPublisherOnCaptureVideoABGRFlipVerticalData_JLjava_nio_ByteBuffer_III);
			return cb_SmartPublisherOnCaptureVideoABGRFlipVerticalData_JLjava_nio_ByteBuffer_III;
		}

		/// <summary>
		/// native_p1 refers to a Java ByteBuffer; p2 to p4 are passed through as ints.
		/// </summary>
		static int n_SmartPublisherOnCaptureVideoABGRFlipVerticalData_JLjava_nio_ByteBuffer_III (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2, int p3, int p4)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Wraps the Java ByteBuffer as a managed Java.Nio.ByteBuffer without taking ownership;
			// the buffer contents are not copied.
			global::Java.Nio.ByteBuffer? p1 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The override sees the same buffer object the Java caller passed in.
			int __ret = __this.SmartPublisherOnCaptureVideoABGRFlipVerticalData (p0, p1, p2, p3, p4);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SmartPublisherOnCaptureVideoABGRFlipVerticalData' and count(parameter)=5 and parameter[1][@type='long'] and parameter[2][@type='java.nio.ByteBuffer'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[global::Android.Runtime.Register ("SmartPublisherOnCaptureVideoABGRFlipVerticalData", "(JLjava/nio/ByteBuffer;III)I", "GetSmartPublisherOnCaptureVideoABGRFlipVerticalData_JLjava_nio_ByteBuffer_IIIHandler")]
		public unsafe virtual int SmartPublisherOnCaptureVideoABGRFlipVerticalData (long p0, global::Java.Nio.ByteBuffer? p1, int p2, int p3, int p4)
		{
			// The ByteBuffer is passed by handle, so there is no local reference to release.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// A null buffer is sent as IntPtr.Zero; otherwise its existing JNI handle is
				// passed.
				__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				// The key's signature "(JLjava/nio/ByteBuffer;III)I" fixes the slot order: long,
				// ByteBuffer, then three ints.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPublisherOnCaptureVideoABGRFlipVerticalData.(JLjava/nio/ByteBuffer;III)I", this, __args);
				return __rm;
			} finally {
				// Keeps p1 alive until after the Java call so its handle cannot be invalidated
				// mid-call.
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SmartPublisherOnCaptureVideoClipedRGBAData; the delegate shape takes a
		/// long, one ByteBuffer reference and seven ints.
		/// </summary>
		static Delegate GetSmartPublisherOnCaptureVideoClipedRGBAData_JLjava_nio_ByteBuffer_IIIIIIIHandler ()
		{
			if (cb_SmartPublisherOnCaptureVideoClipedRGBAData_JLjava_nio_ByteBuffer_IIIIIII == null)
				cb_SmartPublisherOnCaptureVideoClipedRGBAData_JLjava_nio_ByteBuffer_IIIIIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLIIIIIII_I) n_SmartPublisherOnCaptureVideoClipedRGBAData_JLjava_nio_ByteBuffer_IIIIIII);
			return cb_SmartPublisherOnCaptureVideoClipedRGBAData_JLjava_nio_ByteBuffer_IIIIIII;
		}

		/// <summary>
		/// Nine Java arguments arrive in order: long, ByteBuffer, then seven ints p2 to p8.
		/// </summary>
		static int n_SmartPublisherOnCaptureVideoClipedRGBAData_JLjava_nio_ByteBuffer_IIIIIII (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The buffer is wrapped without copying or taking ownership of its reference.
			global::Java.Nio.ByteBuffer? p1 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// All nine arguments are forwarded in their original order.
			int __ret = __this.SmartPublisherOnCaptureVideoClipedRGBAData (p0, p1, p2, p3, p4, p5, p6, p7, p8);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SmartPublisherOnCaptureVideoClipedRGBAData' and count(parameter)=9 and parameter[1][@type='long'] and parameter[2][@type='java.nio.ByteBuffer'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int'] and parameter[8][@type='int'] and parameter[9][@type='int']]"
		[global::Android.Runtime.Register ("SmartPublisherOnCaptureVideoClipedRGBAData", "(JLjava/nio/ByteBuffer;IIIIIII)I", "GetSmartPublisherOnCaptureVideoClipedRGBAData_JLjava_nio_ByteBuffer_IIIIIIIHandler")]
		public unsafe virtual int SmartPublisherOnCaptureVideoClipedRGBAData (long p0, global::Java.Nio.ByteBuffer? p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8)
		{
			try {
				// Nine slots, one per Java parameter; the index of each slot must match its
				// position in the signature.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [9];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// A null buffer becomes a Java null; otherwise its handle is passed directly.
				__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (p6);
				__args [7] = new global::Java.Interop.JniArgumentValue (p7);
				__args [8] = new global::Java.Interop.JniArgumentValue (p8);
				// The seven "I" characters in the signature correspond to slots 2 through 8.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPublisherOnCaptureVideoClipedRGBAData.(JLjava/nio/ByteBuffer;IIIIIII)I", this, __args);
				return __rm;
			} finally {
				// Keeps the buffer wrapper reachable for the duration of the Java call.
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SmartPublisherOnCaptureVideoData. A byte[] crosses JNI as a reference, so
		/// this reuses the delegate shape of the ABGR connector: a long, one reference, three ints.
		/// </summary>
		static Delegate GetSmartPublisherOnCaptureVideoData_JarrayBIIIHandler ()
		{
			if (cb_SmartPublisherOnCaptureVideoData_JarrayBIII == null)
				cb_SmartPublisherOnCaptureVideoData_JarrayBIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLIII_I) n_SmartPublisherOnCaptureVideoData_JarrayBIII);
			return cb_SmartPublisherOnCaptureVideoData_JarrayBIII;
		}

		/// <summary>
		/// native_p1 is a Java byte array reference owned by the Java caller.
		/// </summary>
		static int n_SmartPublisherOnCaptureVideoData_JarrayBIII (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2, int p3, int p4)
		{
			global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2 __this = global::Java.Lang.Object.GetObject<global::Com.Ixnovel.Smartpublisher.SmartPublisherJniV2> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java array contents into a new managed byte[]; DoNotTransfer
			// leaves the Java reference with the caller.
			byte[]? p1 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The override works on the managed copy, not directly on the Java array.
			int __ret = __this.SmartPublisherOnCaptureVideoData (p0, p1, p2, p3, p4);
			// After the override returns, its changes to the copy are written back to the Java
			// array so the Java caller sees them; this is skipped when p1 is null.
			if (p1 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixnovel.smartpublisher']/class[@name='SmartPublisherJniV2']/method[@name='SmartPublisherOnCaptureVideoData' and count(parameter)=5 and parameter[1][@type='long'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[global::Android.Runtime.Register ("SmartPublisherOnCaptureVideoData", "(J[BIII)I", "GetSmartPublisherOnCaptureVideoData_JarrayBIIIHandler")]
		public unsafe virtual int SmartPublisherOnCaptureVideoData (long p0, byte[]? p1, int p2, int p3, int p4)
		{
			// NewArray copies the managed array into a new Java byte array local reference; a
			// 1,000-byte frame means 1,000 bytes copied before the call.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewArray (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// The Java method receives the new Java array, not the managed array.
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				// Signature "(J[BIII)I": long, byte array, three ints, returning int.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SmartPublisherOnCaptureVideoData.(J[BIII)I", this, __args);
				return __rm;
			} finally {
				// Copy-back and cleanup run only for a non-null p1.
				if (p1 != null) {
					// Copies the Java array back into p1, so any writes the Java method made show
					// up in the caller's managed array; the 1,000-byte example is copied a second
					// time here.
					global::Android.Runtime.JNIEnv.CopyArray (native_p1, p1);
					// The Java array's local reference is released after its contents have been
					// copied back.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the copy-back is complete.
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SmartPublisherOnCaptureVideoI420Data. It caches a delegate for
		/// n_SmartPublisherOnCaptureVideoI420Data_JarrayBIIII, whose shape takes a long, one
		/// reference for the byte array and four ints; like the other connectors, it creates the
		/// delegate once and returns the cached instance afterwards.
		/// </summary>
		static Delegate GetSmartPublisherOnCaptureVideoI420Data_JarrayBIIIIHandler ()
		{
			if (cb_SmartPublisherOnCaptureVideoI420Data_JarrayBIIII == null)
				cb_SmartPublisherOnCaptureVideoI420Data_JarrayBIIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLIIII_I) n_SmartPublisherOnCaptureVideoI420Data_JarrayBIIII);
			return cb_SmartPublisherOnCaptureVideoI420Data_JarrayBIIII;
		}
#pragma warning restore 0169
	}
}
