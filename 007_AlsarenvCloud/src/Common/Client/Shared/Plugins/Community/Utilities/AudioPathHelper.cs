/*
 * Builds a unique file path for recording audio in the current chat table, under the account's
 * ChatTable/Temp folder. The folder is created on demand.
 */
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities
{
    class AudioPathHelper
    {
        public static string GetAudioOutputPath(AudioType audioType)
        {
            var messageMgr = AppManager.Instance.GetManager<IMessageManager>();
            // With no current table there is nowhere to attach audio, so callers get an empty
            // string rather than a path.
            if (string.IsNullOrEmpty(messageMgr.CurrentTableId))
            {
                return string.Empty;
            }

            var pltMgr = AppManager.Instance.GetManager<IPlatformManager>();
            var chatTableFolder = Path.Combine(pltMgr.AccountIdFolder, "ChatTable", "Temp");
            if (!Directory.Exists(chatTableFolder))
            {
                Directory.CreateDirectory(chatTableFolder);
            }
            // A fresh id keeps each recording distinct. The enum member's name becomes the file
            // extension.
            return Path.Combine(chatTableFolder, $"{IdHelper.Generate<string>()}.{audioType}");
        }
    }
}
