/*
 * Keeps an in-memory list of report template documents mirrored in local storage and tracks which
 * one is the default, persisting the default's id in the "DefaultReportTemplates" user setting. On
 * construction it writes the built-in templates to disk for HIS logins. The list is filled from
 * storage once, before the main page for HIS logins and otherwise after it, with the account's
 * default template placed first. Saves, deletes and Refresh keep the list and storage in step, and
 * list changes are forwarded to ReportTemplateCollectionChanged subscribers. The default falls
 * back from the saved setting, to a language-specific built-in template, to the first template.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate
{
    /// <summary>
    /// 报告模板管理，处理报告模板本地化的保存、管理
    /// </summary>
    public class ReportTemplateManager : ClientManager,
                                         IReportTemplateManager,
                                         ILoadDataBeforeShowMainPageManager, ILoadDataAfterShowMainPageManager
    {
        private readonly ILocalDataManager _localDataManager;
        private readonly ISystemManager _systemManager;
        private readonly IPlatformManager _platformManager;
        private IAccountManager _accountManager;
        /// <summary>
        /// Backing list; changes it reports go to OnReportTemplatesCollectionChanged and on to
        /// ReportTemplateCollectionChanged subscribers.
        /// </summary>
        private readonly NotificationList<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument> _reportTemplates;
        /// <summary>
        /// User setting holding the default template's id; it may be null, so every use checks it
        /// first.
        /// </summary>
        private readonly EnumStringParameter _reportTemplateParameter;
        private Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument _defaultReportTemplate;
        private IClientConfigurationManager _clientConfigureManager;

        public event EventHandler<CollectionChangedArgs<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument>> ReportTemplateCollectionChanged;

        public event EventHandler<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument> CurrentTemplateChanged;

        /// <summary>
        /// Returns a fresh copy on each read, so callers cannot change the backing list. In the
        /// all-in-one version the template whose name equals the translated "Pet" text is left out
        /// of the copy, though it stays stored and can still be the default.
        /// </summary>
        public IReadOnlyList<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument> ReportTemplates
        {
            get
            {
                var reportTemplates = new List<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument>();

                string petValue = "Pet".Translate();

                foreach (var r in _reportTemplates)
                {
                    if (_clientConfigureManager.IsAllInOneVersion && r.Name == petValue)
                        continue;

                    reportTemplates.Add(r);
                }

                return reportTemplates;
            }
        }

        public Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument DefaultReportTemplate
        {
            get
            {
                return _defaultReportTemplate;
            }
            // Only a different reference is stored and persisted. Assigning null stores null but
            // saves nothing, since SetDefaultReportTemplate skips a null default.
            set
            {
                if (_defaultReportTemplate != value)
                {
                    _defaultReportTemplate = value;

                    SetDefaultReportTemplate();
                }
            }
        }

        public ReportTemplateManager()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _reportTemplates = new NotificationList<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument>(OnReportTemplatesCollectionChanged);

            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            _reportTemplateParameter = _systemManager.GetParameter<EnumStringParameter>("DefaultReportTemplates");

            //重新初始化报告模版
            InitializeReportTemplates();

            _clientConfigureManager = AppManager.Instance.GetManager<IClientConfigurationManager>();

            // Assigned after InitializeReportTemplates runs, which is why that method resolves the
            // platform manager on its own.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// 加载报告模板（平台相关）
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            // Only HIS logins load before the main page. LoadDataAfterShowMainPage then loads
            // again, which returns at once if templates were already found.
            if (_platformManager.LoginSource == LoginSource.HIS)
            {
                LoadAllTemplates();
                InitializeDefaultReportTemplate();
            }
        }

        /// <summary>
        /// 加载模板
        /// </summary>
        public void LoadDataAfterShowMainPage()
        {
            // Order matters: the account's default id is written into the setting before
            // InitializeDefaultReportTemplate reads it, though it only takes effect if no default
            // is set yet.
            LoadAllTemplates();
            InitDefaultCloudTemplate();
            InitializeDefaultReportTemplate();
        }

        /// <summary>
        /// 添加缺省CloudTemplate
        /// </summary>
        private void InitDefaultCloudTemplate()
        {
            string defaultTemplateId = _accountManager.CurrentAccountDetail.DefaultTemplateId;
            if (!string.IsNullOrEmpty(defaultTemplateId))
            {
                var defaultTemplate = _reportTemplates.FirstOrDefault(v => v.Id == defaultTemplateId);
                if (defaultTemplate != null
                    && _reportTemplateParameter != null)
                {
                    // Writes the setting directly rather than through DefaultReportTemplate, so
                    // the default field is untouched and SaveUserSetting is not called here.
                    _reportTemplateParameter.Value = defaultTemplateId;
                }
            }
        }

        /// <summary>
        /// 删除报告模板
        /// </summary>
        /// <param name="reportTemplateDocument"></param>
        public void DeleteReportTemplate(Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument reportTemplateDocument)
        {
            // Looks up by Id but deletes the passed document from storage; an id not in the list
            // deletes nothing from either.
            var item = _reportTemplates.FirstOrDefault(t => t.Id == reportTemplateDocument.Id);

            if (item != null)
            {
                _reportTemplates.Remove(item);
                _localDataManager.Delete(reportTemplateDocument);
            }
        }

        /// <summary>
        /// 保存报告模板
        /// </summary>
        /// <param name="reportTemplateDocument"></param>
        public void SaveReportTemplate(Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument reportTemplateDocument)
        {
            reportTemplateDocument.UpdateTime = DateTime.Now;

            // A document whose Id is already listed gets a fresh Guid, and the name check below
            // can hand an existing Id back. Example: saving Id A named "X" over a listed A named
            // "X" gives a new Guid, then takes A back and replaces it in place. If the listed A is
            // named "Y" and the saved one "Z", it keeps the new Guid and is added as a second
            // template.
            if (_reportTemplates.FirstOrDefault(t => t.Id == reportTemplateDocument.Id) != null)
            {
                reportTemplateDocument.Id = Guid.NewGuid().ToString();
            }

            // Name decides replacement: a listed template with the same name is replaced at its
            // index, so it keeps its position and Id; otherwise the document is appended.
            var existingReportTemplateDocument = _reportTemplates.FirstOrDefault(t => t.Name == reportTemplateDocument.Name);

            if (existingReportTemplateDocument == null)
            {
                _reportTemplates.Add(reportTemplateDocument);
            }
            else
            {
                reportTemplateDocument.Id = existingReportTemplateDocument.Id;
                var index = _reportTemplates.IndexOf(existingReportTemplateDocument);
                _reportTemplates.Remove(existingReportTemplateDocument);
                _reportTemplates.Insert(index, reportTemplateDocument);
            }

            // Stored after the list update, so storage receives the final Id.
            _localDataManager.Store(reportTemplateDocument);
        }

        public void SetUserDefinedFolder(string defaultFolder, string userDefinedFolder)
        {

        }

        /// <summary>
        /// 从数据库中读取报告模板
        /// </summary>
        public void Refresh()
        {
            // Storage decides the result. Templates stored but not listed are appended, ones with
            // a different UpdateTime replace the listed copy at its index, and listed ones missing
            // from storage are removed.
            var reportTemplateList = _localDataManager.GetAll<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument>().ToList();

            var reportTemplateIds = reportTemplateList.Select(t => t.Id);

            // Computed before the loop adds anything, so it holds only templates listed before
            // this refresh whose id is gone from storage.
            var deleteTemplates = _reportTemplates.Where(r => !reportTemplateIds.Contains(r.Id)).ToList();

            foreach (var reportTemplate in reportTemplateList)
            {
                var t = _reportTemplates.FirstOrDefault(r => r.Id == reportTemplate.Id);

                if (t == null)
                {
                    _reportTemplates.Add(reportTemplate);
                }
                else if (t.UpdateTime != reportTemplate.UpdateTime)
                {
                    var index = _reportTemplates.IndexOf(t);

                    _reportTemplates.Remove(t);
                    _reportTemplates.Insert(index, reportTemplate);
                }
            }

            foreach (var dT in deleteTemplates)
            {
                // The default moves off a deleted template before it is removed, to the first
                // template still in storage; with none left it is null until the fallback below.
                if (_defaultReportTemplate == dT)
                {
                    DefaultReportTemplate = _reportTemplates.FirstOrDefault(r => !deleteTemplates.Contains(r));
                }
                _reportTemplates.Remove(dT);
            }

            // Resolves a default again if the removals left none.
            InitializeDefaultReportTemplate();
        }

        /// <summary>
        /// 加载数据库所有报告模板
        /// </summary>
        private void LoadAllTemplates()
        {
            try
            {
                //切换账户模板已加载，不用再加载
                if (_reportTemplates.Any())
                    return;

                var loadTemplates = _localDataManager.GetAll<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument>().ToList();

                var defaultTemplateId = _accountManager.CurrentAccountDetail?.DefaultTemplateId;

                // The account's default template, if stored, goes first so that FirstOrDefault
                // fallbacks pick it; the rest follow in the order GetAll returned them.
                var defaultTemplate = loadTemplates?.FirstOrDefault(f => f.Id == defaultTemplateId);
                if (defaultTemplate != null)
                {
                    _reportTemplates.Add(defaultTemplate);
                    loadTemplates.Remove(defaultTemplate);
                }

                _reportTemplates?.AddRange(loadTemplates);
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the list keeps whatever had been added before the
                // failure.
                Logger.WriteLineError($"ReportTemplateManager LoadAllTemplates ex:{ex}");
            }
        }

        //初始化缺省报告模版
        private void InitializeDefaultReportTemplate()
        {
            // Step one assigns the field directly, so a default found from the saved setting is
            // not written back. Steps two and three go through the property and persist the
            // choice.
            if (_defaultReportTemplate == null)
            {
                _defaultReportTemplate = _reportTemplates.FirstOrDefault(v => v.Id == _reportTemplateParameter?.Value);
            }


            if (_defaultReportTemplate == null)
            {
                var lang = TranslateHelper.CurrentLanguage;

                // Case-insensitive: a language of "chinese" or "CHINESE" picks the Chinese
                // built-in id, and any other language picks the English one.
                if (string.Compare("Chinese", lang,StringComparison.OrdinalIgnoreCase) == 0)
                {
                    DefaultReportTemplate = _reportTemplates.FirstOrDefault(t => t.Id == CommonConst.DefaultChineseReportTemplateId);
                }
                else
                {
                    DefaultReportTemplate = _reportTemplates.FirstOrDefault(t => t.Id == CommonConst.DefaultEnglishReportTemplateId);
                }
            }

            //兜底处理
            if (_defaultReportTemplate == null)
            {
                // With an empty list the default stays null and nothing is saved.
                DefaultReportTemplate = _reportTemplates?.FirstOrDefault();
            }
        }

        private void OnReportTemplatesCollectionChanged(object sender, CollectionChangedArgs<Alsaren.vCloud.Report.Shared.Models.ReportTemplateDocument> e)
        {
            ReportTemplateCollectionChanged?.Invoke(this, e);
        }

        //保存用户设定为缺省报告模板
        private void SetDefaultReportTemplate()
        {
            try
            {
                // Nothing is saved while the setting or the default is null. Save errors are only
                // logged, and the in-memory default stays changed.
                if (_reportTemplateParameter != null
                    && _defaultReportTemplate != null)
                {
                    _reportTemplateParameter.Value = _defaultReportTemplate.Id;
                    _systemManager.SaveUserSetting();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Set {_defaultReportTemplate?.Name} to default report template error: {ex}");
            }
        }

        /// <summary>
        /// 初始化模版，将内置的默认模板写入报告模板文件夹
        /// </summary>
        private void InitializeReportTemplates()
        {
            // Runs from the constructor for HIS logins only. Each run recreates both files from
            // resources embedded in the platform manager's assembly, overwriting earlier copies.
            IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.LoginSource == LoginSource.HIS)
            {
                var asm = platformManager.GetType().Assembly;
                var asmName = asm.GetName().Name;
                var reportTemplatesFolder = Path.Combine(platformManager.VCloudFolder, "ReportTemplates");
                if (!Directory.Exists(reportTemplatesFolder))
                {
                    Directory.CreateDirectory(reportTemplatesFolder);
                }

                //中文默认模板
                var destinationPath = reportTemplatesFolder + "/Default.json";
                // The resource name is the assembly's name plus
                // ".Resource.ReportTemplates.Default.json", so it follows that assembly's name.
                var resourceName = asmName + ".Resource.ReportTemplates.Default.json";
                using (var stream = asm.GetManifestResourceStream(resourceName))
                using (var file = File.Create(destinationPath))
                {
                    stream?.CopyTo(file);
                }

                //英文默认模板
                destinationPath = reportTemplatesFolder + "/Default_en.json";
                resourceName = asmName + ".Resource.ReportTemplates.Default_en.json";
                using (var stream = asm.GetManifestResourceStream(resourceName))
                using (var file = File.Create(destinationPath))
                {
                    stream?.CopyTo(file);
                }

            }
        }
    }
}
