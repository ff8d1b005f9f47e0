/*
 * Loads the built-in settings from a text resource embedded in the same assembly as this class,
 * parses the text into sections, and returns them with the file name as the id.
 */
using System.IO;
using System.Reflection;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;

namespace Alsaren.vCloud.Mobile
{
    class SettingFileHelper : ISettingHelper
    {
        public ISetting Read()
        {
            var fileName = "Setting.conf";
            var assemblyName = this.GetType().Assembly.GetName().Name;
            // Manifest resource names join the assembly name, the folder and the file name with
            // dots, so an assembly named A would look up "A.Setting.Setting.conf".
            var linkPath = assemblyName + ".Setting." + @fileName;

            using (var fileStream = this.GetType().Assembly.GetManifestResourceStream(linkPath))
            {
                // The lookup returns null when no resource has that name, so a missing resource
                // becomes an exception here rather than a null setting.
                if (fileStream == null)
                {
                    throw new InvalidDataException("Can't get resource stream from resource");
                }

                using (var streamReader = new StreamReader(fileStream))
                {
                    var settingText = streamReader.ReadToEnd();
                    var settings = SerializableParameterStruct.AnalysisSettingInfo(settingText);
                    return new SectionParameters() {Id = fileName, Sections = settings};
                }
            }
        }
    }
}
