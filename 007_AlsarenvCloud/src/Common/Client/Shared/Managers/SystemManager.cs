/*
 * Keeps the client's settings as one name-keyed set of parameter objects: it loads the shared
 * defaults from "Setting.conf", lays the per-machine "UserCommonSetting.conf" and the per-account
 * "UserSetting.conf" over them, and writes changed values back to those same files. The
 * constructor order matters: defaults load first, then the message pool is set up and the server
 * configuration is built from the "Server" parameter, then the system language is defaulted, then
 * stored common settings override it, and then language resources are loaded. On a first run, when
 * no common file exists, the server is chosen from account profiles or the culture, and a cloud
 * build may also ask an HTTP endpoint for a login server. Saving turns list-like and range
 * parameters into single-value ones and re-sections them before storing them through the local
 * data manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    public class SystemManager : ClientManager, ISystemManager, ILoadDataBeforeShowMainPageManager
    {
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Every parameter, keyed by its name; nearly every load, merge, lookup and save in this
        /// class reads or changes this dictionary.
        /// </summary>
        private readonly Dictionary<string, IParameter> _parameters;

        public IReadOnlyList<IParameter> Parameters
        {
            get
            {
                // Returns a new list on each call, so callers get a snapshot; later adds or
                // replacements in the dictionary do not show up in it.
                return _parameters.Values.ToList();
            }
        }
        private Dictionary<string, string> _defaultServer;

        private string _accountId;

        private readonly string _version;

        public string ServerAddress
        {
            get
            {
                return this.ServerConfig.ServerAddress;
            }
        }

        public int Port
        {
            get
            {
                return this.ServerConfig.Port;
            }
        }

        public ServerAddressConfig ServerConfig { get; }
        public event EventHandler AccountSettingLoaded;

        public SystemManager() : base()
        {
            _parameters = new Dictionary<string, IParameter>();
            // Other managers must already be registered with AppManager, since every load and
            // store goes through this one.
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // LoadSetting must run first: the message pool settings and the "Server" cast below
            // both read parameters it fills in.
            this.LoadSetting();
            this.InitializeMessagePoolConfig();

            // The indexer throws KeyNotFoundException if "Setting.conf" gave no "Server" entry,
            // and the cast throws if it is not an EnumStringParameter, so construction depends on
            // both.
            var serverParameter = (EnumStringParameter)this._parameters["Server"];
            // ServerConfig must exist before LoadUserCommonSetting, because on a first run
            // LoadProfileConfigs looks up its ServerUrls.
            this.ServerConfig = new ServerAddressConfig(serverParameter, this);
            // The default language is set before stored common settings are applied, so a
            // "Language" saved in "UserCommonSetting.conf" overrides it.
            this.InitializeSystemLanguage();
            LoadUserCommonSetting();

            // The lookup is repeated because ChangeParameterValue replaces the "Server" entry with
            // a new object from the stored file instead of updating it in place, so the instance
            // read earlier may be stale.
            var serverParameter1 = (EnumStringParameter)this._parameters["Server"];
            ServerConfig.Update(serverParameter1);

            this.InitializeLanguage();

            // The return value is ignored here; any replacement of the login server is saved
            // inside the call.
            this.IsReplaceLoginServer();
        }

        /// <summary>
        /// True only while no "UserCommonSetting.conf" was found at load time;
        /// SaveUserCommonSetting always clears it, so the login server lookup happens at most until
        /// the first save.
        /// </summary>
        private bool _needReplaceLoginServer;

        public bool IsReplaceLoginServer()
        {
            // Both conditions must hold: a first run (no stored common settings) and a cloud
            // build.
            if (this._needReplaceLoginServer && AppManager.Instance.GetManager<IClientConfigurationManager>().IsCloudVersion)
            {
                // This call can block the caller for up to five seconds while the HTTP request
                // runs.
                string address = GetLoginServerAddress();
                if (!string.IsNullOrEmpty(address))
                {
                    AddServerResult result = ServerConfig.AddServerAddress(address.Trim());
                    // An address that is already in the list counts as success too, so the default
                    // server can be switched to an entry that already exists.
                    if (result == AddServerResult.Exist || result == AddServerResult.Success)
                    {
                        // The lookup compares against the trimmed address, the same form that was
                        // added, so FirstOrDefault finds the entry that was just added or already
                        // existed.
                        ServerConfig.DedaultServerUrl = this.ServerConfig.ServerUrls.FirstOrDefault(x => x.ServerAddress == address.Trim());
                        this.SaveUserCommonSetting();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取登录服务器SuperView 的地址和端口
        /// </summary>
        /// <returns></returns>
        private string GetLoginServerAddress()
        {
            // Written by the worker thread and read after Join; it stays empty whenever a
            // parameter is missing, the request fails or the wait times out.
            string serverAddress = string.Empty;
            Thread httpThread = new Thread(() =>
            {
                // The request runs on its own thread so the caller can cap the wait with Join
                // instead of depending on WebClient's own timeout.
                using (WebClient webClient = new WebClient())
                {
                    try
                    {
                        StringParameter addressParameter = GetParameter<StringParameter>("HttpServerAddress");
                        if (addressParameter == null)
                        {
                            Logger.WriteLineWarn("get local config for HttpServerAddress failed");
                            // Returning from the lambda ends the thread early, so Join returns at
                            // once and the method yields an empty string.
                            return;
                        }

                        StringParameter userParameter = GetParameter<StringParameter>("HttpClientUser");
                        if (userParameter == null)
                        {
                            Logger.WriteLineWarn("get local config for HttpClientUser failed");
                            return;
                        }

                        string password = "{PASSWORD_PLACEHOLDER}";
                        webClient.Headers.Add(HttpRequestHeader.Cookie, "username=" + userParameter.Value);
                        webClient.Headers.Add(HttpRequestHeader.Cookie, "password=" + password);

                        DateTime startTime = DateTime.Now;
                        string responseString = webClient.DownloadString(new Uri("http://" + addressParameter.Value));
                        serverAddress = responseString;
                        double diff = (DateTime.Now - startTime).TotalMilliseconds;
                        Logger.WriteLineInfo($"login server address :{serverAddress},ElapsedTime:{diff} ms");
                    }
                    catch (Exception)
                    {
                        // Every exception ends here, not only timeouts, so a DNS or HTTP error is
                        // also logged as a time out.
                        Logger.WriteLineWarn("Get login server address time out");
                    }
                }
            });

            httpThread.Start();
            // Waits at most 5000 ms; false means the thread is still running.
            var success = httpThread.Join(5000);
            if (!success)
            {
                try
                {
                    // If Abort is not supported or fails, the exception is caught and only a
                    // warning is logged; the caller still gets whatever serverAddress holds at
                    // that moment.
                    httpThread.Abort();
                    Logger.WriteLineWarn("Get login server address thread abort");
                }
                catch (Exception)
                {
                    Logger.WriteLineWarn("Get login server address time out");
                }
            }
            return serverAddress;
        }

        private void SetAutoServerByCultureInfo()
        {
            // This assumes the "Server" parameter exists; a null result would throw at the Source
            // indexing below.
            EnumStringParameter serverParameter = this.GetParameter<EnumStringParameter>("Server");

            LanguageEnum language = TranslateHelper.IsChineseCultureInfo();
            string serverAddress = string.Empty;
            // Source positions are fixed by culture: Chinese takes entry 0, Romania takes entry 2,
            // and every other language takes entry 1, so the list needs at least three entries for
            // the Romania case.
            switch (language)
            {
                case LanguageEnum.Chinese:
                    serverAddress = serverParameter.Source[0];
                    break;

                case LanguageEnum.Romania:
                    serverAddress = serverParameter.Source[2];
                    break;

                default:
                    serverAddress = serverParameter.Source[1];
                    break;
            }

            // The choice is passed as a StringParameter with the same section and name, so
            // ChangeParameterValue changes only the selected value and leaves the source list as
            // it is.
            var serverParameter1 = new StringParameter()
            {
                Section = serverParameter.Section,
                Name = serverParameter.Name,
                Value = serverAddress
            };
            serverParameter.ChangeParameterValue(serverParameter1);
        }

        /// <summary>
        /// 第一次登陆默认设置
        /// </summary>
        private void InitializeSystemLanguage()
        {
            // The "as" cast means a Language parameter of any other type is quietly skipped.
            var parameter = this.GetParameter<IParameter>("Language") as EnumStringParameter;
            if (parameter != null)
            {
                parameter.Value = TranslateHelper.GetDefaultSystemLanguage();
                // ChangeInitialValue is called right after the assignment, on the same parameter
                // that now holds the system default.
                parameter.ChangeInitialValue();
            }
        }

        private void UpdateVersionParameter()
        {
            // Both save methods call this first, so every stored file carries the running
            // assembly's version; AnalyseCommonSetting treats a stored file without
            // "VersionNumber" as old-format.
            var parameter = this.GetParameter<StringParameter>("VersionNumber");
            if (parameter == null)
            {
                return;
            }
            else if (parameter.Value != _version)
            {
                parameter.Value = _version;
            }
        }

        private void InitializeLanguage()
        {
            string assemblyName = GetType().Assembly.GetName().Name;
            foreach (string language in TranslateHelper.SupportedLanguages)
            {
                // Resource names take the form "{assembly}.Common.Languages.{language}.json"; for
                // assembly "X" and language "L" the lookup is "X.Common.Languages.L.json".
                string specifiedLanguageFileName = string.Format("{0}.Common.Languages.{1}.json", assemblyName, language);
                using (Stream imageStream = GetType().Assembly.GetManifestResourceStream(specifiedLanguageFileName))
                {
                    // A supported language with no embedded resource is skipped without any log
                    // entry.
                    if (imageStream != null)
                    {
                        StreamReader reader = new StreamReader(imageStream);
                        string input = reader.ReadToEnd();
                        TranslateHelper.AddLanguageResource(language, input);
                    }
                }
            }

            // GetValue returns null here when "Language" is missing or not a known parameter type,
            // and then the current language stays as it was.
            var userLanguage = this.GetValue<string>("Language");
            if (userLanguage != null)
                TranslateHelper.CurrentLanguage = userLanguage;
        }

        public void LoadDataBeforeShowMainPage()
        {
            Logger.WriteLineInfo("Begin SystemManager OnLogin ");

            // Called after login: per-account settings come from "UserSetting.conf" and are laid
            // over the machine-wide values already loaded.
            var sessions = _localDataManager.Get<SectionParameters>("UserSetting.conf");
            if (sessions != null && sessions.Sections.Any())
            {
                var paras = new ConvertSerislizableParameterToParameterClient().GetAllSectionParameters(sessions.Sections);

                // Known names are updated in place, unknown ones are added, and "Server" is
                // replaced outright (see ChangeParameterValue).
                ChangeParameterValue(paras);
            }

            // Raised even when no user file exists, so subscribers always get the event after this
            // method runs.
            OnAccountSettingLoaded();
            Logger.WriteLineInfo("End SystemManager OnLogin ");
        }

        public void ResetSystemSetting()
        {
            // Clearing first means no per-account value from "UserSetting.conf" survives; only
            // "Setting.conf" and "UserCommonSetting.conf" are applied again. The message pool,
            // language resources and ServerConfig are not set up again here.
            this._parameters.Clear();
            this.LoadSetting();
            this.LoadUserCommonSetting();
        }

        private void InitializeMessagePoolConfig()
        {
            try
            {
                ClientMessagePoolConfig poolConfig = new ClientMessagePoolConfig();

                BoolParameter isCachedParameter = this.GetParameter<BoolParameter>("IsCached");
                if (isCachedParameter != null)
                {
                    // Each setting is applied only when its parameter exists; otherwise poolConfig
                    // keeps its own default.
                    poolConfig.SetEnabled(isCachedParameter.Value);
                }

                IntParameter maximumMessageOfEachTypeParameter = this.GetParameter<IntParameter>("MaximumMessageOfEachType");
                if (maximumMessageOfEachTypeParameter != null)
                {
                    poolConfig.SetMaximumMessageOfEachType(maximumMessageOfEachTypeParameter.Value);
                }

                EnumStringParameter customSpecialTypeParameter = this.GetParameter<EnumStringParameter>("MaximumMessagesOfSpecialType");
                if (customSpecialTypeParameter != null)
                {
                    // This reads the Source list, not the selected Value: each entry has the form
                    // "type:count", so "A:50" calls AddCustomMessageCount("A", 50).
                    IList<string> customSpecialTypes = customSpecialTypeParameter.Source;
                    foreach (string customType in customSpecialTypes)
                    {
                        string[] parts = customType.Split(':');
                        // Entries that do not split into exactly two parts are skipped; a count
                        // that is not numeric throws and lands in the outer catch, which also
                        // skips MessagePool.Initialize.
                        if (parts.Length == 2)
                        {
                            string type = parts[0];
                            int count = Convert.ToInt32(parts[1]);
                            poolConfig.AddCustomMessageCount(type, count);
                        }
                    }
                }

                MessagePool.Initialize(poolConfig);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Initialize message pool config failed :{0}", ex));
            }
        }

        private void ChangeParameterValue(Dictionary<string, IParameter> paras)
        {
            foreach (var keyValue in paras)
            {
                if (keyValue.Key == "Server")
                {
                    // "Server" is always put back in the "ConnectInfo" section, which undoes the
                    // "UserCommonSetting" section that SaveUserCommonSetting gives it when saving.
                    keyValue.Value.Section = "ConnectInfo";
                    // A replacement, not an in-place update: anything holding the previous
                    // "Server" object no longer sees changes made through this dictionary.
                    _parameters[keyValue.Key] = keyValue.Value;
                }
                else if (_parameters.Keys.Contains(keyValue.Key))
                {
                    // Other known names keep their existing object and take only the incoming
                    // value, so references held elsewhere stay current.
                    this._parameters[keyValue.Key].ChangeParameterValue(keyValue.Value);
                }
                else
                {
                    _parameters.Add(keyValue.Key, keyValue.Value);
                }
            }
        }

        /// <summary>
        /// 获取该名称对应的配置
        /// </summary>
        /// <param name="name">配置在数据库中对应存储的名称</param>
        /// <returns></returns>
        public T GetParameter<T>(string name) where T : class, IParameter
        {
            T parameter = null;
            try
            {
                // Returns null when the name is missing; a stored parameter of the wrong type
                // makes the cast throw, which is logged, and null is returned as well.
                if (_parameters.ContainsKey(name))
                {
                    parameter = (T)_parameters[name];
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Failed to get parameter {0}. type:{1}.ex:{2}", name, typeof(T), ex));
            }

            return parameter;
        }

        /// <summary>
        /// 获取该名称对应的配置的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">配置在数据库中对应存储的名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public T GetValue<T>(string name, T defaultValue = default(T))
        {
            T value = defaultValue;

            IParameter parameter = GetParameter<IParameter>(name);
            // The type check is exact, so subclasses of the listed parameter types fall to the
            // final branch and return defaultValue; a missing name gives a null type and also
            // returns defaultValue.
            Type parameterType = parameter?.GetType();
            if (parameterType == typeof(StringParameter))
            {
                StringParameter stringParameter = (StringParameter)parameter;
                // Conversion goes through ConvertValue, so an IntParameter holding 8 read as
                // string gives "8", while a value that cannot be converted throws
                // ArgumentException instead of returning defaultValue.
                return this.ConvertValue<T>(stringParameter.Value);
            }
            else if (parameterType == typeof(IntParameter))
            {
                IntParameter intParameter = (IntParameter)parameter;
                return this.ConvertValue<T>(intParameter.Value);
            }
            else if (parameterType == typeof(LongParameter))
            {
                LongParameter longParameter = (LongParameter)parameter;
                return this.ConvertValue<T>(longParameter.Value);
            }
            else if (parameterType == typeof(EnumStringParameter))
            {
                EnumStringParameter enumStringParameter = (EnumStringParameter)parameter;
                return this.ConvertValue<T>(enumStringParameter.Value);
            }
            else if (parameterType == typeof(RangeIntParameter))
            {
                RangeIntParameter rangeIntParameter = (RangeIntParameter)parameter;
                return this.ConvertValue<T>(rangeIntParameter.Value);
            }
            else if (parameterType == typeof(RangeLongParameter))
            {
                RangeLongParameter rangeLongParameter = (RangeLongParameter)parameter;
                return this.ConvertValue<T>(rangeLongParameter.Value);
            }
            else if (parameterType == typeof(BoolParameter))
            {
                BoolParameter boolParameter = (BoolParameter)parameter;
                return this.ConvertValue<T>(boolParameter.Value);
            }
            else if (parameterType == typeof(EnumStorageDiskParametrer) || parameterType == typeof(EnumReportStorageParameter))
            {
                // Storage parameters pass the whole parameter object to Convert.ChangeType rather
                // than a Value, so T must be that parameter type or one it converts to.
                return this.ConvertValue<T>(parameter);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// 保存用户的设置到本地
        /// </summary>
        public void SaveUserSetting()
        {
            // Only changed parameters are saved; the language, storage disks and the device and
            // common-setting sections are left out because SaveUserCommonSetting stores them in
            // the common file.
            this.UpdateVersionParameter();
            List<IParameter> userSettings = _parameters.Values.Where(m => m.IsChanged && m.Name != "Language" && m.Name != "StorageDisks" && m.Section != "DeviceInfo" && m.Section != "SystemDeviceInfo" && m.Section != "UserCommonSetting").ToList();
            if (!userSettings.Any())
            {
                // With nothing changed, the per-account file is deleted, so a later
                // LoadDataBeforeShowMainPage finds no overrides to apply.
                this._localDataManager.Delete<SectionParameters>(new SectionParameters { Id = "UserSetting.conf" });
                return;
            }

            Dictionary<string, IParameter> newParameters = new Dictionary<string, IParameter>();
            ConvertToSingalValueParameter(userSettings, newParameters);

            // ChangeSectionName sets Section to "UserSetting" on these objects; parameters that
            // ConvertToSingalValueParameter passes through unchanged are the live objects in
            // _parameters, so their Section changes too.
            List<ISerializableParameterSection> sections = new ConvertParameterToSerislizableParameterClient().ChangeToSectionParameters(this.ChangeSectionName(newParameters, "UserSetting.conf").Values.ToList());

            SectionParameters userSettingInfo = new SectionParameters
            {
                Id = "UserSetting.conf",
                Sections = sections
            };

            _localDataManager.Store<SectionParameters>(userSettingInfo);
        }

        private void ConvertToSingalValueParameter(List<IParameter> oldParameters, Dictionary<string, IParameter> newParameters)
        {
            foreach (IParameter oldParameter in oldParameters)
            {
                IParameter parameter = null;

                // Cases are tried in order and the first match wins; parameters of any other type
                // get no conversion and are dropped.
                switch (oldParameter)
                {
                    case IParameterBase _:
                    case EnumReportStorageParameter _:
                    case EnumStorageDiskParametrer _:
                        parameter = oldParameter;
                        break;

                    // Only the selected Value is kept, so the enum's Source list is not saved; the
                    // range cases below likewise keep only the value without its bounds.
                    case EnumStringParameter enumStringParameter:
                        parameter = new StringParameter()
                        {
                            Section = enumStringParameter.Section,
                            Name = enumStringParameter.Name,
                            Value = enumStringParameter.Value
                        };
                        break;

                    case RangeIntParameter rangeIntParameter:
                        parameter = new IntParameter()
                        {
                            Section = rangeIntParameter.Section,
                            Name = rangeIntParameter.Name,
                            Value = rangeIntParameter.Value
                        };
                        break;

                    case RangeLongParameter rangeLongParameter:
                        parameter = new LongParameter()
                        {
                            Section = rangeLongParameter.Section,
                            Name = rangeLongParameter.Name,
                            Value = rangeLongParameter.Value
                        };
                        break;
                }

                if (parameter == null)
                {
                    continue;
                }

                // A name already in the target dictionary is not overwritten, which lets
                // SaveUserCommonSetting's explicit entries take priority over the later bulk pass.
                if (!newParameters.Keys.Contains(parameter.Name))
                {
                    newParameters.Add(parameter.Name, parameter);
                }
            }
        }

        /// <summary>
        /// 保存用户的共用设置到本地
        /// </summary>
        public void SaveUserCommonSetting()
        {
            this.UpdateVersionParameter();

            var languageParameter = this.GetParameter<EnumStringParameter>("Language");
            var storageParameter = this.GetParameter<EnumStorageDiskParametrer>("StorageDisks");
            var serverParameter = this.GetParameter<EnumStringParameter>("Server");
            var userCommon = new Dictionary<string, IParameter>();

            // Language and storage disks are written only when marked changed, so a system-default
            // language set at startup is not saved until the user changes it.
            if (languageParameter != null && IsLanguageChanged(languageParameter))
            {
                var newLanguageParameter = new StringParameter
                {
                    Name = languageParameter.Name,
                    Section = languageParameter.Section,
                    Value = languageParameter.Value
                };
                // Saved as a plain StringParameter copy, so the stored file holds only the chosen
                // language without its option list.
                userCommon.Add("Language", newLanguageParameter);
            }

            if (storageParameter != null && storageParameter.StorageDiskInfos.Count > 0 && IsStorageDiskChanged(storageParameter))
            {
                userCommon.Add("StorageDisks", storageParameter);
            }

            if (serverParameter != null)
            {
                // The "Server" parameter is always saved whole, with its Source list, since
                // ChangeParameterValue restores it as an EnumStringParameter.
                userCommon.Add("Server", serverParameter);

                List<string> serverSource = serverParameter.Source.ToList();
                foreach (string sourc in serverSource)
                {
                    // Each Source entry is the name of a StringParameter that holds that server's
                    // address, so every listed server is saved with its address. A name with no
                    // matching parameter adds a null entry.
                    StringParameter p = this.GetParameter<StringParameter>(sourc);
                    userCommon.Add(sourc, p);
                }
            }

            var versionParameter = this.GetParameter<StringParameter>("VersionNumber");
            if (versionParameter != null)
            {
                userCommon.Add("VersionNumber", versionParameter);
            }
            // This collects the remaining changed settings for the common file; names already
            // added above are excluded here or skipped by ConvertToSingalValueParameter.
            var userCommonParWithServer = _parameters.Values.Where(m => m.IsChanged && (m.Section == "DeviceInfo" || m.Section == "UserCommonSetting" || m.Section == "SystemDeviceInfo" || m.Name == "StartupAutoRun") && m.Name != "Language" && m.Name != "Server" && m.Name != "StorageDisks").ToList();
            ConvertToSingalValueParameter(userCommonParWithServer, userCommon);

            List<ISerializableParameterSection> sections = new ConvertParameterToSerislizableParameterClient().ChangeToSectionParameters(this.ChangeSectionName(userCommon, "UserCommonSetting.conf").Values.ToList());
            // An empty result leaves the existing file untouched rather than deleting it, unlike
            // SaveUserSetting.
            if (sections.Any())
            {
                SectionParameters commonContainer = new SectionParameters
                {
                    Id = "UserCommonSetting.conf",
                    Sections = sections
                };
                _localDataManager.Store<SectionParameters>(commonContainer);
            }

            // Cleared after every save, even when nothing was stored, so IsReplaceLoginServer will
            // no longer try to replace the login server.
            this._needReplaceLoginServer = false;
        }

        protected Dictionary<string, IParameter> ChangeSectionName(Dictionary<string, IParameter> parameters, string sectionName)
        {
            // The section is changed in place on the given objects and the same dictionary is
            // returned; any other file name leaves every section as it was.
            switch (sectionName)
            {
                case "UserSetting.conf":
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        KeyValuePair<string, IParameter> pair = parameters.ElementAt(i);
                        pair.Value.Section = "UserSetting";
                    }
                    break;

                case "UserCommonSetting.conf":
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        KeyValuePair<string, IParameter> pair = parameters.ElementAt(i);
                        pair.Value.Section = "UserCommonSetting";
                    }
                    break;
            }
            return parameters;
        }

        private static bool IsStorageDiskChanged(EnumStorageDiskParametrer storageDiskParameter)
        {
            return storageDiskParameter != null && storageDiskParameter.IsChanged;
        }

        private static bool IsLanguageChanged(EnumStringParameter languageParameter)
        {
            return languageParameter != null && languageParameter.IsChanged;
        }

        private T ConvertValue<T>(object value)
        {
            T convertValue = default(T);
            try
            {
                // Convert.ChangeType needs the value to be IConvertible unless it already has type
                // T; any failure is rethrown as ArgumentException that names the value and target
                // type.
                convertValue = (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format("parameter {0} change type to {1} failed, {2}", value, typeof(T), ex));
            }
            return convertValue;
        }

        /// <summary>
        /// 从本地加载所有配置
        /// </summary>
        private void LoadSetting()
        {
            try
            {
                //通用设置
                var commomSection = _localDataManager.Get<SectionParameters>("Setting.conf");
                // If "Setting.conf" is missing, reading Sections throws and the catch only logs
                // it, leaving _parameters as it was.
                var allParams = new ConvertSerislizableParameterToParameterClient().GetAllSectionParameters(commomSection.Sections);
                // Loaded entries replace existing ones of the same name with new objects, unlike
                // ChangeParameterValue's in-place update.
                this.AddOrUpdateParameteres(this._parameters, allParams);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("LoadSetting failed {0}", ex));
            }
        }

        private void LoadUserCommonSetting()
        {
            try
            {
                var commomSection = _localDataManager.Get<SectionParameters>("UserCommonSetting.conf");
                // A stored common file means this is not a first run, so the login server
                // replacement is turned off.
                if (commomSection != null)
                {
                    this._needReplaceLoginServer = false;
                    AnalyseCommonSetting(commomSection);
                }
                else
                {
                    // No common file means a first run: the login server may be replaced later,
                    // and a server is chosen now from account profiles or the culture.
                    this._needReplaceLoginServer = true;

                    this.LoadProfileConfigs();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("LoadUserCommonSetting failed {0}", ex));
            }
        }
        private void AnalyseCommonSetting(SectionParameters commomSection)
        {
            bool needSave = false;
            var commonSetting = new ConvertSerislizableParameterToParameterClient().GetAllSectionParameters(commomSection.Sections);

            // A stored file without "Server" gets the current default one added and is saved
            // again, so the next load finds a complete file.
            if (!commonSetting.Keys.Contains("Server"))
            {
                var defaultServerParameter = this.GetParameter<EnumStringParameter>("Server");
                commonSetting.Add("Server", defaultServerParameter);
                needSave = true;
            }
            else
            {
                // A stored "Server" with no "VersionNumber" marks an old-format file whose server
                // list holds raw addresses; it is migrated to name-based entries and saved again.
                if (!commonSetting.ContainsKey("VersionNumber"))
                {
                    needSave = true;
                    this.ChangeOldServerSetting(commonSetting);
                }
            }

            // The merge happens before saving, so SaveUserCommonSetting writes the migrated or
            // completed values.
            this.ChangeParameterValue(commonSetting);
            if (needSave)
            {
                this.SaveUserCommonSetting();
            }
        }

        private void ChangeOldServerSetting(Dictionary<string, IParameter> commonSetting)
        {
            var oldServerParameter = commonSetting["Server"] as EnumStringParameter;
            var newServerParameter = this._parameters["Server"] as EnumStringParameter;
            // The default "Server" Source lists parameter names; each named StringParameter's
            // Value is that server's address.
            var newSourceValue = newServerParameter?.Source.ToList();
            if (null == newSourceValue)
                return;

            var oldSourceValue = oldServerParameter?.Source.ToList();
            string value = oldServerParameter?.Value;
            if (null == oldSourceValue)
                return;

            var newParameters = new List<StringParameter>();
            foreach (string old in newSourceValue)
            {
                IParameter newp = this._parameters[old];
                newParameters.Add(newp as StringParameter);
                // Every default server entry is copied into the stored set so its address
                // parameter is saved with the migrated list; Add throws if the stored set already
                // has that name.
                commonSetting.Add(newp.Name, newp);
            }

            foreach (StringParameter par in newParameters)
            {
                // Only the first stored address equal to a default entry's address is replaced by
                // that entry's name. For example, with default entry "A" holding "x", a stored
                // source ["x","y"] with value "x" becomes ["A","y"] with value "A".
                for (int i = 0; i < oldSourceValue.Count; i++)
                {
                    if (par.Value == oldSourceValue[i])
                    {
                        oldSourceValue[i] = par.Name;
                        break;
                    }
                }

                if (par.Value == value)
                {
                    value = par.Name;
                }
            }

            // Duplicates are removed before ChangeSource, since two stored addresses can map to
            // the same name.
            var ret = oldSourceValue.Distinct().ToList();
            oldServerParameter.ChangeSource(ret, value);

            // Stored addresses that match no default entry become their own StringParameter whose
            // name and value are the address, such as "y" in the example above, so every source
            // entry resolves to a parameter.
            foreach (var server in oldSourceValue)
            {
                if (!commonSetting.Keys.Contains(server))
                {
                    commonSetting.Add(server, new StringParameter()
                    {
                        Name = server,
                        Value = server,
                        Section = "UserCommonSetting"
                    });
                }
            }
        }

        private string GetOnlyAddressStr(string serverAddress)
        {
            try
            {
                if (!string.IsNullOrEmpty(serverAddress))
                {
                    // Only a "host:port" string is cut down to "host"; a null or empty string, or
                    // one with no colon or more than one colon, is returned unchanged.
                    string[] serverAddressArray = serverAddress.Split(':');
                    if (serverAddressArray != null && serverAddressArray.Length == 2)
                    {
                        return serverAddressArray[0];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetOnlyAddress error:{ex}");
            }
            return serverAddress;
        }
        private void LoadProfileConfigs()
        {
            AccountProfileConfig profileConfigs = this._localDataManager.AccountProfileConfig;
            if (profileConfigs != null && profileConfigs.AccountProfileItems.Count > 0)
            {
                bool isRelationshipMappingFound = false;
                // Profiles are checked in stored order and the first one that maps to a server
                // wins.
                foreach (AccountProfileItem profileItem in profileConfigs.AccountProfileItems)
                {
                    string lastSevrer = profileItem.ServerAddress;
                    // The profile holds a bare host, while ServerUrls entries may include a port,
                    // so only the host part of each is compared; a match swaps the host for that
                    // server's name.
                    var server = ServerConfig?.ServerUrls.FirstOrDefault(v => GetOnlyAddressStr(v.ServerAddress) == lastSevrer);
                    if (server != null)
                    {
                        lastSevrer = server.ServerName;
                    }
                    EnumStringParameter serverParameter = this.GetParameter<EnumStringParameter>("Server");
                    // This is a substring match, so the first Source entry containing the name or
                    // host is chosen, which can also match longer names that contain it.
                    string serverMappingValue = serverParameter.Source.FirstOrDefault(x => x.Contains(lastSevrer));
                    if (!string.IsNullOrEmpty(serverMappingValue))
                    {
                        serverParameter.Value = serverMappingValue;
                        isRelationshipMappingFound = true;
                        break;
                    }
                }

                if (!isRelationshipMappingFound)
                {
                    // Falls back to choosing by culture when no profile matches, and also when no
                    // profiles exist.
                    SetAutoServerByCultureInfo();
                }
            }
            else
            {
                SetAutoServerByCultureInfo();
            }
        }

        public void AddServerItemParameter(IParameter parameter)
        {
            // An existing parameter with the same name is kept and the new one is ignored.
            if (!this._parameters.Keys.Contains(parameter.Name))
            {
                _parameters.Add(parameter.Name, parameter);
            }
        }

        private void AddOrUpdateParameteres(Dictionary<string, IParameter> parameters, Dictionary<string, IParameter> sourceParameters)
        {
            foreach (var pair in sourceParameters)
            {
                if (parameters.ContainsKey(pair.Key))
                {
                    parameters[pair.Key] = pair.Value;
                }
                else
                {
                    parameters.Add(pair.Key, pair.Value);
                }
            }
        }

        protected virtual void OnAccountSettingLoaded()
        {
            // Raised on the calling thread, after the user settings have been merged in.
            AccountSettingLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
