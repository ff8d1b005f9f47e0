/*
 * Filter choices: all entries, or breast or abdomen entries only.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public enum AIFilterType
    {
        All,
        Breast,
        Abdomen,
    }
}
