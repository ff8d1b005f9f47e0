/*
 * Presents one category of a term template. It wraps a TermCategory entity, creates a
 * TermApplicationViewModel for each of its applications and selects the first. User-level
 * categories can be renamed, deleted or given a new application. Every change goes to the shared
 * diagnosis-term manager, and creation and deletion are followed by SaveChanged. A rename is
 * checked against the sibling categories of the owning TermTemplateViewModel, and child
 * applications read CategoryName from this object when building their own manager requests.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    /// <summary>
    /// 术语章节的视图模型
    /// </summary>
    public class TermCategoryViewModel : TermElementViewModel
    {
        /// <summary>
        /// 选中的术语条目
        /// </summary>
        private TermApplicationViewModel _selectedApplication;

        /// <summary>
        /// 术语版本
        /// </summary>
        private readonly TermTemplateViewModel _termTemplate;

        /// <summary>
        /// 术语管理器
        /// </summary>
        private readonly IDiagnosisTermManager _termManager;

        /// <summary>
        /// UI管理器
        /// </summary>
        private readonly IUIManager _uiManager;

        /// <summary>
        /// 术语章节实体
        /// </summary>
        private readonly TermCategory _termCategory;

        /// <summary>
        /// 章节名称
        /// </summary>
        private string _categoryName;

        /// <summary>
        /// 术语名称
        /// </summary>
        private string _applicationName;

        /// <summary>
        /// 创建术语
        /// </summary>
        public ButtonCommand CreateApplication { get; private set; }

        /// <summary>
        /// 术语集合
        /// </summary>
        public ObservableCollection<TermApplicationViewModel> Applications { get; private set; }

        /// <summary>
        /// 术语
        /// </summary>
        public TermApplicationViewModel SelectedApplication
        {
            get
            {
                return _selectedApplication;
            }
            set
            {
                if (_selectedApplication != value)
                {
                    _selectedApplication = value;
                    OnPropertyChanged("SelectedApplication");
                }
            }
        }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            get { return _categoryName; }
            set
            {
                if (_categoryName != value)
                {
                    // The first assignment from the constructor passes straight through. Later
                    // changes to a user-level category are sent to the manager only while it can
                    // save.
                    if (_categoryName != null && _termCategory.Level == TermElementLevel.User && _termManager.CanSave)
                    {
                        if (!UpdateCategory(_categoryName, value))
                        {
                            // A refused rename keeps the old name and leaves editing mode on so
                            // the user can retry.
                            IsEditing = true;
                            return;
                        }
                    }
                    _categoryName = value;
                    OnPropertyChanged("CategoryName");
                }

            }
        }

        /// <summary>
        /// 术语名称
        /// </summary>
        public string ApplicationName
        {
            get { return _applicationName; }
            set
            {
                // This holds the text typed for a new application, not the name of an existing
                // child; it is cleared after a successful create.
                if (_applicationName != value)
                {
                    _applicationName = value;
                    OnPropertyChanged("ApplicationName");
                }
            }
        }

        /// <summary>
        /// 术语章节的视图模型
        /// </summary>
        /// <param name="categoryInfo"></param>
        /// <param name="termTemplate"></param>
        public TermCategoryViewModel(TermCategory categoryInfo, TermTemplateViewModel termTemplate) : base(categoryInfo.Level)
        {
            // 初始化术语管理类
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();

            // 初始化UI管理类
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            _termCategory = categoryInfo;
            _termTemplate = termTemplate;

            // Set while the field is still null, so no rename request is issued during
            // construction.
            CategoryName = categoryInfo.Name;
            Applications = new ObservableCollection<TermApplicationViewModel>();

            // 加载章节的子项（术语）
            foreach (var applicationPairs in categoryInfo.Applications)
            {
                TermApplicationViewModel tempApplication = new TermApplicationViewModel(applicationPairs, this);
                Applications.Add(tempApplication);
            }

            // Null when the category has no applications.
            SelectedApplication = Applications.FirstOrDefault();

            CreateApplication = new ButtonCommand(OnCreateApplication);
        }

        /// <summary>
        /// 创建术语的方法
        /// </summary>
        /// <param name="o"></param>
        private async void OnCreateApplication(object o)
        {
            // An empty name shows a warning instead. A whitespace-only name passes this check and
            // is then compared trimmed.
            if (!string.IsNullOrEmpty(ApplicationName))
            {
                // Both sides are trimmed here, so " Liver " counts as a duplicate of "Liver".
                if (Applications.FirstOrDefault(x => x.ApplicationName.Trim() == ApplicationName.Trim()) != null)
                {
                    await _uiManager.ShowMessageBoxAsync("Warning", "ExistSameName", MessageBoxButtonEnum.OK);
                    return;
                }
                // The parent name comes from the wrapped entity's Name, not from the CategoryName
                // property.
                TermApplication tempApplication = new TermApplication(ApplicationName, TermElementLevel.User)
                {
                    ParentName = _termCategory.Name
                };
                _termManager.AddTerm(tempApplication);
                _termManager.SaveChanged();
                // The input is cleared only after the add and save calls return, ready for the
                // next name.
                ApplicationName = string.Empty;
            }
            else
            {
                await _uiManager.ShowMessageBoxAsync("Warning", "InputIsEmpty", MessageBoxButtonEnum.OK);
            }
        }

        /// <summary>
        /// 分类章节更新
        /// </summary>
        /// <param name="oldName">旧名称</param>
        /// <param name="newName">新名称</param>
        /// <returns>是否更新成功</returns>
        private bool UpdateCategory(string oldName, string newName)
        {
            if (string.IsNullOrEmpty(newName))
            {
                _uiManager.ShowMessageBox("Warning", "InputIsEmpty");
                return false;
            }
            // The new name is compared against every category in the owning template; only their
            // names are trimmed.
            if (_termTemplate.Categories.FirstOrDefault(x => x.CategoryName.Trim() == newName) != null)
            {
                _uiManager.ShowMessageBox("Warning", "ExistSameName");
                return false;
            }

            // A blank or whitespace-only old name skips the manager call, yet the method still
            // returns true.
            if (!string.IsNullOrWhiteSpace(oldName) && !string.IsNullOrWhiteSpace(newName))
                _termManager.UpdateTerm(new TermCategory(oldName, TermElementLevel.User), new TermCategory(newName, TermElementLevel.User));
            return true;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="o"></param>
        protected override async void OnDelete(object o)
        {
            // After confirmation, the category is removed by its current name at user level and
            // the change is saved.
            if (await _uiManager.ShowMessageBoxAsync("Warning", "ConfirmToDelete", MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                _termManager.RemoveTerm(new TermCategory(CategoryName, TermElementLevel.User));
                _termManager.SaveChanged();
            }
        }
    }
}
