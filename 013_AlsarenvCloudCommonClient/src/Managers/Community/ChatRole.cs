/*
 * Chat participant role: Initiator (0, the default) or Recipient (1).
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public  enum ChatRole
    {
        Initiator,
        Recipient
    }
}
