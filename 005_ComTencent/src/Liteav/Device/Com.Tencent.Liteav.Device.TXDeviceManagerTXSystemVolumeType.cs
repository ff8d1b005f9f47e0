/*
 * Exposes a Java enum of system volume types to C# as a sealed wrapper over Java.Lang.Enum. Each
 * static property reads the matching Java static field through the shared _members table and wraps
 * the returned reference. ValueOf and Values call the Java enum's static methods the same way.
 * _members binds this managed type to the nested Java class name, and class_ref, ThresholdClass
 * and ThresholdType hand that binding to the Android runtime.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Device {
	[global::Android.Runtime.Register ("com/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType", DoNotGenerateAcw=true)]
	public sealed class TXDeviceManagerTXSystemVolumeType : global::Java.Lang.Enum {
		[global::Android.Runtime.Register ("TXSystemVolumeTypeAuto")]
		public static global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType TXSystemVolumeTypeAuto {
			get {
				// The static field is found by its name plus its JNI type signature. GetObject
				// takes over the local reference (TransferLocalRef), so that reference is released
				// once it is wrapped, and the managed object for that Java enum constant is
				// returned.
				global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType __ret = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType> (_members.StaticFields.GetObjectValue ("TXSystemVolumeTypeAuto.Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;").Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		[global::Android.Runtime.Register ("TXSystemVolumeTypeMedia")]
		public static global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType TXSystemVolumeTypeMedia {
			get {
				// Same lookup as TXSystemVolumeTypeAuto, keyed by the Media field name. Nothing is
				// cached, so every read of the property makes a fresh JNI field fetch.
				global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType __ret = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType> (_members.StaticFields.GetObjectValue ("TXSystemVolumeTypeMedia.Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;").Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		[global::Android.Runtime.Register ("TXSystemVolumeTypeVOIP")]
		public static global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType TXSystemVolumeTypeVOIP {
			get {
				// Same pattern for the VOIP constant; only the field name in the lookup string
				// differs.
				global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType __ret = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType> (_members.StaticFields.GetObjectValue ("TXSystemVolumeTypeVOIP.Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;").Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		/// <summary>
		/// Java class handle held by _members; ThresholdClass returns it for this type.
		/// </summary>
		static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Static and readonly, so it is built once for the type. Every field read and static call
		/// in this class goes through it, and it is what ties the Java class name to this managed
		/// type.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType", typeof (TXDeviceManagerTXSystemVolumeType));
		/// <summary>
		/// Lets the runtime wrap a Java reference that already exists. transfer states whether the
		/// wrapper takes ownership of javaReference or only borrows it.
		/// </summary>
		internal TXDeviceManagerTXSystemVolumeType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.device']/class[@name='TXDeviceManager.TXSystemVolumeType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;", "")]
		public static unsafe global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType ValueOf (string p0)
		{
			// Creates a Java string as a local reference. The finally block deletes it whether or
			// not valueOf succeeds, so the reference is freed on both paths.
			IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Calls the enum's static valueOf with the one prepared argument. A name that
				// matches no constant makes the Java method throw instead of returning null.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.device']/class[@name='TXDeviceManager.TXSystemVolumeType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;", "")]
		public static unsafe global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType[] Values ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/tencent/liteav/device/TXDeviceManager$TXSystemVolumeType;", null);
				// GetArray takes ownership of the returned Java array reference and copies it into
				// a managed array whose elements are wrappers of this enum type.
				return (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Tencent.Liteav.Device.TXDeviceManagerTXSystemVolumeType));
			} finally {
			}
		}

	}
}
