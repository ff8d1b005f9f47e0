/*
 * Lets .NET code read and write three long fields of a Java object through JNI field access,
 * looked up by field name and type signature. A read always goes to the Java object, so the
 * managed side keeps no copy of these values. One static JniPeerMembers table for the Java class
 * serves the type lookups, the field accessors and the constructor. The public constructor creates
 * a new Java object, and the protected constructor wraps a Java reference that already exists.
 */
using System;
using Android.Runtime;

namespace Com.Tencent.Liteav.Basic.Structs
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.basic.structs']/class[@name='TXSAVModuleSyncInfo']"
	[global::Android.Runtime.Register ("com/tencent/liteav/basic/structs/TXSAVModuleSyncInfo", DoNotGenerateAcw=true)]
	public class TXSAVModuleSyncInfo : global::Java.Lang.Object {

		/// <summary>
		/// Holds the Java class reference and its member lookups, and every accessor and
		/// constructor here goes through it, so the class name string must match the Java class
		/// exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/tencent/liteav/basic/structs/TXSAVModuleSyncInfo", typeof (TXSAVModuleSyncInfo));

		/// <summary>
		/// Returns the JNI handle of the Java class from the shared table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the Java.Lang.Object base this type's member table, so base-class lookups use
			// this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Passes the Java class handle from the same table to the base class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Passes the managed type registered in the table to the base class.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference, and transfer says whether this wrapper takes ownership
		/// of the handle.
		/// </summary>
		protected TXSAVModuleSyncInfo (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.basic.structs']/class[@name='TXSAVModuleSyncInfo']/field[@name='mCurrentDelayMs']"
		[Register ("mCurrentDelayMs")]
		public long MCurrentDelayMs {
			get {
				// The ".J" suffix is the JNI signature for long, and each get reads the field
				// straight from the Java object.
				long __v = _members.InstanceFields.GetInt64Value ("mCurrentDelayMs.J", this);
				return __v;
			}
			set {
				try {
					// Writes straight into the Java field, and the empty finally has no effect.
					_members.InstanceFields.SetValue ("mCurrentDelayMs.J", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.basic.structs']/class[@name='TXSAVModuleSyncInfo']/field[@name='mLatestReceiveTimeMs']"
		[Register ("mLatestReceiveTimeMs")]
		public long MLatestReceiveTimeMs {
			get {
				// Same pattern as the field above, keyed by this field's name and the long
				// signature.
				long __v = _members.InstanceFields.GetInt64Value ("mLatestReceiveTimeMs.J", this);
				return __v;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("mLatestReceiveTimeMs.J", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.tencent.liteav.basic.structs']/class[@name='TXSAVModuleSyncInfo']/field[@name='mLatestReceivedCaptureTimestamp']"
		[Register ("mLatestReceivedCaptureTimestamp")]
		public long MLatestReceivedCaptureTimestamp {
			get {
				// Same pattern again, so a name or signature typo would only fail when the
				// accessor runs.
				long __v = _members.InstanceFields.GetInt64Value ("mLatestReceivedCaptureTimestamp.J", this);
				return __v;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("mLatestReceivedCaptureTimestamp.J", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.basic.structs']/class[@name='TXSAVModuleSyncInfo']/constructor[@name='TXSAVModuleSyncInfo' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TXSAVModuleSyncInfo () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so Handle is normally zero here, and a nonzero
			// handle means this wrapper is already bound, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Starts creating a Java object through the no-argument "()V" constructor, for the
				// runtime type of this instance.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Binds the new object to this wrapper and takes ownership of the local reference.
				SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Finishes construction with the same "()V" signature, which must match the one
				// passed to StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
