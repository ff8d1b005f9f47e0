/*
 * Holds a relative folder path constant, written with forward slashes, for display plugin files.
 */
namespace DisplayPlugin.Managers.Interfaces.Data
{
    public class DisplayPluginStorageConst
    {
        /// <summary>
        /// Displayers代表所有的Displayer都在這個專案下
        /// DisplayPlugin代表是DisplayPlugin這個module，裡面的檔案在DisplayPlugin這個專案下
        /// </summary>
        public const string DisplayPluginFolder = "Displayers/DisplayPlugin";
    }
}
