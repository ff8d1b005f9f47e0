/*
 * Imports a diagnosis-term template from a JSON file. The file path comes in through the
 * constructor and the template name is typed by the user. On submit, the code checks both, rejects
 * a name already used by an existing template, reads the file as UTF-8 and deserializes it into a
 * list of categories. It then attaches those categories to a new user-level template and registers
 * that template with the term manager.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;
using Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.Interfaces;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Log;


namespace Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.ViewModels
{
    internal class ImportTemplateViewModel : BasePageViewModel, IImportTemplateViewModel
    {
        private readonly IUIManager _uiManager;
        public string FilePath { get; private set; }

        private string _templateName;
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
        public ButtonCommand SubmitCommand { get; private set; }

        public ImportTemplateViewModel(string filePath)
        {
            FilePath = filePath;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            SubmitCommand = new ButtonCommand(OnSubmit);
        }

        /// <summary>
        /// The checks run in order: file path, then name, then duplicate. Each failure shows a
        /// warning and returns before the try block, so the page stays open for the user to correct
        /// the input.
        /// </summary>
        private void OnSubmit(object o)
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                _uiManager.ShowMessageBox("Warning", "FileIsRequired", MessageBoxButtonEnum.Ok);
                return;
            }
            if (string.IsNullOrEmpty(TemplateName))
            {
                _uiManager.ShowMessageBox("Warning", "TemplateNameIsRequired", MessageBoxButtonEnum.Ok);
                return;
            }
            var termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            // Existing template names are passed through TranslateHelper before comparison, so the
            // typed name is matched against the translated form of each stored name.
            var oldTemplate = termManager.Templates.FirstOrDefault(q => TranslateHelper.Translate(q.Name) == this.TemplateName);
            if (oldTemplate != null)
            {
                _uiManager.ShowMessageBox("Warning", "TemplateNameHasExist", MessageBoxButtonEnum.Ok);
                return;
            }
            TermTemplate template;
            try
            {
                template = new TermTemplate(this.TemplateName, TermElementLevel.User);
                var fileStr = File.ReadAllText(FilePath, Encoding.UTF8);
                
                var categories = JsonHelper.DeserializerJsonResult<System.Collections.Generic.List<TermCategory>>(fileStr);
                // A null result means the file content did not deserialize into a category list.
                // This return still goes through the finally block, so the page closes after the
                // warning.
                if (categories == null)
                {
                    _uiManager.ShowMessageBox("Warning", "TermFileContentError", MessageBoxButtonEnum.Ok);
                    return;
                }
                // The imported categories are attached with System level, while the template
                // itself was created with User level.
                template.AddCategories(categories, TermElementLevel.System);

                termManager.AddTemplate(template);

                _uiManager.ShowHintMessage("ImportTemplateSuccessful");
            }
            catch (Exception ex)
            {
                //Json格式有误
                _uiManager.ShowMessageBox("Warning", "TermFileContentError", MessageBoxButtonEnum.Ok);
                Logger.WriteLineDebug(string.Format("Import term template error: {0}", ex));
                return;
            }
            finally
            {
                // This runs after success, after the null-content return and after any exception,
                // so once validation has passed the page always requests closing.
                OnClosedRequest();
            }
        }
    }
}
