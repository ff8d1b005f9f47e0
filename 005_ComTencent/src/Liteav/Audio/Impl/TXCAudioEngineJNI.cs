/*
 * Exposes a Java audio engine bridge class to .NET. Each member packs its arguments into JNI
 * argument slots, calls the Java method named in its key string through one shared peer-members
 * table, and converts the result back. Apart from the constructor and the infrastructure
 * overrides, every member is static, so the managed side keeps no per-instance state and all
 * engine state lives behind the Java class. Reference arguments follow three patterns. Java
 * objects pass their handle and are kept alive until the call returns. Strings become temporary
 * Java strings that are freed afterwards. Byte arrays are copied into a Java array and copied back
 * after the call.
 */
using System;

using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Media;
using Android.Content;
using Android.Graphics;
using Java.Interop;
using Java.Lang;
namespace Com.Tencent.Liteav.Audio.Impl
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.audio.impl']/class[@name='TXCAudioEngineJNI']"
	[global::Android.Runtime.Register ("com/tencent/liteav/audio/impl/TXCAudioEngineJNI", DoNotGenerateAcw=true)]
	public class TXCAudioEngineJNI : global::Java.Lang.Object {
		/// <summary>
		/// Ties this managed type to the Java class named in the Register attribute. Every property
		/// and method below finds its Java method through this single table, using a key that joins
		/// the Java method name and its JNI type signature with a dot. If a key does not match a
		/// method on the Java class, the JNI method lookup fails when that member is first called.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/audio/impl/TXCAudioEngineJNI", typeof (TXCAudioEngineJNI));

		/// <summary>
		/// Raw JNI handle of the bound Java class, read from the shared table. The new modifier
		/// hides the base member of the same name, so code in this type gets this class's handle
		/// and not the handle of java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared table to the inherited Java.Lang.Object machinery, so its helpers
		/// resolve members against this Java class rather than the base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Tells the runtime which Java class marks this binding level. It returns the same handle
		/// as class_ref, so the pair stays consistent with the table above.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass. The runtime compares it with the actual
		/// runtime type to tell this exact class apart from a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return typeof (TXCAudioEngineJNI); }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists instead of creating one.
		/// The transfer flag decides how the wrapper treats the incoming reference: it either takes
		/// ownership of it or leaves it to the caller.
		/// </summary>
		protected TXCAudioEngineJNI (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.tencent.liteav.audio.impl']/class[@name='TXCAudioEngineJNI']/constructor[@name='TXCAudioEngineJNI' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TXCAudioEngineJNI () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call above leaves Handle at zero. A nonzero value at this point means a
			// Java peer is already attached, and creating another would produce a second, orphaned
			// Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passes GetType() rather than typeof(TXCAudioEngineJNI), so a managed subclass
				// gets an instance of its own Java type. "()V" selects the Java constructor that
				// takes no arguments and returns nothing.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle must be attached before the Java constructor runs, so that a callback
				// from inside that constructor into managed code finds this peer. TransferLocalRef
				// lets the wrapper take over the local reference that the start step returned.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor on the object just attached. After this
				// step the managed and Java halves are fully linked.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Each read is a fresh static Java call with the signature "()I", meaning no arguments and
		/// a 32-bit int result. Nothing is cached on the managed side, so two reads can return
		/// different values if the Java side changes in between.
		/// </summary>
		public static unsafe int AudioMode {
			[Register ("getAudioMode", "()I", "")]
			get {
				try {
					var __rm = _members.StaticMethods.InvokeInt32Method ("getAudioMode.()I", null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// "()Z" means no arguments and a boolean result. Like the other properties, the value is
		/// fetched from Java on every access and not stored.
		/// </summary>
		public static unsafe bool IsAppInBackground {
			[Register ("isAppInBackground", "()Z", "")]
			get {
				try {
					var __rm = _members.StaticMethods.InvokeBooleanMethod ("isAppInBackground.()Z", null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Read-only and uncached: each access is one JNI crossing. Code that polls this value in a
		/// tight loop pays that cost on every read.
		/// </summary>
		public static unsafe int SystemVolume {
			[Register ("getSystemVolume", "()I", "")]
			get {
				try {
					var __rm = _members.StaticMethods.InvokeInt32Method ("getSystemVolume.()I", null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Shows the Context pattern used throughout: the wrapper's JNI handle is passed, or
		/// IntPtr.Zero, which Java sees as null, when the argument is null. The cast to
		/// Java.Lang.Object only selects the Handle property and does not convert the object.
		/// </summary>
		[Register ("InitTraeEngineLibrary", "(Landroid/content/Context;)V", "")]
		public static unsafe void InitTraeEngineLibrary (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod ("InitTraeEngineLibrary.(Landroid/content/Context;)V", __args);
			} finally {
				// Keeps the Context wrapper reachable until the Java call has returned. Without
				// it, the collector could finalize the wrapper mid-call and release the handle
				// that was just placed in the argument slot.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// "(I)" is one int argument. The returned local reference is wrapped as a StatusBucket
		/// with TransferLocalRef, so the wrapper becomes responsible for freeing that reference
		/// exactly once.
		/// </summary>
		[Register ("getStatus", "(I)Lcom/tencent/liteav/basic/module/StatusBucket;", "")]
		public static unsafe global::Com.Tencent.Liteav.Basic.Module.StatusBucket GetStatus (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getStatus.(I)Lcom/tencent/liteav/basic/module/StatusBucket;", __args);
				// GetObject reuses an existing managed peer for the same Java object if one is
				// registered, and otherwise builds a new StatusBucket wrapper around the handle.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Module.StatusBucket> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Shows the string pattern used throughout. The Java string is created before the try
		/// block so that the finally block can always delete it, even when the Java call throws.
		/// </summary>
		[Register ("nativeAppendLibraryPath", "(Ljava/lang/String;)V", "")]
		public static unsafe void NativeAppendLibraryPath (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeAppendLibraryPath.(Ljava/lang/String;)V", __args);
			} finally {
				// Local references accumulate in a limited per-thread table until they are deleted
				// or the native frame ends. Deleting this one right away keeps repeated calls from
				// filling that table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Takes no arguments and returns nothing ("()V"), so no argument buffer is allocated and
		/// null is passed in its place.
		/// </summary>
		[Register ("nativeCacheClassForNative", "()V", "")]
		public static unsafe void NativeCacheClassForNative ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeCacheClassForNative.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// Same Context handling as InitTraeEngineLibrary, but the Java method returns a boolean
		/// ("Z"), which is passed through unchanged.
		/// </summary>
		[Register ("nativeCheckTraeEngine", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool NativeCheckTraeEngine (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("nativeCheckTraeEngine.(Landroid/content/Context;)Z", __args);
				return __rm;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// A plain static call with no arguments and no result. Any exception raised by the Java
		/// side surfaces from this call.
		/// </summary>
		[Register ("nativeClean", "()V", "")]
		public static unsafe void NativeClean ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeClean.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// "(I)V": a single 32-bit int goes into slot 0 and nothing is returned.
		/// </summary>
		[Register ("nativeCloseAudioTunnel", "(I)V", "")]
		public static unsafe void NativeCloseAudioTunnel (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeCloseAudioTunnel.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Another argument-free void call. As with the others, each invocation resolves through
		/// the shared table by its key.
		/// </summary>
		[Register ("nativeDeleteAudioSessionDuplicate", "()V", "")]
		public static unsafe void NativeDeleteAudioSessionDuplicate ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeDeleteAudioSessionDuplicate.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// "(Z)V": the bool is converted to a JNI boolean in slot 0.
		/// </summary>
		[Register ("nativeEnableAudioEarMonitoring", "(Z)V", "")]
		public static unsafe void NativeEnableAudioEarMonitoring (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeEnableAudioEarMonitoring.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(ZI)V": the bool fills slot 0 and the int fills slot 1. Slots must follow the order in
		/// the signature, because JNI reads each slot as the type given at that position.
		/// </summary>
		[Register ("nativeEnableAudioVolumeEvaluation", "(ZI)V", "")]
		public static unsafe void NativeEnableAudioVolumeEvaluation (bool p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeEnableAudioVolumeEvaluation.(ZI)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One boolean argument. The buffer is stack-allocated with exactly one slot, matching the
		/// single "Z" in the signature.
		/// </summary>
		[Register ("nativeEnableAutoRestartDevice", "(Z)V", "")]
		public static unsafe void NativeEnableAutoRestartDevice (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeEnableAutoRestartDevice.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Same single-boolean shape. The stackalloc buffer lives only for this call, so nothing is
		/// left to free afterwards.
		/// </summary>
		[Register ("nativeEnableCaptureEOSMode", "(Z)V", "")]
		public static unsafe void NativeEnableCaptureEOSMode (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeEnableCaptureEOSMode.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One boolean argument and no result. Primitive arguments need no cleanup, which is why
		/// this method's finally block has no work in it.
		/// </summary>
		[Register ("nativeEnableEncodedDataCallback", "(Z)V", "")]
		public static unsafe void NativeEnableEncodedDataCallback (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeEnableEncodedDataCallback.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// The boolean is the only argument. Its key string must spell the Java method name
		/// exactly, including letter case.
		/// </summary>
		[Register ("nativeEnableEncodedDataPackWithTRAEHeaderCallback", "(Z)V", "")]
		public static unsafe void NativeEnableEncodedDataPackWithTRAEHeaderCallback (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeEnableEncodedDataPackWithTRAEHeaderCallback.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Passes one boolean to the Java method named in the key and returns nothing.
		/// </summary>
		[Register ("nativeEnableInbandFEC", "(Z)V", "")]
		public static unsafe void NativeEnableInbandFEC (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeEnableInbandFEC.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(Z)V" again: a single boolean in slot 0.
		/// </summary>
		[Register ("nativeEnableMixMode", "(Z)V", "")]
		public static unsafe void NativeEnableMixMode (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeEnableMixMode.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Single boolean flag passed straight through to Java.
		/// </summary>
		[Register ("nativeForceCallbackMixedPlayAudioFrame", "(Z)V", "")]
		public static unsafe void NativeForceCallbackMixedPlayAudioFrame (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeForceCallbackMixedPlayAudioFrame.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// No arguments; the Java int result is returned as is.
		/// </summary>
		[Register ("nativeGetEncoderChannels", "()I", "")]
		public static unsafe int NativeGetEncoderChannels ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeInt32Method ("nativeGetEncoderChannels.()I", null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// The Java method returns an object of type TXCAudioEncoderConfig. The local reference is
		/// wrapped with TransferLocalRef so that the new wrapper owns it.
		/// </summary>
		[Register ("nativeGetEncoderConfig", "()Lcom/tencent/liteav/audio/TXCAudioEncoderConfig;", "")]
		public static unsafe TXCAudioEncoderConfig NativeGetEncoderConfig ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod ("nativeGetEncoderConfig.()Lcom/tencent/liteav/audio/TXCAudioEncoderConfig;", null);
				return global::Java.Lang.Object.GetObject<TXCAudioEncoderConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Argument-free call that returns a 32-bit int unchanged.
		/// </summary>
		[Register ("nativeGetEncoderSampleRate", "()I", "")]
		public static unsafe int NativeGetEncoderSampleRate ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeInt32Method ("nativeGetEncoderSampleRate.()I", null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Returns the Java int result directly; the range of values is set by the Java side.
		/// </summary>
		[Register ("nativeGetMixingPlayoutVolumeLevel", "()I", "")]
		public static unsafe int NativeGetMixingPlayoutVolumeLevel ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeInt32Method ("nativeGetMixingPlayoutVolumeLevel.()I", null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// String in, int out. The result is read inside the try block, and the temporary Java
		/// string is deleted on the way out whether or not the call throws.
		/// </summary>
		[Register ("nativeGetRemotePlayoutVolumeLevel", "(Ljava/lang/String;)I", "")]
		public static unsafe int NativeGetRemotePlayoutVolumeLevel (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeInt32Method ("nativeGetRemotePlayoutVolumeLevel.(Ljava/lang/String;)I", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// No arguments; the int result is passed back unchanged.
		/// </summary>
		[Register ("nativeGetSoftwareCaptureVolumeLevel", "()I", "")]
		public static unsafe int NativeGetSoftwareCaptureVolumeLevel ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeInt32Method ("nativeGetSoftwareCaptureVolumeLevel.()I", null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Same shape as GetStatus, but it reaches a different Java method: one int in, and a
		/// StatusBucket wrapper that owns the returned reference out.
		/// </summary>
		[Register ("nativeGetStatus", "(I)Lcom/tencent/liteav/basic/module/StatusBucket;", "")]
		public static unsafe global::Com.Tencent.Liteav.Basic.Module.StatusBucket NativeGetStatus (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("nativeGetStatus.(I)Lcom/tencent/liteav/basic/module/StatusBucket;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Module.StatusBucket> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Argument-free void call into Java.
		/// </summary>
		[Register ("nativeInitAudioDevice", "()V", "")]
		public static unsafe void NativeInitAudioDevice ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeInitAudioDevice.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// Context pattern again: a handle or a Java null in slot 0, with the wrapper kept alive
		/// until the call returns.
		/// </summary>
		[Register ("nativeInitBeforeEngineCreate", "(Landroid/content/Context;)V", "")]
		public static unsafe void NativeInitBeforeEngineCreate (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod ("nativeInitBeforeEngineCreate.(Landroid/content/Context;)V", __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// "()Z": no arguments and a boolean result, returned directly.
		/// </summary>
		[Register ("nativeIsAudioDeviceCapturing", "()Z", "")]
		public static unsafe bool NativeIsAudioDeviceCapturing ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("nativeIsAudioDeviceCapturing.()Z", null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Boolean query with no arguments; each call asks Java afresh.
		/// </summary>
		[Register ("nativeIsAudioDevicePlaying", "()Z", "")]
		public static unsafe bool NativeIsAudioDevicePlaying ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("nativeIsAudioDevicePlaying.()Z", null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// "(III)Z": three ints fill slots 0 to 2 in declaration order, and the boolean result is
		/// returned. Swapping two arguments would not fail, because all three share one JNI type.
		/// </summary>
		[Register ("nativeIsDataCallbackFormatInvalid", "(III)Z", "")]
		public static unsafe bool NativeIsDataCallbackFormatInvalid (int p0, int p1, int p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("nativeIsDataCallbackFormatInvalid.(III)Z", __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// String in, boolean out. The Java string exists only for the duration of this call.
		/// </summary>
		[Register ("nativeIsRemoteAudioPlaying", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool NativeIsRemoteAudioPlaying (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("nativeIsRemoteAudioPlaying.(Ljava/lang/String;)Z", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// One boolean argument and no result.
		/// </summary>
		[Register ("nativeMuteLocalAudio", "(Z)V", "")]
		public static unsafe void NativeMuteLocalAudio (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeMuteLocalAudio.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(Ljava/lang/String;Z)V": the temporary string handle goes in slot 0 and the bool in
		/// slot 1. Only the string needs cleanup in the finally block.
		/// </summary>
		[Register ("nativeMuteRemoteAudio", "(Ljava/lang/String;Z)V", "")]
		public static unsafe void NativeMuteRemoteAudio (string p0, bool p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeMuteRemoteAudio.(Ljava/lang/String;Z)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same string-plus-boolean layout as NativeMuteRemoteAudio, but it targets a different
		/// Java method.
		/// </summary>
		[Register ("nativeMuteRemoteAudioInSpeaker", "(Ljava/lang/String;Z)V", "")]
		public static unsafe void NativeMuteRemoteAudioInSpeaker (string p0, bool p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeMuteRemoteAudioInSpeaker.(Ljava/lang/String;Z)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Passes a Context handle, or a Java null, and keeps the wrapper alive across the call.
		/// </summary>
		[Register ("nativeNewAudioSessionDuplicate", "(Landroid/content/Context;)V", "")]
		public static unsafe void NativeNewAudioSessionDuplicate (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod ("nativeNewAudioSessionDuplicate.(Landroid/content/Context;)V", __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Argument-free void call.
		/// </summary>
		[Register ("nativeNotifySystemEarMonitoringInitializing", "()V", "")]
		public static unsafe void NativeNotifySystemEarMonitoringInitializing ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeNotifySystemEarMonitoringInitializing.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// "(Z)I": one boolean in and one int out, returned unchanged.
		/// </summary>
		[Register ("nativeOpenAudioTunnel", "(Z)I", "")]
		public static unsafe int NativeOpenAudioTunnel (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeInt32Method ("nativeOpenAudioTunnel.(Z)I", __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Single boolean argument; it reaches a different Java method than PauseAudioCapture
		/// further down, which has the same signature.
		/// </summary>
		[Register ("nativePauseAudioCapture", "(Z)V", "")]
		public static unsafe void NativePauseAudioCapture (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativePauseAudioCapture.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// No arguments and no result.
		/// </summary>
		[Register ("nativePauseLocalAudio", "()V", "")]
		public static unsafe void NativePauseLocalAudio ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativePauseLocalAudio.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// Argument-free void call; it is not the same Java method as ResumeAudioCapture below.
		/// </summary>
		[Register ("nativeResumeAudioCapture", "()V", "")]
		public static unsafe void NativeResumeAudioCapture ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeResumeAudioCapture.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// No arguments and no result.
		/// </summary>
		[Register ("nativeResumeLocalAudio", "()V", "")]
		public static unsafe void NativeResumeLocalAudio ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeResumeLocalAudio.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// "([BIJII)V" decodes as a byte array, an int, a 64-bit long, then two more ints, with a
		/// void return. p2 is the long, so passing an int there widens it.
		/// </summary>
		[Register ("nativeSendCustomPCMData", "([BIJII)V", "")]
		public static unsafe void NativeSendCustomPCMData (byte[] p0, int p1, long p2, int p3, int p4)
		{
			// Shows the array pattern used throughout. NewArray copies the managed bytes into a
			// new Java byte[], so Java works on that copy and not on the managed buffer.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				_members.StaticMethods.InvokeVoidMethod ("nativeSendCustomPCMData.([BIJII)V", __args);
			} finally {
				// The copy-back and the delete run only for a non-null array. CopyArray writes the
				// Java array's contents back into p0, so any change Java made is visible to the
				// caller. For example, a 1920-byte buffer is copied in and back, moving 3840 bytes
				// per call.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// "(II)V": two ints in slots 0 and 1, no result.
		/// </summary>
		[Register ("nativeSetAudioCacheParams", "(II)V", "")]
		public static unsafe void NativeSetAudioCacheParams (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioCacheParams.(II)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// A single int argument and no result.
		/// </summary>
		[Register ("nativeSetAudioEarMonitoringVolume", "(I)V", "")]
		public static unsafe void NativeSetAudioEarMonitoringVolume (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioEarMonitoringVolume.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Two ints passed in declaration order; both share the int type, so their order is not
		/// checked.
		/// </summary>
		[Register ("nativeSetAudioEncoderParam", "(II)V", "")]
		public static unsafe void NativeSetAudioEncoderParam (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioEncoderParam.(II)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Single boolean flag and no result.
		/// </summary>
		[Register ("nativeSetAudioEngineCaptureDataCallback", "(Z)V", "")]
		public static unsafe void NativeSetAudioEngineCaptureDataCallback (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioEngineCaptureDataCallback.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Same single-boolean layout as the previous method, aimed at a different Java method.
		/// </summary>
		[Register ("nativeSetAudioEngineCaptureRawDataCallback", "(Z)V", "")]
		public static unsafe void NativeSetAudioEngineCaptureRawDataCallback (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioEngineCaptureRawDataCallback.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One boolean argument passed to Java, nothing returned.
		/// </summary>
		[Register ("nativeSetAudioEngineEncodedDataCallback", "(Z)V", "")]
		public static unsafe void NativeSetAudioEngineEncodedDataCallback (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioEngineEncodedDataCallback.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(Z)V": the boolean goes in slot 0.
		/// </summary>
		[Register ("nativeSetAudioEngineMixedAllDataCallback", "(Z)V", "")]
		public static unsafe void NativeSetAudioEngineMixedAllDataCallback (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioEngineMixedAllDataCallback.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// String plus boolean. The string is converted and freed around the call exactly as in the
		/// other string-taking methods.
		/// </summary>
		[Register ("nativeSetAudioEngineRemoteStreamDataListener", "(Ljava/lang/String;Z)V", "")]
		public static unsafe void NativeSetAudioEngineRemoteStreamDataListener (string p0, bool p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioEngineRemoteStreamDataListener.(Ljava/lang/String;Z)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// One boolean argument and no result.
		/// </summary>
		[Register ("nativeSetAudioPlayoutTunnelEnabled", "(Z)V", "")]
		public static unsafe void NativeSetAudioPlayoutTunnelEnabled (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioPlayoutTunnelEnabled.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Two ints in slots 0 and 1, with a void return.
		/// </summary>
		[Register ("nativeSetAudioQuality", "(II)V", "")]
		public static unsafe void NativeSetAudioQuality (int p0, int p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioQuality.(II)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(I)V": one int argument.
		/// </summary>
		[Register ("nativeSetAudioRoute", "(I)V", "")]
		public static unsafe void NativeSetAudioRoute (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetAudioRoute.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(III)V": three ints in declaration order. The same three-int shape appears in the other
		/// callback-format setters.
		/// </summary>
		[Register ("nativeSetCaptureDataCallbackFormat", "(III)V", "")]
		public static unsafe void NativeSetCaptureDataCallbackFormat (int p0, int p1, int p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetCaptureDataCallbackFormat.(III)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Single int passed through unchanged.
		/// </summary>
		[Register ("nativeSetCaptureVoiceChanger", "(I)V", "")]
		public static unsafe void NativeSetCaptureVoiceChanger (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetCaptureVoiceChanger.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One int argument and no result.
		/// </summary>
		[Register ("nativeSetEncoderChannels", "(I)V", "")]
		public static unsafe void NativeSetEncoderChannels (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetEncoderChannels.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(F)V": a 32-bit float. A double value must be narrowed by the caller before the call.
		/// </summary>
		[Register ("nativeSetEncoderFECPercent", "(F)V", "")]
		public static unsafe void NativeSetEncoderFECPercent (float p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetEncoderFECPercent.(F)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Single int in slot 0.
		/// </summary>
		[Register ("nativeSetEncoderSampleRate", "(I)V", "")]
		public static unsafe void NativeSetEncoderSampleRate (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetEncoderSampleRate.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One boolean argument and no result.
		/// </summary>
		[Register ("nativeSetEventCallbackEnabled", "(Z)V", "")]
		public static unsafe void NativeSetEventCallbackEnabled (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetEventCallbackEnabled.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Three ints in declaration order, with a void return.
		/// </summary>
		[Register ("nativeSetLocalProcessedDataCallbackFormat", "(III)V", "")]
		public static unsafe void NativeSetLocalProcessedDataCallbackFormat (int p0, int p1, int p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetLocalProcessedDataCallbackFormat.(III)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Single int argument.
		/// </summary>
		[Register ("nativeSetMaxSelectedPlayStreams", "(I)V", "")]
		public static unsafe void NativeSetMaxSelectedPlayStreams (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetMaxSelectedPlayStreams.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(F)V": one float argument, passed as a JNI float.
		/// </summary>
		[Register ("nativeSetMixingPlayoutVolume", "(F)V", "")]
		public static unsafe void NativeSetMixingPlayoutVolume (float p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetMixingPlayoutVolume.(F)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Three ints in slots 0 to 2 and no result.
		/// </summary>
		[Register ("nativeSetPlayoutDataCallbackFormat", "(III)V", "")]
		public static unsafe void NativeSetPlayoutDataCallbackFormat (int p0, int p1, int p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetPlayoutDataCallbackFormat.(III)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Single boolean argument and no result.
		/// </summary>
		[Register ("nativeSetPlayoutDataListener", "(Z)V", "")]
		public static unsafe void NativeSetPlayoutDataListener (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetPlayoutDataListener.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(I)V": one int.
		/// </summary>
		[Register ("nativeSetPlayoutDevice", "(I)V", "")]
		public static unsafe void NativeSetPlayoutDevice (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetPlayoutDevice.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One int argument and no result.
		/// </summary>
		[Register ("nativeSetRecordReverb", "(I)V", "")]
		public static unsafe void NativeSetRecordReverb (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetRecordReverb.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(Ljava/lang/String;J)V": a string then a 64-bit long. Only the string's local reference
		/// has to be deleted afterwards.
		/// </summary>
		[Register ("nativeSetRemoteAudioBlockThreshold", "(Ljava/lang/String;J)V", "")]
		public static unsafe void NativeSetRemoteAudioBlockThreshold (string p0, long p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetRemoteAudioBlockThreshold.(Ljava/lang/String;J)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// "(Ljava/lang/String;ZIII)V": a string, a bool, then three ints, in five slots. Only slot
		/// 0 holds a reference that needs cleanup.
		/// </summary>
		[Register ("nativeSetRemoteAudioCacheParams", "(Ljava/lang/String;ZIII)V", "")]
		public static unsafe void NativeSetRemoteAudioCacheParams (string p0, bool p1, int p2, int p3, int p4)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetRemoteAudioCacheParams.(Ljava/lang/String;ZIII)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// A string and a 64-bit long, laid out the same way as NativeSetRemoteAudioBlockThreshold.
		/// </summary>
		[Register ("nativeSetRemoteAudioJitterCycle", "(Ljava/lang/String;J)V", "")]
		public static unsafe void NativeSetRemoteAudioJitterCycle (string p0, long p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetRemoteAudioJitterCycle.(Ljava/lang/String;J)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// String then int. The temporary Java string is deleted in the finally block.
		/// </summary>
		[Register ("nativeSetRemotePlayoutVolume", "(Ljava/lang/String;I)V", "")]
		public static unsafe void NativeSetRemotePlayoutVolume (string p0, int p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetRemotePlayoutVolume.(Ljava/lang/String;I)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// A string followed by three ints in four slots, with the string freed after the call.
		/// </summary>
		[Register ("nativeSetRemoteStreamDataCallbackFormat", "(Ljava/lang/String;III)V", "")]
		public static unsafe void NativeSetRemoteStreamDataCallbackFormat (string p0, int p1, int p2, int p3)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetRemoteStreamDataCallbackFormat.(Ljava/lang/String;III)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Single int argument and no result.
		/// </summary>
		[Register ("nativeSetSoftAEC", "(I)V", "")]
		public static unsafe void NativeSetSoftAEC (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetSoftAEC.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One int in slot 0.
		/// </summary>
		[Register ("nativeSetSoftAGC", "(I)V", "")]
		public static unsafe void NativeSetSoftAGC (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetSoftAGC.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(I)V": a single int.
		/// </summary>
		[Register ("nativeSetSoftANS", "(I)V", "")]
		public static unsafe void NativeSetSoftANS (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetSoftANS.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One float argument and no result.
		/// </summary>
		[Register ("nativeSetSoftwareCaptureVolume", "(F)V", "")]
		public static unsafe void NativeSetSoftwareCaptureVolume (float p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetSoftwareCaptureVolume.(F)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// Single int argument.
		/// </summary>
		[Register ("nativeSetSystemVolumeType", "(I)V", "")]
		public static unsafe void NativeSetSystemVolumeType (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetSystemVolumeType.(I)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// One string argument. It is converted to a Java string before the try block and deleted
		/// after the call.
		/// </summary>
		[Register ("nativeSetTRAEConfig", "(Ljava/lang/String;)V", "")]
		public static unsafe void NativeSetTRAEConfig (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeSetTRAEConfig.(Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// "(IZ)V": an int in slot 0 and a bool in slot 1.
		/// </summary>
		[Register ("nativeStartLocalAudio", "(IZ)V", "")]
		public static unsafe void NativeStartLocalAudio (int p0, bool p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				_members.StaticMethods.InvokeVoidMethod ("nativeStartLocalAudio.(IZ)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(IILjava/lang/String;)I": two ints, then a string, with an int result. The string sits
		/// in slot 2, so it is the only argument freed in the finally block.
		/// </summary>
		[Register ("nativeStartLocalAudioDumping", "(IILjava/lang/String;)I", "")]
		public static unsafe int NativeStartLocalAudioDumping (int p0, int p1, string p2)
		{
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				var __rm = _members.StaticMethods.InvokeInt32Method ("nativeStartLocalAudioDumping.(IILjava/lang/String;)I", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Returns a string. The engine wrapper's handle is read directly from p0.Handle, or a Java
		/// null is passed when p0 is null, and p0 is kept alive until the call returns.
		/// </summary>
		[Register ("nativeStartRemoteAudio", "(Lcom/tencent/liteav/audio/TXCAudioEngine;ZLjava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string NativeStartRemoteAudio (TXCAudioEngine p0, bool p1, string p2)
		{
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("nativeStartRemoteAudio.(Lcom/tencent/liteav/audio/TXCAudioEngine;ZLjava/lang/String;)Ljava/lang/String;", __args);
				// GetString converts the returned Java string into a managed string and, through
				// TransferLocalRef, deletes the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p2);
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Argument-free void call.
		/// </summary>
		[Register ("nativeStopLocalAudio", "()V", "")]
		public static unsafe void NativeStopLocalAudio ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeStopLocalAudio.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// No arguments and no result.
		/// </summary>
		[Register ("nativeStopLocalAudioDumping", "()V", "")]
		public static unsafe void NativeStopLocalAudioDumping ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("nativeStopLocalAudioDumping.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// Single string argument, freed after the call.
		/// </summary>
		[Register ("nativeStopRemoteAudio", "(Ljava/lang/String;)V", "")]
		public static unsafe void NativeStopRemoteAudio (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeStopRemoteAudio.(Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// One boolean argument and no result.
		/// </summary>
		[Register ("nativeUseSysAudioDevice", "(Z)V", "")]
		public static unsafe void NativeUseSysAudioDevice (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("nativeUseSysAudioDevice.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// "(IIII[B)V": four ints, then the byte array in slot 4. Here the array comes last, unlike
		/// NativeSendCustomPCMData.
		/// </summary>
		[Register ("nativeWriteDataToTunnel", "(IIII[B)V", "")]
		public static unsafe void NativeWriteDataToTunnel (int p0, int p1, int p2, int p3, byte[] p4)
		{
			IntPtr native_p4 = JNIEnv.NewArray (p4);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (native_p4);
				_members.StaticMethods.InvokeVoidMethod ("nativeWriteDataToTunnel.(IIII[B)V", __args);
			} finally {
				// As in the other array methods, the Java copy is read back into p4 and then
				// deleted, but only when p4 is not null.
				if (p4 != null) {
					JNIEnv.CopyArray (native_p4, p4);
					JNIEnv.DeleteLocalRef (native_p4);
				}
				GC.KeepAlive (p4);
			}
		}

		/// <summary>
		/// Three strings are converted before the try block and all three are deleted in the
		/// finally block. The int in slot 1 sits between them, as the signature requires.
		/// </summary>
		[Register ("onError", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void OnError (string p0, int p1, string p2, string p3)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				_members.StaticMethods.InvokeVoidMethod ("onError.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// Same four-argument layout as OnError: string, int, string, string.
		/// </summary>
		[Register ("onEvent", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void OnEvent (string p0, int p1, string p2, string p3)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				_members.StaticMethods.InvokeVoidMethod ("onEvent.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// No arguments and no result.
		/// </summary>
		[Register ("onLocalAudioWriteFail", "()V", "")]
		public static unsafe void OnLocalAudioWriteFail ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("onLocalAudioWriteFail.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// "([BII)V": a byte array followed by two ints. The array is copied into Java and back, so
		/// it costs two full copies per call.
		/// </summary>
		[Register ("onMixedAllData", "([BII)V", "")]
		public static unsafe void OnMixedAllData (byte[] p0, int p1, int p2)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.StaticMethods.InvokeVoidMethod ("onMixedAllData.([BII)V", __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// "([BJII)V": a byte array, a 64-bit long, and two ints. The array is copied back after
		/// the call.
		/// </summary>
		[Register ("onRecordEncData", "([BJII)V", "")]
		public static unsafe void OnRecordEncData (byte[] p0, long p1, int p2, int p3)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.StaticMethods.InvokeVoidMethod ("onRecordEncData.([BJII)V", __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// An int then a string. Only the string at slot 1 needs to be freed.
		/// </summary>
		[Register ("onRecordError", "(ILjava/lang/String;)V", "")]
		public static unsafe void OnRecordError (int p0, string p1)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod ("onRecordError.(ILjava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// "([BJIII)V": a byte array, a long, then three ints, with the array copied in and back.
		/// </summary>
		[Register ("onRecordPcmData", "([BJIII)V", "")]
		public static unsafe void OnRecordPcmData (byte[] p0, long p1, int p2, int p3, int p4)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				_members.StaticMethods.InvokeVoidMethod ("onRecordPcmData.([BJIII)V", __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Same layout as OnRecordPcmData but sent to a different Java method.
		/// </summary>
		[Register ("onRecordRawPcmData", "([BJIII)V", "")]
		public static unsafe void OnRecordRawPcmData (byte[] p0, long p1, int p2, int p3, int p4)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				_members.StaticMethods.InvokeVoidMethod ("onRecordRawPcmData.([BJIII)V", __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		[Register ("onWarning", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void OnWarning (string p0, int p1, string p2, string p3)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				_members.StaticMethods.InvokeVoidMethod ("onWarning.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// Public-named counterpart to NativePauseAudioCapture with the same "(Z)V" shape. The two
		/// keys reach different Java methods.
		/// </summary>
		[Register ("pauseAudioCapture", "(Z)V", "")]
		public static unsafe void PauseAudioCapture (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("pauseAudioCapture.(Z)V", __args);
			} finally {
			}
		}

		/// <summary>
		/// No arguments; it calls "resumeAudioCapture" and not the native-prefixed method.
		/// </summary>
		[Register ("resumeAudioCapture", "()V", "")]
		public static unsafe void ResumeAudioCapture ()
		{
			try {
				_members.StaticMethods.InvokeVoidMethod ("resumeAudioCapture.()V", null);
			} finally {
			}
		}

		/// <summary>
		/// "([BII)V": a byte array and two ints. This overload has no long argument, unlike
		/// NativeSendCustomPCMData.
		/// </summary>
		[Register ("sendCustomPCMData", "([BII)V", "")]
		public static unsafe void SendCustomPCMData (byte[] p0, int p1, int p2)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.StaticMethods.InvokeVoidMethod ("sendCustomPCMData.([BII)V", __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// The listener is passed wrapped in a java.lang.ref.WeakReference, whose referent the JVM
		/// may collect once nothing holds it strongly. The caller must keep its own strong
		/// reference to the listener for as long as callbacks are wanted.
		/// </summary>
		[Register ("setAudioCaptureDataListener", "(Ljava/lang/ref/WeakReference;)V", "")]
		public static unsafe void SetAudioCaptureDataListener (global::Java.Lang.Ref.WeakReference p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod ("setAudioCaptureDataListener.(Ljava/lang/ref/WeakReference;)V", __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}
	}
}
