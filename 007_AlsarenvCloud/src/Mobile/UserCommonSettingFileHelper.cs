/*
 * Keeps a per-user settings file in the platform's vCloud folder: it reads the file into sections,
 * rewrites it from sections, or removes it. A missing file reads as null, and each write replaces
 * the whole file.
 */
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Setting.ConfigHelper;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;

namespace Alsaren.vCloud.Mobile
{
    class UserCommonSettingFileHelper : IUserSettingHelper
    {
        private readonly string _userCommonSettingFilePath;
        public UserCommonSettingFileHelper(PlatformManager platformManager)
        {
            // The path is fixed when the helper is built, so all three methods act on the same
            // file.
            _userCommonSettingFilePath = Path.Combine(platformManager.VCloudFolder, "UserCommonSetting.conf");
        }

        public ISetting Read()
        {
            // Null means no user settings have been saved yet, not an empty set of sections.
            if (!File.Exists(_userCommonSettingFilePath))
                return null;

            using (var streamReader = new StreamReader(_userCommonSettingFilePath))
            {
                var settings = SerializableParameterStruct.AnalysisUserCommonSettingInfo(streamReader.ReadToEnd());
                return new SectionParameters() { Id = "UserCommonSetting.conf", Sections = settings };
            }
        }

        public void Write(ISetting param)
        {
            var sectionParameters = param as SectionParameters;
            // Any other ISetting implementation is ignored and nothing is written.
            if (sectionParameters == null)
                return;

            FormatSerializableParameter paramHelper = new FormatSerializableParameter();
            var txt = paramHelper.WriteSectionsFormat(sectionParameters.Sections);
            // Passing false truncates any existing file instead of appending. Encoding.UTF8 writes
            // a byte-order mark, which StreamReader in Read detects.
            using (StreamWriter writer = new StreamWriter(_userCommonSettingFilePath, false, Encoding.UTF8))
            {
                writer.Write(txt);
            }
        }

        public void Delete()
        {
            // With no file present, Delete does nothing.
            if (File.Exists(_userCommonSettingFilePath))
            {
                File.Delete(_userCommonSettingFilePath);
            }
        }
    }
}
