namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    /// <summary>
    /// FromPhone accepts phone or email as the info; FromEmail accepts email only.
    /// </summary>
    public enum RegistInfoCategory
    {
        /// <summary>
        /// 以手机验证的方式验证 Info可以是手机 可以是email
        /// </summary>
        FromPhone,

        /// <summary>
        /// 以Email验证的方式验证 Info只能是email
        /// </summary>
        FromEmail,
    }
}
