/*
 * Relative folder path constant used for display plugin storage.
 */
namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data
{
    public class DisplayPluginStorageConst
    {
        public const string DisplayPluginFolder = "Displayers/DisplayPlugin";
    }
}
