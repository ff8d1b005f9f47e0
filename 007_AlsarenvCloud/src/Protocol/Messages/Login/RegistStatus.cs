namespace Alsaren.vCloud.Protocol.Messages.Login
{
    /// <summary>
    /// Success states sit between failure states, so a numeric range check cannot separate
    /// outcomes.
    /// </summary>
    public enum RegistStatus
    {
        /// <summary>
        /// 账号名重复
        /// </summary>
        DuplicateAccountName,

        /// <summary>
        /// 电话重复
        /// </summary>
        DuplicatePhone,

        /// <summary>
        /// 账号可以使用
        /// </summary>
        AccountIsAvailable,

        /// <summary>
        /// 提交信息成功,等待验证
        /// </summary>
        SubmitSuccessAndWatingForAccept,

        /// <summary>
        /// 账号注册失败
        /// </summary>
        RegistAccountFailed,

        /// <summary>
        /// ConnectFail has no description; it is the last value, 5.
        /// </summary>
        ConnectFail
    }
}
