/*
 * Wraps a Java enum nested in NEDefinitionData and exposes its five constants as static
 * properties. It also exposes the integer Value of each constant and static lookups by integer, by
 * name and over all constants. Every member resolves the enum class through class_ref. Each JNI
 * field or method ID is stored in its own static field the first time it is needed, so later calls
 * skip the lookup. The constant getters read the Java static field again on every call and wrap
 * the returned reference. The mapping between constants and integers comes only from the Java
 * methods getValue and typeOfValue.
 */
using System;
using Android.Runtime;

namespace Com.Zenvalor.Neliveplayer.Sdk {

	public partial class NEDefinitionData {

		[Register ("com/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType", DoNotGenerateAcw=true)]
		public sealed partial class DefinitionType : global::Java.Lang.Enum {

			/// <summary>
			/// A zero value means the field ID for NELP_MEDIA_HD has not been looked up yet.
			/// </summary>
			static IntPtr NELP_MEDIA_HD_jfieldId;

			[Register ("NELP_MEDIA_HD")]
			public static Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType NelpMediaHd {
				get {
					// The signature names the enum's own type, because the static field holds an
					// instance of this enum.
					if (NELP_MEDIA_HD_jfieldId == IntPtr.Zero)
						NELP_MEDIA_HD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NELP_MEDIA_HD", "Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NELP_MEDIA_HD_jfieldId);
					// TransferLocalRef hands the local reference to GetObject, which takes
					// ownership of it. That is why the getter has no cleanup code of its own.
					return global::Java.Lang.Object.GetObject<Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType>(__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NELP_MEDIA_INVALID_jfieldId;

			[Register ("NELP_MEDIA_INVALID")]
			public static Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType NelpMediaInvalid {
				get {
					// This uses the same lazy ID lookup and wrapping as NelpMediaHd. Only the Java
					// field name differs.
					if (NELP_MEDIA_INVALID_jfieldId == IntPtr.Zero)
						NELP_MEDIA_INVALID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NELP_MEDIA_INVALID", "Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NELP_MEDIA_INVALID_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType>(__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NELP_MEDIA_MD_jfieldId;

			[Register ("NELP_MEDIA_MD")]
			public static Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType NelpMediaMd {
				get {
					// This follows the same pattern as NelpMediaHd, here for NELP_MEDIA_MD.
					if (NELP_MEDIA_MD_jfieldId == IntPtr.Zero)
						NELP_MEDIA_MD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NELP_MEDIA_MD", "Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NELP_MEDIA_MD_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType>(__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NELP_MEDIA_SD_jfieldId;

			[Register ("NELP_MEDIA_SD")]
			public static Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType NelpMediaSd {
				get {
					// This follows the same pattern as NelpMediaHd, here for NELP_MEDIA_SD.
					if (NELP_MEDIA_SD_jfieldId == IntPtr.Zero)
						NELP_MEDIA_SD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NELP_MEDIA_SD", "Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NELP_MEDIA_SD_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType>(__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NELP_MEDIA_SHD_jfieldId;

			[Register ("NELP_MEDIA_SHD")]
			public static Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType NelpMediaShd {
				get {
					// This follows the same pattern as NelpMediaHd, here for NELP_MEDIA_SHD.
					if (NELP_MEDIA_SHD_jfieldId == IntPtr.Zero)
						NELP_MEDIA_SHD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NELP_MEDIA_SHD", "Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NELP_MEDIA_SHD_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType>(__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The new modifier hides the base class members of the same name, so this type caches
			/// its own Java class. The $ in the class name is JNI notation for a nested class.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType", ref java_class_handle);
				}
			}

			/// <summary>
			/// Reports this enum's Java class and managed type to the base Java.Lang.Object logic,
			/// in place of the base type's values.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (DefinitionType); }
			}

			/// <summary>
			/// The constructor is internal, so outside code cannot create constants. It gets them
			/// from the static properties or the lookup methods, which wrap existing Java handles.
			/// </summary>
			internal DefinitionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static IntPtr id_getValue;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvalor.neliveplayer.sdk']/class[@name='NEDefinitionData.DefinitionType']/method[@name='getValue' and count(parameter)=0]"
			public int Value {
				[Register ("getValue", "()I", "GetGetValueHandler")]
				get {
					// The signature "()I" means getValue takes no arguments and returns an int.
					// The Java method is called on every read.
					if (id_getValue == IntPtr.Zero)
						id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()I");
					try {
						return JNIEnv.CallIntMethod (Handle, id_getValue);
					} finally {
					}
				}
			}

			static IntPtr id_typeOfValue_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvalor.neliveplayer.sdk']/class[@name='NEDefinitionData.DefinitionType']/method[@name='typeOfValue' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("typeOfValue", "(I)Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;", "")]
			public static unsafe Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType TypeOfValue (int p0)
			{
				// The integer goes to the Java static typeOfValue as its single argument, and the
				// result comes back as a wrapped enum constant.
				if (id_typeOfValue_I == IntPtr.Zero)
					id_typeOfValue_I = JNIEnv.GetStaticMethodID (class_ref, "typeOfValue", "(I)Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;");
				try {
					// The one-element argument buffer lives on the stack. That is enough because
					// the Java call finishes before the method returns.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					return global::Java.Lang.Object.GetObject<Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_typeOfValue_I, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvalor.neliveplayer.sdk']/class[@name='NEDefinitionData.DefinitionType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;", "")]
			public static unsafe Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType ValueOf (string p0)
			{
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;");
				// The managed string is copied into a new Java string local reference. It has to
				// be released by hand, unlike the returned object.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					return global::Java.Lang.Object.GetObject<Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// This runs whether the call returns or throws, so the Java string reference
					// is never left behind.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvalor.neliveplayer.sdk']/class[@name='NEDefinitionData.DefinitionType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;", "")]
			public static Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType[] Values ()
			{
				// The signature's leading "[" marks the return type as an array of this enum.
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zenvalor/neliveplayer/sdk/NEDefinitionData$DefinitionType;");
				try {
					// GetArray takes the returned Java array reference and builds a new managed
					// DefinitionType array on every call.
					return (Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (Com.Zenvalor.Neliveplayer.Sdk.NEDefinitionData.DefinitionType));
				} finally {
				}
			}
		}
	}
}
