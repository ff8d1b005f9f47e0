/*
 * Keeps the client's configuration parameters in one in-memory dictionary. The dictionary is built
 * at construction from "Setting.conf" and overlaid with the stored common user settings; account
 * settings are overlaid later through LoadDataBeforeShowMainPage. Readers get typed parameters or
 * converted scalar values. Writers persist changed parameters to two local stores:
 * "UserSetting.conf" for account values, and "UserCommonSetting.conf" for language, servers,
 * storage disks and device sections. The constructor's order matters: base settings come first,
 * the message pool and system language are set from them, stored common values then override, and
 * the translation language is applied last. The class also runs shell commands through cmd and
 * strips ports from addresses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Transfer;
using System.Collections.Concurrent;

namespace Alsaren.vCloud.Common.Client.Managers
{
    /// <summary>
    /// LoadDataBeforeShowMainPage is the hook through which account settings are merged once the
    /// user is known.
    /// </summary>
    public class SystemManager : ClientManager, ISystemManager, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// Raised at the end of LoadDataBeforeShowMainPage, whether or not a "UserSetting.conf"
        /// entry existed.
        /// </summary>
        public event EventHandler AccountSettingLoaded;
        /// <summary>
        /// Used for every read, store and delete of .conf section sets. It is resolved from
        /// AppManager in the constructor, so that manager must be registered before this one is
        /// created.
        /// </summary>
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Looked up by the same name strings that GetParameter and AddServerItemParameter use.
        /// Later loads either replace an entry under the same key or merge into it, depending on
        /// the caller.
        /// </summary>
        private readonly Dictionary<string, IParameter> _parameters;
        private readonly string _version;

        /// <summary>
        /// Builds a new list on each read, so a caller's list does not follow later additions or
        /// removals.
        /// </summary>
        public IReadOnlyList<IParameter> Parameters => _parameters.Values.ToList();
        public string CurrentVersion => _version;

        public SystemManager()
        {
            _parameters = new Dictionary<string, IParameter>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            // GetExecutingAssembly is the assembly holding SystemManager, not necessarily the
            // application's entry assembly.
            _version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Must run first, because every later step reads parameters that this call fills.
            LoadSetting();
            // Reads IsCached and the message limits from the base settings only; user overrides
            // loaded later do not reach the message pool.
            InitializeMessagePoolConfig();
            // Sets the OS default language before the common file is read, so a language stored by
            // the user still overrides it.
            InitializeSystemLanguage();
            LoadUserCommonSetting();
            // Runs last so that the translation language reflects any stored user choice.
            InitializeLanguage();
        }

        public void LoadDataBeforeShowMainPage()
        {
            Logger.WriteLineInfo("Begin SystemManager OnLogin ");
            // A null result or an empty section list means there is nothing to overlay, and the
            // base and common values stay.
            var section = _localDataManager.Get<SectionParameters>("UserSetting.conf");
            if (section != null && section.Sections.Any())
            {
                var parameters = new ConvertSerislizableParameterToParameterClient().GetAllSectionParameters(section.Sections);
                // Merges into existing parameters through their own ChangeParameterValue; only
                // Server is replaced outright.
                ChangeParameterValue(parameters);
            }
            OnAccountSettingLoaded();
            Logger.WriteLineInfo("End SystemManager OnLogin ");
        }

        public void ResetSystemSetting()
        {
            // Also drops parameters added at runtime through AddServerItemParameter. Account
            // values from "UserSetting.conf" are not reloaded here, only base and common settings.
            _parameters.Clear();
            LoadSetting();
            LoadUserCommonSetting();
        }

        public T GetParameter<T>(string name) where T : class, IParameter
        {
            // Stays null when the name is missing; a stored parameter of another type makes the
            // cast throw, which is logged, and null is returned.
            T value = null;
            try
            {
                if (_parameters.ContainsKey(name))
                {
                    value = (T)_parameters[name];
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Failed to get parameter {name}. type:{typeof(T)}.ex:{ex}");
            }
            return value;
        }

        public T GetValue<T>(string name, T defaultValue = default)
        {
            var result = defaultValue;
            // Asking for IParameter means the cast cannot fail, so null here only means the name
            // is missing; a null type then falls through to defaultValue.
            var parameter = GetParameter<IParameter>(name);
            var type = parameter?.GetType();
            // Compares exact runtime types, so a subclass of any listed parameter type is not
            // matched and yields defaultValue.
            if(type == typeof(StringParameter))
            {
                StringParameter parameterValue = (StringParameter)parameter;
                // ConvertValue throws ArgumentException when the value cannot become T, for
                // example "abc" requested as int; defaultValue is not used in that case.
                return ConvertValue<T>(parameterValue.Value);
            }
            else if(type == typeof(IntParameter))
            {
                IntParameter parameterValue = (IntParameter)parameter;
                return ConvertValue<T>(parameterValue.Value);
            }
            else if(type == typeof(LongParameter))
            {
                LongParameter parameterValue = (LongParameter)parameter;
                return ConvertValue<T>(parameterValue.Value);
            }
            else if(type == typeof(EnumStringParameter))
            {
                EnumStringParameter parameterValue = (EnumStringParameter)parameter;
                return ConvertValue<T>(parameterValue.Value);
            }
            else if(type == typeof(RangeIntParameter))
            {
                RangeIntParameter parameterValue = (RangeIntParameter)parameter;
                return ConvertValue<T>(parameterValue.Value);
            }
            else if(type == typeof(RangeLongParameter))
            {
                RangeLongParameter parameterValue = (RangeLongParameter)parameter;
                return ConvertValue<T>(parameterValue.Value);
            }
            else if(type == typeof(BoolParameter))
            {
                BoolParameter parameterValue = (BoolParameter)parameter;
                return ConvertValue<T>(parameterValue.Value);
            }
            else if (type == typeof(EnumStorageDiskParametrer) || type == typeof(EnumReportStorageParameter))
            {
                // The whole parameter object is passed in. Convert.ChangeType hands back an object
                // that is not IConvertible only when T is exactly its runtime type; any other T
                // ends in ArgumentException.
                return ConvertValue<T>(parameter);
            }
            // Reached only for a missing name or a parameter type not listed above.
            return result;
        }

        public void SaveUserSetting()
        {
            UpdateVersionParameter();
            // Only changed values outside the common file's scope are saved here; Language,
            // StorageDisks and the device and common sections belong to SaveUserCommonSetting.
            var changedParameters = _parameters.Values.Where(m => m.IsChanged 
                             && m.Name!= "Language" &&
                             m.Name != "StorageDisks" &&
                             m.Section != "DeviceInfo" && 
                             m.Section != "SystemDeviceInfo" &&                             
                             m.Section!= "UserCommonSetting").ToList();
            if (!changedParameters.Any())
            {
                // With no account-specific changes the stored entry is removed, so the next login
                // keeps the base and common values.
                _localDataManager.Delete<SectionParameters>(new SectionParameters { Id = "UserSetting.conf" });
                return;
            }
            var newParameters = new Dictionary<string, IParameter>();
            // Flattens enum and range parameters so that only the chosen value is stored, not the
            // option list or bounds.
            ConvertToSingalValueParameter(changedParameters, newParameters);

            // ChangeSectionName sets Section to "UserSetting" on these objects. For kinds passed
            // through unchanged, those are the same instances held in _parameters.
            var sections = new ConvertParameterToSerislizableParameterClient().ChangeToSectionParameters(ChangeSectionName(newParameters, "UserSetting.conf").Values.ToList());
            var settingAccessorProperyInfo = new SectionParameters
            {
                Id = "UserSetting.conf",
                Sections = sections
            };
            _localDataManager.Store(settingAccessorProperyInfo);
        }

        public void SaveUserCommonSetting()
        {
            UpdateVersionParameter();
            var newParameters = new Dictionary<string, IParameter>();

            // Saved as a plain StringParameter carrying only the current value.
            var languageParameter = this.GetParameter<EnumStringParameter>("Language");
            if (languageParameter != null && IsLanguageChanged(languageParameter))
            {
                var parameter = new StringParameter { Name = languageParameter.Name, Section = languageParameter.Section, Value = languageParameter.Value };
                newParameters.Add("Language", parameter);
            }
            var storageDiskParameter = this.GetParameter<EnumStorageDiskParametrer>("StorageDisks");
            // Skipped when no disk is listed or nothing changed; IsStorageDiskChanged repeats the
            // null check.
            if (storageDiskParameter != null && storageDiskParameter.StorageDiskInfos.Count>0&&IsStorageDiskChanged(storageDiskParameter))
            {                
                newParameters.Add("StorageDisks", storageDiskParameter);
            }


                // Whenever Server exists it is saved together with each server parameter named in
                // its Source and with MasterServer. MasterServer is read by indexer, so it must be
                // present whenever Server is.
                var serverParamter = this.GetParameter<EnumStringParameter>("Server");
            if(serverParamter != null)
            {
                newParameters.Add("Server", serverParamter);
                foreach (var sv in serverParamter.Source.ToList())
                {
                    var svParamter = this.GetParameter<StringParameter>(sv);
                    // Dictionary.Add throws on a repeated key, so Source names must be unique and
                    // must not reuse a key added above.
                    newParameters.Add(sv, svParamter);
                }

                var msParamter = (StringParameter)_parameters["MasterServer"];
                newParameters.Add("MasterServer", msParamter);
            }

            // VersionNumber and the entries below are written whenever present, changed or not.
            var parameterVersion = this.GetParameter<StringParameter>("VersionNumber");
            if (parameterVersion != null)
            {
                newParameters.Add("VersionNumber", parameterVersion);
            }

            var parameterUpdateTime = this.GetParameter<StringParameter>("UpdateTime");
            if (parameterUpdateTime != null)
            {
                newParameters.Add("UpdateTime", parameterUpdateTime);
            }

            var parameterLocalIp = this.GetParameter<StringParameter>("LocalIp");
            if (parameterLocalIp != null)
            {
                newParameters.Add("LocalIp", parameterLocalIp);
            }

            var parameterFlying = this.GetParameter<EnumStringParameter>("FenritorServers");
            if(parameterFlying != null)
            {
                newParameters.Add("FenritorServers", parameterFlying);
            }

            var parameterIgnoreVideoDevices = this.GetParameter<StringParameter>("IgnoreVideoDevices");
            if (parameterIgnoreVideoDevices != null)
            {
                newParameters.Add("IgnoreVideoDevices", parameterIgnoreVideoDevices);
            }

            var parameterMics = this.GetParameter<StringParameter>("IgnoreMics");
            if (parameterMics != null)
            {
                newParameters.Add("IgnoreMics", parameterMics);
            }

            var parameterSpeakers = this.GetParameter<StringParameter>("IgnoreSpeakers");
            if (parameterSpeakers != null)
            {
                newParameters.Add("IgnoreSpeakers", parameterSpeakers);
            }

            // Picks changed parameters in the device and common sections plus StartupAutoRun.
            // Names already handled above are excluded, and ConvertToSingalValueParameter skips
            // any name that is already present.
            var changedParameters = _parameters.Values.Where(m => m.IsChanged &&
                    (m.Section == "DeviceInfo" ||
                     m.Section == "UserCommonSetting" ||
                     m.Section == "SystemDeviceInfo" ||
                     m.Name == "StartupAutoRun")
                    && m.Name != "Language" && m.Name != "Server" && m.Name != "StorageDisks").ToList();

            ConvertToSingalValueParameter(changedParameters, newParameters);
            var sections = new ConvertParameterToSerislizableParameterClient().ChangeToSectionParameters(ChangeSectionName(newParameters, "UserCommonSetting.conf").Values.ToList());
            // Unlike SaveUserSetting, an empty result leaves any existing stored entry untouched.
            if (sections.Any())
            {
                var settingAccessorProperyInfo = new SectionParameters
                {
                    Id = "UserCommonSetting.conf",
                    Sections = sections
                };
                _localDataManager.Store(settingAccessorProperyInfo);
            }
        }

        /// <summary>
        /// Sets the Section of every value to the section matching the file name, in place, and
        /// returns the same dictionary. Any other sectionName leaves the values as they are.
        /// </summary>
        protected Dictionary<string, IParameter> ChangeSectionName(Dictionary<string, IParameter> parameters, string sectionName)
        {
            switch (sectionName)
            {
                case ("UserSetting.conf"):
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        var keyValue = parameters.ElementAt(i);
                        keyValue.Value.Section = "UserSetting";
                    }
                    break;
                case ("UserCommonSetting.conf"):
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        var keyValue = parameters.ElementAt(i);
                        keyValue.Value.Section = "UserCommonSetting";
                    }
                    break;
            }
            return parameters;
        }

        public string GetOnlyAddressStr(string serverAddress)
        {
            try
            {
                if (!string.IsNullOrEmpty(serverAddress))
                {
                    var splitStrs = serverAddress.Split(':');
                    if (splitStrs != null && splitStrs.Length == 2)
                    {
                        return splitStrs[0];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetOnlyAddress error:{ex}");
            }
            return serverAddress;
        }

        public void AddServerItemParameter(IParameter parameter)
        {
            // An existing parameter with the same name is kept, so this never updates a value.
            if (!_parameters.Keys.Contains(parameter.Name))
            {
                _parameters.Add(parameter.Name, parameter);
            }
        }

        protected virtual void OnAccountSettingLoaded()
        {
            AccountSettingLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the text through "cmd /C" and returns its standard output. An exception or a false
        /// return from Start gives an empty string. Standard error is not redirected, so it is not
        /// captured.
        /// </summary>
        public string DoCmd(string shell)
        {
            try
            {
                var processClass = new System.Diagnostics.Process();
                processClass.StartInfo.CreateNoWindow = true;
                processClass.StartInfo.UseShellExecute = false;
                processClass.StartInfo.FileName = "cmd";
                string arguments = "/C " + shell;
                processClass.StartInfo.Arguments = arguments;
                processClass.StartInfo.RedirectStandardInput = true;
                processClass.StartInfo.RedirectStandardOutput = true;
                if (processClass.Start())
                {
                    // ReadToEnd blocks until the process closes its output, so this call waits for
                    // the command to finish.
                    string output = processClass.StandardOutput.ReadToEnd();
                    processClass.Close();
                    processClass.Dispose();
                    Logger.WriteLineInfo("DoCmd Arguments:"+ shell+ ", Output:"+ output);
                    return output;
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteLineError($"DoCmd Arguments:{shell} failed: {ex}");                
            }

            return string.Empty;
        }
        private void InitializeSystemLanguage()
        {
            // The "as" cast gives null when Language is missing or is not an EnumStringParameter,
            // and the OS default is then not applied.
            var languageParameter = this.GetParameter<IParameter>("Language") as EnumStringParameter;
            if (languageParameter != null)
            {
                languageParameter.Value = TranslateHelper.GetDefaultSystemLanguage();
                languageParameter.ChangeInitialValue();
            }
        }

        private void UpdateVersionParameter()
        {
            var version = this.GetParameter<StringParameter>("VersionNumber");
            if (version == null) return;
            // Assigns only when the value differs from the running assembly version.
            if (version.Value != _version)
            {
                version.Value = _version;
            }
        }

        private void InitializeLanguage()
        {
            string assemblyName = this.GetType().Assembly.GetName().Name;
            foreach (var supportedLanguage in TranslateHelper.SupportedLanguages)
            {
                // Resource names follow "<assembly>.Common.Languages.<language>.json". A language
                // without an embedded resource is skipped silently.
                string filePath = $"{assemblyName}.Common.Languages.{supportedLanguage}.json";
                using (Stream stream = this.GetType().Assembly.GetManifestResourceStream(filePath))
                {
                    if(stream != null)
                    {
                        string content = new StreamReader(stream).ReadToEnd();
                        TranslateHelper.AddLanguageResource(supportedLanguage, content);
                    }
                }
            }
            // Null when no Language parameter exists, which leaves TranslateHelper's current
            // language as it was.
            var language = this.GetValue<string>("Language");
            if(language != null)
            {
                TranslateHelper.CurrentLanguage = language;
            }
        }

        private void InitializeMessagePoolConfig()
        {
            try
            {
                // Settings that are missing keep the config object's own defaults.
                var messagePoolConfig = new ClientMessagePoolConfig();
                var isCached = this.GetParameter<BoolParameter>("IsCached");
                if (isCached != null)
                {
                    messagePoolConfig.SetEnabled(isCached.Value);
                }
                var maximumMessagesOfEachType = this.GetParameter<IntParameter>("MaximumMessageOfEachType");
                if (maximumMessagesOfEachType != null)
                {
                    messagePoolConfig.SetMaximumMessageOfEachType(maximumMessagesOfEachType.Value);
                }
                var maximumMessagesOfSpecialType = this.GetParameter<EnumStringParameter>("MaximumMessagesOfSpecialType");
                if (maximumMessagesOfSpecialType != null)
                {
                    foreach (var valueString in maximumMessagesOfSpecialType.Source)
                    {
                        // Entries take the form "Name:Count", for example "Heartbeat:5" gives a
                        // limit of 5. Entries without exactly one colon are skipped, and a
                        // non-numeric count throws, which ends this method before the pool is
                        // initialized.
                        var value = valueString.Split(':');
                        if (value.Length == 2)
                        {
                            var messageName = value[0];
                            var count = Convert.ToInt32(value[1]);
                            messagePoolConfig.AddCustomMessageCount(messageName, count);
                        }
                    }
                }
                // Reached only if every step above succeeded; any exception skips initializing the
                // pool here.
                MessagePool.Initialize(messagePoolConfig);
            }
            catch(Exception ex)
            {
                Logger.WriteLineError($"Initialize message pool config failed :{ex}");
            }
        }

        private void ChangeParameterValue(Dictionary<string, IParameter> paras)
        {
            foreach (var para in paras)
            {
                // Server is replaced wholesale and moved into the "ConnectInfo" section instead of
                // being merged.
                if (para.Key == "Server")
                {
                    para.Value.Section = "ConnectInfo";
                    _parameters[para.Key] = para.Value;
                    continue;
                }
                if (_parameters.Keys.Contains(para.Key))
                {
                    // Existing entries absorb the new value through their own
                    // ChangeParameterValue, so the object held in _parameters keeps its identity.
                    _parameters[para.Key].ChangeParameterValue(para.Value);
                }
                else
                {
                    _parameters.Add(para.Key, para.Value);
                }
            }
        }

        private void ConvertToSingalValueParameter(List<IParameter> oldParameters, Dictionary<string, IParameter> newParameters)
        {
            foreach (var changedPara in oldParameters)
            {
                IParameter addedParameter = null;
                // IParameterBase is checked first, so a type that also implements it is kept as it
                // is even if a later branch would match it.
                if (changedPara is IParameterBase || changedPara is EnumReportStorageParameter || changedPara is EnumStorageDiskParametrer)
                {
                    addedParameter = changedPara;
                }
                else if (changedPara is EnumStringParameter enumParameter)
                {
                    // Only the selected value survives; the Source option list is dropped.
                    addedParameter = new StringParameter() { Section = enumParameter.Section, Name = enumParameter.Name, Value = enumParameter.Value };
                }
                else if (changedPara is RangeIntParameter rangeIntPara)
                {
                    addedParameter = new IntParameter() { Section = rangeIntPara.Section, Name = rangeIntPara.Name, Value = rangeIntPara.Value };
                }
                else if (changedPara is RangeLongParameter rangeLongPara)
                {
                    addedParameter = new LongParameter() { Section = rangeLongPara.Section, Name = rangeLongPara.Name, Value = rangeLongPara.Value };
                }
                // Parameter kinds that match no branch are left out of the save.
                if (addedParameter != null)
                {
                    // The first parameter with a given name wins, so entries the caller added
                    // earlier are not overwritten.
                    if (!newParameters.Keys.Contains(addedParameter.Name))
                    {
                        newParameters.Add(addedParameter.Name, addedParameter);
                    }
                }
            }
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
            T result = default(T);
            try
            {
                // A null value asked to become a value type also fails here and surfaces as
                // ArgumentException.
                result = (T)Convert.ChangeType(value, typeof(T));
            }
            catch(Exception ex)
            {
                throw new ArgumentException($"parameter {value} change type to {typeof(T)} failed, {ex}");
            }
            return result;
        }

        private void LoadSetting()
        {
            try
            {
                var settingSectionParameters = _localDataManager.Get<SectionParameters>("Setting.conf");
                // Any failure, including a missing stored entry, is logged and leaves _parameters
                // as it was, because the merge is the last step.
                var parameters = new ConvertSerislizableParameterToParameterClient().GetAllSectionParameters(settingSectionParameters.Sections);
                AddOrUpdateParameteres(_parameters, parameters);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadSetting failed {ex}");
            }
        }

        private void LoadUserCommonSetting()
        {
            try
            {
                // A missing common file leaves the base values in place.
                var commonSetting = _localDataManager.Get<SectionParameters>("UserCommonSetting.conf");
                if (commonSetting != null)
                {
                    AnalyseCommonSetting(commonSetting);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadUserCommonSetting failed {ex}");
            }
        }

        private void AnalyseCommonSetting(SectionParameters commomSection)
        {
            var isNeedResave = false;
            var commonSetting = new ConvertSerislizableParameterToParameterClient().GetAllSectionParameters(commomSection.Sections);
            // A common file without Server gets the in-memory Server added, and is saved again
            // after the stored values are merged. A file without VersionNumber is
            // treated as the old format: it is migrated, merged, and only then saved again.
            if (!commonSetting.Keys.Contains("Server"))
            {
                var serverParamter = this.GetParameter<EnumStringParameter>("Server");
                commonSetting.Add("Server", serverParamter);
                isNeedResave = true;
            }
            else if (!commonSetting.Keys.Contains("VersionNumber"))
            {
                isNeedResave = true;
                ChangeOldServerSetting(commonSetting);
            }
            ChangeParameterValue(commonSetting);
            if (isNeedResave)
            {
                // Saving after the merge writes the added Server or the migrated server names back
                // to the common file.
                SaveUserCommonSetting();
            }
        }

        private void ChangeOldServerSetting(Dictionary<string, IParameter> commonSetting)
        {
            var serverParameterinCommon = commonSetting["Server"] as EnumStringParameter;
            var serverParameterInMemory = _parameters["Server"] as EnumStringParameter;
            var names = serverParameterInMemory?.Source.ToList();
            // Without server names in memory, or without a stored server list, the old setting is
            // merged as it is.
            if (names == null)
            {
                return;
            }
            var addresses = serverParameterinCommon?.Source.ToList();
            var currentAddress = serverParameterinCommon?.Value;
            if (addresses == null)
            {
                return;
            }
            var parameterses = new List<StringParameter>();
            foreach (var name in names)
            {
                var parameter = _parameters[name];
                parameterses.Add(parameter as StringParameter);
                commonSetting.Add(parameter.Name, parameter);
            }
            foreach (var parameter in parameterses)
            {
                // Only the first matching slot is renamed for each named server.
                for (int i = 0; i < addresses.Count; i++)
                {
                    if (parameter.Value == addresses[i])
                    {
                        addresses[i] = parameter.Name;
                        break;
                    }
                }
                if (parameter.Value == currentAddress)
                {
                    currentAddress = parameter.Name;
                }
            }
            // Distinct collapses repeats, for example when two old slots resolve to the same
            // server name.
            var newSource = addresses.Distinct().ToList();
            serverParameterinCommon.ChangeSource(newSource, currentAddress);
            foreach (var address in addresses)
            {
                if (!commonSetting.Keys.Contains(address))
                {
                    // Unmatched addresses become server entries whose name and value are both the
                    // address itself.
                    commonSetting.Add(address, new StringParameter() { Name = address, Value = address, Section = "UserCommonSetting" });
                }
            }
        }

        /// <summary>
        /// Source entries replace existing objects wholesale, unlike ChangeParameterValue, which
        /// merges into them.
        /// </summary>
        private void AddOrUpdateParameteres(Dictionary<string, IParameter> parameters, Dictionary<string, IParameter> sourceParameters)
        {
            foreach (var sourcePara in sourceParameters)
            {
                if (parameters.ContainsKey(sourcePara.Key))
                {
                    parameters[sourcePara.Key] = sourcePara.Value;
                }
                else
                {
                    parameters.Add(sourcePara.Key, sourcePara.Value);
                }
            }
        }
    }
}
