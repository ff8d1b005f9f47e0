/*
 * The registration channel in use: mobile number or email.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Account
{
    public enum CurrentRegistCategory
    {
        Mobile,
        Email
    }
}
