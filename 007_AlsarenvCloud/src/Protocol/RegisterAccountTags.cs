/*
 * Defines RegisterAccountTag, which passes a RegisterAccountTagId's integer value, its enum member
 * name and a TransferType to MessageTag. RegisterAccountTags holds one shared tag for each element
 * of account registration and verify-code messages. InitializeTags fills the properties once,
 * after which the _initialized flag turns further calls into no-ops. Any property read before the
 * first call returns null.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    class RegisterAccountTag : MessageTag
    {
        /// <summary>
        /// The name string is taken from the enum member, so RegisterAccountTagId.Emial gives the
        /// name "Emial".
        /// </summary>
        public RegisterAccountTag(RegisterAccountTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }
    }

    class RegisterAccountTags
    {
        /// <summary>
        /// Set to true only after every property has been assigned.
        /// </summary>
        static bool _initialized = false;

        // Initialize tags, can't set value directly in the declaration since the
        // value is not eorking in Win8/WP
        internal static void InitializeTags()
        {
            // This guard keeps the first set of objects, so repeated calls do not replace them.
            if (_initialized == false)
            {
                RegisterAccountRequest = new RegisterAccountTag(RegisterAccountTagId.RegisterAccountRequest, TransferType.Dictionary);
                RegisterAccountResult = new RegisterAccountTag(RegisterAccountTagId.RegisterAccountResult, TransferType.Dictionary);

                // Request and result tags are Dictionary, while VerifyCode is a single String
                // value.
                CheckVerifyCodeRequest = new RegisterAccountTag(RegisterAccountTagId.CheckVerifyCodeRequest, TransferType.Dictionary);
                CheckVerifyCodeResult = new RegisterAccountTag(RegisterAccountTagId.CheckVerifyCodeResult, TransferType.Dictionary);
                VerifyCode = new RegisterAccountTag(RegisterAccountTagId.VerifyCode, TransferType.String);

                Mobile = new RegisterAccountTag(RegisterAccountTagId.Mobile, TransferType.String);
                AccountName = new RegisterAccountTag(RegisterAccountTagId.AccountName, TransferType.String);
                Password = new RegisterAccountTag(RegisterAccountTagId.Password, TransferType.String);
                Emial = new RegisterAccountTag(RegisterAccountTagId.Emial, TransferType.String);
                // RegistAccountStatus is Integer, while the account fields above it are String.
                RegistAccountStatus = new RegisterAccountTag(RegisterAccountTagId.RegistAccountStatus, TransferType.Integer);

                VerifyEmialAddress = new RegisterAccountTag(RegisterAccountTagId.VerifyEmialAddress, TransferType.String);

                // This RegistInfo is String-typed. LoginTags.RegistInfo is a different object of
                // Dictionary type.
                RegistInfo = new RegisterAccountTag(RegisterAccountTagId.RegistInfo, TransferType.String);
                RegistInfoCategory = new RegisterAccountTag(RegisterAccountTagId.RegistInfoCategory, TransferType.Integer);

                SendVerifyCodeRequest = new RegisterAccountTag(RegisterAccountTagId.SendVerifyCodeRequest, TransferType.Dictionary);
                ClientLanguage = new RegisterAccountTag(RegisterAccountTagId.ClientLanguage, TransferType.String);

                _initialized = true;
            }
        }

        /// <summary>
        /// These properties are exposed as MessageTag and are null until InitializeTags runs.
        /// </summary>
        public static MessageTag RegisterAccountRequest { get; private set; }
        public static MessageTag RegisterAccountResult { get; private set; }

        public static MessageTag CheckVerifyCodeRequest { get; private set; }
        public static MessageTag CheckVerifyCodeResult { get; private set; }
        public static MessageTag VerifyCode { get; private set; }

        public static MessageTag Mobile { get; private set; }
        public static MessageTag AccountName { get; private set; }
        public static MessageTag Password { get; private set; }
        public static MessageTag Emial { get; private set; }
        public static MessageTag RegistAccountStatus { get; private set; }

        public static MessageTag VerifyEmialAddress { get; private set; }

        public static MessageTag RegistInfo { get; private set; }
        public static MessageTag RegistInfoCategory { get; private set; }

        public static MessageTag SendVerifyCodeRequest { get; private set; }
        public static MessageTag ClientLanguage { get; private set; }
    }
}
