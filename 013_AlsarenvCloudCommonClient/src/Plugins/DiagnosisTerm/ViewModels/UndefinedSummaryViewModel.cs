/*
 * Shows one free-text summary attached to a term application and lets the user delete it. The view
 * model is always user level and keeps its owning application so the delete request can name that
 * application as parent.
 */
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    public class UndefinedSummaryViewModel : TermElementViewModel
    {
        private readonly IDiagnosisTermManager _termManager;
        private readonly IUIManager _uiManager;
        private readonly TermApplicationViewModel _application;
        private string _unDefinedSummary;
        public string UndefinedSummary
        {
            get
            {
                return _unDefinedSummary;
            }

            set
            {
                if (_unDefinedSummary != value)
                {
                    _unDefinedSummary = value;
                    OnPropertyChanged(() => UndefinedSummary);
                }
            }
        }
 
        /// <summary>
        /// The summary's Name becomes the displayed text. The managers come from AppManager, which
        /// must already have them registered.
        /// </summary>
        public UndefinedSummaryViewModel(TermElement summary,TermApplicationViewModel application)
            : base(TermElementLevel.User)
        {
            _application = application;
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            UndefinedSummary = summary.Name;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        /// <summary>
        /// Only after a Yes answer, a TermElement is built from the current text with type
        /// UnDefinedSummary and the owning application's name as parent, and the manager is asked
        /// to remove the matching term. This view model does not remove itself from any list.
        /// </summary>
        protected override void OnDelete(object o)
        {
            if (_uiManager.ShowMessageBox("Warning", "ConfirmToDelete", MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                _termManager.RemoveTerm(new TermElement(UndefinedSummary){TermType = TermType.UnDefinedSummary,ParentName = _application.ApplicationName});
            }
        }
    }
}
