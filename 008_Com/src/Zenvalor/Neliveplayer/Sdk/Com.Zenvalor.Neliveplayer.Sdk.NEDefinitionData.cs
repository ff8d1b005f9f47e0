/*
 * Gives C# access to a Java class through JNI: a read/write boolean field named isUse and a
 * no-argument constructor. The Java class reference, the field ID and the constructor ID are each
 * looked up on first use and then kept in static fields. The IsUse property reads or writes the
 * Java field on every access, so no managed copy of the value can fall out of date.
 */
using System;
using Android.Runtime;

namespace Com.Zenvalor.Neliveplayer.Sdk {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.zenvalor.neliveplayer.sdk']/class[@name='NEDefinitionData']"
	[global::Android.Runtime.Register ("com/zenvalor/neliveplayer/sdk/NEDefinitionData", DoNotGenerateAcw=true)]
	public partial class NEDefinitionData : global::Java.Lang.Object {

		static IntPtr isUse_jfieldId;

		[global::Android.Runtime.Register ("isUse")]
		public bool IsUse {
			get {
				// A zero ID means the lookup has not happened yet, and "Z" is the JNI signature
				// for boolean. The setter repeats this check because either accessor may run
				// first.
				if (isUse_jfieldId == IntPtr.Zero)
					isUse_jfieldId = JNIEnv.GetFieldID (class_ref, "isUse", "Z");
				return JNIEnv.GetBooleanField (Handle, isUse_jfieldId);
			}
			set {
				if (isUse_jfieldId == IntPtr.Zero)
					isUse_jfieldId = JNIEnv.GetFieldID (class_ref, "isUse", "Z");
				try {
					JNIEnv.SetField (Handle, isUse_jfieldId, value);
				} finally {
				}
			}
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass takes java_class_handle by ref, so the class is resolved on the first
				// access and the stored handle is reused after that.
				return JNIEnv.FindClass ("com/zenvalor/neliveplayer/sdk/NEDefinitionData", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (NEDefinitionData); }
		}

		protected NEDefinitionData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenvalor.neliveplayer.sdk']/class[@name='NEDefinitionData']/constructor[@name='NEDefinitionData' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public NEDefinitionData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If Handle is already non-zero, a Java object is attached, and creating another one
			// would replace it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass goes down the type-based path so that the Java object is
				// created for the derived type and not for this class.
				if (GetType () != typeof (NEDefinitionData)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}
	}
}
