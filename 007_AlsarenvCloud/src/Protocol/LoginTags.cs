/*
 * Defines LoginTag, which passes a LoginTagId's integer value, its enum member name and a
 * TransferType to MessageTag. LoginTags builds one shared instance for each login, logoff,
 * registration, account-authentication and connection-notification element. InitializeTags must
 * run before any property is read, because the properties stay null until it does. Later calls are
 * skipped through the _initialized flag. The properties are exposed as MessageTag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    class LoginTag : MessageTag
    {
        /// <summary>
        /// The string name is the enum member name. For example, LoginTagId.Hartrate gives the name
        /// "Hartrate" along with that member's integer value.
        /// </summary>
        public LoginTag(LoginTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }
    }

    class LoginTags
    {
        /// <summary>
        /// Becomes true only after the last property assignment, so it marks the full set as built.
        /// </summary>
        static bool _initialized = false;

        // Initialize tags, can't set value directly in the declaration since the
        // value is not eorking in Win8/WP
        internal static void InitializeTags()
        {
            // This check makes InitializeTags idempotent, so every later call returns without
            // replacing the tag objects.
            if (_initialized == false)
            {
                Login = new LoginTag(LoginTagId.Login, TransferType.Dictionary);
                Logoff = new LoginTag(LoginTagId.Logoff, TransferType.Dictionary);
                LoginResult = new LoginTag(LoginTagId.LoginResult, TransferType.Dictionary);
                LogoffResult = new LoginTag(LoginTagId.LogoffResult, TransferType.Dictionary);
                // LoginSource, LoginType and the two status tags are Integer-typed. The message
                // tags above them are Dictionary.
                LoginSource = new LoginTag(LoginTagId.LoginSource, TransferType.Integer);
                LoginType = new LoginTag(LoginTagId.LoginType, TransferType.Integer);
                LoginStatus = new LoginTag(LoginTagId.LoginStatus, TransferType.Integer);
                LogoffStatus = new LoginTag(LoginTagId.LogoffStatus, TransferType.Integer);

                // ForceLogin is the only Bool tag in this set. The account and user tags that
                // follow are String.
                ForceLogin = new LoginTag(LoginTagId.ForceLogin, TransferType.Bool);
                AccountId = new LoginTag(LoginTagId.AccountId, TransferType.String);
                AccountSessionId = new LoginTag(LoginTagId.AccountSessionId, TransferType.String);
                UserName = new LoginTag(LoginTagId.UserName, TransferType.String);
                UserPassword = new LoginTag(LoginTagId.UserPassword, TransferType.String);

                // Hartrate and the two connection notifications are Dictionary tags, each with its
                // own id.
                Hartrate = new LoginTag(LoginTagId.Hartrate, TransferType.Dictionary);
                ConnectionReplacedNotification = new LoginTag(LoginTagId.ConnectionReplacedNotification, TransferType.Dictionary);
                ConnectionDroppedNotification = new LoginTag(LoginTagId.ConnectionDroppedNotification, TransferType.Dictionary);

                NewRegistInfo = new LoginTag(LoginTagId.NewRegistInfo, TransferType.Dictionary);
                RegistInfo = new LoginTag(LoginTagId.RegistInfo, TransferType.Dictionary);
                // CreateTime is the only DateTime tag here. It is a separate object from
                // LiveVideoTags.CreateTime.
                CreateTime = new LoginTag(LoginTagId.CreateTime, TransferType.DateTime);
                LastName = new LoginTag(LoginTagId.LastName, TransferType.String);
                FirstName = new LoginTag(LoginTagId.FirstName, TransferType.String);
                Phone = new LoginTag(LoginTagId.Phone, TransferType.String);
                CertificationId = new LoginTag(LoginTagId.CertificationId, TransferType.String);

                // RegistStatus is Integer, while the result tag that carries it is Dictionary.
                NewRegistInfoResult = new LoginTag(LoginTagId.NewRegistInfoResult, TransferType.Dictionary);
                RegistStatus = new LoginTag(LoginTagId.RegistStatus, TransferType.Integer);

                AuthenticateAccount = new LoginTag(LoginTagId.AuthenticateAccount, TransferType.Dictionary);
                AuthenticateAccountResult = new LoginTag(LoginTagId.AuthenticateAccountResult, TransferType.Dictionary);

                Email = new LoginTag(LoginTagId.Email, TransferType.String);

                VisitorLoginRequest = new LoginTag(LoginTagId.VisitorLoginRequest, TransferType.Dictionary);

                // Assigned last, so a call that is interrupted partway leaves the flag false.
                _initialized = true;
            }
        }

        /// <summary>
        /// Each property is null before InitializeTags runs, and only this class can set it.
        /// </summary>
        public static MessageTag Login { get; private set; }
        public static MessageTag Logoff { get; private set; }
        public static MessageTag LoginResult { get; private set; }
        public static MessageTag LogoffResult { get; private set; }
        /// <summary>
        /// This LoginSource is built from LoginTagId and is a separate object from
        /// LiveVideoTags.LoginSource.
        /// </summary>
        public static MessageTag LoginSource { get; private set; }
        public static MessageTag LoginType { get; private set; }
        public static MessageTag LoginStatus { get; private set; }
        public static MessageTag LogoffStatus { get; private set; }

        public static MessageTag ForceLogin { get; private set; }
        public static MessageTag AccountId { get; private set; }
        public static MessageTag AccountSessionId { get; private set; }
        public static MessageTag UserName { get; private set; }
        public static MessageTag UserPassword { get; private set; }

        public static MessageTag Hartrate { get; private set; }
        public static MessageTag ConnectionReplacedNotification { get; private set; }
        public static MessageTag ConnectionDroppedNotification { get; private set; }

        public static MessageTag NewRegistInfo { get; private set; }
        public static MessageTag RegistInfo { get; private set; }
        public static MessageTag CreateTime { get; private set; }
        public static MessageTag LastName { get; private set; }
        public static MessageTag FirstName { get; private set; }
        public static MessageTag Phone { get; private set; }
        public static MessageTag CertificationId { get; private set; }

        public static MessageTag NewRegistInfoResult { get; private set; }
        public static MessageTag RegistStatus { get; private set; }

        public static MessageTag AuthenticateAccount { get; private set; }
        public static MessageTag AuthenticateAccountResult { get; private set; }

        public static MessageTag Email { get; private set; }

        public static MessageTag VisitorLoginRequest { get; private set; }
    }
}
