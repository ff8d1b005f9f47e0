namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// Codes mix validation, verification, mail and reset results in one list, so callers must
    /// match exact members rather than ranges.
    /// </summary>
    public enum RecoverPasswordStatus
    {
        /// <summary>
        /// 用户不存在
        /// </summary>
        UserNotExist,

        /// <summary>
        /// 重置密码成功
        /// </summary>
        RecoverPasswordSuccessful,

        /// <summary>
        /// 重置密码失败
        /// </summary>
        RecoverPasswordFail,

        /// <summary>
        /// 连接服务器失败
        /// </summary>
        ConnectFail,

        /// <summary>
        /// 未知错误
        /// </summary>
        UnKnown,

        /// <summary>
        /// 发送验证码失败
        /// </summary>
        SendVerifyCodeFailed,

        /// <summary>
        /// 发送验证码成功
        /// </summary>
        SendVerifyCodeSuccess,

        /// <summary>
        /// 验证码不正确
        /// </summary>
        VerifyCodeIsInvalid,

        /// <summary>
        /// 验证码正确
        /// </summary>
        VerifyCodeIsAvailable,

        /// <summary>
        /// 邮件发送失败
        /// </summary>
        SendEmailFailed,

        /// <summary>
        /// 发送邮件成功
        /// </summary>
        SendEmailSuccess,

        /// <summary>
        /// 手机号码未被注册
        /// </summary>
        PhoneNotRegistUser,

        /// <summary>
        /// 邮箱未被注册
        /// </summary>
        EmailNotRegistUser,

        /// <summary>
        /// 密码为空
        /// </summary>
        PasswordIsEmpty,

        /// <summary>
        /// 确认密码
        /// </summary>
        ConfirmPasswordNotMatch,

        /// <summary>
        /// 密码不合格
        /// </summary>
        PasswordIsInvalid,

        /// <summary>
        /// The members from here to EmailAddressIsInvalid have no description; their meaning comes
        /// only from their names.
        /// </summary>
        Available,

        PhoneNumberIsEmpty,

        PhoneNumberIsInvalid,

        EmailAddressIsEmpty,

        EmailAddressIsInvalid,

        /// <summary>
        /// 展示默认的密码
        /// </summary>
        ChangePasswordToDefaultOne,
        // Values the newer client code names.
        CommunicationFailed,
        ConfirmPasswordIsInvalid,
        EmailAddressIsRequired,
        EmailAddressIsValid,
        Fail,
        Failed,
        IncorrectEmailFormat,
        IncorrectPhoneNumber,
        PasswordIsRequired,
        PhoneNumberIsRequired,
        ServerError,
        VerifyCodeIsRequired,
        // The newer client's name of a reset password; last, so the members above keep their values.
        Success = RecoverPasswordSuccessful,
    }
}
