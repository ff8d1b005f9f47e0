/*
 * Chooses between an original cover image and a small one.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal
{
    public enum CoverIamgeType
    {
        Original,

        Small
    }
}
