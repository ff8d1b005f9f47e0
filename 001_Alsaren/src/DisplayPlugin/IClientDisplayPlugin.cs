/*
 * Extends the display plugin contract with a CreateDisplayPanel overload that takes an AI
 * permission flag before the shared optional parameters.
 */
using DisplayPlugin.Common.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;


namespace DisplayPlugin
{
    public interface IClientDisplayPlugin : IDisplayPlugin
    {
        object CreateDisplayPanel(IPage iPage, bool hasAIPermission, System.Action<string> action = null, int aiIndex = -1, string examDataId = "", System.Collections.Generic.List<bool> Permission = null);

    }
}
