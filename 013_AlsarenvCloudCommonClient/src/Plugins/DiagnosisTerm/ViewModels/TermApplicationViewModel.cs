/*
 * Presents one term application inside a category. It wraps a TermApplication entity, builds a
 * view model for each of its items and one summary entry per distinct summary text. It keeps full
 * lists (TermItems, TermItemSummaries) beside the filtered lists the view binds to (ShowItems,
 * ShowItemSummaries). Keyword filters rebuild the shown lists from the full ones and reselect the
 * first visible item. Creating items, renaming and deleting go through the shared diagnosis-term
 * manager, followed by SaveChanged, while new items are also inserted into the local lists
 * directly.
 */
using System;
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
    /// 诊断术语的一个诊断条目的ViewModel视图模型
    /// </summary>
    public class TermApplicationViewModel : TermElementViewModel
    {
        /// <summary>
        /// 选择的术语项
        /// </summary>
        private TermItemViewModel _selectedItem;

        /// <summary>
        /// 术语管理器
        /// </summary>
        private readonly IDiagnosisTermManager _termManager;

        /// <summary>
        /// UI管理器
        /// </summary>
        private readonly IUIManager _uiManager;

        /// <summary>
        /// 术语实体类
        /// </summary>
        private readonly TermApplication _application;

        /// <summary>
        /// 术语名称
        /// </summary>
        private string _applicationName;

        /// <summary>
        /// 父类术语章节
        /// </summary>
        private readonly TermCategoryViewModel _category;

        /// <summary>
        /// 新的术语描述
        /// </summary>
        private string _newDescription;

        /// <summary>
        /// 新的术语简介
        /// </summary>
        private string _newSummary;

        /// <summary>
        /// 术语描述筛选条件
        /// </summary>
        private string _itemDescriptionSearchKeyword;

        /// <summary>
        /// 术语描述
        /// </summary>
        public ObservableCollection<TermItemViewModel> ShowItems { get; private set; }

        /// <summary>
        /// 术语简介
        /// </summary>
        public ObservableCollection<TermItemSummaryViewModel> ShowItemSummaries { get; private set; }

        /// <summary>
        /// 术语描述
        /// </summary>
        public Collection<TermItemViewModel> TermItems { get; private set; }

        /// <summary>
        /// 术语简介
        /// </summary>
        public Collection<TermItemSummaryViewModel> TermItemSummaries { get; private set; }

        /// <summary>
        /// 未定义的术语简介
        /// </summary>
        public ObservableCollection<UndefinedSummaryViewModel> UnDefinedSummaries { get; private set; }

        /// <summary>
        /// 术语章节
        /// </summary>
        public TermCategoryViewModel Category => _category;

        /// <summary>
        /// 术语名称
        /// </summary>
        public string ApplicationName
        {
            get { return _applicationName; }
            set
            {
                if (_applicationName != value)
                {
                    // A rename is sent to the manager only after the first assignment (the field
                    // is still null during construction), only for a user-level application, and
                    // only while the manager can save. Otherwise the value is simply stored.
                    if (_applicationName != null && _application.Level == TermElementLevel.User && _termManager.CanSave)
                    {
                        if (!UpdateApplication(_applicationName, value))
                        {
                            // When UpdateApplication refuses the name, the old name is kept and
                            // editing mode is switched back on so the user can correct the input.
                            IsEditing = true;
                            return;
                        }
                    }
                    _applicationName = value;
                    OnPropertyChanged("ApplicationName");
                }
            }
        }

        /// <summary>
        /// 术语
        /// </summary>
        public TermItemViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Null is ignored. When a filter leaves ShowItems empty, FirstOrDefault yields
                // null and the previously selected item stays selected.
                if (value != null)
                {
                    _selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        /// <summary>
        /// 用户自定义术语描述
        /// </summary>
        public string NewDescription
        {
            get
            {
                return _newDescription;
            }
            set
            {
                if (_newDescription != value)
                {
                    _newDescription = value;
                    OnPropertyChanged("NewDescription");
                }
            }
        }

        /// <summary>
        /// 用户自定义术语简述
        /// </summary>
        public string NewSummary
        {
            get
            {
                return _newSummary;
            }
            set
            {
                if (_newSummary != value)
                {
                    _newSummary = value;
                    OnPropertyChanged("NewSummary");
                }
            }
        }

        /// <summary>
        /// 术语描述搜索关键字
        /// </summary>
        public string ItemDescriptionSearchKeyword
        {
            get { return _itemDescriptionSearchKeyword;}
            set
            {
                if (_itemDescriptionSearchKeyword != value)
                {
                    _itemDescriptionSearchKeyword = value;
                    // The filter runs before the change notification, so listeners that react to
                    // the new keyword already see the filtered ShowItems.
                    DescriptionSearchKeywordChanged(value);
                    OnPropertyChanged("ItemDescriptionSearchKeyword");
                }
            }
        }

        /// <summary>
        /// 是否有未定义术语
        /// </summary>
        public bool HasUndefinedSummary { get; private set; }

        /// <summary>
        /// 创建术语项
        /// </summary>
        public ButtonCommand CreateItem { get; private set; }

        /// <summary>
        /// 完成术语
        /// </summary>
        public ButtonCommand FinishCommand { get; private set; }

        /// <summary>
        /// 诊断术语的一个诊断条目的ViewModel视图模型
        /// </summary>
        /// <param name="applicationInfo"></param>
        /// <param name="category"></param>
        public TermApplicationViewModel(TermApplication applicationInfo, TermCategoryViewModel category) : base(applicationInfo.Level)
        {
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            _application = applicationInfo;
            _category = category;
            // Assigned while the field is still null, so the setter only stores the name and makes
            // no rename request.
            ApplicationName = applicationInfo.Name;
            ShowItems = new ObservableCollection<TermItemViewModel>();
            ShowItemSummaries = new ObservableCollection<TermItemSummaryViewModel>();

            // TermItems and TermItemSummaries hold every entry; the Show collections are the
            // subsets rebuilt by the keyword methods.
            TermItems = new Collection<TermItemViewModel>();
            TermItemSummaries = new Collection<TermItemSummaryViewModel>();
            UnDefinedSummaries = new ObservableCollection<UndefinedSummaryViewModel>();

            foreach (var itemInfo in _application.Items)
            {
                TermItemViewModel item = new TermItemViewModel(itemInfo, this);
                ShowItems.Add(item);
                TermItems.Add(item);

                // Summaries are de-duplicated by text. For example, items with summaries "A", "B",
                // "A" give two summary entries, each tied to the first item that carries that
                // summary.
                if (ShowItemSummaries.All(q => q.Summary != itemInfo.Summary))
                {
                    TermItemSummaryViewModel itemSummary = new TermItemSummaryViewModel(itemInfo, item);
                    ShowItemSummaries.Add(itemSummary);
                    TermItemSummaries.Add(itemSummary);
                }
            }

            // HasUndefinedSummary is set only here and raises no change notification. It is true
            // only when the entity lists at least one undefined summary.
            if (_application.UnDefinedSummaries != null && _application.UnDefinedSummaries.Count > 0)
            {
                foreach (var undefinedSummaryInfo in _application.UnDefinedSummaries)
                {
                    UndefinedSummaryViewModel itemSummary = new UndefinedSummaryViewModel(undefinedSummaryInfo, this);
                    UnDefinedSummaries.Add(itemSummary);
                }

                HasUndefinedSummary = true;
            }

            SelectedItem = ShowItems.FirstOrDefault();
            CreateItem = new ButtonCommand(OnCreateItem);
            FinishCommand = new ButtonCommand(OnSelectItemFinish);
            _termManager.SelectTermItemsCleared += OnSelectTermItemsCleared;
        }

        /// <summary>
        /// 选择的术语列表被清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectTermItemsCleared(object sender,EventArgs e)
        {
            // ToList takes a snapshot, so the loop is unaffected if setting IsSelected changes
            // ShowItems. Items hidden by the current filter are not unselected.
            foreach (var showItem in ShowItems.Where(s => s.IsSelected).ToList())
            {
                showItem.IsSelected = false;
            }
        }

        /// <summary>
        /// 根据关键字查找更新术语条目（简述和描述用同一个）
        /// </summary>
        /// <param name="keyword"></param>
        public void LoadTermItemsByKeyword(string keyword)
        {
            ShowItems.Clear();
            // Matching is case-insensitive because both sides go through ToUpperInvariant. For
            // example, keyword "abc" matches description "xABCy". An item matches on its
            // description or its summary, and a null or empty keyword restores every item.
            foreach (var item in TermItems.Where(x =>string.IsNullOrEmpty(keyword) || (x.ItemDescription.ToUpperInvariant().Contains(keyword.ToUpperInvariant())
            || x.ItemSummary.ToUpperInvariant().Contains(keyword.ToUpperInvariant()))))
            {
                ShowItems.Add(item);
            }

            ShowItemSummaries.Clear();
            // Summary entries are filtered on their own text only. An item can stay visible
            // through its description while its summary entry is hidden.
            foreach (var item in TermItemSummaries.Where(x =>string.IsNullOrEmpty(keyword) || x.Summary.ToUpperInvariant().Contains(keyword.ToUpperInvariant())))
            {
                ShowItemSummaries.Add(item);
            }

            SelectedItem = ShowItems.FirstOrDefault();
        }

        /// <summary>
        /// 根据术语关键字过滤术语列表
        /// </summary>
        /// <param name="keyword"></param>
        private void DescriptionSearchKeywordChanged(string keyword)
        {
            ShowItems.Clear();
            // Unlike LoadTermItemsByKeyword, this filter looks only at descriptions and leaves
            // ShowItemSummaries as it is.
            foreach (var item in TermItems.Where(x => string.IsNullOrEmpty(keyword) || (x.ItemDescription.ToUpperInvariant().Contains(keyword.ToUpperInvariant()))))
            {
                ShowItems.Add(item);
            }
            SelectedItem = ShowItems.FirstOrDefault();
        }

        /// <summary>
        /// 确认选择术语
        /// </summary>
        /// <param name="o"></param>
        private void OnSelectItemFinish(object o)
        {
            _termManager.FinishSelectedTermItem();
        }

        /// <summary>
        /// 创建术语条目
        /// </summary>
        /// <param name="o"></param>
        private async void OnCreateItem(object o)
        {
            // Both inputs must be non-empty. Each failed check awaits its message box and returns
            // without calling the manager.
            if (string.IsNullOrEmpty(NewDescription))
            {
                await _uiManager.ShowMessageBoxAsync("Warning", "InputDescription", MessageBoxButtonEnum.OK);
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(NewSummary))
                {
                    await _uiManager.ShowMessageBoxAsync("Warning", "InputSummary", MessageBoxButtonEnum.OK);
                    return;
                }
                else
                {
                    // Only items currently in ShowItems are checked; their trimmed descriptions
                    // are compared with NewDescription as typed.
                    if (ShowItems.FirstOrDefault(x => x.ItemDescription.Trim() == NewDescription) != null)
                    {
                        await _uiManager.ShowMessageBoxAsync("Warning", "ExistSameName", MessageBoxButtonEnum.OK);
                        return;
                    }

                    // The new item is built at user level with the current category name and this
                    // application's name.
                    TermItem itemInfo = new TermItem(NewDescription, NewSummary, _category.CategoryName, ApplicationName, TermElementLevel.User);
                    // The item is added and saved through the manager first; the local lists are
                    // then updated directly rather than reloaded.
                    _termManager.AddTerm(itemInfo);
                    _termManager.SaveChanged();
                    // 更新当前术语列表
                    TermItemViewModel item = new TermItemViewModel(itemInfo, this);
                    // The new item goes to the front of both TermItems and ShowItems.
                    TermItems.Insert(0, item);
                    ShowItems.Insert(0, item);


                    // Same de-duplication as in the constructor: a summary entry is added at the
                    // front only if no shown summary already has that text.
                    if (ShowItemSummaries.All(q => q.Summary != itemInfo.Summary))
                    {
                        TermItemSummaryViewModel itemSummary = new TermItemSummaryViewModel(itemInfo, item);
                        TermItemSummaries.Insert(0, itemSummary);
                        ShowItemSummaries.Insert(0, itemSummary);
                    }

                    // After the inputs are cleared, the first shown item is selected, which is the
                    // item just inserted at index 0.
                    NewDescription = string.Empty;
                    NewSummary = string.Empty;
                    SelectedItem = ShowItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// 更新术语实体
        /// </summary>
        /// <param name="oldName">旧术语名称</param>
        /// <param name="newName">新术语名称</param>
        /// <returns>修改是否成功</returns>
        private bool UpdateApplication(string oldName, string newName)
        {
            // A false result makes the ApplicationName setter keep the old name and reopen
            // editing.
            if (string.IsNullOrEmpty(newName))
            {
                _uiManager.ShowMessageBox("Warning", "InputIsEmpty");
                return false;
            }

            // Sibling applications in the same category are checked. Their names are trimmed, but
            // the new name is compared as given.
            if (_category.Applications.FirstOrDefault(x => x.ApplicationName.Trim() == newName) != null)
            {
                _uiManager.ShowMessageBox("Warning", "ExistSameName");
                return false;
            }

            // The manager receives fresh TermApplication objects that identify the application by
            // name and parent category, not the wrapped entity.
            if (!string.IsNullOrEmpty(oldName) && !string.IsNullOrEmpty(newName))
                _termManager.UpdateTerm(new TermApplication(oldName, TermElementLevel.User) { ParentName = _category.CategoryName }, new TermApplication(newName, TermElementLevel.User) { ParentName = _category.CategoryName });
            // Also reached when oldName is empty; the manager is then not called, but the rename
            // is still accepted.
            return true;
        }

        /// <summary>
        /// 删除
        /// </summary>
        protected override async void OnDelete(object o)
        {
            // Nothing is removed unless the user answers Yes.
            if (await _uiManager.ShowMessageBoxAsync("Warning", "ConfirmToDelete", MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                // The target is described by its current name and parent category, always at user
                // level.
                _termManager.RemoveTerm(new TermApplication(ApplicationName, TermElementLevel.User) { ParentName = _category.CategoryName });
                _termManager.SaveChanged();
            }
        }
    }
}
