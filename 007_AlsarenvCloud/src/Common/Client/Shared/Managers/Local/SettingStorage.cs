/*
 * Routes settings held as SectionParameters to one of three configuration sources, chosen by Id or
 * key: Setting.conf, UserSetting.conf and UserCommonSetting.conf. UserSetting.conf is a file in
 * the account folder that this class formats and parses itself; the other two are delegated to
 * helpers on the platform manager. Setting.conf is only ever read here, and unrecognized ids are
 * ignored. OnInitialize sets the user file path, so it must run before any call touches
 * UserSetting.conf.
 */
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Setting.Shared.ConfigHelper;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class SettingStorage : StorageBase
    {
        private string _userSettingFilePath;
        private IPlatformManager _platformManager;

        public SettingStorage()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        protected override void OnInitialize()
        {
            _userSettingFilePath = Path.Combine(_platformManager.AccountIdFolder, "UserSetting.conf");
        }

        public override void Store<T>(T model)
        {
            if (!(model is SectionParameters sectionParameters))
                return;

            switch (sectionParameters.Id)
            {
                case "Setting.conf":
                    // Storing Setting.conf does nothing; it can only be read, through Get.
                    return;
                case "UserSetting.conf":
                    var parameter = new FormatSerializableParameter();
                    var content = parameter.WriteSectionsFormat(sectionParameters.Sections);
                    // Because append is false, the whole file is overwritten with the formatted
                    // sections, encoded as UTF-8.
                    using (StreamWriter streamWriter =
                        new StreamWriter(_userSettingFilePath, false, System.Text.Encoding.UTF8))
                    {
                        streamWriter.Write(content);
                    }

                    break;
                case "UserCommonSetting.conf":
                    // The common settings go through the platform manager's helper rather than to
                    // a path this class owns.
                    _platformManager.UserCommonSettingHelper.Write(sectionParameters);
                    break;
            }
        }

        /// <summary>
        /// Deleting by id does nothing. Removal works only through Delete(T model) with a
        /// SectionParameters.
        /// </summary>
        public override void Delete<T>(string id)
        {
        }

        public override void Delete<T>(T model)
        {
            if (!(model is SectionParameters sectionParameters))
                return;

            switch (sectionParameters.Id)
            {
                case "UserCommonSetting.conf":
                    _platformManager.UserCommonSettingHelper.Delete();
                    break;
                case "UserSetting.conf":
                    // A missing user file is not an error; the delete is simply skipped.
                    if (File.Exists(_userSettingFilePath))
                    {
                        File.Delete(_userSettingFilePath);
                    }

                    break;
            }
        }

        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(SectionParameters))
            {
                switch (key)
                {
                    case "Setting.conf":
                        return _platformManager.SettingHelper.Read() as T;
                    case "UserSetting.conf":
                    {
                        // A missing user file falls through the break to the final return, so
                        // callers get null rather than empty sections.
                        if (File.Exists(_userSettingFilePath))
                        {
                            using (StreamReader tr = new StreamReader(_userSettingFilePath))
                            {
                                var sections = SerializableParameterStruct
                                    .AnalysisUserSettingInfo(tr.ReadToEnd());
                                // The Id is set to the key, so the result can be passed back to
                                // Store or Delete and reach the same file.
                                return new SectionParameters()
                                {
                                    Id = "UserSetting.conf",
                                    Sections = sections
                                } as T;
                            }
                        }

                        break;
                    }
                    case "UserCommonSetting.conf":
                        return _platformManager.UserCommonSettingHelper.Read() as T;
                }
            }

            return default(T);
        }

        public override IEnumerable<T> GetAll<T>()
        {
            // An empty key matches no case in Get, so this returns a list holding one default
            // (null) element.
            var sections = Get<T>(string.Empty);
            return new List<T>() { sections };
        }
    }
}
