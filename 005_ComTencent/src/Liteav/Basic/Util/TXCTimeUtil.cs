/*
 * Gives .NET code static access to five Java static methods: three behind long properties,
 * GeneratePtsMS returning long, and InitAppStartTime returning nothing. Each member passes no
 * arguments and invokes its Java method through the shared JniPeerMembers table, by name and JNI
 * signature. Nothing is computed or cached on the managed side. Every property read is a separate
 * Java call, so two reads in a row can return different values. Apart from the constructor
 * plumbing, the public members are all static, so callers need no instance.
 */
using System;
using Android.Runtime;

namespace Com.Tencent.Liteav.Basic.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXCTimeUtil']"
	[global::Android.Runtime.Register ("com/tencent/liteav/basic/util/TXCTimeUtil", DoNotGenerateAcw=true)]
	public class TXCTimeUtil : global::Java.Lang.Object {

		/// <summary>
		/// Caches the Java class and its method lookups, and every static call below goes through
		/// it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/tencent/liteav/basic/util/TXCTimeUtil", typeof (TXCTimeUtil));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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
		/// Wraps an existing Java reference, where transfer decides whether this wrapper takes
		/// ownership of it.
		/// </summary>
		protected TXCTimeUtil (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXCTimeUtil']/constructor[@name='TXCTimeUtil' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TXCTimeUtil () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means this instance is already bound to a Java object, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Starts a Java object through the no-argument constructor for this instance's
				// runtime type, and SetHandle then takes ownership of the local reference.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		public static unsafe long ClockTickInHz {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXCTimeUtil']/method[@name='getClockTickInHz' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getClockTickInHz", "()J", "")]
			get {
				try {
					// "()J" means no arguments and a long result, and the null argument pointer
					// matches the empty parameter list.
					var __rm = _members.StaticMethods.InvokeInt64Method ("getClockTickInHz.()J", null);
					return __rm;
				} finally {
				}
			}
		}

		public static unsafe long TimeTick {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXCTimeUtil']/method[@name='getTimeTick' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getTimeTick", "()J", "")]
			get {
				try {
					// The getter makes a fresh Java call each time and keeps nothing between
					// reads.
					var __rm = _members.StaticMethods.InvokeInt64Method ("getTimeTick.()J", null);
					return __rm;
				} finally {
				}
			}
		}

		public static unsafe long UtcTimeTick {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXCTimeUtil']/method[@name='getUtcTimeTick' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getUtcTimeTick", "()J", "")]
			get {
				try {
					// Like TimeTick, this forwards straight to the Java static method on every
					// read.
					var __rm = _members.StaticMethods.InvokeInt64Method ("getUtcTimeTick.()J", null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXCTimeUtil']/method[@name='generatePtsMS' and count(parameter)=0]"
		[global::Android.Runtime.Register ("generatePtsMS", "()J", "")]
		public static unsafe long GeneratePtsMS ()
		{
			try {
				// Returns whatever long the Java method produces, unchanged.
				var __rm = _members.StaticMethods.InvokeInt64Method ("generatePtsMS.()J", null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.basic.util']/class[@name='TXCTimeUtil']/method[@name='initAppStartTime' and count(parameter)=0]"
		[global::Android.Runtime.Register ("initAppStartTime", "()V", "")]
		public static unsafe void InitAppStartTime ()
		{
			try {
				// Makes a void static call with no arguments, so nothing crosses back to managed
				// code.
				_members.StaticMethods.InvokeVoidMethod ("initAppStartTime.()V", null);
			} finally {
			}
		}

	}
}
