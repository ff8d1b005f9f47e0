/*
 * Two verification code categories: Register is 0, RecoverPassword is 1.
 */
namespace Alsaren.vCloud.Protocol.Messages.RegisterAccount
{
    public enum VerifyCodeCategory
    {
        Register,

        RecoverPassword,
    }
}
