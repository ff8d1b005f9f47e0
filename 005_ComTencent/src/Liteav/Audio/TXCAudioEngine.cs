/*
 * Lets C# code drive a Java audio engine object through JNI: each member packs its arguments into
 * JniArgumentValue slots, names the Java member by a "name.(signature)" string, and calls it
 * through the shared _members table, which caches class and method lookups. Instance calls
 * dispatch virtually in Java, and members with a connector name also get a static n_ callback, so
 * Java can reach a managed subclass override. Argument references made here are local and deleted
 * in finally blocks, while GC.KeepAlive holds managed argument wrappers until each call returns.
 * Static members, including Instance and the CreateInstance pair, work on the Java class rather
 * than on one object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Audio
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']"
    [global::Android.Runtime.Register("com/tencent/liteav/audio/TXCAudioEngine", DoNotGenerateAcw = true)]
    public class TXCAudioEngine : global::Java.Lang.Object
    {
        /// <summary>
        /// One table shared by every member below: it holds the Java class reference and caches
        /// method IDs keyed by the __id strings, so each Java method is looked up once and reused
        /// afterwards; the managed type passed in records which C# type binds the class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/audio/TXCAudioEngine", typeof (TXCAudioEngine));

        /// <summary>
        /// Raw JNI handle of the Java class, used by the field accessors below with the older
        /// JNIEnv API; it reads the class reference already held by _members rather than creating a
        /// new one.
        /// </summary>
        internal static IntPtr class_ref
        {
            get {
                // The handle is only borrowed here; no new reference is taken, so callers must not
                // delete it.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the base Java.Lang.Object machinery this class's member table, so invocations it
        /// makes on this object's behalf use the same cached lookups.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            // Every instance returns the one static table, so lookups are shared across all engine
            // wrappers rather than repeated per object.
            get { return _members; }
        }

        /// <summary>
        /// Together with ThresholdType, tells the base class which Java class and which managed
        /// type this binding stands for.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // Same class handle as class_ref, read from the shared table.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed counterpart of ThresholdClass, taken from the type passed to the member
        /// table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            // Returns the type recorded when _members was built, not GetType(), so a managed
            // subclass still reports this binding's type here.
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists; no Java constructor runs,
        /// and transfer says whether the new wrapper takes over the reference in javaReference.
        /// With no public constructor here, managed code reaches an engine through the static
        /// Instance property.
        /// </summary>
        protected TXCAudioEngine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// JNI field ID for the static Java field mContext; zero until the first access, then kept,
        /// because a field ID stays valid while its class is loaded.
        /// </summary>
        static IntPtr mContext_jfieldId;

        /// <summary>
        /// Reads and writes the Java static field directly, with no Java getter or setter method
        /// involved, so no Java code runs when it changes.
        /// </summary>
        [Register ("mContext")]
        protected static global::Android.Content.Context MContext
        {
            get
            {
                // Lazy lookup on first use; the getter and setter share the cached ID and both
                // repeat this check because either may be the first to run.
                if (mContext_jfieldId == IntPtr.Zero)
                    mContext_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "mContext", "Landroid/content/Context;");
                // The JNI read produces a new local reference to the stored Context, or a zero
                // handle when the field holds null.
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, mContext_jfieldId);
                // TransferLocalRef hands that local reference to the wrapper, which releases it; a
                // zero handle yields null rather than a wrapper.
                return global::Java.Lang.Object.GetObject<global::Android.Content.Context>(__ret, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // Same lazy lookup as the getter, since a write may come before any read.
                if (mContext_jfieldId == IntPtr.Zero)
                    mContext_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "mContext", "Landroid/content/Context;");
                // Turns the managed Context into a fresh local reference; a null value becomes a
                // zero handle, which stores Java null in the field.
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                try {
                    // Once stored, the field holds its own reference to the object, so the local
                    // one is no longer needed after this call.
                    JNIEnv.SetStaticField(class_ref, mContext_jfieldId, native_value);
                } finally {
                    // Deleted in finally so a failed write still frees the local reference; local
                    // references are a limited per-frame resource and would otherwise pile up
                    // until the native frame returns.
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Cached field ID for the instance boolean mDeviceIsRecording; unlike mContext it is found
        /// with GetFieldID and accessed through this object's Handle.
        /// </summary>
        static IntPtr mDeviceIsRecording_jfieldId;

        /// <summary>
        /// Accesses the field of this particular Java object; "Z" is the JNI type code for boolean,
        /// and it must match the declared field type or the lookup fails.
        /// </summary>
        [Register ("mDeviceIsRecording")]
        protected bool MDeviceIsRecording
        {
            get
            {
                // The ID is taken from the declaring class, so one cached ID serves every
                // instance.
                if (mDeviceIsRecording_jfieldId == IntPtr.Zero)
                    mDeviceIsRecording_jfieldId = JNIEnv.GetFieldID(class_ref, "mDeviceIsRecording", "Z");
                // Reads straight from the Java object on each call; nothing is cached on the
                // managed side, so the value reflects the latest Java write.
                bool __ret = JNIEnv.GetBooleanField(Handle, mDeviceIsRecording_jfieldId);
                return __ret;
            }
            set
            {
                // Lazy lookup repeated because the setter may run before the getter.
                if (mDeviceIsRecording_jfieldId == IntPtr.Zero)
                    mDeviceIsRecording_jfieldId = JNIEnv.GetFieldID(class_ref, "mDeviceIsRecording", "Z");
                // A primitive write creates no references, so the finally block has nothing to
                // release.
                try {
                    JNIEnv.SetField(Handle, mDeviceIsRecording_jfieldId, value);
                } finally {
                }
            }
        }

        /// <summary>
        /// Cached ID for the instance boolean mIsCallComed, filled by whichever accessor runs
        /// first.
        /// </summary>
        static IntPtr mIsCallComed_jfieldId;

        /// <summary>
        /// Direct access to this object's Java boolean field, following the same per-instance
        /// pattern as MDeviceIsRecording.
        /// </summary>
        [Register ("mIsCallComed")]
        protected bool MIsCallComed
        {
            get
            {
                // ID lookup by name and "Z" type code, done once and then reused.
                if (mIsCallComed_jfieldId == IntPtr.Zero)
                    mIsCallComed_jfieldId = JNIEnv.GetFieldID(class_ref, "mIsCallComed", "Z");
                // Each get is a fresh JNI read of the current Java value.
                bool __ret = JNIEnv.GetBooleanField(Handle, mIsCallComed_jfieldId);
                return __ret;
            }
            set
            {
                // Same lazy lookup; both accessors write into the one static ID slot.
                if (mIsCallComed_jfieldId == IntPtr.Zero)
                    mIsCallComed_jfieldId = JNIEnv.GetFieldID(class_ref, "mIsCallComed", "Z");
                try {
                    // Changes the field without running any Java method on the object.
                    JNIEnv.SetField(Handle, mIsCallComed_jfieldId, value);
                } finally {
                }
            }
        }

        /// <summary>
        /// Cached ID for the instance boolean mIsCustomRecord.
        /// </summary>
        static IntPtr mIsCustomRecord_jfieldId;

        /// <summary>
        /// Direct read and write of this object's Java field, bypassing any Java method.
        /// </summary>
        [Register ("mIsCustomRecord")]
        protected bool MIsCustomRecord
        {
            get
            {
                // Looked up by name with the boolean type code on first use.
                if (mIsCustomRecord_jfieldId == IntPtr.Zero)
                    mIsCustomRecord_jfieldId = JNIEnv.GetFieldID(class_ref, "mIsCustomRecord", "Z");
                // Returns whatever the Java object holds at the moment of the call.
                bool __ret = JNIEnv.GetBooleanField(Handle, mIsCustomRecord_jfieldId);
                return __ret;
            }
            set
            {
                // The setter shares the cached ID with the getter.
                if (mIsCustomRecord_jfieldId == IntPtr.Zero)
                    mIsCustomRecord_jfieldId = JNIEnv.GetFieldID(class_ref, "mIsCustomRecord", "Z");
                try {
                    // Primitive value passed by value; no local reference is created or freed.
                    JNIEnv.SetField(Handle, mIsCustomRecord_jfieldId, value);
                } finally {
                }
            }
        }

        /// <summary>
        /// Cached ID for the static Java field mJitterDataListenerMap.
        /// </summary>
        static IntPtr mJitterDataListenerMap_jfieldId;

        /// <summary>
        /// Read-only here: with no setter, managed code can view or change the map's entries but
        /// cannot replace the map object itself.
        /// </summary>
        [Register ("mJitterDataListenerMap")]
        protected static global::System.Collections.IDictionary MJitterDataListenerMap
        {
            get
            {
                // The type string names java/util/HashMap and must match the field's declared Java
                // type exactly, or the lookup fails.
                if (mJitterDataListenerMap_jfieldId == IntPtr.Zero)
                    mJitterDataListenerMap_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "mJitterDataListenerMap", "Ljava/util/HashMap;");
                // Static read on the class, so no engine instance is needed; the result is a new
                // local reference or zero.
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, mJitterDataListenerMap_jfieldId);
                // FromJniHandle wraps the live Java map and takes over the local reference, so
                // edits through the returned IDictionary reach the shared Java map.
                return global::Android.Runtime.JavaDictionary.FromJniHandle(__ret, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached ID for the static Java field mJitterEventListenerMap.
        /// </summary>
        static IntPtr mJitterEventListenerMap_jfieldId;

        /// <summary>
        /// Read-only view of a second static HashMap, handled the same way as
        /// MJitterDataListenerMap.
        /// </summary>
        [Register ("mJitterEventListenerMap")]
        protected static global::System.Collections.IDictionary MJitterEventListenerMap
        {
            get
            {
                // Looked up lazily with the HashMap type string, which must match the field
                // declaration.
                if (mJitterEventListenerMap_jfieldId == IntPtr.Zero)
                    mJitterEventListenerMap_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "mJitterEventListenerMap", "Ljava/util/HashMap;");
                // Static field read; yields a local reference, or zero when the field is null.
                IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, mJitterEventListenerMap_jfieldId);
                // Wraps the Java map itself and takes ownership of the local reference.
                return global::Android.Runtime.JavaDictionary.FromJniHandle(__ret, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached delegate for Java-to-managed calls of getAECType; built once and kept in this
        /// static field so it stays reachable for as long as Java may call it.
        /// </summary>
        static Delegate cb_getAECType;
#pragma warning disable 0169
        /// <summary>
        /// Connector named in the Register attribute of AECType; the runtime asks it for a delegate
        /// when a managed subclass overrides the property, and binds that delegate as the Java
        /// method's native body.
        /// </summary>
        static Delegate GetGetAECTypeHandler()
        {
            // CreateDelegate wraps n_GetAECType so a managed exception is caught at the JNI
            // boundary rather than unwinding through Java frames.
            if (cb_getAECType == null)
                cb_getAECType = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_GetAECType);
            return cb_getAECType;
        }

        /// <summary>
        /// Entry point Java uses for getAECType on a managed subclass: jnienv is the calling
        /// thread's JNI environment and native__this the Java object.
        /// </summary>
        static global::System.Int32 n_GetAECType(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer leaves the reference with the JVM, since it is only borrowed for this
            // callback; GetObject finds or creates the managed peer for it.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Goes through the virtual property, so the subclass override supplies the int Java
            // receives.
            return __this.AECType;
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter-only property over the Java method getAECType; "unsafe" is needed by the
        /// pointer-based argument code pattern shared across members.
        /// </summary>
        public virtual unsafe int AECType
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getAECType' and count(parameter)=0]"
            [Register ("getAECType", "()I", "GetGetAECTypeHandler")]
            get {
                // The __id joins the Java method name and its JNI signature; "()I" means no
                // parameters and an int result, and _members uses it to find and cache the method
                // ID.
                const string __id = "getAECType.()I";
				
				try {
					// Virtual invocation on the Java object, so a Java subclass's getAECType runs
					// if the object is one; null arguments match the empty parameter list.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for Java calls of getAppContext on a managed subclass.
        /// </summary>
        static Delegate cb_getAppContext;
#pragma warning disable 0169
        /// <summary>
        /// Connector returning that delegate, created on first request and reused afterwards.
        /// </summary>
        static Delegate GetGetAppContextHandler()
        {
            if (cb_getAppContext == null)
                cb_getAppContext = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAppContext);
            return cb_getAppContext;
        }

        /// <summary>
        /// Java-side entry for getAppContext; its IntPtr result becomes the Java method's object
        /// return value.
        /// </summary>
        static IntPtr n_GetAppContext(IntPtr jnienv, IntPtr native__this)
        {
            // Borrowed reference to the Java object, resolved to its managed peer without taking
            // ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed Context becomes a new local reference that Java takes over as the return
            // value; a null Context gives a zero handle, which Java sees as null.
            return JNIEnv.ToLocalJniHandle (__this.AppContext);
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter over the Java method getAppContext, returning an Android Context wrapper.
        /// </summary>
        public virtual unsafe global::Android.Content.Context AppContext
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getAppContext' and count(parameter)=0]"
            [Register ("getAppContext", "()Landroid/content/Context;", "GetGetAppContextHandler")]
            get {
                // Signature "()Landroid/content/Context;": no parameters, one object result of
                // class android.content.Context.
                const string __id = "getAppContext.()Landroid/content/Context;";
				
				try {
					// __rm holds a local reference to the returned object, or a zero handle when
					// Java returned null.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives that reference to the wrapper; GetObject returns null
					// for a zero handle and reuses an existing managed peer when the object
					// already has one.
					return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for Java calls of getAudioEncoderConfig on a managed subclass.
        /// </summary>
        static Delegate cb_getAudioEncoderConfig;
#pragma warning disable 0169
        /// <summary>
        /// Connector named by the AudioEncoderConfig getter's Register attribute; builds the
        /// delegate once.
        /// </summary>
        static Delegate GetGetAudioEncoderConfigHandler()
        {
            if (cb_getAudioEncoderConfig == null)
                cb_getAudioEncoderConfig = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAudioEncoderConfig);
            return cb_getAudioEncoderConfig;
        }

        /// <summary>
        /// Java-side entry that returns the override's encoder config as a JNI object handle.
        /// </summary>
        static IntPtr n_GetAudioEncoderConfig(IntPtr jnienv, IntPtr native__this)
        {
            // Looks up the managed peer of the calling Java object without owning its reference.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the managed config into a new local reference for Java to take as the
            // result; null maps to a zero handle.
            return JNIEnv.ToLocalJniHandle (__this.AudioEncoderConfig);
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter over the Java method getAudioEncoderConfig, returning a TXCAudioEncoderConfig
        /// wrapper.
        /// </summary>
        public virtual unsafe global::Com.Tencent.Liteav.Audio.TXCAudioEncoderConfig AudioEncoderConfig
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getAudioEncoderConfig' and count(parameter)=0]"
            [Register ("getAudioEncoderConfig", "()Lcom/tencent/liteav/audio/TXCAudioEncoderConfig;", "GetGetAudioEncoderConfigHandler")]
            get {
                // Signature: no parameters, returns an object of class
                // com/tencent/liteav/audio/TXCAudioEncoderConfig.
                const string __id = "getAudioEncoderConfig.()Lcom/tencent/liteav/audio/TXCAudioEncoderConfig;";
				
				try {
					// Virtual call; the result arrives as a local reference that must be owned by
					// someone to be released.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The wrapper takes ownership via TransferLocalRef; a null Java result gives
					// null.
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEncoderConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for getEncoderChannels, the read half of EncoderChannels.
        /// </summary>
        static Delegate cb_getEncoderChannels;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the getter; the setter has its own connector and delegate below.
        /// </summary>
        static Delegate GetGetEncoderChannelsHandler()
        {
            if (cb_getEncoderChannels == null)
                cb_getEncoderChannels = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_GetEncoderChannels);
            return cb_getEncoderChannels;
        }

        /// <summary>
        /// Java-side entry that returns the override's channel count as a plain int.
        /// </summary>
        static global::System.Int32 n_GetEncoderChannels(IntPtr jnienv, IntPtr native__this)
        {
            // Borrowed reference resolved to the managed peer; nothing is freed here.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reads the virtual property, so an override's getter decides the value.
            return __this.EncoderChannels;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for setEncoderChannels, the write half of EncoderChannels.
        /// </summary>
        static Delegate cb_setEncoderChannels_I;
#pragma warning disable 0169
        /// <summary>
        /// Connector named in the setter's Register attribute; created lazily like the others.
        /// </summary>
        static Delegate GetSetEncoderChannels_IHandler()
        {
            if (cb_setEncoderChannels_I == null)
                cb_setEncoderChannels_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32>)n_SetEncoderChannels_I);
            return cb_setEncoderChannels_I;
        }

        /// <summary>
        /// Java passes the int by value, so no reference handling is needed before forwarding it.
        /// </summary>
        static void n_SetEncoderChannels_I(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0)
        {
            // Managed peer of the Java object the setter was called on.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Assigning the virtual property lets an override's setter receive the value.
            __this.EncoderChannels = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Read and write property mapped onto the Java pair getEncoderChannels and
        /// setEncoderChannels.
        /// </summary>
        public virtual unsafe int EncoderChannels
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getEncoderChannels' and count(parameter)=0]"
            [Register ("getEncoderChannels", "()I", "GetGetEncoderChannelsHandler")]
            get {
                // "()I": no parameters, int result.
                const string __id = "getEncoderChannels.()I";
				
				try {
					// Virtual call to the Java getter on this object.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setEncoderChannels' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setEncoderChannels", "(I)V", "GetSetEncoderChannels_IHandler")]
            set {
                // "(I)V": one int parameter, no result.
                const string __id = "setEncoderChannels.(I)V";
				
				try {
					// stackalloc puts the single argument slot on the stack; it lives until this
					// accessor returns, which is long enough because the JNI call is synchronous.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The property value fills slot 0, matching the signature's only parameter.
					__args [0] = new JniArgumentValue (value);
					// Void virtual call; the Java setter on this object, or a Java subclass's
					// override, runs.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for getEncoderSampleRate, read half of EncoderSampleRate.
        /// </summary>
        static Delegate cb_getEncoderSampleRate;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the getter, creating the delegate on first request.
        /// </summary>
        static Delegate GetGetEncoderSampleRateHandler()
        {
            if (cb_getEncoderSampleRate == null)
                cb_getEncoderSampleRate = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_GetEncoderSampleRate);
            return cb_getEncoderSampleRate;
        }

        /// <summary>
        /// Java-side entry returning the override's sample rate as an int.
        /// </summary>
        static global::System.Int32 n_GetEncoderSampleRate(IntPtr jnienv, IntPtr native__this)
        {
            // Resolves the calling Java object to its managed peer without taking ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The virtual getter supplies the value, so an override is honoured.
            return __this.EncoderSampleRate;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for setEncoderSampleRate, write half of EncoderSampleRate.
        /// </summary>
        static Delegate cb_setEncoderSampleRate_I;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the setter, paired with the getter's connector above.
        /// </summary>
        static Delegate GetSetEncoderSampleRate_IHandler()
        {
            if (cb_setEncoderSampleRate_I == null)
                cb_setEncoderSampleRate_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32>)n_SetEncoderSampleRate_I);
            return cb_setEncoderSampleRate_I;
        }

        /// <summary>
        /// The new rate arrives from Java as a plain int.
        /// </summary>
        static void n_SetEncoderSampleRate_I(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0)
        {
            // Managed peer of the Java object being written to.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards through the virtual setter so an override runs.
            __this.EncoderSampleRate = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Property mapped onto getEncoderSampleRate and setEncoderSampleRate; reads and writes
        /// each cross JNI, nothing is cached here.
        /// </summary>
        public virtual unsafe int EncoderSampleRate
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getEncoderSampleRate' and count(parameter)=0]"
            [Register ("getEncoderSampleRate", "()I", "GetGetEncoderSampleRateHandler")]
            get {
                // "()I": a getter with no parameters that returns an int.
                const string __id = "getEncoderSampleRate.()I";
				
				try {
					// Virtual invocation on this object.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setEncoderSampleRate' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setEncoderSampleRate", "(I)V", "GetSetEncoderSampleRate_IHandler")]
            set {
                // "(I)V": takes one int, returns nothing.
                const string __id = "setEncoderSampleRate.(I)V";
				
				try {
					// One stack slot for the single int parameter.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Slot 0 carries the value to Java's only parameter.
					__args [0] = new JniArgumentValue (value);
					// Void virtual call; any Java subclass override of the setter runs.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
        }

        /// <summary>
        /// Static Java method exposed as a property; its empty connector string means there is no
        /// n_ callback and no managed override.
        /// </summary>
        public static unsafe bool HasTrae
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='hasTrae' and count(parameter)=0]"
            [Register ("hasTrae", "()Z", "")]
            get {
                // "()Z": no parameters, boolean result.
                const string __id = "hasTrae.()Z";
				
				try {
					// Called on the class through StaticMethods, with no receiver object.
					bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
        }

        /// <summary>
        /// Static getter over the Java method getInstance; each read calls Java again rather than
        /// caching the wrapper here.
        /// </summary>
        public static unsafe global::Com.Tencent.Liteav.Audio.TXCAudioEngine Instance
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getInstance' and count(parameter)=0]"
            [Register ("getInstance", "()Lcom/tencent/liteav/audio/TXCAudioEngine;", "")]
            get {
                // Signature: no parameters, returns an object of this same Java class.
                const string __id = "getInstance.()Lcom/tencent/liteav/audio/TXCAudioEngine;";
				
				try {
					// Static call; the result is a local reference, or a zero handle when Java
					// returns null.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetObject reuses the managed peer already registered for that Java object,
					// so repeated reads need not build new wrappers; ownership of the local
					// reference passes to it.
					return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for Java calls of isAudioDeviceCapturing on a managed subclass.
        /// </summary>
        static Delegate cb_isAudioDeviceCapturing;
#pragma warning disable 0169
        /// <summary>
        /// Connector building that delegate once, on first request.
        /// </summary>
        static Delegate GetIsAudioDeviceCapturingHandler()
        {
            if (cb_isAudioDeviceCapturing == null)
                cb_isAudioDeviceCapturing = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsAudioDeviceCapturing);
            return cb_isAudioDeviceCapturing;
        }

        /// <summary>
        /// Java-side entry returning the override's boolean.
        /// </summary>
        static bool n_IsAudioDeviceCapturing(IntPtr jnienv, IntPtr native__this)
        {
            // Borrowed reference resolved to its managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reads the virtual property so an override decides the answer.
            return __this.IsAudioDeviceCapturing;
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter over the Java method isAudioDeviceCapturing.
        /// </summary>
        public virtual unsafe bool IsAudioDeviceCapturing
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='isAudioDeviceCapturing' and count(parameter)=0]"
            [Register ("isAudioDeviceCapturing", "()Z", "GetIsAudioDeviceCapturingHandler")]
            get {
                // "()Z": no parameters, boolean result.
                const string __id = "isAudioDeviceCapturing.()Z";
				
				try {
					// Virtual Java call on this object; nothing is marshalled in.
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
        }

        /// <summary>
        /// Static getter over getMixingPlayoutVolumeLevel; no instance and no managed override.
        /// </summary>
        public static unsafe int MixingPlayoutVolumeLevel
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getMixingPlayoutVolumeLevel' and count(parameter)=0]"
            [Register ("getMixingPlayoutVolumeLevel", "()I", "")]
            get {
                // "()I": no parameters, int result.
                const string __id = "getMixingPlayoutVolumeLevel.()I";
				
				try {
					// Class-level call through StaticMethods.
					int __rm = _members.StaticMethods.InvokeInt32Method (__id, null);
					return __rm;
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for Java calls of getPlayAECType on a managed subclass.
        /// </summary>
        static Delegate cb_getPlayAECType;
#pragma warning disable 0169
        /// <summary>
        /// Connector creating that delegate lazily.
        /// </summary>
        static Delegate GetGetPlayAECTypeHandler()
        {
            if (cb_getPlayAECType == null)
                cb_getPlayAECType = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_GetPlayAECType);
            return cb_getPlayAECType;
        }

        /// <summary>
        /// Java-side entry that returns the override's int.
        /// </summary>
        static global::System.Int32 n_GetPlayAECType(IntPtr jnienv, IntPtr native__this)
        {
            // Managed peer of the calling Java object, found without taking ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reads the virtual property so a subclass can supply the value.
            return __this.PlayAECType;
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter over the Java method getPlayAECType.
        /// </summary>
        public virtual unsafe int PlayAECType
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getPlayAECType' and count(parameter)=0]"
            [Register ("getPlayAECType", "()I", "GetGetPlayAECTypeHandler")]
            get {
                // "()I": a parameterless int getter.
                const string __id = "getPlayAECType.()I";
				
				try {
					// Virtual call on this Java object.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for Java calls of getPlayChannels.
        /// </summary>
        static Delegate cb_getPlayChannels;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the getPlayChannels callback.
        /// </summary>
        static Delegate GetGetPlayChannelsHandler()
        {
            if (cb_getPlayChannels == null)
                cb_getPlayChannels = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_GetPlayChannels);
            return cb_getPlayChannels;
        }

        /// <summary>
        /// Java-side entry returning the override's int.
        /// </summary>
        static global::System.Int32 n_GetPlayChannels(IntPtr jnienv, IntPtr native__this)
        {
            // Borrowed reference resolved to the managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The virtual getter supplies the value.
            return __this.PlayChannels;
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter over the Java method getPlayChannels.
        /// </summary>
        public virtual unsafe int PlayChannels
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getPlayChannels' and count(parameter)=0]"
            [Register ("getPlayChannels", "()I", "GetGetPlayChannelsHandler")]
            get {
                // "()I": no parameters, int result.
                const string __id = "getPlayChannels.()I";
				
				try {
					// Virtual Java call with no arguments.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for Java calls of getPlaySampleRate.
        /// </summary>
        static Delegate cb_getPlaySampleRate;
#pragma warning disable 0169
        /// <summary>
        /// Connector that builds the delegate once.
        /// </summary>
        static Delegate GetGetPlaySampleRateHandler()
        {
            if (cb_getPlaySampleRate == null)
                cb_getPlaySampleRate = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_GetPlaySampleRate);
            return cb_getPlaySampleRate;
        }

        /// <summary>
        /// Java-side entry returning an int from the managed override.
        /// </summary>
        static global::System.Int32 n_GetPlaySampleRate(IntPtr jnienv, IntPtr native__this)
        {
            // Resolves the Java object to its managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Goes through the virtual getter.
            return __this.PlaySampleRate;
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter over the Java method getPlaySampleRate.
        /// </summary>
        public virtual unsafe int PlaySampleRate
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getPlaySampleRate' and count(parameter)=0]"
            [Register ("getPlaySampleRate", "()I", "GetGetPlaySampleRateHandler")]
            get {
                // "()I": parameterless, returns int.
                const string __id = "getPlaySampleRate.()I";
				
				try {
					// Virtual call on this object.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
        }

        /// <summary>
        /// Cached delegate for Java calls of getSoftwareCaptureVolumeLevel.
        /// </summary>
        static Delegate cb_getSoftwareCaptureVolumeLevel;
#pragma warning disable 0169
        /// <summary>
        /// Connector for that callback.
        /// </summary>
        static Delegate GetGetSoftwareCaptureVolumeLevelHandler()
        {
            if (cb_getSoftwareCaptureVolumeLevel == null)
                cb_getSoftwareCaptureVolumeLevel = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_GetSoftwareCaptureVolumeLevel);
            return cb_getSoftwareCaptureVolumeLevel;
        }

        /// <summary>
        /// Java-side entry returning the managed override's int.
        /// </summary>
        static global::System.Int32 n_GetSoftwareCaptureVolumeLevel(IntPtr jnienv, IntPtr native__this)
        {
            // Managed peer of the calling object, without taking the reference.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reads through the virtual property.
            return __this.SoftwareCaptureVolumeLevel;
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter over the Java method getSoftwareCaptureVolumeLevel.
        /// </summary>
        public virtual unsafe int SoftwareCaptureVolumeLevel
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getSoftwareCaptureVolumeLevel' and count(parameter)=0]"
            [Register ("getSoftwareCaptureVolumeLevel", "()I", "GetGetSoftwareCaptureVolumeLevelHandler")]
            get {
                // "()I": no parameters, int result.
                const string __id = "getSoftwareCaptureVolumeLevel.()I";
				
				try {
					// Virtual Java call.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='CreateInstance' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
        [Register ("CreateInstance", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
        public static unsafe void CreateInstance (global::Android.Content.Context p0, string p1)
        {
            // Static call with the parameters Context then String, in that order; the empty
            // connector means Java calls go straight to the Java code.
            const string __id = "CreateInstance.(Landroid/content/Context;Ljava/lang/String;)V";
			// The string is copied into a new Java string before the try block, so the finally can
			// delete it; a null string becomes a zero handle, which Java receives as null.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A Context is already a Java object, so its existing handle is passed with no new
				// reference; null becomes Java null.
				__args [0] = new JniArgumentValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Slot 1 carries the Java string created above.
				__args [1] = new JniArgumentValue (native_p1);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
				// Frees only the string's local reference; p0's handle belongs to its wrapper and
				// must not be deleted here.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the Context wrapper reachable until after the call, so a collection cannot
				// release its handle while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='CreateInstanceWithoutInitDevice' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
        [Register ("CreateInstanceWithoutInitDevice", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
        public static unsafe void CreateInstanceWithoutInitDevice (global::Android.Content.Context p0, string p1)
        {
            // Same parameter list as CreateInstance (Context, then String), calling a separate
            // static Java method.
            const string __id = "CreateInstanceWithoutInitDevice.(Landroid/content/Context;Ljava/lang/String;)V";
			// New Java string for p1; null gives a zero handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The Context's own handle is passed, so nothing extra is created for it.
				__args [0] = new JniArgumentValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
				// Releases the string created above, even when the call throws.
				JNIEnv.DeleteLocalRef (native_p1);
				// Holds the Context wrapper alive across the call so its handle stays valid.
				GC.KeepAlive (p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of EnableMixMode on a managed subclass.
        /// </summary>
        static Delegate cb_EnableMixMode_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector named in EnableMixMode's Register attribute.
        /// </summary>
        static Delegate GetEnableMixMode_ZHandler()
        {
            if (cb_EnableMixMode_Z == null)
                cb_EnableMixMode_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_EnableMixMode_Z);
            return cb_EnableMixMode_Z;
        }

        /// <summary>
        /// Java-side entry; the boolean arrives by value.
        /// </summary>
        static void n_EnableMixMode_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Managed peer of the calling Java object, resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method so an override runs.
            __this.EnableMixMode (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='EnableMixMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("EnableMixMode", "(Z)V", "GetEnableMixMode_ZHandler")]
        public virtual unsafe void EnableMixMode (bool p0)
        {
            // "(Z)V": one boolean, no result.
            const string __id = "EnableMixMode.(Z)V";
			try {
				// Single stack slot for the boolean argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Void virtual call on this Java object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of IsDataCallbackFormatInvalid.
        /// </summary>
        static Delegate cb_IsDataCallbackFormatInvalid_III;
#pragma warning disable 0169
        /// <summary>
        /// Connector building a delegate over three ints returning bool.
        /// </summary>
        static Delegate GetIsDataCallbackFormatInvalid_IIIHandler()
        {
            if (cb_IsDataCallbackFormatInvalid_III == null)
                cb_IsDataCallbackFormatInvalid_III = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32, global::System.Int32, global::System.Int32, bool>)n_IsDataCallbackFormatInvalid_III);
            return cb_IsDataCallbackFormatInvalid_III;
        }

        /// <summary>
        /// Java-side entry; the three ints are passed through in order.
        /// </summary>
        static bool n_IsDataCallbackFormatInvalid_III(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, global::System.Int32 p1, global::System.Int32 p2)
        {
            // Borrowed reference resolved to the managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's boolean becomes Java's return value.
            return __this.IsDataCallbackFormatInvalid (p0, p1, p2);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='IsDataCallbackFormatInvalid' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register ("IsDataCallbackFormatInvalid", "(III)Z", "GetIsDataCallbackFormatInvalid_IIIHandler")]
        public virtual unsafe bool IsDataCallbackFormatInvalid (int p0, int p1, int p2)
        {
            // "(III)Z": three ints in, boolean out.
            const string __id = "IsDataCallbackFormatInvalid.(III)Z";
			try {
				// Three stack slots, one per int parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Slots follow the signature order: a call with (1, 2, 3) puts 1 in slot 0, 2 in
				// slot 1 and 3 in slot 2, and Java receives them as its first, second and third
				// parameters.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// Virtual boolean call; the value is returned unchanged.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of SetAudioCacheParams.
        /// </summary>
        static Delegate cb_SetAudioCacheParams_II;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a two-int, no-result callback.
        /// </summary>
        static Delegate GetSetAudioCacheParams_IIHandler()
        {
            if (cb_SetAudioCacheParams_II == null)
                cb_SetAudioCacheParams_II = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32, global::System.Int32>)n_SetAudioCacheParams_II);
            return cb_SetAudioCacheParams_II;
        }

        /// <summary>
        /// Java-side entry; both ints come by value.
        /// </summary>
        static void n_SetAudioCacheParams_II(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, global::System.Int32 p1)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards to the virtual method so an override takes effect.
            __this.SetAudioCacheParams (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='SetAudioCacheParams' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
        [Register ("SetAudioCacheParams", "(II)V", "GetSetAudioCacheParams_IIHandler")]
        public virtual unsafe void SetAudioCacheParams (int p0, int p1)
        {
            // "(II)V": two ints, no result.
            const string __id = "SetAudioCacheParams.(II)V";
			try {
				// Two stack slots in signature order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of addEventCallback.
        /// </summary>
        static Delegate cb_addEventCallback_Ljava_lang_ref_WeakReference_;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the callback taking a WeakReference.
        /// </summary>
        static Delegate GetAddEventCallback_Ljava_lang_ref_WeakReference_Handler()
        {
            if (cb_addEventCallback_Ljava_lang_ref_WeakReference_ == null)
                cb_addEventCallback_Ljava_lang_ref_WeakReference_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_AddEventCallback_Ljava_lang_ref_WeakReference_);
            return cb_addEventCallback_Ljava_lang_ref_WeakReference_;
        }

        /// <summary>
        /// Java-side entry; native_p0 is the WeakReference object.
        /// </summary>
        static void n_AddEventCallback_Ljava_lang_ref_WeakReference_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Managed peer of the Java object the callback was added to.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument is borrowed too (DoNotTransfer); GetObject wraps it for the managed
            // override without owning the reference.
            global::Java.Lang.Ref.WeakReference p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Ref.WeakReference> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method so an override receives the wrapper.
            __this.AddEventCallback (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='addEventCallback' and count(parameter)=1 and parameter[1][@type='java.lang.ref.WeakReference']]"
        [Register ("addEventCallback", "(Ljava/lang/ref/WeakReference;)V", "GetAddEventCallback_Ljava_lang_ref_WeakReference_Handler")]
        public virtual unsafe void AddEventCallback (global::Java.Lang.Ref.WeakReference p0)
        {
            // Signature: one java.lang.ref.WeakReference parameter, no result.
            const string __id = "addEventCallback.(Ljava/lang/ref/WeakReference;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the wrapper's existing handle; null becomes Java null and no new
				// reference is made.
				__args [0] = new JniArgumentValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Keeps the WeakReference wrapper alive until Java has finished with the handle.
				GC.KeepAlive (p0);
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='buildTRAEConfig' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.Boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='long']]"
        [Register ("buildTRAEConfig", "(Landroid/content/Context;Ljava/lang/Boolean;ZJ)Ljava/lang/String;", "")]
        public static unsafe string BuildTRAEConfig (global::Android.Content.Context p0, global::Java.Lang.Boolean p1, bool p2, long p3)
        {
            // Parameters are Context, a boxed java.lang.Boolean, a primitive boolean and a long;
            // the result is a String.
            const string __id = "buildTRAEConfig.(Landroid/content/Context;Ljava/lang/Boolean;ZJ)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// The Context passes its existing handle, or Java null.
				__args [0] = new JniArgumentValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// p1 is a boxed Boolean object, so unlike p2 it can be null and is passed as a
				// reference.
				__args [1] = new JniArgumentValue (((object) p1) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Primitive boolean passed by value.
				__args [2] = new JniArgumentValue (p2);
				// The long fills one 64-bit slot.
				__args [3] = new JniArgumentValue (p3);
				// Static call returning a local reference to a Java string, or zero.
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
				// GetString copies the Java string into a managed string and frees the local
				// reference; a null Java result gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both object arguments are kept reachable until after the call so their handles
				// stay valid.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of clean on a managed subclass.
        /// </summary>
        static Delegate cb_clean;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the parameterless void callback.
        /// </summary>
        static Delegate GetCleanHandler()
        {
            if (cb_clean == null)
                cb_clean = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_Clean);
            return cb_clean;
        }

        /// <summary>
        /// Java-side entry with no arguments beyond the receiver.
        /// </summary>
        static void n_Clean(IntPtr jnienv, IntPtr native__this)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method so an override runs.
            __this.Clean ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='clean' and count(parameter)=0]"
        [Register ("clean", "()V", "GetCleanHandler")]
        public virtual unsafe void Clean ()
        {
            // "()V": no parameters, no result.
            const string __id = "clean.()V";
			try {
				// Void virtual call with no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
			} finally {
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableAudioEarMonitoring' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("enableAudioEarMonitoring", "(Z)V", "")]
        public static unsafe void EnableAudioEarMonitoring (bool p0)
        {
            // Static method with one boolean; there is no connector, so no managed override.
            const string __id = "enableAudioEarMonitoring.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The boolean fills the single slot.
				__args [0] = new JniArgumentValue (p0);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableAudioVolumeEvaluation' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
        [Register ("enableAudioVolumeEvaluation", "(ZI)Z", "")]
        public static unsafe bool EnableAudioVolumeEvaluation (bool p0, int p1)
        {
            // "(ZI)Z": boolean then int, boolean result; static, so no override.
            const string __id = "enableAudioVolumeEvaluation.(ZI)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot 0 is the boolean and slot 1 the int, matching the signature order.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Static boolean call; the result is returned as is.
				bool __rm = _members.StaticMethods.InvokeBooleanMethod(__id, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of enableAutoRestartDevice.
        /// </summary>
        static Delegate cb_enableAutoRestartDevice_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the boolean-argument callback.
        /// </summary>
        static Delegate GetEnableAutoRestartDevice_ZHandler()
        {
            if (cb_enableAutoRestartDevice_Z == null)
                cb_enableAutoRestartDevice_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_EnableAutoRestartDevice_Z);
            return cb_enableAutoRestartDevice_Z;
        }

        /// <summary>
        /// Java-side entry; the flag arrives by value.
        /// </summary>
        static void n_EnableAutoRestartDevice_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Borrowed Java reference resolved to its managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards through the virtual method.
            __this.EnableAutoRestartDevice (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableAutoRestartDevice' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("enableAutoRestartDevice", "(Z)V", "GetEnableAutoRestartDevice_ZHandler")]
        public virtual unsafe void EnableAutoRestartDevice (bool p0)
        {
            // "(Z)V": one boolean, no result.
            const string __id = "enableAutoRestartDevice.(Z)V";
			try {
				// One slot for the flag.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of enableCaptureEOSMode, which returns a boolean.
        /// </summary>
        static Delegate cb_enableCaptureEOSMode_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a bool-in, bool-out callback.
        /// </summary>
        static Delegate GetEnableCaptureEOSMode_ZHandler()
        {
            if (cb_enableCaptureEOSMode_Z == null)
                cb_enableCaptureEOSMode_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, bool>)n_EnableCaptureEOSMode_Z);
            return cb_enableCaptureEOSMode_Z;
        }

        /// <summary>
        /// Java-side entry returning the override's boolean.
        /// </summary>
        static bool n_EnableCaptureEOSMode_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's result is what Java receives.
            return __this.EnableCaptureEOSMode (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableCaptureEOSMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("enableCaptureEOSMode", "(Z)Z", "GetEnableCaptureEOSMode_ZHandler")]
        public virtual unsafe bool EnableCaptureEOSMode (bool p0)
        {
            // "(Z)Z": boolean in, boolean out.
            const string __id = "enableCaptureEOSMode.(Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The flag goes in slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Virtual boolean call; the result is passed back unchanged.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of enableEncodedDataCallback.
        /// </summary>
        static Delegate cb_enableEncodedDataCallback_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the boolean-argument void callback.
        /// </summary>
        static Delegate GetEnableEncodedDataCallback_ZHandler()
        {
            if (cb_enableEncodedDataCallback_Z == null)
                cb_enableEncodedDataCallback_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_EnableEncodedDataCallback_Z);
            return cb_enableEncodedDataCallback_Z;
        }

        /// <summary>
        /// Java-side entry with a boolean by value.
        /// </summary>
        static void n_EnableEncodedDataCallback_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Resolves the receiver without taking ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method so an override runs.
            __this.EnableEncodedDataCallback (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableEncodedDataCallback' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("enableEncodedDataCallback", "(Z)V", "GetEnableEncodedDataCallback_ZHandler")]
        public virtual unsafe void EnableEncodedDataCallback (bool p0)
        {
            // "(Z)V": one boolean, no result.
            const string __id = "enableEncodedDataCallback.(Z)V";
			try {
				// Single slot for the flag.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Void virtual Java call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of enableEncodedDataPackWithTRAEHeaderCallback.
        /// </summary>
        static Delegate cb_enableEncodedDataPackWithTRAEHeaderCallback_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector building that delegate once.
        /// </summary>
        static Delegate GetEnableEncodedDataPackWithTRAEHeaderCallback_ZHandler()
        {
            if (cb_enableEncodedDataPackWithTRAEHeaderCallback_Z == null)
                cb_enableEncodedDataPackWithTRAEHeaderCallback_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_EnableEncodedDataPackWithTRAEHeaderCallback_Z);
            return cb_enableEncodedDataPackWithTRAEHeaderCallback_Z;
        }

        /// <summary>
        /// Java-side entry with one boolean.
        /// </summary>
        static void n_EnableEncodedDataPackWithTRAEHeaderCallback_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards to the virtual method.
            __this.EnableEncodedDataPackWithTRAEHeaderCallback (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableEncodedDataPackWithTRAEHeaderCallback' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("enableEncodedDataPackWithTRAEHeaderCallback", "(Z)V", "GetEnableEncodedDataPackWithTRAEHeaderCallback_ZHandler")]
        public virtual unsafe void EnableEncodedDataPackWithTRAEHeaderCallback (bool p0)
        {
            // "(Z)V": one boolean, no result.
            const string __id = "enableEncodedDataPackWithTRAEHeaderCallback.(Z)V";
			try {
				// The flag fills slot 0.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of enableInbandFEC.
        /// </summary>
        static Delegate cb_enableInbandFEC_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector for that callback.
        /// </summary>
        static Delegate GetEnableInbandFEC_ZHandler()
        {
            if (cb_enableInbandFEC_Z == null)
                cb_enableInbandFEC_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_EnableInbandFEC_Z);
            return cb_enableInbandFEC_Z;
        }

        /// <summary>
        /// Java-side entry with a boolean by value.
        /// </summary>
        static void n_EnableInbandFEC_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Borrowed receiver resolved to its peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method.
            __this.EnableInbandFEC (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableInbandFEC' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("enableInbandFEC", "(Z)V", "GetEnableInbandFEC_ZHandler")]
        public virtual unsafe void EnableInbandFEC (bool p0)
        {
            // "(Z)V": one boolean, no result.
            const string __id = "enableInbandFEC.(Z)V";
			try {
				// One slot for the flag.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of enableSoftAEC, taking a boolean and an int.
        /// </summary>
        static Delegate cb_enableSoftAEC_ZI;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (bool, int) void callback.
        /// </summary>
        static Delegate GetEnableSoftAEC_ZIHandler()
        {
            if (cb_enableSoftAEC_ZI == null)
                cb_enableSoftAEC_ZI = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool, global::System.Int32>)n_EnableSoftAEC_ZI);
            return cb_enableSoftAEC_ZI;
        }

        /// <summary>
        /// Java-side entry; both values arrive by value.
        /// </summary>
        static void n_EnableSoftAEC_ZI(IntPtr jnienv, IntPtr native__this, bool p0, global::System.Int32 p1)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards both values, in order, to the virtual method.
            __this.EnableSoftAEC (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableSoftAEC' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
        [Register ("enableSoftAEC", "(ZI)V", "GetEnableSoftAEC_ZIHandler")]
        public virtual unsafe void EnableSoftAEC (bool p0, int p1)
        {
            // "(ZI)V": boolean then int, no result.
            const string __id = "enableSoftAEC.(ZI)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot 0 is the boolean, slot 1 the int, as in the signature.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of enableSoftAGC.
        /// </summary>
        static Delegate cb_enableSoftAGC_ZI;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (bool, int) void callback.
        /// </summary>
        static Delegate GetEnableSoftAGC_ZIHandler()
        {
            if (cb_enableSoftAGC_ZI == null)
                cb_enableSoftAGC_ZI = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool, global::System.Int32>)n_EnableSoftAGC_ZI);
            return cb_enableSoftAGC_ZI;
        }

        /// <summary>
        /// Java-side entry with a boolean and an int.
        /// </summary>
        static void n_EnableSoftAGC_ZI(IntPtr jnienv, IntPtr native__this, bool p0, global::System.Int32 p1)
        {
            // Resolves the receiver to its managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method so an override runs.
            __this.EnableSoftAGC (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableSoftAGC' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
        [Register ("enableSoftAGC", "(ZI)V", "GetEnableSoftAGC_ZIHandler")]
        public virtual unsafe void EnableSoftAGC (bool p0, int p1)
        {
            // "(ZI)V": boolean, int, no result.
            const string __id = "enableSoftAGC.(ZI)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Arguments go into the slots in signature order.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual Java call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of enableSoftANS.
        /// </summary>
        static Delegate cb_enableSoftANS_ZI;
#pragma warning disable 0169
        /// <summary>
        /// Connector building the delegate lazily.
        /// </summary>
        static Delegate GetEnableSoftANS_ZIHandler()
        {
            if (cb_enableSoftANS_ZI == null)
                cb_enableSoftANS_ZI = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool, global::System.Int32>)n_EnableSoftANS_ZI);
            return cb_enableSoftANS_ZI;
        }

        /// <summary>
        /// Java-side entry with a boolean and an int.
        /// </summary>
        static void n_EnableSoftANS_ZI(IntPtr jnienv, IntPtr native__this, bool p0, global::System.Int32 p1)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards to the virtual method.
            __this.EnableSoftANS (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='enableSoftANS' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
        [Register ("enableSoftANS", "(ZI)V", "GetEnableSoftANS_ZIHandler")]
        public virtual unsafe void EnableSoftANS (bool p0, int p1)
        {
            // "(ZI)V": boolean then int, no result.
            const string __id = "enableSoftANS.(ZI)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The flag in slot 0, the int in slot 1.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of forceCallbackMixedPlayAudioFrame.
        /// </summary>
        static Delegate cb_forceCallbackMixedPlayAudioFrame_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the boolean-argument callback.
        /// </summary>
        static Delegate GetForceCallbackMixedPlayAudioFrame_ZHandler()
        {
            if (cb_forceCallbackMixedPlayAudioFrame_Z == null)
                cb_forceCallbackMixedPlayAudioFrame_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_ForceCallbackMixedPlayAudioFrame_Z);
            return cb_forceCallbackMixedPlayAudioFrame_Z;
        }

        /// <summary>
        /// Java-side entry with one boolean.
        /// </summary>
        static void n_ForceCallbackMixedPlayAudioFrame_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Receiver resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method.
            __this.ForceCallbackMixedPlayAudioFrame (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='forceCallbackMixedPlayAudioFrame' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("forceCallbackMixedPlayAudioFrame", "(Z)V", "GetForceCallbackMixedPlayAudioFrame_ZHandler")]
        public virtual unsafe void ForceCallbackMixedPlayAudioFrame (bool p0)
        {
            // "(Z)V": one boolean, no result.
            const string __id = "forceCallbackMixedPlayAudioFrame.(Z)V";
			try {
				// Single argument slot.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of getRemotePlayoutVolumeLevel, which takes a String.
        /// </summary>
        static Delegate cb_getRemotePlayoutVolumeLevel_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (String) to int callback.
        /// </summary>
        static Delegate GetGetRemotePlayoutVolumeLevel_Ljava_lang_String_Handler()
        {
            if (cb_getRemotePlayoutVolumeLevel_Ljava_lang_String_ == null)
                cb_getRemotePlayoutVolumeLevel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, global::System.Int32>)n_GetRemotePlayoutVolumeLevel_Ljava_lang_String_);
            return cb_getRemotePlayoutVolumeLevel_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-side entry; native_p0 is a Java string reference owned by the JVM.
        /// </summary>
        static global::System.Int32 n_GetRemotePlayoutVolumeLevel_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetString copies the Java string into a managed string; DoNotTransfer leaves the
            // JVM's reference alone, and a null reference gives null.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // The override's int is returned to Java.
            global::System.Int32 __ret = __this.GetRemotePlayoutVolumeLevel (p0);
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getRemotePlayoutVolumeLevel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("getRemotePlayoutVolumeLevel", "(Ljava/lang/String;)I", "GetGetRemotePlayoutVolumeLevel_Ljava_lang_String_Handler")]
        public virtual unsafe int GetRemotePlayoutVolumeLevel (string p0)
        {
            // Signature: one String in, int out.
            const string __id = "getRemotePlayoutVolumeLevel.(Ljava/lang/String;)I";
			// New local Java string for the argument, created before the try so the finally can
			// release it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The string handle fills slot 0.
				__args [0] = new JniArgumentValue (native_p0);
				// Virtual int call on this object.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, __args);
				return __rm;
			} finally {
				// Frees the string's local reference whether or not the call threw.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of getStatus.
        /// </summary>
        static Delegate cb_getStatus_I;
#pragma warning disable 0169
        /// <summary>
        /// Connector over an int-in, object-out callback.
        /// </summary>
        static Delegate GetGetStatus_IHandler()
        {
            if (cb_getStatus_I == null)
                cb_getStatus_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32, IntPtr>)n_GetStatus_I);
            return cb_getStatus_I;
        }

        /// <summary>
        /// Java-side entry returning a JNI handle for the status object.
        /// </summary>
        static IntPtr n_GetStatus_I(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0)
        {
            // Borrowed reference resolved to the managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's StatusBucket becomes a new local reference for Java to take as the
            // result; null maps to a zero handle.
            return JNIEnv.ToLocalJniHandle (__this.GetStatus (p0));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='getStatus' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("getStatus", "(I)Lcom/tencent/liteav/basic/module/StatusBucket;", "GetGetStatus_IHandler")]
        public virtual unsafe global::Com.Tencent.Liteav.Basic.Module.StatusBucket GetStatus (int p0)
        {
            // Signature: one int in, returns com/tencent/liteav/basic/module/StatusBucket.
            const string __id = "getStatus.(I)Lcom/tencent/liteav/basic/module/StatusBucket;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int goes into slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Virtual object call; the result is a local reference or zero.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
				// The wrapper takes ownership of the reference; a null result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Basic.Module.StatusBucket> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of isRemoteAudioPlaying.
        /// </summary>
        static Delegate cb_isRemoteAudioPlaying_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (String) to bool callback.
        /// </summary>
        static Delegate GetIsRemoteAudioPlaying_Ljava_lang_String_Handler()
        {
            if (cb_isRemoteAudioPlaying_Ljava_lang_String_ == null)
                cb_isRemoteAudioPlaying_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_IsRemoteAudioPlaying_Ljava_lang_String_);
            return cb_isRemoteAudioPlaying_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-side entry with a JVM-owned string reference.
        /// </summary>
        static bool n_IsRemoteAudioPlaying_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Copies the Java string into managed memory without taking its reference.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // The override's boolean is handed back to Java.
            bool __ret = __this.IsRemoteAudioPlaying (p0);
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='isRemoteAudioPlaying' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("isRemoteAudioPlaying", "(Ljava/lang/String;)Z", "GetIsRemoteAudioPlaying_Ljava_lang_String_Handler")]
        public virtual unsafe bool IsRemoteAudioPlaying (string p0)
        {
            // Signature: one String in, boolean out.
            const string __id = "isRemoteAudioPlaying.(Ljava/lang/String;)Z";
			// Local Java string for the argument; null gives a zero handle.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The string handle fills slot 0.
				__args [0] = new JniArgumentValue (native_p0);
				// Virtual boolean call.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
				// Releases the local string reference in every case.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of muteLocalAudio.
        /// </summary>
        static Delegate cb_muteLocalAudio_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a bool-in, bool-out callback.
        /// </summary>
        static Delegate GetMuteLocalAudio_ZHandler()
        {
            if (cb_muteLocalAudio_Z == null)
                cb_muteLocalAudio_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, bool>)n_MuteLocalAudio_Z);
            return cb_muteLocalAudio_Z;
        }

        /// <summary>
        /// Java-side entry with a boolean by value.
        /// </summary>
        static bool n_MuteLocalAudio_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Receiver resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's boolean is returned.
            return __this.MuteLocalAudio (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='muteLocalAudio' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("muteLocalAudio", "(Z)Z", "GetMuteLocalAudio_ZHandler")]
        public virtual unsafe bool MuteLocalAudio (bool p0)
        {
            // "(Z)Z": boolean in, boolean out.
            const string __id = "muteLocalAudio.(Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The flag in slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Virtual boolean call on this object.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of muteRemoteAudio.
        /// </summary>
        static Delegate cb_muteRemoteAudio_Ljava_lang_String_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (String, bool) void callback.
        /// </summary>
        static Delegate GetMuteRemoteAudio_Ljava_lang_String_ZHandler()
        {
            if (cb_muteRemoteAudio_Ljava_lang_String_Z == null)
                cb_muteRemoteAudio_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, bool>)n_MuteRemoteAudio_Ljava_lang_String_Z);
            return cb_muteRemoteAudio_Ljava_lang_String_Z;
        }

        /// <summary>
        /// Java-side entry; the string is a borrowed reference and the flag a value.
        /// </summary>
        static void n_MuteRemoteAudio_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Copies the string to managed memory; the JVM keeps its reference.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Forwards both arguments to the virtual method.
            __this.MuteRemoteAudio (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='muteRemoteAudio' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
        [Register ("muteRemoteAudio", "(Ljava/lang/String;Z)V", "GetMuteRemoteAudio_Ljava_lang_String_ZHandler")]
        public virtual unsafe void MuteRemoteAudio (string p0, bool p1)
        {
            // Signature: String then boolean, no result.
            const string __id = "muteRemoteAudio.(Ljava/lang/String;Z)V";
			// Local Java string for the first argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// String in slot 0, flag in slot 1, matching the signature.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Frees the local string reference even on failure.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of muteRemoteAudioInSpeaker.
        /// </summary>
        static Delegate cb_muteRemoteAudioInSpeaker_Ljava_lang_String_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (String, bool) void callback.
        /// </summary>
        static Delegate GetMuteRemoteAudioInSpeaker_Ljava_lang_String_ZHandler()
        {
            if (cb_muteRemoteAudioInSpeaker_Ljava_lang_String_Z == null)
                cb_muteRemoteAudioInSpeaker_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, bool>)n_MuteRemoteAudioInSpeaker_Ljava_lang_String_Z);
            return cb_muteRemoteAudioInSpeaker_Ljava_lang_String_Z;
        }

        /// <summary>
        /// Java-side entry with a borrowed string and a boolean.
        /// </summary>
        static void n_MuteRemoteAudioInSpeaker_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Managed copy of the Java string.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method with both values.
            __this.MuteRemoteAudioInSpeaker (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='muteRemoteAudioInSpeaker' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
        [Register ("muteRemoteAudioInSpeaker", "(Ljava/lang/String;Z)V", "GetMuteRemoteAudioInSpeaker_Ljava_lang_String_ZHandler")]
        public virtual unsafe void MuteRemoteAudioInSpeaker (string p0, bool p1)
        {
            // Signature: String then boolean, no result.
            const string __id = "muteRemoteAudioInSpeaker.(Ljava/lang/String;Z)V";
			// Creates the local Java string before the try block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slots follow the parameter order.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Releases the string reference in finally.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='onAudioJitterBufferNotify' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
        [Register ("onAudioJitterBufferNotify", "(Ljava/lang/String;ILjava/lang/String;)V", "")]
        public static unsafe void OnAudioJitterBufferNotify (string p0, int p1, string p2)
        {
            // Static, with a String, an int and a String; no connector, so Java calls never reach
            // managed code through it.
            const string __id = "onAudioJitterBufferNotify.(Ljava/lang/String;ILjava/lang/String;)V";
			// Both Java strings are created before the try, so the finally can release each one.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The int sits between the two strings, in slot 1.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
				// Deletes both local string references, even when the call throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='onAudioPlayPcmData' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='long'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
        [Register ("onAudioPlayPcmData", "(Ljava/lang/String;[BJII)V", "")]
        public static unsafe void OnAudioPlayPcmData (string p0, byte[] p1, long p2, int p3, int p4)
        {
            // Signature "(Ljava/lang/String;[BJII)V" reads as String, byte array, long, int, int,
            // with no result; the slots below follow that order.
            const string __id = "onAudioPlayPcmData.(Ljava/lang/String;[BJII)V";
			// Local Java string for p0.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// NewArray copies the managed bytes into a new Java byte array; a null array becomes a
			// zero handle.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				// The array handle goes in slot 1, after the string.
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
				// The string reference is freed unconditionally.
				JNIEnv.DeleteLocalRef (native_p0);
				// When p1 is null no Java array was made, so copy-back and delete are both
				// skipped.
				if (p1 != null) {
					// Copies the whole Java array back into p1, so writes Java made to the buffer
					// appear in the caller's array; a 1920-byte buffer has all 1920 bytes copied
					// back even if Java changed none.
					JNIEnv.CopyArray (native_p1, p1);
					// Frees the Java array's local reference after the copy-back.
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the copy-back is done.
				GC.KeepAlive (p1);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of onCallStateChanged.
        /// </summary>
        static Delegate cb_onCallStateChanged_I;
#pragma warning disable 0169
        /// <summary>
        /// Connector over an int-argument void callback.
        /// </summary>
        static Delegate GetOnCallStateChanged_IHandler()
        {
            if (cb_onCallStateChanged_I == null)
                cb_onCallStateChanged_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32>)n_OnCallStateChanged_I);
            return cb_onCallStateChanged_I;
        }

        /// <summary>
        /// Java-side entry; the int arrives by value.
        /// </summary>
        static void n_OnCallStateChanged_I(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method so an override receives the int.
            __this.OnCallStateChanged (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='onCallStateChanged' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("onCallStateChanged", "(I)V", "GetOnCallStateChanged_IHandler")]
        public virtual unsafe void OnCallStateChanged (int p0)
        {
            // "(I)V": one int, no result.
            const string __id = "onCallStateChanged.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int fills slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='onCorePlayPcmData' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='long'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
        [Register ("onCorePlayPcmData", "([BJII)V", "")]
        public static unsafe void OnCorePlayPcmData (byte[] p0, long p1, int p2, int p3)
        {
            // Static: byte array, long, int, int, no result; no managed override is possible.
            const string __id = "onCorePlayPcmData.([BJII)V";
			// Copies p0 into a new Java byte array, or a zero handle when p0 is null.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// The array handle takes slot 0, followed by the long and the two ints.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
				// The copy-back and delete happen only when an array was created.
				if (p0 != null) {
					// Writes the Java array's contents back into p0 so Java-side changes are
					// visible to the caller.
					JNIEnv.CopyArray (native_p0, p0);
					// Frees the local array reference after copying.
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Holds p0 alive until the copy-back finishes.
				GC.KeepAlive (p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of onError, which takes String, int, String, String.
        /// </summary>
        static Delegate cb_onError_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a four-argument void callback.
        /// </summary>
        static Delegate GetOnError_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_onError_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_ == null)
                cb_onError_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, global::System.Int32, IntPtr, IntPtr>)n_OnError_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_);
            return cb_onError_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-side entry; the three strings are borrowed references and the int a value.
        /// </summary>
        static void n_OnError_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, global::System.Int32 p1, IntPtr native_p2, IntPtr native_p3)
        {
            // Managed peer of the calling Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Each string is copied into managed memory without taking the JVM's reference; null
            // references give null strings.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            // Forwards all four values, in order, to the virtual method.
            __this.OnError (p0, p1, p2, p3);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='onError' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
        [Register ("onError", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "GetOnError_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void OnError (string p0, int p1, string p2, string p3)
        {
            // Signature: String, int, String, String, no result.
            const string __id = "onError.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V";
			// All three Java strings are created before the try, so each can be freed in the
			// finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Strings fill slots 0, 2 and 3; the int goes in slot 1, matching the signature.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// All three local string references are deleted, whether or not the call threw.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of onEvent, with the same parameter list as onError.
        /// </summary>
        static Delegate cb_onEvent_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (String, int, String, String) void callback.
        /// </summary>
        static Delegate GetOnEvent_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_onEvent_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_ == null)
                cb_onEvent_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, global::System.Int32, IntPtr, IntPtr>)n_OnEvent_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_);
            return cb_onEvent_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-side entry with three borrowed strings and an int.
        /// </summary>
        static void n_OnEvent_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, global::System.Int32 p1, IntPtr native_p2, IntPtr native_p3)
        {
            // Receiver resolved to its managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Managed copies of the three strings; the JVM keeps its references.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method so an override handles the event.
            __this.OnEvent (p0, p1, p2, p3);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='onEvent' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
        [Register ("onEvent", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "GetOnEvent_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void OnEvent (string p0, int p1, string p2, string p3)
        {
            // Signature: String, int, String, String, no result.
            const string __id = "onEvent.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V";
			// Three local Java strings, created before the try.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Slots mirror the signature order, with the int in slot 1.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Each of the three string references is freed in finally.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of onWarning, again String, int, String, String.
        /// </summary>
        static Delegate cb_onWarning_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Connector building the four-argument delegate.
        /// </summary>
        static Delegate GetOnWarning_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_onWarning_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_ == null)
                cb_onWarning_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, global::System.Int32, IntPtr, IntPtr>)n_OnWarning_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_);
            return cb_onWarning_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-side entry with three borrowed strings and one int.
        /// </summary>
        static void n_OnWarning_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, global::System.Int32 p1, IntPtr native_p2, IntPtr native_p3)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Copies the strings to managed memory without owning their references.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            // Forwards everything to the virtual method.
            __this.OnWarning (p0, p1, p2, p3);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='onWarning' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
        [Register ("onWarning", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "GetOnWarning_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void OnWarning (string p0, int p1, string p2, string p3)
        {
            // Signature: String, int, String, String, no result.
            const string __id = "onWarning.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V";
			// Local Java strings for the three string parameters.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Slot order follows the signature, the int in slot 1.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Releases all three local references in finally.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of pauseAudioCapture, which returns an int.
        /// </summary>
        static Delegate cb_pauseAudioCapture_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a bool-in, int-out callback.
        /// </summary>
        static Delegate GetPauseAudioCapture_ZHandler()
        {
            if (cb_pauseAudioCapture_Z == null)
                cb_pauseAudioCapture_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, global::System.Int32>)n_PauseAudioCapture_Z);
            return cb_pauseAudioCapture_Z;
        }

        /// <summary>
        /// Java-side entry with a boolean by value.
        /// </summary>
        static global::System.Int32 n_PauseAudioCapture_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Receiver resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's int is handed back to Java.
            return __this.PauseAudioCapture (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='pauseAudioCapture' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("pauseAudioCapture", "(Z)I", "GetPauseAudioCapture_ZHandler")]
        public virtual unsafe int PauseAudioCapture (bool p0)
        {
            // "(Z)I": boolean in, int out.
            const string __id = "pauseAudioCapture.(Z)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The flag in slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Virtual int call; the value is returned unchanged.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of pauseLocalAudio.
        /// </summary>
        static Delegate cb_pauseLocalAudio;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the parameterless void callback.
        /// </summary>
        static Delegate GetPauseLocalAudioHandler()
        {
            if (cb_pauseLocalAudio == null)
                cb_pauseLocalAudio = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_PauseLocalAudio);
            return cb_pauseLocalAudio;
        }

        /// <summary>
        /// Java-side entry with no arguments.
        /// </summary>
        static void n_PauseLocalAudio(IntPtr jnienv, IntPtr native__this)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method.
            __this.PauseLocalAudio ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='pauseLocalAudio' and count(parameter)=0]"
        [Register ("pauseLocalAudio", "()V", "GetPauseLocalAudioHandler")]
        public virtual unsafe void PauseLocalAudio ()
        {
            // "()V": no parameters, no result.
            const string __id = "pauseLocalAudio.()V";
			try {
				// Void virtual call with no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of resumeAudioCapture.
        /// </summary>
        static Delegate cb_resumeAudioCapture;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a parameterless int callback.
        /// </summary>
        static Delegate GetResumeAudioCaptureHandler()
        {
            if (cb_resumeAudioCapture == null)
                cb_resumeAudioCapture = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_ResumeAudioCapture);
            return cb_resumeAudioCapture;
        }

        /// <summary>
        /// Java-side entry returning the override's int.
        /// </summary>
        static global::System.Int32 n_ResumeAudioCapture(IntPtr jnienv, IntPtr native__this)
        {
            // Receiver resolved to its peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The virtual method's result goes back to Java.
            return __this.ResumeAudioCapture ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='resumeAudioCapture' and count(parameter)=0]"
        [Register ("resumeAudioCapture", "()I", "GetResumeAudioCaptureHandler")]
        public virtual unsafe int ResumeAudioCapture ()
        {
            // "()I": no parameters, int result.
            const string __id = "resumeAudioCapture.()I";
			try {
				// Virtual int call with nothing marshalled in.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of resumeLocalAudio.
        /// </summary>
        static Delegate cb_resumeLocalAudio;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the parameterless void callback.
        /// </summary>
        static Delegate GetResumeLocalAudioHandler()
        {
            if (cb_resumeLocalAudio == null)
                cb_resumeLocalAudio = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ResumeLocalAudio);
            return cb_resumeLocalAudio;
        }

        /// <summary>
        /// Java-side entry with no arguments.
        /// </summary>
        static void n_ResumeLocalAudio(IntPtr jnienv, IntPtr native__this)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards to the virtual method.
            __this.ResumeLocalAudio ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='resumeLocalAudio' and count(parameter)=0]"
        [Register ("resumeLocalAudio", "()V", "GetResumeLocalAudioHandler")]
        public virtual unsafe void ResumeLocalAudio ()
        {
            // "()V": no parameters, no result.
            const string __id = "resumeLocalAudio.()V";
			try {
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of sendCustomPCMData, taking a byte array and two ints.
        /// </summary>
        static Delegate cb_sendCustomPCMData_arrayBII;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (byte[], int, int) void callback.
        /// </summary>
        static Delegate GetSendCustomPCMData_arrayBIIHandler()
        {
            if (cb_sendCustomPCMData_arrayBII == null)
                cb_sendCustomPCMData_arrayBII = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, global::System.Int32, global::System.Int32>)n_SendCustomPCMData_arrayBII);
            return cb_sendCustomPCMData_arrayBII;
        }

        /// <summary>
        /// Java-side entry; native_p0 is a Java byte array owned by the JVM.
        /// </summary>
        static void n_SendCustomPCMData_arrayBII(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, global::System.Int32 p1, global::System.Int32 p2)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetArray copies the Java bytes into a new managed array; the JVM keeps ownership of
            // native_p0, and a null reference gives null.
            byte[] p0 = (byte[])JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
            // The override works on the managed copy, not on the Java array.
            __this.SendCustomPCMData (p0, p1, p2);
            // Writes the copy back into the Java array so changes made by the override are seen by
            // the Java caller; skipped when the array was null.
            if (p0 != null)
                JNIEnv.CopyArray (p0, native_p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='sendCustomPCMData' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register ("sendCustomPCMData", "([BII)V", "GetSendCustomPCMData_arrayBIIHandler")]
        public virtual unsafe void SendCustomPCMData (byte[] p0, int p1, int p2)
        {
            // Signature: byte array, int, int, no result.
            const string __id = "sendCustomPCMData.([BII)V";
			// Copies p0 into a new Java array, or a zero handle when p0 is null.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Array in slot 0, then the two ints in order.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Copy-back and delete run only when a Java array exists.
				if (p0 != null) {
					// Brings any Java-side writes back into p0 before the Java array goes away.
					JNIEnv.CopyArray (native_p0, p0);
					// Frees the local array reference.
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Holds p0 alive until the copy-back completes.
				GC.KeepAlive (p0);
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setAudioEarMonitoringVolume' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setAudioEarMonitoringVolume", "(I)V", "")]
        public static unsafe void SetAudioEarMonitoringVolume (int p0)
        {
            // Static, one int, no result; no managed override.
            const string __id = "setAudioEarMonitoringVolume.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int fills slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setAudioEncoderParam, which returns a boolean.
        /// </summary>
        static Delegate cb_setAudioEncoderParam_II;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (int, int) to bool callback.
        /// </summary>
        static Delegate GetSetAudioEncoderParam_IIHandler()
        {
            if (cb_setAudioEncoderParam_II == null)
                cb_setAudioEncoderParam_II = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32, global::System.Int32, bool>)n_SetAudioEncoderParam_II);
            return cb_setAudioEncoderParam_II;
        }

        /// <summary>
        /// Java-side entry with two ints by value.
        /// </summary>
        static bool n_SetAudioEncoderParam_II(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, global::System.Int32 p1)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's boolean is returned to Java.
            return __this.SetAudioEncoderParam (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setAudioEncoderParam' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
        [Register ("setAudioEncoderParam", "(II)Z", "GetSetAudioEncoderParam_IIHandler")]
        public virtual unsafe bool SetAudioEncoderParam (int p0, int p1)
        {
            // "(II)Z": two ints in, boolean out.
            const string __id = "setAudioEncoderParam.(II)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slots 0 and 1 follow the parameter order.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Virtual boolean call on this object.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setAudioQuality.
        /// </summary>
        static Delegate cb_setAudioQuality_II;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a two-int void callback.
        /// </summary>
        static Delegate GetSetAudioQuality_IIHandler()
        {
            if (cb_setAudioQuality_II == null)
                cb_setAudioQuality_II = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32, global::System.Int32>)n_SetAudioQuality_II);
            return cb_setAudioQuality_II;
        }

        /// <summary>
        /// Java-side entry with two ints.
        /// </summary>
        static void n_SetAudioQuality_II(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, global::System.Int32 p1)
        {
            // Receiver resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method with both ints.
            __this.SetAudioQuality (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setAudioQuality' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
        [Register ("setAudioQuality", "(II)V", "GetSetAudioQuality_IIHandler")]
        public virtual unsafe void SetAudioQuality (int p0, int p1)
        {
            // "(II)V": two ints, no result.
            const string __id = "setAudioQuality.(II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Arguments placed in signature order.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setAudioRoute' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setAudioRoute", "(I)V", "")]
        public static unsafe void SetAudioRoute (int p0)
        {
            // Static, one int, no result; there is no connector and so no override.
            const string __id = "setAudioRoute.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int fills slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setCaptureDataCallbackFormat.
        /// </summary>
        static Delegate cb_setCaptureDataCallbackFormat_III;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a three-int void callback.
        /// </summary>
        static Delegate GetSetCaptureDataCallbackFormat_IIIHandler()
        {
            if (cb_setCaptureDataCallbackFormat_III == null)
                cb_setCaptureDataCallbackFormat_III = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32, global::System.Int32, global::System.Int32>)n_SetCaptureDataCallbackFormat_III);
            return cb_setCaptureDataCallbackFormat_III;
        }

        /// <summary>
        /// Java-side entry with three ints by value.
        /// </summary>
        static void n_SetCaptureDataCallbackFormat_III(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, global::System.Int32 p1, global::System.Int32 p2)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards the ints, in order, to the virtual method.
            __this.SetCaptureDataCallbackFormat (p0, p1, p2);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setCaptureDataCallbackFormat' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register ("setCaptureDataCallbackFormat", "(III)V", "GetSetCaptureDataCallbackFormat_IIIHandler")]
        public virtual unsafe void SetCaptureDataCallbackFormat (int p0, int p1, int p2)
        {
            // "(III)V": three ints, no result.
            const string __id = "setCaptureDataCallbackFormat.(III)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Slots 0, 1 and 2 map to the first, second and third parameters.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setEncoderFECPercent, taking a float.
        /// </summary>
        static Delegate cb_setEncoderFECPercent_F;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a float-in, bool-out callback.
        /// </summary>
        static Delegate GetSetEncoderFECPercent_FHandler()
        {
            if (cb_setEncoderFECPercent_F == null)
                cb_setEncoderFECPercent_F = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float, bool>)n_SetEncoderFECPercent_F);
            return cb_setEncoderFECPercent_F;
        }

        /// <summary>
        /// Java-side entry with a 32-bit float by value.
        /// </summary>
        static bool n_SetEncoderFECPercent_F(IntPtr jnienv, IntPtr native__this, float p0)
        {
            // Receiver resolved to its managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's boolean is returned.
            return __this.SetEncoderFECPercent (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setEncoderFECPercent' and count(parameter)=1 and parameter[1][@type='float']]"
        [Register ("setEncoderFECPercent", "(F)Z", "GetSetEncoderFECPercent_FHandler")]
        public virtual unsafe bool SetEncoderFECPercent (float p0)
        {
            // "(F)Z": one float in, boolean out.
            const string __id = "setEncoderFECPercent.(F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The float fills slot 0 unchanged; no conversion happens here.
				__args [0] = new JniArgumentValue (p0);
				// Virtual boolean call.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setLocalProcessedDataCallbackFormat.
        /// </summary>
        static Delegate cb_setLocalProcessedDataCallbackFormat_III;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a three-int void callback.
        /// </summary>
        static Delegate GetSetLocalProcessedDataCallbackFormat_IIIHandler()
        {
            if (cb_setLocalProcessedDataCallbackFormat_III == null)
                cb_setLocalProcessedDataCallbackFormat_III = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32, global::System.Int32, global::System.Int32>)n_SetLocalProcessedDataCallbackFormat_III);
            return cb_setLocalProcessedDataCallbackFormat_III;
        }

        /// <summary>
        /// Java-side entry with three ints.
        /// </summary>
        static void n_SetLocalProcessedDataCallbackFormat_III(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, global::System.Int32 p1, global::System.Int32 p2)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method with the ints in order.
            __this.SetLocalProcessedDataCallbackFormat (p0, p1, p2);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setLocalProcessedDataCallbackFormat' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register ("setLocalProcessedDataCallbackFormat", "(III)V", "GetSetLocalProcessedDataCallbackFormat_IIIHandler")]
        public virtual unsafe void SetLocalProcessedDataCallbackFormat (int p0, int p1, int p2)
        {
            // "(III)V": three ints, no result.
            const string __id = "setLocalProcessedDataCallbackFormat.(III)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Arguments go into the slots in parameter order.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setMaxSelectedPlayStreams.
        /// </summary>
        static Delegate cb_setMaxSelectedPlayStreams_I;
#pragma warning disable 0169
        /// <summary>
        /// Connector over an int-argument void callback.
        /// </summary>
        static Delegate GetSetMaxSelectedPlayStreams_IHandler()
        {
            if (cb_setMaxSelectedPlayStreams_I == null)
                cb_setMaxSelectedPlayStreams_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32>)n_SetMaxSelectedPlayStreams_I);
            return cb_setMaxSelectedPlayStreams_I;
        }

        /// <summary>
        /// Java-side entry with one int.
        /// </summary>
        static void n_SetMaxSelectedPlayStreams_I(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0)
        {
            // Receiver resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards to the virtual method.
            __this.SetMaxSelectedPlayStreams (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setMaxSelectedPlayStreams' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setMaxSelectedPlayStreams", "(I)V", "GetSetMaxSelectedPlayStreams_IHandler")]
        public virtual unsafe void SetMaxSelectedPlayStreams (int p0)
        {
            // "(I)V": one int, no result.
            const string __id = "setMaxSelectedPlayStreams.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int fills slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setMixingPlayoutVolume, taking a float.
        /// </summary>
        static Delegate cb_setMixingPlayoutVolume_F;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a float-in, bool-out callback.
        /// </summary>
        static Delegate GetSetMixingPlayoutVolume_FHandler()
        {
            if (cb_setMixingPlayoutVolume_F == null)
                cb_setMixingPlayoutVolume_F = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float, bool>)n_SetMixingPlayoutVolume_F);
            return cb_setMixingPlayoutVolume_F;
        }

        /// <summary>
        /// Java-side entry with a float by value.
        /// </summary>
        static bool n_SetMixingPlayoutVolume_F(IntPtr jnienv, IntPtr native__this, float p0)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override decides the boolean Java receives.
            return __this.SetMixingPlayoutVolume (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setMixingPlayoutVolume' and count(parameter)=1 and parameter[1][@type='float']]"
        [Register ("setMixingPlayoutVolume", "(F)Z", "GetSetMixingPlayoutVolume_FHandler")]
        public virtual unsafe bool SetMixingPlayoutVolume (float p0)
        {
            // "(F)Z": float in, boolean out.
            const string __id = "setMixingPlayoutVolume.(F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Single float slot.
				__args [0] = new JniArgumentValue (p0);
				// Virtual boolean call.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setPlayoutDataCallbackFormat.
        /// </summary>
        static Delegate cb_setPlayoutDataCallbackFormat_III;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a three-int void callback.
        /// </summary>
        static Delegate GetSetPlayoutDataCallbackFormat_IIIHandler()
        {
            if (cb_setPlayoutDataCallbackFormat_III == null)
                cb_setPlayoutDataCallbackFormat_III = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, global::System.Int32, global::System.Int32, global::System.Int32>)n_SetPlayoutDataCallbackFormat_III);
            return cb_setPlayoutDataCallbackFormat_III;
        }

        /// <summary>
        /// Java-side entry with three ints.
        /// </summary>
        static void n_SetPlayoutDataCallbackFormat_III(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, global::System.Int32 p1, global::System.Int32 p2)
        {
            // Receiver resolved to its peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method with all three values.
            __this.SetPlayoutDataCallbackFormat (p0, p1, p2);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setPlayoutDataCallbackFormat' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register ("setPlayoutDataCallbackFormat", "(III)V", "GetSetPlayoutDataCallbackFormat_IIIHandler")]
        public virtual unsafe void SetPlayoutDataCallbackFormat (int p0, int p1, int p2)
        {
            // "(III)V": three ints, no result.
            const string __id = "setPlayoutDataCallbackFormat.(III)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Slots filled in signature order.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setRemoteAudioCacheParams, taking a String, a boolean
        /// and three ints.
        /// </summary>
        static Delegate cb_setRemoteAudioCacheParams_Ljava_lang_String_ZIII;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a five-argument void callback.
        /// </summary>
        static Delegate GetSetRemoteAudioCacheParams_Ljava_lang_String_ZIIIHandler()
        {
            if (cb_setRemoteAudioCacheParams_Ljava_lang_String_ZIII == null)
                cb_setRemoteAudioCacheParams_Ljava_lang_String_ZIII = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, bool, global::System.Int32, global::System.Int32, global::System.Int32>)n_SetRemoteAudioCacheParams_Ljava_lang_String_ZIII);
            return cb_setRemoteAudioCacheParams_Ljava_lang_String_ZIII;
        }

        /// <summary>
        /// Java-side entry; the string is borrowed and the rest are values.
        /// </summary>
        static void n_SetRemoteAudioCacheParams_Ljava_lang_String_ZIII(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, global::System.Int32 p2, global::System.Int32 p3, global::System.Int32 p4)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Managed copy of the string; the JVM keeps its reference.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Forwards all five arguments, in order, to the virtual method.
            __this.SetRemoteAudioCacheParams (p0, p1, p2, p3, p4);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setRemoteAudioCacheParams' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
        [Register ("setRemoteAudioCacheParams", "(Ljava/lang/String;ZIII)V", "GetSetRemoteAudioCacheParams_Ljava_lang_String_ZIIIHandler")]
        public virtual unsafe void SetRemoteAudioCacheParams (string p0, bool p1, int p2, int p3, int p4)
        {
            // Signature: String, boolean, int, int, int, no result.
            const string __id = "setRemoteAudioCacheParams.(Ljava/lang/String;ZIII)V";
			// Local Java string for the first argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// String in slot 0, boolean in slot 1, then the three ints in slots 2 to 4.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Releases the string's local reference in every case.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setRemotePlayoutVolume.
        /// </summary>
        static Delegate cb_setRemotePlayoutVolume_Ljava_lang_String_I;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (String, int) void callback.
        /// </summary>
        static Delegate GetSetRemotePlayoutVolume_Ljava_lang_String_IHandler()
        {
            if (cb_setRemotePlayoutVolume_Ljava_lang_String_I == null)
                cb_setRemotePlayoutVolume_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, global::System.Int32>)n_SetRemotePlayoutVolume_Ljava_lang_String_I);
            return cb_setRemotePlayoutVolume_Ljava_lang_String_I;
        }

        /// <summary>
        /// Java-side entry with a borrowed string and an int.
        /// </summary>
        static void n_SetRemotePlayoutVolume_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, global::System.Int32 p1)
        {
            // Receiver resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Managed copy of the Java string.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method with both values.
            __this.SetRemotePlayoutVolume (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setRemotePlayoutVolume' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
        [Register ("setRemotePlayoutVolume", "(Ljava/lang/String;I)V", "GetSetRemotePlayoutVolume_Ljava_lang_String_IHandler")]
        public virtual unsafe void SetRemotePlayoutVolume (string p0, int p1)
        {
            // Signature: String then int, no result.
            const string __id = "setRemotePlayoutVolume.(Ljava/lang/String;I)V";
			// New local Java string for p0.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// String in slot 0, int in slot 1.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Frees the string reference in finally.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setRemoteStreamDataCallbackFormat.
        /// </summary>
        static Delegate cb_setRemoteStreamDataCallbackFormat_Ljava_lang_String_III;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (String, int, int, int) void callback.
        /// </summary>
        static Delegate GetSetRemoteStreamDataCallbackFormat_Ljava_lang_String_IIIHandler()
        {
            if (cb_setRemoteStreamDataCallbackFormat_Ljava_lang_String_III == null)
                cb_setRemoteStreamDataCallbackFormat_Ljava_lang_String_III = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, global::System.Int32, global::System.Int32, global::System.Int32>)n_SetRemoteStreamDataCallbackFormat_Ljava_lang_String_III);
            return cb_setRemoteStreamDataCallbackFormat_Ljava_lang_String_III;
        }

        /// <summary>
        /// Java-side entry with a borrowed string and three ints.
        /// </summary>
        static void n_SetRemoteStreamDataCallbackFormat_Ljava_lang_String_III(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, global::System.Int32 p1, global::System.Int32 p2, global::System.Int32 p3)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Copies the string into managed memory.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Forwards the four values to the virtual method.
            __this.SetRemoteStreamDataCallbackFormat (p0, p1, p2, p3);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setRemoteStreamDataCallbackFormat' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
        [Register ("setRemoteStreamDataCallbackFormat", "(Ljava/lang/String;III)V", "GetSetRemoteStreamDataCallbackFormat_Ljava_lang_String_IIIHandler")]
        public virtual unsafe void SetRemoteStreamDataCallbackFormat (string p0, int p1, int p2, int p3)
        {
            // Signature: String then three ints, no result.
            const string __id = "setRemoteStreamDataCallbackFormat.(Ljava/lang/String;III)V";
			// Local Java string created before the try.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// The string leads in slot 0; the ints follow in slots 1 to 3.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Deletes the string's local reference even if the call fails.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setReverbType.
        /// </summary>
        static Delegate cb_setReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_;
#pragma warning disable 0169
        /// <summary>
        /// Connector over an object-in, bool-out callback.
        /// </summary>
        static Delegate GetSetReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_Handler()
        {
            if (cb_setReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ == null)
                cb_setReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_SetReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_);
            return cb_setReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_;
        }

        /// <summary>
        /// Java-side entry; native_p0 is the reverb type object.
        /// </summary>
        static bool n_SetReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The reverb type arrives as a Java object reference and is wrapped without taking
            // ownership.
            global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType> (native_p0, JniHandleOwnership.DoNotTransfer);
            // The override's boolean becomes Java's return value.
            bool __ret = __this.SetReverbType (p0);
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setReverbType' and count(parameter)=1 and parameter[1][@type='com.tencent.liteav.audio.TXAudioEffectManager.TXVoiceReverbType']]"
        [Register ("setReverbType", "(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;)Z", "GetSetReverbType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceReverbType_Handler")]
        public virtual unsafe bool SetReverbType (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceReverbType p0)
        {
            // In the signature, "$" separates the nested class TXVoiceReverbType from its
            // enclosing class TXAudioEffectManager; the method returns a boolean.
            const string __id = "setReverbType.(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceReverbType;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the wrapper's existing handle, or Java null; no new reference is created.
				__args [0] = new JniArgumentValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual boolean call on this object.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
				// Keeps the argument wrapper alive while Java uses its handle.
				GC.KeepAlive (p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setSoftwareCaptureVolume, taking a float.
        /// </summary>
        static Delegate cb_setSoftwareCaptureVolume_F;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a float-in, bool-out callback.
        /// </summary>
        static Delegate GetSetSoftwareCaptureVolume_FHandler()
        {
            if (cb_setSoftwareCaptureVolume_F == null)
                cb_setSoftwareCaptureVolume_F = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float, bool>)n_SetSoftwareCaptureVolume_F);
            return cb_setSoftwareCaptureVolume_F;
        }

        /// <summary>
        /// Java-side entry with a float by value.
        /// </summary>
        static bool n_SetSoftwareCaptureVolume_F(IntPtr jnienv, IntPtr native__this, float p0)
        {
            // Receiver resolved to its managed peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's boolean is returned.
            return __this.SetSoftwareCaptureVolume (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setSoftwareCaptureVolume' and count(parameter)=1 and parameter[1][@type='float']]"
        [Register ("setSoftwareCaptureVolume", "(F)Z", "GetSetSoftwareCaptureVolume_FHandler")]
        public virtual unsafe bool SetSoftwareCaptureVolume (float p0)
        {
            // "(F)Z": float in, boolean out.
            const string __id = "setSoftwareCaptureVolume.(F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The float fills slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Virtual boolean call.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setSystemAudioKitEnabled.
        /// </summary>
        static Delegate cb_setSystemAudioKitEnabled;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the parameterless void callback.
        /// </summary>
        static Delegate GetSetSystemAudioKitEnabledHandler()
        {
            if (cb_setSystemAudioKitEnabled == null)
                cb_setSystemAudioKitEnabled = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_SetSystemAudioKitEnabled);
            return cb_setSystemAudioKitEnabled;
        }

        /// <summary>
        /// Java-side entry with no arguments.
        /// </summary>
        static void n_SetSystemAudioKitEnabled(IntPtr jnienv, IntPtr native__this)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method.
            __this.SetSystemAudioKitEnabled ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setSystemAudioKitEnabled' and count(parameter)=0]"
        [Register ("setSystemAudioKitEnabled", "()V", "GetSetSystemAudioKitEnabledHandler")]
        public virtual unsafe void SetSystemAudioKitEnabled ()
        {
            // "()V": no parameters, no result.
            const string __id = "setSystemAudioKitEnabled.()V";
			try {
				// Void virtual call with no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
			} finally {
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setSystemVolumeType' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setSystemVolumeType", "(I)V", "")]
        public static unsafe void SetSystemVolumeType (int p0)
        {
            // Static, one int, no result; no connector, so no managed override.
            const string __id = "setSystemVolumeType.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int fills slot 0.
				__args [0] = new JniArgumentValue (p0);
				// Static void call on the class.
				_members.StaticMethods.InvokeVoidMethod(__id, __args);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of setVoiceChangerType.
        /// </summary>
        static Delegate cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_;
#pragma warning disable 0169
        /// <summary>
        /// Connector over an object-in, bool-out callback.
        /// </summary>
        static Delegate GetSetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_Handler()
        {
            if (cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ == null)
                cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_SetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_);
            return cb_setVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_;
        }

        /// <summary>
        /// Java-side entry; native_p0 is the voice changer type object.
        /// </summary>
        static bool n_SetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the borrowed type object for the managed override.
            global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType p0 = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType> (native_p0, JniHandleOwnership.DoNotTransfer);
            // The override's boolean is returned to Java.
            bool __ret = __this.SetVoiceChangerType (p0);
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='setVoiceChangerType' and count(parameter)=1 and parameter[1][@type='com.tencent.liteav.audio.TXAudioEffectManager.TXVoiceChangerType']]"
        [Register ("setVoiceChangerType", "(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceChangerType;)Z", "GetSetVoiceChangerType_Lcom_tencent_liteav_audio_TXAudioEffectManager_TXVoiceChangerType_Handler")]
        public virtual unsafe bool SetVoiceChangerType (global::Com.Tencent.Liteav.Audio.TXAudioEffectManagerTXVoiceChangerType p0)
        {
            // "$" marks TXVoiceChangerType as a nested class of TXAudioEffectManager; the method
            // returns a boolean.
            const string __id = "setVoiceChangerType.(Lcom/tencent/liteav/audio/TXAudioEffectManager$TXVoiceChangerType;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The argument's existing handle is passed, or Java null when p0 is null.
				__args [0] = new JniArgumentValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual boolean call.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
				return __rm;
			} finally {
				// Holds the argument wrapper alive until the call returns.
				GC.KeepAlive (p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of startLocalAudio, taking an int and a boolean.
        /// </summary>
        static Delegate cb_startLocalAudio_IZ;
#pragma warning disable 0169
        /// <summary>
        /// Connector over an (int, bool) to int callback.
        /// </summary>
        static Delegate GetStartLocalAudio_IZHandler()
        {
            if (cb_startLocalAudio_IZ == null)
                cb_startLocalAudio_IZ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32, bool, global::System.Int32>)n_StartLocalAudio_IZ);
            return cb_startLocalAudio_IZ;
        }

        /// <summary>
        /// Java-side entry with both values by value.
        /// </summary>
        static global::System.Int32 n_StartLocalAudio_IZ(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, bool p1)
        {
            // Receiver resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's int is returned to Java.
            return __this.StartLocalAudio (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='startLocalAudio' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
        [Register ("startLocalAudio", "(IZ)I", "GetStartLocalAudio_IZHandler")]
        public virtual unsafe int StartLocalAudio (int p0, bool p1)
        {
            // "(IZ)I": int then boolean, int result.
            const string __id = "startLocalAudio.(IZ)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The int in slot 0, the boolean in slot 1.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// Virtual int call; the result is returned unchanged.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, __args);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of startLocalAudioDumping.
        /// </summary>
        static Delegate cb_startLocalAudioDumping_IILjava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Connector over an (int, int, String) to int callback.
        /// </summary>
        static Delegate GetStartLocalAudioDumping_IILjava_lang_String_Handler()
        {
            if (cb_startLocalAudioDumping_IILjava_lang_String_ == null)
                cb_startLocalAudioDumping_IILjava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32, global::System.Int32, IntPtr, global::System.Int32>)n_StartLocalAudioDumping_IILjava_lang_String_);
            return cb_startLocalAudioDumping_IILjava_lang_String_;
        }

        /// <summary>
        /// Java-side entry; the two ints are values and native_p2 a borrowed string.
        /// </summary>
        static global::System.Int32 n_StartLocalAudioDumping_IILjava_lang_String_(IntPtr jnienv, IntPtr native__this, global::System.Int32 p0, global::System.Int32 p1, IntPtr native_p2)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Managed copy of the string; the JVM keeps its reference.
            string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            // The override's int is returned.
            global::System.Int32 __ret = __this.StartLocalAudioDumping (p0, p1, p2);
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='startLocalAudioDumping' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
        [Register ("startLocalAudioDumping", "(IILjava/lang/String;)I", "GetStartLocalAudioDumping_IILjava_lang_String_Handler")]
        public virtual unsafe int StartLocalAudioDumping (int p0, int p1, string p2)
        {
            // Signature: int, int, String, with an int result.
            const string __id = "startLocalAudioDumping.(IILjava/lang/String;)I";
			// Local Java string for the last parameter, made before the try.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The ints fill slots 0 and 1, the string handle slot 2.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				// Virtual int call on this object.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, __args);
				return __rm;
			} finally {
				// Frees the string reference whether or not the call threw.
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of startRemoteAudio.
        /// </summary>
        static Delegate cb_startRemoteAudio_Ljava_lang_String_Z;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a (String, bool) void callback.
        /// </summary>
        static Delegate GetStartRemoteAudio_Ljava_lang_String_ZHandler()
        {
            if (cb_startRemoteAudio_Ljava_lang_String_Z == null)
                cb_startRemoteAudio_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, bool>)n_StartRemoteAudio_Ljava_lang_String_Z);
            return cb_startRemoteAudio_Ljava_lang_String_Z;
        }

        /// <summary>
        /// Java-side entry with a borrowed string and a boolean.
        /// </summary>
        static void n_StartRemoteAudio_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
        {
            // Receiver resolved to its peer.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Copies the Java string to managed memory.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Forwards both arguments to the virtual method.
            __this.StartRemoteAudio (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='startRemoteAudio' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
        [Register ("startRemoteAudio", "(Ljava/lang/String;Z)V", "GetStartRemoteAudio_Ljava_lang_String_ZHandler")]
        public virtual unsafe void StartRemoteAudio (string p0, bool p1)
        {
            // Signature: String then boolean, no result.
            const string __id = "startRemoteAudio.(Ljava/lang/String;Z)V";
			// Local Java string for p0.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// String in slot 0, flag in slot 1.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Releases the local string in finally.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of stopLocalAudio, which returns an int.
        /// </summary>
        static Delegate cb_stopLocalAudio;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a parameterless int callback.
        /// </summary>
        static Delegate GetStopLocalAudioHandler()
        {
            if (cb_stopLocalAudio == null)
                cb_stopLocalAudio = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, global::System.Int32>)n_StopLocalAudio);
            return cb_stopLocalAudio;
        }

        /// <summary>
        /// Java-side entry with no arguments.
        /// </summary>
        static global::System.Int32 n_StopLocalAudio(IntPtr jnienv, IntPtr native__this)
        {
            // Managed peer of the calling object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's int goes back to Java.
            return __this.StopLocalAudio ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='stopLocalAudio' and count(parameter)=0]"
        [Register ("stopLocalAudio", "()I", "GetStopLocalAudioHandler")]
        public virtual unsafe int StopLocalAudio ()
        {
            // "()I": no parameters, int result.
            const string __id = "stopLocalAudio.()I";
			try {
				// Virtual int call with nothing marshalled in.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
				return __rm;
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of stopLocalAudioDumping.
        /// </summary>
        static Delegate cb_stopLocalAudioDumping;
#pragma warning disable 0169
        /// <summary>
        /// Connector for the parameterless void callback.
        /// </summary>
        static Delegate GetStopLocalAudioDumpingHandler()
        {
            if (cb_stopLocalAudioDumping == null)
                cb_stopLocalAudioDumping = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_StopLocalAudioDumping);
            return cb_stopLocalAudioDumping;
        }

        /// <summary>
        /// Java-side entry with no arguments.
        /// </summary>
        static void n_StopLocalAudioDumping(IntPtr jnienv, IntPtr native__this)
        {
            // Receiver resolved without ownership.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual method.
            __this.StopLocalAudioDumping ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='stopLocalAudioDumping' and count(parameter)=0]"
        [Register ("stopLocalAudioDumping", "()V", "GetStopLocalAudioDumpingHandler")]
        public virtual unsafe void StopLocalAudioDumping ()
        {
            // "()V": no parameters, no result.
            const string __id = "stopLocalAudioDumping.()V";
			try {
				// Void virtual call.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
			} finally {
			}
		}

        /// <summary>
        /// Cached delegate for Java calls of stopRemoteAudio.
        /// </summary>
        static Delegate cb_stopRemoteAudio_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Connector over a String-argument void callback.
        /// </summary>
        static Delegate GetStopRemoteAudio_Ljava_lang_String_Handler()
        {
            if (cb_stopRemoteAudio_Ljava_lang_String_ == null)
                cb_stopRemoteAudio_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_StopRemoteAudio_Ljava_lang_String_);
            return cb_stopRemoteAudio_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-side entry; native_p0 is a borrowed Java string.
        /// </summary>
        static void n_StopRemoteAudio_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Managed peer of the Java object.
            global::Com.Tencent.Liteav.Audio.TXCAudioEngine __this = global::Java.Lang.Object.GetObject<global::Com.Tencent.Liteav.Audio.TXCAudioEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Managed copy of the string; a null reference gives null.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Forwards to the virtual method.
            __this.StopRemoteAudio (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.liteav.audio']/class[@name='TXCAudioEngine']/method[@name='stopRemoteAudio' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("stopRemoteAudio", "(Ljava/lang/String;)V", "GetStopRemoteAudio_Ljava_lang_String_Handler")]
        public virtual unsafe void StopRemoteAudio (string p0)
        {
            // Signature: one String, no result.
            const string __id = "stopRemoteAudio.(Ljava/lang/String;)V";
			// New local Java string for the argument, or a zero handle for null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The string handle fills the only slot.
				__args [0] = new JniArgumentValue (native_p0);
				// Void virtual call on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			} finally {
				// Frees the local string reference in every case.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

    }
}
