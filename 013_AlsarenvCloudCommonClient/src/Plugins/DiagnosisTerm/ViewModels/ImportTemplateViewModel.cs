/*
 * Imports a diagnosis-term template from a JSON file. The page is built with a file path and the
 * user supplies a template name. The submit command checks both, refuses a name that matches an
 * existing template's translated name, and reads the file as a list of term categories. It wraps
 * them in a new user-level template and hands that template to the diagnosis-term manager. Input
 * errors keep the page open, while every path that reaches the file-reading step closes it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.Interfaces;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    /// <summary>
    /// 导入模板
    /// </summary>
    public class ImportTemplateViewModel : BasePageViewModel, IImportTemplateViewModel
    {
        /// <summary>
        /// 导入模板名称
        /// </summary>
        private string _templateName;

        /// <summary>
        /// UI管理器
        /// </summary>
        private readonly IUIManager _uiManager;

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                if (_templateName != value)
                {
                    _templateName = value;
                    OnPropertyChanged("TemplateName");
                }
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        public ButtonCommand SubmitCommand { get; private set; }

        /// <summary>
        /// 诊断术语导入模板
        /// </summary>
        /// <param name="filePath"></param>
        public ImportTemplateViewModel(string filePath)
        {
            // The path is fixed for the life of the page and only the name is editable; an empty
            // path is caught at submit time, not here.
            FilePath = filePath;
            // 初始化UI管理器
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            SubmitCommand = new ButtonCommand(OnSubmit);
        }

        /// <summary>
        /// 导入模板
        /// </summary>
        /// <param name="o"></param>
        private void OnSubmit(object o)
        {
            // Each check before the try block returns early, so its warning leaves the page open
            // for the user to correct the input.
            if (string.IsNullOrEmpty(FilePath))
            {
                _uiManager.ShowMessageBox("Warning", "FileIsRequired");
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(TemplateName))
                {
                    _uiManager.ShowMessageBox("Warning", "TemplateNameIsRequired");
                    return;
                }
                else
                {
                    var templateManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
                    // Existing template names are passed through Translate() before comparison, so
                    // the typed name is checked against the translated form, not the stored one.
                    if (templateManager.Templates.FirstOrDefault(q => q.Name.Translate() == TemplateName) != null)
                    {
                        _uiManager.ShowMessageBox("Warning", "TemplateNameHasExist");
                        return;
                    }

                    try
                    {
                        var template = new TermTemplate(TemplateName, TermElementLevel.User);
                        // The whole file is read as UTF-8 and deserialized as a list of
                        // TermCategory. A read or parse exception goes to the catch below, and a
                        // null result is handled just after.
                        var itemInfo = JsonHelper.DeserializerJsonResult<List<TermCategory>>(File.ReadAllText(FilePath, Encoding.UTF8));
                        if (itemInfo == null)
                        {
                            // This return is inside the try, so the finally block still runs and
                            // the page closes after the warning.
                            _uiManager.ShowMessageBox("Warning", "TermFileContentError");
                            return;
                        }
                        else
                        {
                            // The categories are added at user level before the template is
                            // registered with the manager.
                            template.AddCategories(itemInfo, TermElementLevel.User);
                            templateManager.AddTemplate(template);
                            _uiManager.ShowHintMessage("ImportTemplateSuccessful");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading, parsing or registering shows the same
                        // content-error warning, and the exception details go only to the debug
                        // log.
                        _uiManager.ShowMessageBox("Warning", "TermFileContentError");
                        Logger.WriteLineDebug($"Import term template error: {ex}");
                    }
                    finally
                    {
                        // Runs on success, on a null result and after an exception alike.
                        OnClosedRequest();
                    }
                }
            }
        }
    }

}
