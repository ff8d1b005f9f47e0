/*
 * A request to join a group: ApplyInfoBase plus the target GroupId.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LocalApplyJoinGroupInfo : ApplyInfoBase
    {
        public string GroupId { get; set; }

        public LocalApplyJoinGroupInfo()
        {
        }
    }
}
