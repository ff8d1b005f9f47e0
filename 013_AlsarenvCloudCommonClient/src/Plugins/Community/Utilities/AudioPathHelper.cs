/*
 * Builds a new, unique file path for a chat audio recording under the account folder's
 * ChatTable/Temp directory, creating that directory when it does not exist.
 */
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Utilities
{
    public class AudioPathHelper
    {
        public static string GetAudioOutputPath(AudioType audioType)
        {
            var messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // With no current chat table, the method returns an empty string and creates no
            // directory, so callers must check for that before writing.
            if (string.IsNullOrEmpty(messageManager.CurrentTableId))
            {
                return string.Empty;
            }

            var platFormManager = AppManager.Instance.GetManager<IPlatformManager>();
            var audioDirectory = Path.Combine(platFormManager.AccountIdFolder, "ChatTable", "Temp");
            if (!Directory.Exists(audioDirectory))
            {
                Directory.CreateDirectory(audioDirectory);
            }

            // The file name is a generated id with the AudioType value's name as its extension.
            return Path.Combine(audioDirectory, $"{IdHelper.Generate<string>()}.{audioType}");
        }
    }
}
