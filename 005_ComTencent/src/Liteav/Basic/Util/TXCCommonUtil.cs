/*
 * Exposes the static members of a Java utility class to managed code through JNI, and also wraps
 * its instances. Each member finds its Java counterpart in the shared _members table by a
 * "name.signature" key. It turns managed arguments into JNI values, makes the call and converts
 * the result back. Strings and arrays become JNI local references that each method deletes in a
 * finally block, and Java objects passed in are kept alive with GC.KeepAlive until the call
 * returns. Returned references are read with TransferLocalRef, so the conversion also releases
 * them. The class keeps no managed state: a value set through a property is stored by the Java
 * side and read back from there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Liteav.Basic.Util
{
    /// <summary>
    /// Binds this type to the existing Java class of that name, and DoNotGenerateAcw stops a Java
    /// callable wrapper from being generated for it.
    /// </summary>
    [Register("com/tencent/liteav/basic/util/TXCCommonUtil", DoNotGenerateAcw = true)]
    public class TXCCommonUtil : Java.Lang.Object
    {
        /// <summary>
        /// Lookup table shared by every member of this class. Each key must match the Java member's
        /// name and JNI signature exactly, or the lookup fails at run time when that member is
        /// first used.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/tencent/liteav/basic/util/TXCCommonUtil", typeof(TXCCommonUtil));

        /// <summary>
        /// Raw JNI handle of the bound Java class, the same value that ThresholdClass returns.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Paired with ThresholdType below. Both report this binding's own Java class and managed
        /// type, taken from _members, not the class of a subclass instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used to wrap a Java object that already exists; transfer says whether this peer takes
        /// over the reference it is given.
        /// </summary>
        protected TXCCommonUtil(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe TXCCommonUtil() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If the base constructor left a handle set, this peer is already bound to a Java
            // object, so no second object is created.
            if (Handle != IntPtr.Zero)
                return;

            // Allocates the Java object without running its constructor yet. It passes the runtime
            // type rather than TXCCommonUtil, so a derived peer is taken into account.
            JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // The handle must be set before FinishCreateInstance so that the constructor runs on
            // the object this peer owns. TransferLocalRef hands the local reference over to the
            // peer, which manages it from then on.
            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
            // Runs the Java no-argument constructor on the object allocated above.
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Reads and writes the Java static field directly instead of calling a method. This
        /// differs from SetPituLicencePath, which calls a Java method rather than storing into the
        /// field.
        /// </summary>
        [Register("pituLicencePath")]
        public static string PituLicencePath
        {
            get
            {
                // The field value arrives as a local reference, which GetString converts to a
                // managed string and then releases.
                return JNIEnv.GetString(_members.StaticFields.GetObjectValue("pituLicencePath.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // Creates a local Java string. The finally block deletes it whether or not the
                // store succeeds, so repeated sets do not fill the JNI local reference table.
                IntPtr nativeValue = JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue("pituLicencePath.Ljava/lang/String;", new JniObjectReference(nativeValue));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(nativeValue);
                }
            }
        }

        [Register("getSDKVersion", "()[I", "")]
        public static unsafe int[] GetSDKVersion()
        {
            // The Java int array comes back as a local reference and is released by the conversion
            // below.
            JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getSDKVersion.()[I", null);
            // GetArray copies the Java int array into a new managed array, so changes to the
            // returned array do not reach Java.
            return (int[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(int));
        }

        [Register("zip", "(Ljava/util/ArrayList;Ljava/lang/String;)V", "")]
        public static unsafe void Zip(IList<string> p0, string p1)
        {
            // Builds a Java list from the managed strings as a local reference, which is passed
            // where the Java signature declares an ArrayList.
            IntPtr nativeP0 = JavaList<string>.ToLocalJniHandle(p0);
            IntPtr nativeP1 = JNIEnv.NewString(p1);
            try
            {
                // stackalloc keeps the argument block on the stack for this call only. The slot
                // order must follow the signature: the list first, then the string.
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(nativeP0);
                args[1] = new JniArgumentValue(nativeP1);
                _members.StaticMethods.InvokeVoidMethod("zip.(Ljava/util/ArrayList;Ljava/lang/String;)V", args);
            }
            finally
            {
                // Both local references are released even if the Java call throws.
                JNIEnv.DeleteLocalRef(nativeP0);
                JNIEnv.DeleteLocalRef(nativeP1);
                // Keeps the managed list reachable until the Java call has finished.
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// The getter returns a managed Context peer for the Java object, and that peer may be an
        /// existing wrapper rather than a new one.
        /// </summary>
        public static unsafe Context AppContext
        {
            [Register("getAppContext", "()Landroid/content/Context;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getAppContext.()Landroid/content/Context;", null);
                return Java.Lang.Object.GetObject<Context>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setAppContext", "(Landroid/content/Context;)V", "")]
            set
            {
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A null Context is sent to Java as a null reference, so Handle is never read
                    // on null.
                    args[0] = new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle);
                    _members.StaticMethods.InvokeVoidMethod("setAppContext.(Landroid/content/Context;)V", args);
                }
                finally
                {
                    // Stops the Context peer from being collected, and its handle released, while
                    // Java is still using it during the call.
                    GC.KeepAlive(value);
                }
            }
        }

        public static unsafe string AppFilePath
        {
            [Register("getAppFilePath", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getAppFilePath.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Unlike PituLicencePath, this property and the ones after it go through Java getter and
        /// setter methods rather than a field, so whatever those methods do applies on every
        /// access.
        /// </summary>
        public static unsafe string AppID
        {
            [Register("getAppID", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getAppID.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setAppID", "(Ljava/lang/String;)V", "")]
            set
            {
                // The local string is released in finally even if setAppID throws, following the
                // same pattern as every string setter here.
                IntPtr nativeValue = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(nativeValue);
                    _members.StaticMethods.InvokeVoidMethod("setAppID.(Ljava/lang/String;)V", args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(nativeValue);
                }
            }
        }

        public static unsafe string AppPackageName
        {
            [Register("getAppPackageName", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getAppPackageName.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string AppVersion
        {
            [Register("getAppVersion", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getAppVersion.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setAppVersion", "(Ljava/lang/String;)V", "")]
            set
            {
                IntPtr nativeValue = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(nativeValue);
                    _members.StaticMethods.InvokeVoidMethod("setAppVersion.(Ljava/lang/String;)V", args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(nativeValue);
                }
            }
        }

        public static unsafe string ConfigCenterKey
        {
            [Register("getConfigCenterKey", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getConfigCenterKey.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string DeviceInfo
        {
            [Register("getDeviceInfo", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getDeviceInfo.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// A primitive int result carries no reference, so there is nothing to release and no
        /// try/finally is needed.
        /// </summary>
        public static unsafe int Gateway
        {
            [Register("getGateway", "()I", "")]
            get
            {
                return _members.StaticMethods.InvokeInt32Method("getGateway.()I", null);
            }
        }

        public static unsafe string LogUploadPath
        {
            [Register("getLogUploadPath", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getLogUploadPath.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Read-only: there is no setter, so the value can only change on the Java side.
        /// </summary>
        public static unsafe int SDKID
        {
            [Register("getSDKID", "()I", "")]
            get
            {
                return _members.StaticMethods.InvokeInt32Method("getSDKID.()I", null);
            }
        }

        public static unsafe string SDKVersionStr
        {
            [Register("getSDKVersionStr", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getSDKVersionStr.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string UserId
        {
            [Register("getUserId", "()Ljava/lang/String;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getUserId.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setUserId", "(Ljava/lang/String;)V", "")]
            set
            {
                IntPtr nativeValue = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(nativeValue);
                    _members.StaticMethods.InvokeVoidMethod("setUserId.(Ljava/lang/String;)V", args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(nativeValue);
                }
            }
        }

        /// <summary>
        /// A static overload that takes Java objects. Calls with two Java.Lang.Object arguments
        /// bind here instead of object.Equals(object, object), so the Java method does the
        /// comparison. A null argument reaches Java as a null reference.
        /// </summary>
        [Register("equals", "(Ljava/lang/Object;Ljava/lang/Object;)Z", "")]
        public static unsafe bool Equals(Java.Lang.Object p0, Java.Lang.Object p1)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                args[1] = new JniArgumentValue(p1 == null ? IntPtr.Zero : p1.Handle);
                return _members.StaticMethods.InvokeBooleanMethod("equals.(Ljava/lang/Object;Ljava/lang/Object;)Z", args);
            }
            finally
            {
                // Both arguments are kept alive until the Java method has returned, so neither
                // handle is released mid-call.
                GC.KeepAlive(p0);
                GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// String in, string out: the argument's local reference is deleted in finally, and
        /// GetString releases the one for the result. The methods below that take and return
        /// strings work the same way.
        /// </summary>
        [Register("getAppNameByStreamUrl", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetAppNameByStreamUrl(string p0)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeP0);
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getAppNameByStreamUrl.(Ljava/lang/String;)Ljava/lang/String;", args);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
            }
        }

        [Register("getFileExtension", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetFileExtension(string p0)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeP0);
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getFileExtension.(Ljava/lang/String;)Ljava/lang/String;", args);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
            }
        }

        /// <summary>
        /// The input is copied into a new Java byte array. After the call, the finally block copies
        /// that array back into p0, so anything the Java method wrote into it shows up in the
        /// caller's array.
        /// </summary>
        [Register("getMD5", "([B)[B", "")]
        public static unsafe byte[] GetMD5(byte[] p0)
        {
            IntPtr nativeP0 = JNIEnv.NewArray(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeP0);
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getMD5.([B)[B", args);
                // The result is a separate managed array copied from the Java return value, not p0
                // itself.
                return (byte[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
            }
            finally
            {
                // The null check skips both the copy-back and the delete when no array was given.
                if (p0 != null)
                {
                    JNIEnv.CopyArray(nativeP0, p0);
                    JNIEnv.DeleteLocalRef(nativeP0);
                }
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Has the same name as the byte-array overload, but the JNI signature in the key is what
        /// tells the two Java methods apart.
        /// </summary>
        [Register("getMD5", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetMD5(string p0)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeP0);
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getMD5.(Ljava/lang/String;)Ljava/lang/String;", args);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
            }
        }

        [Register("getStreamIDByStreamUrl", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetStreamIDByStreamUrl(string p0)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeP0);
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getStreamIDByStreamUrl.(Ljava/lang/String;)Ljava/lang/String;", args);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
            }
        }

        [Register("loadString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string LoadString(string p0)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeP0);
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("loadString.(Ljava/lang/String;)Ljava/lang/String;", args);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
            }
        }

        /// <summary>
        /// The J in the signature is a signed 64-bit Java long, so the value is returned as long,
        /// not ulong.
        /// </summary>
        [Register("loadUInt64", "(Ljava/lang/String;)J", "")]
        public static unsafe long LoadUInt64(string p0)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeP0);
                return _members.StaticMethods.InvokeInt64Method("loadUInt64.(Ljava/lang/String;)J", args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
            }
        }

        [Register("saveString", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        public static unsafe void SaveString(string p0, string p1)
        {
            // Both strings are converted before the try block, and both are released in finally
            // after the call.
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            IntPtr nativeP1 = JNIEnv.NewString(p1);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(nativeP0);
                args[1] = new JniArgumentValue(nativeP1);
                _members.StaticMethods.InvokeVoidMethod("saveString.(Ljava/lang/String;Ljava/lang/String;)V", args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
                JNIEnv.DeleteLocalRef(nativeP1);
            }
        }

        /// <summary>
        /// Only the key string needs a local reference. The long goes into its argument slot by
        /// value and needs no cleanup.
        /// </summary>
        [Register("saveUInt64", "(Ljava/lang/String;J)V", "")]
        public static unsafe void SaveUInt64(string p0, long p1)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(nativeP0);
                args[1] = new JniArgumentValue(p1);
                _members.StaticMethods.InvokeVoidMethod("saveUInt64.(Ljava/lang/String;J)V", args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
            }
        }

        [Register("setPituLicencePath", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetPituLicencePath(string p0)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeP0);
                _members.StaticMethods.InvokeVoidMethod("setPituLicencePath.(Ljava/lang/String;)V", args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
            }
        }

        /// <summary>
        /// The call is synchronous, so the calling thread waits for as long as the Java method
        /// does. With only a primitive argument there is nothing to release, so there is no
        /// try/finally.
        /// </summary>
        [Register("sleep", "(I)V", "")]
        public static unsafe void Sleep(int p0)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(p0);
            _members.StaticMethods.InvokeVoidMethod("sleep.(I)V", args);
        }
    }
}
