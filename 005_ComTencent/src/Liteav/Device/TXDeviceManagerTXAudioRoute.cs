/*
 * Wraps a two-constant Java enum so managed code can read its constants, parse a name, and list
 * every value. Each constant property reads the matching Java static field through JNI on every
 * access and returns a managed wrapper for it. ValueOf and Values call the Java class's static
 * methods the same way. Every member goes through the one shared `_members` table, which resolves
 * the Java class by name and caches field and method lookups.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Tencent.Liteav.Device {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.device']/class[@name='TXDeviceManager.TXAudioRoute']"
	[global::Android.Runtime.Register ("com/tencent/liteav/device/TXDeviceManager$TXAudioRoute", DoNotGenerateAcw=true)]
	public sealed class TXDeviceManagerTXAudioRoute : global::Java.Lang.Enum {

		/// <summary>
		/// Returns the JNI class handle that `_members` resolved. It is declared `new` so that it
		/// hides the base class's class reference.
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
		/// The runtime uses this class handle and `ThresholdType` when it decides how to dispatch
		/// calls for a wrapper instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.device']/class[@name='TXDeviceManager.TXAudioRoute']/field[@name='TXAudioRouteEarpiece']"
		[Register ("TXAudioRouteEarpiece")]
		public static global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute TXAudioRouteEarpiece {
			get {
				// The id is the Java field name, then a dot, then the field's JNI type descriptor.
				// The lookup is cached in `_members`, but the field value itself is read fresh on
				// every access.
				const string __id = "TXAudioRouteEarpiece.Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;";
		var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef hands the local reference from the field read to the wrapper,
				// so the caller needs no separate DeleteLocalRef.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.device']/class[@name='TXDeviceManager.TXAudioRoute']/field[@name='TXAudioRouteSpeakerphone']"
		[Register ("TXAudioRouteSpeakerphone")]
		public static global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute TXAudioRouteSpeakerphone {
			get {
				const string __id = "TXAudioRouteSpeakerphone.Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;";
		var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.device']/class[@name='TXDeviceManager.TXAudioRoute']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;", "")]
		public static unsafe global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute ValueOf (string? p0)
		{
			// NewString creates a Java string local reference, and the finally block deletes it
			// even if valueOf throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// If the name matches no constant, Java's valueOf throws, and that error reaches
				// the managed caller as an exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.device']/class[@name='TXDeviceManager.TXAudioRoute']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;", "")]
		public static unsafe global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute[] Values ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/tencent/liteav/device/TXDeviceManager$TXAudioRoute;", null);
				// GetArray copies the returned Java array into a new managed array whose elements
				// are wrappers of the type given here.
				return (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXAudioRoute));
			} finally {
			}
		}

		/// <summary>
		/// Holds the JNI lookups shared by every member of this class, keyed by the Java class
		/// name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/device/TXDeviceManager$TXAudioRoute", typeof (TXDeviceManagerTXAudioRoute));

		/// <summary>
		/// The runtime uses this to wrap an existing Java handle, with the given ownership, instead
		/// of creating a new Java object.
		/// </summary>
		internal TXDeviceManagerTXAudioRoute (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
