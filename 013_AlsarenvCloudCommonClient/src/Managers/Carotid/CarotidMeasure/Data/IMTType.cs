/*
 * Post=1, Ant=2 and Both=3 (1+2); default(IMTType) is 0, which names no member.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data
{
    public enum IMTType
    {
        Post = 1,
        Ant = 2,
        Both = 3
    }
}
