/*
 * Exposes a Java enum of voice reverb types to .NET through JNI, so managed code can use its
 * constants without keeping its own copy of them. All members go through the shared `_members`
 * table. The static properties read the enum's static fields. `NativeValue` calls a Java instance
 * getter. `ValueOf` and `Values` call the enum's static methods. Each Java reference that comes
 * back is wrapped in a managed peer of this class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Audio {
	/// <summary>
	/// DoNotGenerateAcw means no Java callable wrapper is generated, so this type only binds the
	/// existing Java class and adds nothing new on the Java side.
	/// </summary>
	[Register ("com/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType", DoNotGenerateAcw=true)]
	public sealed class TXAudioEffectManagerTXVoiceReverbType : global::Java.Lang.Enum {
		/// <summary>
		/// Gives other binding code the JNI class handle, resolved through `_members` rather than
		/// looked up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the same static table used by every member, so field and method lookups for
			// this class share one cache.
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The class handle and managed type below let the runtime tell whether a call targets
			// this exact class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java reference; `transfer` says whether this
		/// peer takes over or copies that reference.
		/// </summary>
		internal TXAudioEffectManagerTXVoiceReverbType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once per process; the JNI class name must match the Java nested class name (with
		/// `$`), or every lookup below fails.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType", typeof (TXAudioEffectManagerTXVoiceReverbType));

		/// <summary>
		/// Each constant property reads the Java static field on every access instead of caching
		/// it.
		/// </summary>
		[Register ("TXLiveVoiceReverbType_0")]
		public static Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType TXLiveVoiceReverbType0 {
			get {
				// The lookup key is the field name, a dot, then its JNI type descriptor.
				// TransferLocalRef hands the local reference from the field read to the wrapper,
				// so it is released after wrapping.
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType>(_members.StaticFields.GetObjectValue ("TXLiveVoiceReverbType_0.Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same pattern as the first constant; only the field name in the key differs.
		/// </summary>
		[Register ("TXLiveVoiceReverbType_1")]
		public static Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType TXLiveVoiceReverbType1 {
			get {
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType>(_members.StaticFields.GetObjectValue ("TXLiveVoiceReverbType_1.Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("TXLiveVoiceReverbType_2")]
		public static Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType TXLiveVoiceReverbType2 {
			get {
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType>(_members.StaticFields.GetObjectValue ("TXLiveVoiceReverbType_2.Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("TXLiveVoiceReverbType_3")]
		public static Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType TXLiveVoiceReverbType3 {
			get {
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType>(_members.StaticFields.GetObjectValue ("TXLiveVoiceReverbType_3.Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("TXLiveVoiceReverbType_4")]
		public static Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType TXLiveVoiceReverbType4 {
			get {
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType>(_members.StaticFields.GetObjectValue ("TXLiveVoiceReverbType_4.Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("TXLiveVoiceReverbType_5")]
		public static Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType TXLiveVoiceReverbType5 {
			get {
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType>(_members.StaticFields.GetObjectValue ("TXLiveVoiceReverbType_5.Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same pattern, reading the field whose name ends in 6.
		/// </summary>
		[Register ("TXLiveVoiceReverbType_6")]
		public static Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType TXLiveVoiceReverbType6 {
			get {
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType>(_members.StaticFields.GetObjectValue ("TXLiveVoiceReverbType_6.Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Last of the eight constant properties, all built the same way.
		/// </summary>
		[Register ("TXLiveVoiceReverbType_7")]
		public static Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType TXLiveVoiceReverbType7 {
			get {
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType>(_members.StaticFields.GetObjectValue ("TXLiveVoiceReverbType_7.Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManager.TXVoiceReverbType']/method[@name='getNativeValue' and count(parameter)=0]"
		public unsafe int NativeValue {
			[Register ("getNativeValue", "()I", "")]
			get {
				// The key joins the method name and its descriptor; "()I" means no arguments and
				// an int result.
				const string __id = "getNativeValue.()I";
				try {
					// Dispatched as a virtual Java call on this instance, so the value comes from
					// the Java object and is not stored in managed code.
					int __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManager.TXVoiceReverbType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;", "")]
		public static unsafe Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType ValueOf (string p0)
		{
			// The managed string is copied into a new Java string local reference, which must be
			// freed after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// One argument slot on the stack is enough for the single string parameter, and no
				// heap allocation is needed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;", __args);
				// Java's Enum.valueOf throws for a name that matches no constant, so an unknown
				// name surfaces as a Java exception rather than null.
				return Java.Lang.Object.GetObject<Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the call throws, so the Java string's local reference is always
				// released.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXAudioEffectManager.TXVoiceReverbType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;", "")]
		public static unsafe Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType[] Values ()
		{
			try {
				// Java's values() returns a new array in declaration order on each call.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;", null);
				// GetArray turns the Java array into a managed array of peers and takes over its
				// local reference.
				return (Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType));
			} finally {
			}
		}
	}
}
