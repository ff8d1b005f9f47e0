/*
 * Two item interaction kinds: Click (0, the default) and Selected (1).
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public enum ItemType
    {
        Click,
        Selected

    }

}
