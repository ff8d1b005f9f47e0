/*
 * Reads, writes and deletes three named settings models, choosing the case by the
 * SectionParameters Id for writes and deletes and by the key for reads. Only "UserSetting.conf" is
 * handled here as a file: its sections are formatted to text and written under the account folder,
 * then read back by parsing the whole file. "Setting.conf" can only be read, through the platform
 * manager's SettingHelper, while "UserCommonSetting.conf" is read, written and deleted through
 * UserCommonSettingHelper. OnInitialize must run before any of this, since it builds the user
 * setting file path from the account folder.
 */
#region 命名空間
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Setting.ConfigHelper;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
#endregion


namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 設定檔Storage
    /// </summary>
    internal class SettingStorage : StorageBase
    {
        #region Constants
        /// <summary>
        /// Full path of UserSetting.conf inside the account folder; null until OnInitialize runs.
        /// </summary>
        private string _userSettingFilePath;
        private IPlatformManager _platformManager;
        #endregion

        #region Properties
        protected override bool IsOnCloudStorage => false;

        public override string GetRootPath => string.Empty;
        #endregion

        public SettingStorage()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        #region Methods

        protected override void OnInitialize()
        {
            _userSettingFilePath = Path.Combine(_platformManager.AccountIdFolder, "UserSetting.conf");
        }

        /// <summary>
        /// Stores the specified model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            // Anything other than SectionParameters is ignored without error.
            if (!(model is SectionParameters parameters))
            {
                return;
            }

            switch (parameters.Id)
            {
                // Setting.conf is never written from here; Get only reads it.
                case ("Setting.conf"):
                    return;
                case ("UserSetting.conf"):
                    var info = new FormatSerializableParameter().WriteSectionsFormat(parameters.Sections);
                    // Passing false as the append flag truncates the file, so each store replaces
                    // the whole previous content with the newly formatted sections.
                    using (var sw = new StreamWriter(_userSettingFilePath, false, Encoding.UTF8))
                    {
                        sw.Write(info);
                    }
                    return;
                case ("UserCommonSetting.conf"):
                    _platformManager.UserCommonSettingHelper.Write(parameters);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Deletes object with the specified id.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id">The identifier.</param>
        public override void Delete<T>(string id)
        {
        }

        /// <summary>
        /// Deletes the specified model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model">The model.</param>
        public override void Delete<T>(T model)
        {
            // Setting.conf falls to the default case, so it is never deleted here, and a user
            // setting file that does not exist is not an error.
            if (!(model is SectionParameters parameters))
            {
                return;
            }

            switch (parameters.Id)
            {
                case ("UserSetting.conf"):
                    if (File.Exists(_userSettingFilePath))
                    {
                        File.Delete(_userSettingFilePath);
                    }
                    return;
                case ("UserCommonSetting.conf"):
                    _platformManager.UserCommonSettingHelper.Delete();
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Gets object by the specified key.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <returns>
        /// model
        /// </returns>
        public override T Get<T>(string key)
        {
            // The check is for T exactly, so a subtype or base type of SectionParameters also gets
            // default(T).
            if(typeof(T) != typeof(SectionParameters))
            {
                return default(T);
            }
            switch (key)
            {
                case ("Setting.conf"):
                    object setting = _platformManager.SettingHelper.Read();
                    // The "as" cast yields null when the helper's result is not a T.
                    return setting as T;
                case ("UserSetting.conf"):
                    if (File.Exists(_userSettingFilePath))
                    {
                        using (var sr = new StreamReader(_userSettingFilePath))
                        {
                            var userSettings = SerializableParameterStruct.AnalysisUserSettingInfo(sr.ReadToEnd());
                            object model = new SectionParameters { Id = "UserSetting.conf", Sections = userSettings };
                            return model as T;
                        }
                    }
                    // A missing user setting file breaks out of the switch to the final
                    // default(T), which is null because T is a class.
                    break;
                case ("UserCommonSetting.conf"):
                    object commonSetting = _platformManager.UserCommonSettingHelper.Read();
                    return commonSetting as T;
                default:
                    return default(T);
            }

            return default(T);
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// models
        /// </returns>
        public override IEnumerable<T> GetAll<T>()
        {
            // Whatever T is, the empty key reaches default(T) in Get, so the returned list always
            // holds exactly one element, and that element is null.
            T item = Get<T>(string.Empty);
            return new List<T>() { item };
        }

        #endregion
    }
}
