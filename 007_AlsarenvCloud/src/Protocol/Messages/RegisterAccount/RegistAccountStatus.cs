/*
 * One result code for each outcome of the account registration checks, grouped by field: phone,
 * email, account, password and verification code, then the overall outcome. No member sets a
 * value, so each one is its position counted from zero, and inserting or moving a member shifts
 * every later number.
 */
namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    public enum RegistAccountStatus
    {
        /// <summary>
        /// 电话号码为空
        /// </summary>
        PhoneNumberIsEmpty,

        /// <summary>
        /// 电话号码不可用
        /// </summary>
        PhoneNumberIsInvalid,

        PhoneNumberIsAvailable,

        /// <summary>
        /// 重复的Phone
        /// </summary>
        DuplicatePhoneNumber,

        /// <summary>
        /// 电子邮件为空
        /// </summary>
        EmailAddressIsEmpty,

        EmailAddressIsInvalid,

        EmailAddressIsAvailable,

        DuplicateEmailAddress,

        /// <summary>
        /// 账号为空
        /// </summary>
        AccountIsEmpty,

        AccountIsAvailable,

        AccountLengthExceedsLimit,

        AccountCountExceedsLimit,

        DuplicateAccount,

        PasswordIsEmpty,

        PasswordIsInvalid,

        ConfirmPasswordNotMatch,

        VerifyCodeIsInvalid,

        VerifyCodeIsAvailable,

        SendVerifyCodeFailed,

        SendVerifyCodeSuccess,

        SendEmailFailed,

        SendEmailSuccess,

        CheckVerifyCodeFailed,

        /// <summary>
        /// 提交的信息可用
        /// </summary>
        RegistInfoIsAvailabe,

        ConnectFail,

        UnKnown,

        RegistFail,

        /// <summary>
        /// RegistSuccessful is 27, and the members after it continue at 28 and up.
        /// </summary>
        RegistSuccessful,
        // Values the newer client code names.
        CheckOk,
        CommunicationFailed,
        PasswordFormatError,
        PasswordInvalid,
        /// <summary>
        /// PasswordNotSame (32) is a separate value from ConfirmPasswordNotMatch (15).
        /// </summary>
        PasswordNotSame,
        /// <summary>
        /// RegisterSuccess is 33 and distinct from RegistSuccessful (27), so a comparison against
        /// one never matches the other.
        /// </summary>
        RegisterSuccess,
        SendOk,
        UserNameInvalid,
        UserNameTooLong,
    }
}
