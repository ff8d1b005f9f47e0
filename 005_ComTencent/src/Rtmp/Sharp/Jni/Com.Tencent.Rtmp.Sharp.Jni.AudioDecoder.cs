/*
 * Exposes a Java audio decoder class to C# through JNI, in both directions. Calls from managed
 * code go through the shared _members lookup to the Java virtual methods, with arguments packed
 * into stack-allocated slots and any array or string turned into a temporary Java reference first.
 * Calls from Java into a managed subclass come through the static n_* callbacks, which find the
 * managed peer and run its virtual member. Each of the two listener interfaces has an invoker,
 * which wraps a Java listener for managed callers, and an implementor, which turns Java callbacks
 * into C# events. The Complete and Progress events keep one implementor each through a weak
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Rtmp.Sharp.Jni {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']"
	[global::Android.Runtime.Register ("com/tencent/rtmp/sharp/jni/AudioDecoder", DoNotGenerateAcw=true)]
	public class AudioDecoder : global::Java.Lang.Object {

		/// <summary>
		/// One static lookup for the whole class, holding the JNI class name and the managed type.
		/// Every instance call, the class handle and the dispatch threshold all resolve through it,
		/// so the Java class is looked up once for all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/rtmp/sharp/jni/AudioDecoder", typeof (AudioDecoder));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the shared lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's lookup, so the base object resolves methods against this Java class
		/// and not against java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Along with ThresholdType, tells the base object's method dispatch which Java class and
		/// managed type this wrapper stands for.
		/// </summary>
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
		/// Used by the runtime to wrap a Java object that already exists; transfer states whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected AudioDecoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/constructor[@name='AudioDecoder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AudioDecoder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means this peer is already attached to a Java object,
			// so creating another one would leave the first unowned.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference __o;
				// GetType() is passed so that a managed subclass is created as its own Java class.
				// SetHandle runs before FinishCreateInstance, so this object owns the new
				// reference by the time construction completes. With TransferLocalRef, the wrapper
				// takes over the local reference.
				__o = _members.InstanceMethods.StartCreateInstance (
						"()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (
						"()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='getChannels' and count(parameter)=0]"
		public virtual unsafe int Channels {
			[Register ("getChannels", "()I", "GetGetChannelsHandler")]
			get {
				try {
					int __rm;
					// The key "name.signature" selects the Java method. The int it returns is
					// passed through unchanged.
					__rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getChannels.()I", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='getFileTotalMs' and count(parameter)=0]"
		public virtual unsafe long FileTotalMs {
			// J in the signature is a 64-bit long, which is why this getter uses the Int64 invoke.
			[Register ("getFileTotalMs", "()J", "GetGetFileTotalMsHandler")]
			get {
				try {
					long __rm;
					__rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getFileTotalMs.()J", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='getFrameSize' and count(parameter)=0]"
		public virtual unsafe int FrameSize {
			[Register ("getFrameSize", "()I", "GetGetFrameSizeHandler")]
			get {
				try {
					int __rm;
					// Returns the Java int as is; no unit or range is checked here.
					__rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getFrameSize.()I", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='getSampleRate' and count(parameter)=0]"
		public virtual unsafe int SampleRate {
			[Register ("getSampleRate", "()I", "GetGetSampleRateHandler")]
			get {
				try {
					int __rm;
					// Passed through unchanged, like the other getters.
					__rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getSampleRate.()I", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='ReadOneFrame' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("ReadOneFrame", "([BI)I", "GetReadOneFrame_arrayBIHandler")]
		public virtual unsafe int ReadOneFrame (byte[] p0, int p1)
		{
			// Java cannot read managed memory, so p0 is copied into a new Java byte array that
			// lives for this call only.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// Two argument slots on the stack, valid only while this method runs: the array
				// reference and p1.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				int __rm;
				// The Java int result is returned without interpretation; any meaning of negative
				// or zero values is left to the caller.
				__rm = _members.InstanceMethods.InvokeVirtualInt32Method ("ReadOneFrame.([BI)I", this, __args);
				return __rm;
			} finally {
				// After the call, the Java array's contents are copied back into p0, so bytes the
				// Java method wrote become visible to the caller. For example, with a 4096-byte
				// p0, all 4096 bytes are overwritten with the Java array's final contents. With a
				// null p0 there is nothing to copy or delete.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					// Frees the local reference at once, so repeated frame reads do not fill the
					// JNI local reference table.
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 reachable until the copy-back has finished.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='SeekTo' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("SeekTo", "(I)I", "GetSeekTo_IHandler")]
		public virtual unsafe int SeekTo (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				int __rm;
				// Forwards p0 and returns the Java result unchanged, so callers must read any
				// status code themselves.
				__rm = _members.InstanceMethods.InvokeVirtualInt32Method ("SeekTo.(I)I", this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='prepare' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("prepare", "(I)I", "GetPrepare_IHandler")]
		public virtual unsafe int Prepare (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				int __rm;
				// Same pattern as SeekTo: one int in, the Java int result out.
				__rm = _members.InstanceMethods.InvokeVirtualInt32Method ("prepare.(I)I", this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			try {
				// No managed state is touched; only the Java method runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("release.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='setIOPath' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setIOPath", "(Ljava/lang/String;)V", "GetSetIOPath_Ljava_lang_String_Handler")]
		public virtual unsafe void SetIOPath (string? p0)
		{
			// Makes a temporary Java string for the path. It is deleted in finally, so it is freed
			// even if the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setIOPath.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='setIndex' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setIndex", "(I)V", "GetSetIndex_IHandler")]
		public virtual unsafe void SetIndex (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Passes p0 to Java as is; no range check is done here.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setIndex.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='setOnCompleteListener' and count(parameter)=1 and parameter[1][@type='com.tencent.rtmp.sharp.jni.AudioDecoder.OnCompleteListener']]"
		[Register ("setOnCompleteListener", "(Lcom/tencent/rtmp/sharp/jni/AudioDecoder$OnCompleteListener;)V", "GetSetOnCompleteListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnCompleteListener_Handler")]
		public virtual unsafe void SetOnCompleteListener (global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListener? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is sent as a null Java reference. Any other value is cast to
				// Java.Lang.Object to get its handle, so a listener type that does not derive from
				// it throws InvalidCastException here. A direct call replaces whatever listener
				// the Complete event installed, because both use this one Java setter.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnCompleteListener.(Lcom/tencent/rtmp/sharp/jni/AudioDecoder$OnCompleteListener;)V", this, __args);
			} finally {
				// Keeps the listener alive so its handle stays valid during the Java call.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.rtmp.sharp.jni']/class[@name='AudioDecoder']/method[@name='setOnProgressListener' and count(parameter)=1 and parameter[1][@type='com.tencent.rtmp.sharp.jni.AudioDecoder.OnProgressListener']]"
		[Register ("setOnProgressListener", "(Lcom/tencent/rtmp/sharp/jni/AudioDecoder$OnProgressListener;)V", "GetSetOnProgressListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnProgressListener_Handler")]
		public virtual unsafe void SetOnProgressListener (global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListener? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same null-or-handle rule as the complete listener, applied to the progress
				// listener slot.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnProgressListener.(Lcom/tencent/rtmp/sharp/jni/AudioDecoder$OnProgressListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Names the Java listener interface and the invoker type the runtime uses to wrap Java
		/// objects that implement it.
		/// </summary>
		[Register ("com/tencent/rtmp/sharp/jni/AudioDecoder$OnCompleteListener", "", "Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder/IOnCompleteListenerInvoker")]
		public interface IOnCompleteListener : IJavaObject {

			/// <summary>
			/// GetCompletedHandler on the invoker supplies the native callback when a managed class
			/// implements this method.
			/// </summary>
			[Register ("completed", "()V", "GetCompletedHandler:Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder/IOnCompleteListenerInvoker, TRTCAndroidLibrary")]
			void Completed ();

		}

		/// <summary>
		/// Wraps a Java object that implements the complete listener, so managed code can call
		/// completed() on it.
		/// </summary>
		[global::Android.Runtime.Register ("com/tencent/rtmp/sharp/jni/AudioDecoder$OnCompleteListener", DoNotGenerateAcw=true)]
		internal class IOnCompleteListenerInvoker : global::Java.Lang.Object, IOnCompleteListener {

			/// <summary>
			/// Global reference to the wrapped object's own class. It belongs to this invoker, is
			/// used for method lookup and is released in Dispose.
			/// </summary>
			IntPtr class_ref;

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

			/// <summary>
			/// The interface's class handle, used by Validate to check incoming handles.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Reports the wrapped object's actual class, not the interface, as the dispatch
				// threshold.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Returns the managed peer for the handle, creating a wrapper if none exists.
			/// </summary>
			public static IOnCompleteListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnCompleteListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Runs before the base constructor, so a handle that does not implement the
				// listener is rejected before the wrapper takes ownership of it. The message names
				// both the actual Java class and the expected interface.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format (
							"Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle),
							"com.tencent.rtmp.sharp.jni.AudioDecoder.OnCompleteListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Releases the class reference before base disposal. Setting it to zero afterwards
				// stops a second Dispose from deleting it again.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnCompleteListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass gives a local reference. It is promoted to a global one so it
				// outlives the current JNI frame, then the local copy is freed.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// The callback delegate is built on the first request and then reused, so each later
			/// registration gets the same instance.
			/// </summary>
			static Delegate cb_completed;
			static Delegate GetCompletedHandler ()
			{
				if (cb_completed == null)
					cb_completed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Completed);
				return cb_completed;
			}

			/// <summary>
			/// Entry point from Java. The listener reference belongs to the Java caller, hence
			/// DoNotTransfer, and the call is passed to the managed implementation.
			/// </summary>
			static void n_Completed (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListener? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Completed ();
			}

			/// <summary>
			/// Method ID for completed(), looked up on the first call and cached for this invoker.
			/// </summary>
			IntPtr id_completed;
			public unsafe void Completed ()
			{
				if (id_completed == IntPtr.Zero)
					id_completed = JNIEnv.GetMethodID (class_ref, "completed", "()V");
				JNIEnv.CallVoidMethod (Handle, id_completed);
			}

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/rtmp/sharp/jni/AudioDecoder$OnCompleteListener", typeof (IOnCompleteListenerInvoker));
		}

		/// <summary>
		/// A Java object created from C# whose completed() callback raises the managed Handler. It
		/// is what the Complete event registers with the decoder.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/tencent/rtmp/sharp/jni/AudioDecoder_OnCompleteListenerImplementor")]
		internal sealed class IOnCompleteListenerImplementor : global::Java.Lang.Object, IOnCompleteListener {

			/// <summary>
			/// The decoder that created this implementor, reported as the event sender.
			/// </summary>
			object sender;

			/// <summary>
			/// The Java instance is started before the managed constructor body runs and finished
			/// inside it. After that, sender is recorded.
			/// </summary>
			public IOnCompleteListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/tencent/rtmp/sharp/jni/AudioDecoder_OnCompleteListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			public void Completed ()
			{
				// Reads the delegate once, so a subscriber removed between the null check and the
				// call cannot cause a null invocation. All combined subscribers run in order with
				// empty EventArgs.
				EventHandler? handler = Handler;
				if (handler != null)
					handler (sender, new EventArgs (){
					});
			}

			/// <summary>
			/// The remove path uses this to tell when the last subscriber is gone.
			/// </summary>
			internal static bool __IsEmpty (IOnCompleteListenerImplementor value)
			{
				return value.Handler == null;
			}

#pragma warning disable 0169
			/// <summary>
			/// Multicast delegate that the Complete event accessors add to and remove from.
			/// </summary>
			public EventHandler? Handler;
#pragma warning restore 0169

		}

		/// <summary>
		/// Add reuses the implementor held by the weak reference while it is still alive. Otherwise
		/// it creates one and registers it through SetOnCompleteListener, then appends the handler.
		/// Example: subscribing A and then B gives one implementor with Handler = A+B.
		/// </summary>
		public event EventHandler Complete {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListener, global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListenerImplementor>(
						ref weak_implementor_SetOnCompleteListener,
						__CreateIOnCompleteListenerImplementor,
						SetOnCompleteListener,
						(__h) => __h.Handler += value);
			}
			// Removes the handler, and once __IsEmpty reports none left, clears the Java listener
			// with a null. Continuing the example: removing A keeps the listener for B, and
			// removing B detaches it.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListener, global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListenerImplementor>(
						ref weak_implementor_SetOnCompleteListener,
						global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListenerImplementor.__IsEmpty,
						(__v) => SetOnCompleteListener (null),
						(__h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Held weakly, so this field alone does not keep the implementor alive.
		/// </summary>
		System.WeakReference? weak_implementor_SetOnCompleteListener;

		/// <summary>
		/// Factory for the add path, making this decoder the sender.
		/// </summary>
		IOnCompleteListenerImplementor __CreateIOnCompleteListenerImplementor ()
		{
			return new IOnCompleteListenerImplementor (this);
		}

		/// <summary>
		/// Progress counterpart of the complete listener, with the same invoker and implementor
		/// wiring.
		/// </summary>
		[Register ("com/tencent/rtmp/sharp/jni/AudioDecoder$OnProgressListener", "", "Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder/IOnProgressListenerInvoker")]
		public interface IOnProgressListener : IJavaObject {

			[Register ("progress", "()V", "GetProgressHandler:Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder/IOnProgressListenerInvoker, TRTCAndroidLibrary")]
			void Progress ();

		}

		[global::Android.Runtime.Register ("com/tencent/rtmp/sharp/jni/AudioDecoder$OnProgressListener", DoNotGenerateAcw=true)]
		internal class IOnProgressListenerInvoker : global::Java.Lang.Object, IOnProgressListener {

			/// <summary>
			/// Global class reference owned by this invoker and freed in Dispose.
			/// </summary>
			IntPtr class_ref;

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// The wrapped object's actual class is used as the dispatch threshold.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			public static IOnProgressListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnProgressListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Rejects handles that are not progress listeners before ownership passes to the
				// base constructor.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format (
							"Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle),
							"com.tencent.rtmp.sharp.jni.AudioDecoder.OnProgressListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Frees the class reference once; the zeroing guards against repeated Dispose
				// calls.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnProgressListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Local class reference promoted to a global one, then freed.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_progress;
			static Delegate GetProgressHandler ()
			{
				// Callback delegate built lazily and reused.
				if (cb_progress == null)
					cb_progress = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Progress);
				return cb_progress;
			}

			/// <summary>
			/// Java calls progress() on a managed implementation through here, without taking over
			/// the reference.
			/// </summary>
			static void n_Progress (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListener? __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Progress ();
			}

			/// <summary>
			/// Method ID for progress(), resolved on first use and cached for this invoker.
			/// </summary>
			IntPtr id_progress;
			public unsafe void Progress ()
			{
				if (id_progress == IntPtr.Zero)
					id_progress = JNIEnv.GetMethodID (class_ref, "progress", "()V");
				JNIEnv.CallVoidMethod (Handle, id_progress);
			}

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/rtmp/sharp/jni/AudioDecoder$OnProgressListener", typeof (IOnProgressListenerInvoker));
		}

		/// <summary>
		/// Java object that turns progress() calls into the managed Handler.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/tencent/rtmp/sharp/jni/AudioDecoder_OnProgressListenerImplementor")]
		internal sealed class IOnProgressListenerImplementor : global::Java.Lang.Object, IOnProgressListener {

			object sender;

			public IOnProgressListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/tencent/rtmp/sharp/jni/AudioDecoder_OnProgressListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			public void Progress ()
			{
				// Local copy guards against a handler removed between the check and the call.
				EventHandler? handler = Handler;
				if (handler != null)
					handler (sender, new EventArgs (){
					});
			}

			/// <summary>
			/// True once the last progress subscriber has been removed.
			/// </summary>
			internal static bool __IsEmpty (IOnProgressListenerImplementor value)
			{
				return value.Handler == null;
			}

#pragma warning disable 0169
			public EventHandler? Handler;
#pragma warning restore 0169

		}

		/// <summary>
		/// Same add and remove rules as Complete, using the progress listener slot and a separate
		/// weak implementor.
		/// </summary>
		public event EventHandler Progress {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListener, global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListenerImplementor>(
						ref weak_implementor_SetOnProgressListener,
						__CreateIOnProgressListenerImplementor,
						SetOnProgressListener,
						(__h) => __h.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListener, global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListenerImplementor>(
						ref weak_implementor_SetOnProgressListener,
						global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListenerImplementor.__IsEmpty,
						(__v) => SetOnProgressListener (null),
						(__h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Weak hold on the progress implementor.
		/// </summary>
		System.WeakReference? weak_implementor_SetOnProgressListener;

		IOnProgressListenerImplementor __CreateIOnProgressListenerImplementor ()
		{
			return new IOnProgressListenerImplementor (this);
		}
		/// <summary>
		/// Native callback for getChannels, used when a managed subclass overrides Channels. The
		/// delegate type maps (env, this) to an int.
		/// </summary>
		static Delegate cb_getChannels;
		static Delegate GetGetChannelsHandler ()
		{
			if (cb_getChannels == null)
				cb_getChannels = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetChannels);
			return cb_getChannels;
		}

		/// <summary>
		/// Finds the managed peer and reads the virtual property, so a subclass override supplies
		/// the value Java receives.
		/// </summary>
		static int n_GetChannels (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Channels;
		}

		static Delegate cb_getFileTotalMs;
		static Delegate GetGetFileTotalMsHandler ()
		{
			if (cb_getFileTotalMs == null)
				cb_getFileTotalMs = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetFileTotalMs);
			return cb_getFileTotalMs;
		}

		/// <summary>
		/// Returns the 64-bit value from the managed property to Java.
		/// </summary>
		static long n_GetFileTotalMs (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.FileTotalMs;
		}

		static Delegate cb_getFrameSize;
		static Delegate GetGetFrameSizeHandler ()
		{
			if (cb_getFrameSize == null)
				cb_getFrameSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetFrameSize);
			return cb_getFrameSize;
		}

		/// <summary>
		/// Same lookup and dispatch as n_GetChannels, for FrameSize.
		/// </summary>
		static int n_GetFrameSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.FrameSize;
		}

		static Delegate cb_getSampleRate;
		static Delegate GetGetSampleRateHandler ()
		{
			if (cb_getSampleRate == null)
				cb_getSampleRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSampleRate);
			return cb_getSampleRate;
		}

		/// <summary>
		/// Same pattern for SampleRate.
		/// </summary>
		static int n_GetSampleRate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SampleRate;
		}

		static Delegate cb_ReadOneFrame_arrayBI;
		static Delegate GetReadOneFrame_arrayBIHandler ()
		{
			if (cb_ReadOneFrame_arrayBI == null)
				cb_ReadOneFrame_arrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_I) n_ReadOneFrame_arrayBI);
			return cb_ReadOneFrame_arrayBI;
		}

		static int n_ReadOneFrame_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java array into a new managed array and calls the override. Writes made
			// there are copied back afterwards, so the Java caller sees them: for example, if a
			// 1024-byte array arrives and the override fills part of it, all 1024 bytes are
			// written back.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.ReadOneFrame (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}

		static Delegate cb_SeekTo_I;
		static Delegate GetSeekTo_IHandler ()
		{
			if (cb_SeekTo_I == null)
				cb_SeekTo_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_SeekTo_I);
			return cb_SeekTo_I;
		}

		/// <summary>
		/// Passes p0 to the virtual SeekTo and returns its result to Java.
		/// </summary>
		static int n_SeekTo_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SeekTo (p0);
		}

		static Delegate cb_prepare_I;
		static Delegate GetPrepare_IHandler ()
		{
			if (cb_prepare_I == null)
				cb_prepare_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_Prepare_I);
			return cb_prepare_I;
		}

		/// <summary>
		/// Dispatches to the virtual Prepare with the Java int.
		/// </summary>
		static int n_Prepare_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Prepare (p0);
		}

		static Delegate cb_release;
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
			return cb_release;
		}

		/// <summary>
		/// Runs the virtual Release on the managed peer.
		/// </summary>
		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Release ();
		}

		static Delegate cb_setIOPath_Ljava_lang_String_;
		static Delegate GetSetIOPath_Ljava_lang_String_Handler ()
		{
			if (cb_setIOPath_Ljava_lang_String_ == null)
				cb_setIOPath_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetIOPath_Ljava_lang_String_);
			return cb_setIOPath_Ljava_lang_String_;
		}

		static void n_SetIOPath_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Turns the Java string into a managed one without taking over the caller's reference.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetIOPath (p0);
		}

		static Delegate cb_setIndex_I;
		static Delegate GetSetIndex_IHandler ()
		{
			if (cb_setIndex_I == null)
				cb_setIndex_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetIndex_I);
			return cb_setIndex_I;
		}

		/// <summary>
		/// Passes p0 to the virtual SetIndex.
		/// </summary>
		static void n_SetIndex_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetIndex (p0);
		}

		static Delegate cb_setOnCompleteListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnCompleteListener_;
		static Delegate GetSetOnCompleteListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnCompleteListener_Handler ()
		{
			if (cb_setOnCompleteListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnCompleteListener_ == null)
				cb_setOnCompleteListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnCompleteListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnCompleteListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnCompleteListener_);
			return cb_setOnCompleteListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnCompleteListener_;
		}

		static void n_SetOnCompleteListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnCompleteListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java listener is turned into a managed IOnCompleteListener, which may be an
			// invoker wrapper, before the virtual setter runs.
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnCompleteListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnCompleteListener (p0);
		}

		static Delegate cb_setOnProgressListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnProgressListener_;
		static Delegate GetSetOnProgressListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnProgressListener_Handler ()
		{
			if (cb_setOnProgressListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnProgressListener_ == null)
				cb_setOnProgressListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnProgressListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnProgressListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnProgressListener_);
			return cb_setOnProgressListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnProgressListener_;
		}

		static void n_SetOnProgressListener_Lcom_tencent_rtmp_sharp_jni_AudioDecoder_OnProgressListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same conversion for the progress listener before calling the virtual setter.
			global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Rtmp.Sharp.Jni.AudioDecoder.IOnProgressListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnProgressListener (p0);
		}

	}
}
