/*
 * Both equals Post | Ant, that is 1 | 2 = 3.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data
{
    public enum IMTType
    {
        Post = 1,
        Ant = 2,
        Both = 3
    }
}
