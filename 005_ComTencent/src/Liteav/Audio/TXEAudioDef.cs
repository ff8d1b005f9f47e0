/*
 * Declares the audio constants shared between managed callers and the Java class
 * com/tencent/liteav/audio/TXEAudioDef, with no behaviour of its own: frame and sample sizes,
 * echo-cancellation and output modes, status codes for recording and playback, and reverb and
 * voice-changer selectors. Every constant is a C# const, so its value is copied into each calling
 * assembly when that assembly is compiled, and changing one here means rebuilding the callers. The
 * JNI members at the end follow the usual Android binding pattern: one shared peer-members object
 * supplies the Java class handle, and the constructor creates and attaches the Java instance.
 */
using System;
using Android.Runtime;

namespace Com.Tencent.Liteav.Audio
{
    /// <summary>
    /// DoNotGenerateAcw = true means no Java callable wrapper is generated for this type, so it
    /// binds to the existing Java class named here rather than defining a new one.
    /// </summary>
    [global::Android.Runtime.Register("com/tencent/liteav/audio/TXEAudioDef", DoNotGenerateAcw = true)]
    public class TXEAudioDef : global::Java.Lang.Object
    {
        // 以下是静态常量和字段声明
        [global::Android.Runtime.Register("TXE_AAC_FRAME_LEN_MS")]
        public const int TxeAacFrameLenMs = (int)21;

        /// <summary>
        /// At the 48000 Hz default rate, 1024 samples last 1024 / 48000 ≈ 21.33 ms, which rounds
        /// down to the 21 ms in TxeAacFrameLenMs.
        /// </summary>
        [global::Android.Runtime.Register("TXE_AAC_SAMPLE_NUM")]
        public const int TxeAacSampleNum = (int)1024;

        /// <summary>
        /// The echo-cancellation selectors are 0, 1 and 2. TxeDefaultAecType further down is 0, the
        /// same value as TxeAecNone.
        /// </summary>
        [global::Android.Runtime.Register("TXE_AEC_NONE")]
        public const int TxeAecNone = (int)0;

        [global::Android.Runtime.Register("TXE_AEC_SYSTEM")]
        public const int TxeAecSystem = (int)1;

        [global::Android.Runtime.Register("TXE_AEC_TRAE")]
        public const int TxeAecTrae = (int)2;


        /// <summary>
        /// The common result codes use their own value, -901, well apart from the play codes (-101
        /// to -105) and the record codes (mostly -1 to -7). Success is 0 in every group.
        /// </summary>
        [global::Android.Runtime.Register("TXE_AUDIO_COMMON_ERR_INVALID_PARAMS")]
        public const int TxeAudioCommonErrInvalidParams = (int)(-901);

        [global::Android.Runtime.Register("TXE_AUDIO_COMMON_ERR_OK")]
        public const int TxeAudioCommonErrOk = (int)0;


        /// <summary>
        /// Speaker is 0 and receiver is 1, so code that treats 0 as "unset" would pick the speaker.
        /// </summary>
        [global::Android.Runtime.Register("TXE_AUDIO_MODE_RECEIVER")]
        public const int TxeAudioModeReceiver = (int)1;

        [global::Android.Runtime.Register("TXE_AUDIO_MODE_SPEAKER")]
        public const int TxeAudioModeSpeaker = (int)0;

        [global::Android.Runtime.Register("TXE_AUDIO_NOTIFY_AUDIO_INFO")]
        public const int TxeAudioNotifyAudioInfo = (int)1;


        /// <summary>
        /// The playback codes fill -101 to -105 without gaps, and TxeAudioPlayErrOk is 0.
        /// </summary>
        [global::Android.Runtime.Register("TXE_AUDIO_PLAY_ERR_AUDIO_TYPE_NOT_SUPPORT")]
        public const int TxeAudioPlayErrAudioTypeNotSupport = (int)(-102);

        [global::Android.Runtime.Register("TXE_AUDIO_PLAY_ERR_INVALID_STATE")]
        public const int TxeAudioPlayErrInvalidState = (int)(-101);

        [global::Android.Runtime.Register("TXE_AUDIO_PLAY_ERR_NOT_CREATE_JIT")]
        public const int TxeAudioPlayErrNotCreateJit = (int)(-105);

        [global::Android.Runtime.Register("TXE_AUDIO_PLAY_ERR_OK")]
        public const int TxeAudioPlayErrOk = (int)0;

        [global::Android.Runtime.Register("TXE_AUDIO_PLAY_ERR_REPEAT_OPTION")]
        public const int TxeAudioPlayErrRepeatOption = (int)(-104);

        [global::Android.Runtime.Register("TXE_AUDIO_PLAY_ERR_START_HW_DECODEC_FAILED")]
        public const int TxeAudioPlayErrStartHwDecodecFailed = (int)(-103);


        /// <summary>
        /// Most record codes fall between -1 and -7, but TxeAudioRecordErrCurRecorderInvalid is
        /// -106, which lies inside the playback block. A range test alone therefore cannot tell
        /// which group a code belongs to.
        /// </summary>
        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_ERR_CAPTURE_DATA_INVALID")]
        public const int TxeAudioRecordErrCaptureDataInvalid = (int)(-4);

        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_ERR_CUR_PLAYER_INVALID")]
        public const int TxeAudioRecordErrCurPlayerInvalid = (int)(-5);

        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_ERR_CUR_RECORDER_INVALID")]
        public const int TxeAudioRecordErrCurRecorderInvalid = (int)(-106);

        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_ERR_NOT_START")]
        public const int TxeAudioRecordErrNotStart = (int)(-3);

        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_ERR_NO_MIC_PERMIT")]
        public const int TxeAudioRecordErrNoMicPermit = (int)(-1);

        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_ERR_OK")]
        public const int TxeAudioRecordErrOk = (int)0;

        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_ERR_REPEAT_OPTION")]
        public const int TxeAudioRecordErrRepeatOption = (int)(-2);

        /// <summary>
        /// TxeAudioRecordFirstFrame (-6) and TxeAudioRecordReleaseMic (-7) are negative like the
        /// record error codes. A plain "less than zero" check does not separate them from those
        /// errors.
        /// </summary>
        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_FIRST_FRAME")]
        public const int TxeAudioRecordFirstFrame = (int)(-6);

        [global::Android.Runtime.Register("TXE_AUDIO_RECORD_RELEASE_MIC")]
        public const int TxeAudioRecordReleaseMic = (int)(-7);


        /// <summary>
        /// TxeChangerType0 is -1, which differs from TxeVoiceChangerNone (0) and lies outside the 0
        /// to 11 voice-changer range.
        /// </summary>
        [global::Android.Runtime.Register("TXE_CHANGER_TYPE_0")]
        public const int TxeChangerType0 = (int)(-1);


        [global::Android.Runtime.Register("TXE_DEFAULT_AEC_TYPE")]
        public const int TxeDefaultAecType = (int)0;

        /// <summary>
        /// TxeDefaultBytes (2) equals TxeDefaultBits (16) divided by 8. The two should change
        /// together.
        /// </summary>
        [global::Android.Runtime.Register("TXE_DEFAULT_BITS")]
        public const int TxeDefaultBits = (int)16;

        [global::Android.Runtime.Register("TXE_DEFAULT_BYTES")]
        public const int TxeDefaultBytes = (int)2;

        [global::Android.Runtime.Register("TXE_DEFAULT_ENC_FORMAT")]
        public const int TxeDefaultEncFormat = (int)10;

        /// <summary>
        /// TxeDefaultFrameLenMs matches TxeAacFrameLenMs (21), and TxeDefaultSampleNum matches
        /// TxeAacSampleNum (1024). TxeDefaultEncFormat has no constant here to compare it with.
        /// </summary>
        [global::Android.Runtime.Register("TXE_DEFAULT_FRAME_LEN_MS")]
        public const int TxeDefaultFrameLenMs = (int)21;

        /// <summary>
        /// Playback defaults to 2 channels and recording to 1.
        /// </summary>
        [global::Android.Runtime.Register("TXE_DEFAULT_PLAY_CHANNEL")]
        public const int TxeDefaultPlayChannel = (int)2;

        [global::Android.Runtime.Register("TXE_DEFAULT_RECORD_CHANNEL")]
        public const int TxeDefaultRecordChannel = (int)1;

        [global::Android.Runtime.Register("TXE_DEFAULT_REVERB_TYPE")]
        public const int TxeDefaultReverbType = (int)0;

        /// <summary>
        /// At 48000 Hz, one frame of TxeDefaultSampleNum mono 16-bit samples takes 1024 × 1 × 2 =
        /// 2048 bytes.
        /// </summary>
        [global::Android.Runtime.Register("TXE_DEFAULT_SAMPLERATE")]
        public const int TxeDefaultSamplerate = (int)48000;

        [global::Android.Runtime.Register("TXE_DEFAULT_SAMPLE_NUM")]
        public const int TxeDefaultSampleNum = (int)1024;


        /// <summary>
        /// Unlike the AAC pair, the Opus pair is exact: 960 / 48000 = 0.020 s, which is the 20 ms
        /// here.
        /// </summary>
        [global::Android.Runtime.Register("TXE_OPUS_FRAME_LEN_MS")]
        public const int TxeOpusFrameLenMs = (int)20;

        [global::Android.Runtime.Register("TXE_OPUS_SAMPLE_NUM")]
        public const int TxeOpusSampleNum = (int)960;


        /// <summary>
        /// The reverb selectors cover 0 to 10 with no gaps, and TxeDefaultReverbType (0) equals
        /// TxeReverbTypeNone. The members are listed alphabetically, not by value.
        /// </summary>
        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Bright")]
        public const int TXEREVERBTYPEBright = (int)5;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Ethereal")]
        public const int TXEREVERBTYPEEthereal = (int)8;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Hall")]
        public const int TXEREVERBTYPEHall = (int)3;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_KTV")]
        public const int TxeReverbTypeKtv = (int)1;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Low")]
        public const int TXEREVERBTYPELow = (int)4;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Magnetic")]
        public const int TXEREVERBTYPEMagnetic = (int)7;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Melodious")]
        public const int TXEREVERBTYPEMelodious = (int)10;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Metal")]
        public const int TXEREVERBTYPEMetal = (int)6;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_NONE")]
        public const int TxeReverbTypeNone = (int)0;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Room")]
        public const int TXEREVERBTYPERoom = (int)2;

        [global::Android.Runtime.Register("TXE_REVERB_TYPE_Studio")]
        public const int TXEREVERBTYPEStudio = (int)9;


        /// <summary>
        /// The voice-changer selectors cover 0 to 11 with no gaps, and TxeVoiceChangerNone is 0.
        /// </summary>
        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_BEASET")]
        public const int TxeVoiceChangerBeaset = (int)7;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_CHILD")]
        public const int TxeVoiceChangerChild = (int)1;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_ETHEREAL")]
        public const int TxeVoiceChangerEthereal = (int)11;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_FATTY")]
        public const int TxeVoiceChangerFatty = (int)8;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_FOREIGNER")]
        public const int TxeVoiceChangerForeigner = (int)6;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_HEAVY_MACHINERY")]
        public const int TxeVoiceChangerHeavyMachinery = (int)10;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_HEAVY_METAL")]
        public const int TxeVoiceChangerHeavyMetal = (int)4;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_LOLI")]
        public const int TxeVoiceChangerLoli = (int)2;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_NONE")]
        public const int TxeVoiceChangerNone = (int)0;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_SICK")]
        public const int TxeVoiceChangerSick = (int)5;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_STRONG_CURRENT")]
        public const int TxeVoiceChangerStrongCurrent = (int)9;

        [global::Android.Runtime.Register("TXE_VOICE_CHANGER_UNCLE")]
        public const int TxeVoiceChangerUncle = (int)3;

        /// <summary>
        /// This is the single peer-members object for the class. It is built from the JNI class
        /// name and this managed type, and the properties and constructor below read the Java class
        /// handle and the instance methods from it.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/tencent/liteav/audio/TXEAudioDef", typeof(TXEAudioDef));

        /// <summary>
        /// Returns the raw JNI handle of the Java class, taken from _members.
        /// </summary>
        internal static global::System.IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report this binding's Java class and managed type. The
        /// Java.Lang.Object runtime uses them when deciding how to dispatch calls to a peer.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists instead of creating a new one. transfer states
        /// how ownership of javaReference is handed over.
        /// </summary>
        protected TXEAudioDef(global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Passes a zero handle with DoNotTransfer to the base, so that the Java object is created
        /// by the steps below.
        /// </summary>
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe TXEAudioDef()
            : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            const string id = "()V";
            // A non-zero handle means a Java object is already attached, so the method returns
            // without creating a second one.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // Begins creating a Java instance using the no-argument signature "()V". Passing
            // GetType() lets a managed subclass be matched to its own Java class.
            var reference = _members.InstanceMethods.StartCreateInstance(id, GetType(), null);
            // TransferLocalRef hands the new local reference to this wrapper, which takes it over.
            // The handle must be set before the next call so that the finishing step acts on this
            // peer.
            SetHandle(reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            // Completes the Java construction for this object; it relies on the handle attached on
            // the line above.
            _members.InstanceMethods.FinishCreateInstance(id, this, null);
        }
    }
}
