/*
 * Binds the Java enum BitrateAdjustmentType as a sealed managed class nested inside the encoder
 * wrapper. Its three constants are read from the Java class's static fields on each access.
 * ValueOf and Values forward to the enum's own static methods. All of these lookups go through the
 * nested class's own _members rather than the encoder's.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Videoengine {
	public partial class NTMediaCodecVideoEncoder {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder.BitrateAdjustmentType']"
		[global::Android.Runtime.Register ("com/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType", DoNotGenerateAcw=true)]
		public sealed partial class BitrateAdjustmentType : global::Java.Lang.Enum {


			// Metadata.xml XPath field reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder.BitrateAdjustmentType']/field[@name='DYNAMIC_ADJUSTMENT']"
			[Register ("DYNAMIC_ADJUSTMENT")]
			public static global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType DynamicAdjustment {
				// Every read performs a fresh JNI static field read and wraps the returned local
				// reference with TransferLocalRef; nothing is cached on the managed side.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType> (_members.StaticFields.GetObjectValue ("DYNAMIC_ADJUSTMENT.Lcom/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder.BitrateAdjustmentType']/field[@name='FRAMERATE_ADJUSTMENT']"
			[Register ("FRAMERATE_ADJUSTMENT")]
			public static global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType FramerateAdjustment {
				// Same fresh static field read as DynamicAdjustment, for FRAMERATE_ADJUSTMENT.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType> (_members.StaticFields.GetObjectValue ("FRAMERATE_ADJUSTMENT.Lcom/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder.BitrateAdjustmentType']/field[@name='NO_ADJUSTMENT']"
			[Register ("NO_ADJUSTMENT")]
			public static global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType NoAdjustment {
				// Same fresh static field read, for NO_ADJUSTMENT.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType> (_members.StaticFields.GetObjectValue ("NO_ADJUSTMENT.Lcom/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Hides the outer class's _members inside this type, so the field reads and method
			/// calls here resolve against the enum class and not the encoder class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType", typeof (BitrateAdjustmentType));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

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
			/// Internal, so only binding code wraps existing Java enum objects; managed callers
			/// cannot make new constants.
			/// </summary>
			internal BitrateAdjustmentType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder.BitrateAdjustmentType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType;", "")]
			public static unsafe global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType;";
				// NewString creates a Java string as a local reference. It is deleted in finally
				// even when valueOf throws, as a Java enum does for a name that matches no
				// constant.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// The returned wrapper takes over the call's local reference through
					// TransferLocalRef.
					return global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder.BitrateAdjustmentType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType;", "")]
			public static unsafe global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType[] Values ()
			{
				const string __id = "values.()[Lcom/videoengine/NTMediaCodecVideoEncoder$BitrateAdjustmentType;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetArray turns the Java array into a managed array of wrappers and, because
					// of TransferLocalRef, releases the array's local reference. Each call yields
					// a new array, so changing it does not affect later calls.
					return (global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Videoengine.NTMediaCodecVideoEncoder.BitrateAdjustmentType));
				} finally {
				}
			}

		}
	}
}
