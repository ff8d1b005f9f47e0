/*
 * Distinguishes the two clip categories, Flank and Soleplate, in carotid data.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid
{
    public enum ClipCategory
    {
        Flank,
        Soleplate
    }
}
