/*
 * Cover image sizes: original, small, or landscape.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// 封面图尺寸
    /// </summary>
    public enum CoverIamgeType
    {
        Original,
        Small,
        Landspape
    }
}
