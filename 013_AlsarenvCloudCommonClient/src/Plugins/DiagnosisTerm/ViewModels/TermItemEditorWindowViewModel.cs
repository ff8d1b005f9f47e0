/*
 * Backs a modal editor for a single term item. The constructor copies the item's description and
 * summary into local fields, and the bound properties edit those copies. The confirm command
 * writes both values back to the item, calls SaveChanged on the diagnosis-term manager and closes
 * the window. Closing without confirming leaves the item unchanged.
 */
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    /// <summary>
    /// 术语条目编辑窗口视图模型
    /// </summary>
    internal class TermItemEditorWindowViewModel : ModalPageViewModel
    {
        /// <summary>
        /// 术语条目
        /// </summary>
        private readonly TermItemViewModel _termItemViewModel;

        /// <summary>
        /// 术语描述
        /// </summary>
        private string _termDescription;

        /// <summary>
        /// 术语简述
        /// </summary>
        private string _termSummary;

        /// <summary>
        /// 术语描述
        /// </summary>
        public string TermDescription
        {
            get => _termDescription;
            set
            {
                if (_termDescription != value)
                {
                    _termDescription = value;
                    // The lambda form names the property through an expression instead of a string
                    // literal.
                    OnPropertyChanged(() => TermDescription);
                }
            }
        }

        /// <summary>
        /// 术语简述
        /// </summary>
        public string TermSummary
        {
            get => _termSummary;
            set
            {
                if (_termSummary != value)
                {
                    _termSummary = value;
                    OnPropertyChanged(() => TermSummary);
                }
            }
        }

        /// <summary>
        /// 确认选择术语
        /// </summary>
        public ButtonCommand ConfirCommand { get; }

        /// <summary>
        /// 术语条目编辑窗口
        /// </summary>
        /// <param name="termItemViewModel"></param>
        public TermItemEditorWindowViewModel(TermItemViewModel termItemViewModel)
        {
            _termItemViewModel = termItemViewModel;
            // The fields are assigned directly, so no change notifications fire during
            // construction.
            _termDescription = termItemViewModel.ItemDescription;
            _termSummary = termItemViewModel.ItemSummary;
            ConfirCommand = new ButtonCommand(UpdateTermItem, "Confirm");
        }

        /// <summary>
        /// 保存术语的修改
        /// </summary>
        /// <param name="o"></param>
        public void UpdateTermItem(object o)
        {
            // Both values are written back even if only one was edited, and SaveChanged follows so
            // the manager saves them.
            _termItemViewModel.ItemDescription = _termDescription;
            _termItemViewModel.ItemSummary = _termSummary;
            AppManager.Instance.GetManager<IDiagnosisTermManager>().SaveChanged();
            // The window closes only after the save call has returned.
            OnClosedRequest();
        }
    }
}
