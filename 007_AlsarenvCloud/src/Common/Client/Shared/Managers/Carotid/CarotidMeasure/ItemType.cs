/*
 * Whether an item was clicked or is in the selected state.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
    public enum ItemType
    {
        Click,

        Selected
    }
}
