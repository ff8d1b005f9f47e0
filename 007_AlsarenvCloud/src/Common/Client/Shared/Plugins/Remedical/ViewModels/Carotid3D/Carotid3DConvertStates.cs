/*
 * The two conversion states; Converting is the zero default value.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Carotid3D
{
    public enum Carotid3DConvertStates
    {
        Converting,

        Converted
    }
}
