/*
 * Wraps a Java object of the TXIStreamDownloader class when no more specific managed type is known
 * for it. It is internal to the binding. Its two overrides send startDownload and stopDownload
 * straight to the Java object through JNI, using its own `_members` table.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Tencent.Liteav.Network {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']"
	[global::Android.Runtime.Register ("com/tencent/liteav/network/TXIStreamDownloader", DoNotGenerateAcw=true)]
	internal class TXIStreamDownloaderInvoker : TXIStreamDownloader {

		/// <summary>
		/// The runtime uses this to wrap an existing Java reference with the given ownership. It
		/// creates no Java object.
		/// </summary>
		public TXIStreamDownloaderInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// The table is registered under the Invoker's own type, so ThresholdType reports the
		/// Invoker rather than the base class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/network/TXIStreamDownloader", typeof (TXIStreamDownloaderInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='startDownload' and count(parameter)=5 and parameter[1][@type='java.util.Vector'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean']]"
		[global::Android.Runtime.Register ("startDownload", "(Ljava/util/Vector;ZZZZ)V", "GetStartDownload_Ljava_util_Vector_ZZZZHandler")]
		public override unsafe void StartDownload (global::Java.Util.Vector? p0, bool p1, bool p2, bool p3, bool p4)
		{
			// Five arguments are passed in the descriptor order (Ljava/util/Vector;ZZZZ)V: a
			// Vector followed by four booleans (Z).
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// A null Vector is sent as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				// InvokeAbstractVoidMethod always dispatches virtually, so the Java object's own
				// implementation runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("startDownload.(Ljava/util/Vector;ZZZZ)V", this, __args);
			} finally {
				// Keeps the Vector wrapper alive until the call returns, so its handle stays valid
				// during the call.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.network']/class[@name='TXIStreamDownloader']/method[@name='stopDownload' and count(parameter)=0]"
		[global::Android.Runtime.Register ("stopDownload", "()V", "GetStopDownloadHandler")]
		public override void StopDownload ()
		{
			try {
				// This takes no arguments and dispatches virtually in the same way as
				// StartDownload.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("stopDownload.()V", this, null);
			} finally {
			}
		}

	}
}
