/*
 * Keeps the current account's cloud report templates in a ReportTemplates/Cloud folder under the
 * platform manager's account folder. One method downloads a template into that folder as
 * <Name>.json, and the other empties and removes the folder.
 */
using System.IO;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    public class DownLoadTemplateHelper
    {
        public static void DeleteTemplateFile()
        {
            string accountIdFolder = AppManager.Instance.GetManager<IPlatformManager>().AccountIdFolder;
            string path = Path.Combine(accountIdFolder, "ReportTemplates", "Cloud");
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    File.Delete(file);
                }
                // This delete is not recursive, so it throws if a subfolder is still inside the
                // folder.
                Directory.Delete(path);
            }
        }

        public static void DownLoadTemplateFile(TemplateInfo templateInfo)
        {
            string accountIdFolder = AppManager.Instance.GetManager<IPlatformManager>().AccountIdFolder;
            // This is the same folder that DeleteTemplateFile clears; a template named A is saved
            // as A.json.
            string filePath = Path.Combine(accountIdFolder, "ReportTemplates", "Cloud", templateInfo.Name + ".json");
            DownloadHelper.GetFile(templateInfo.Url, filePath, null, null, true);
        }
    }
}
