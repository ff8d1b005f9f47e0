/*
 * A 2D or 3D visual, with explicit values 0 and 1.
 */
namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public enum AlsarenVisualType
    {
        V2D = 0,
        V3D = 1
    }
}
