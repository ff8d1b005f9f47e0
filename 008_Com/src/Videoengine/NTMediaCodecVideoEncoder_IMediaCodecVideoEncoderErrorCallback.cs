/*
 * Declares the managed form of the Java callback interface MediaCodecVideoEncoderErrorCallback,
 * together with an invoker class that wraps a Java object implementing it. When Java hands such an
 * object to managed code, the invoker checks its class and keeps a global reference to the
 * object's actual class. It then calls onMediaCodecVideoEncoderCriticalError through JNI, using a
 * method id looked up on first use. In the other direction, the interface method's Register
 * attribute names the invoker's static handler, through which Java reaches a managed
 * implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Videoengine {
	public partial class NTMediaCodecVideoEncoder {

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder.MediaCodecVideoEncoderErrorCallback']"
		[Register ("com/videoengine/NTMediaCodecVideoEncoder$MediaCodecVideoEncoderErrorCallback", "", "Com.Videoengine.NTMediaCodecVideoEncoder/IMediaCodecVideoEncoderErrorCallbackInvoker")]
		public partial interface IMediaCodecVideoEncoderErrorCallback : IJavaObject {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.videoengine']/class[@name='NTMediaCodecVideoEncoder.MediaCodecVideoEncoderErrorCallback']/method[@name='onMediaCodecVideoEncoderCriticalError' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onMediaCodecVideoEncoderCriticalError", "(I)V", "GetOnMediaCodecVideoEncoderCriticalError_IHandler:Com.Videoengine.NTMediaCodecVideoEncoder/IMediaCodecVideoEncoderErrorCallbackInvoker, miviVel.AndroidPlayerLibrary")]
			void OnMediaCodecVideoEncoderCriticalError (int p0);

		}

		/// <summary>
		/// Wrapper used when a Java object implementing the callback interface is handed to managed
		/// code, so interface calls on it turn into JNI calls.
		/// </summary>
		[global::Android.Runtime.Register ("com/videoengine/NTMediaCodecVideoEncoder$MediaCodecVideoEncoderErrorCallback", DoNotGenerateAcw=true)]
		internal class IMediaCodecVideoEncoderErrorCallbackInvoker : global::Java.Lang.Object, IMediaCodecVideoEncoderErrorCallback {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/videoengine/NTMediaCodecVideoEncoder$MediaCodecVideoEncoderErrorCallback", typeof (IMediaCodecVideoEncoderErrorCallbackInvoker));

			/// <summary>
			/// Global reference to the wrapped object's actual class. It is created in the
			/// constructor, released in Dispose, and held per instance, unlike the static
			/// java_class_ref that names the interface.
			/// </summary>
			IntPtr class_ref;

			public static IMediaCodecVideoEncoderErrorCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IMediaCodecVideoEncoderErrorCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor stores the handle, so a handle whose object does
			/// not implement the interface throws InvalidCastException and no wrapper is created.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.videoengine.NTMediaCodecVideoEncoder.MediaCodecVideoEncoderErrorCallback"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// The global reference is deleted only while it is non-zero and is then zeroed, so
				// a second Dispose skips the delete; the base class then releases the object
				// handle.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IMediaCodecVideoEncoderErrorCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is only valid in the current JNI
				// frame. It is promoted to a global reference so it can be used on later calls,
				// and the local one is deleted right away.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Returns the object's actual class rather than the interface class.
				get { return this.class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			static Delegate cb_onMediaCodecVideoEncoderCriticalError_I;
#pragma warning disable 0169
			static Delegate GetOnMediaCodecVideoEncoderCriticalError_IHandler ()
			{
				if (cb_onMediaCodecVideoEncoderCriticalError_I == null)
					cb_onMediaCodecVideoEncoderCriticalError_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnMediaCodecVideoEncoderCriticalError_I);
				return cb_onMediaCodecVideoEncoderCriticalError_I;
			}

			static void n_OnMediaCodecVideoEncoderCriticalError_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				// Java uses this path to call a managed implementation of the interface: it
				// resolves the managed object for the handle and calls its interface method.
				global::Com.Videoengine.NTMediaCodecVideoEncoder.IMediaCodecVideoEncoderErrorCallback __this = global::Java.Lang.Object.GetObject<global::Com.Videoengine.NTMediaCodecVideoEncoder.IMediaCodecVideoEncoderErrorCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnMediaCodecVideoEncoderCriticalError (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method id cached per wrapper on the first call. It is looked up on the held class
			/// reference, so it stays valid as long as class_ref does.
			/// </summary>
			IntPtr id_onMediaCodecVideoEncoderCriticalError_I;
			public unsafe void OnMediaCodecVideoEncoderCriticalError (int p0)
			{
				if (id_onMediaCodecVideoEncoderCriticalError_I == IntPtr.Zero)
					id_onMediaCodecVideoEncoderCriticalError_I = JNIEnv.GetMethodID (class_ref, "onMediaCodecVideoEncoderCriticalError", "(I)V");
				// Uses the older JValue form with JNIEnv.CallVoidMethod, passing the int as the
				// single argument to the cached method id.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onMediaCodecVideoEncoderCriticalError_I, __args);
			}

		}
	}

}
