/*
 * Whether a button adds or deletes; Add is the zero default.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Models
{
    public enum ButtonTypeEnum
    {
        Add,
        Delete
    }
}
