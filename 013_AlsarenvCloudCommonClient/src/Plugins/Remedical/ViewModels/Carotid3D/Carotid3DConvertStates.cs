/*
 * The two states of a carotid 3D conversion: converting or converted.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Carotid3D
{
    public enum Carotid3DConvertStates
    {
        Converting,
        Converted,
    }
}
