/*
 * Mirrors a set of Java build constants as C# constants and binds the Java class that holds them
 * for JNI. The values are C# const, so any assembly that reads them bakes each value in when it is
 * compiled; changing one here has no effect on a caller until that caller is rebuilt. One static
 * _members resolves the Java class. The default constructor creates a Java instance only when the
 * base has not already attached one.
 */
namespace Com.Fenritor.Util
{
    [global::Android.Runtime.Register ("com/fenritor/util/BuildConfig", DoNotGenerateAcw=true)]
    public sealed class BuildConfig : global::Java.Lang.Object
    {
        /// <summary>
        /// Register pairs each constant with its Java field name.
        /// </summary>
        [global::Android.Runtime.Register ("APPLICATION_ID")]
        public const string ApplicationId = "com.fenritor.util";

        [global::Android.Runtime.Register ("BUILD_TYPE")]
        public const string BuildType = "release";

        [global::Android.Runtime.Register ("DEBUG")]
        public const bool Debug = false;

        [global::Android.Runtime.Register ("FLAVOR")]
        public const string Flavor = "";

        /// <summary>
        /// VersionCode is an int and VersionName a string, and nothing here keeps the two in step.
        /// </summary>
        [global::Android.Runtime.Register ("VERSION_CODE")]
        public const int VersionCode = 1;

        [global::Android.Runtime.Register ("VERSION_NAME")]
        public const string VersionName = "1.0";

        /// <summary>
        /// Lookup table for this class alone, the same pattern as in YuvUtil; class_ref and the
        /// overrides below all read from it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/fenritor/util/BuildConfig", typeof (global::Com.Fenritor.Util.BuildConfig));

        internal static new global::System.IntPtr class_ref {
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
        protected override global::System.IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Internal, so only this assembly can wrap an existing Java BuildConfig object; the class
        /// is also sealed, so nothing derives from it.
        /// </summary>
        internal BuildConfig (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Same guard and steps as YuvUtil's default constructor: skipped when a handle is already
        /// set; otherwise a Java instance is made via "()V" and this wrapper takes over its local
        /// reference.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe BuildConfig () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != global::System.IntPtr.Zero)
                return;

            try {
                global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
                SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }
    }
}
