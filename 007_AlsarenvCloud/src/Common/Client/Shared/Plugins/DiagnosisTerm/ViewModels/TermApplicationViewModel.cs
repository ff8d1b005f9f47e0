/*
 * Shows one term application of a category and lets the user browse, search, add items, rename the
 * application and delete it. The constructor wraps each stored item in an item view model and
 * fills two pairs of lists. TermItems and TermItemSummaries hold everything, while ShowItems and
 * ShowItemSummaries hold the filtered subset and are rebuilt by the keyword searches. Changes go
 * through the term manager: AddTerm for new items, UpdateTerm for renames and RemoveTerm for
 * deletion, with SaveChanged after add and delete. The manager's SelectTermItemsCleared event
 * clears the selection flags of the shown items.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;


namespace Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.ViewModels
{
    public class TermApplicationViewModel : TermElementViewModel
    {
        public ObservableCollection<TermItemViewModel> ShowItems { get; private set; }
        public ObservableCollection<TermItemSummaryViewModel> ShowItemSummaries { get; private set; }
        private TermItemViewModel _selectedItem;
        public Collection<TermItemViewModel> TermItems { get; private set; }
        public Collection<TermItemSummaryViewModel> TermItemSummaries { get; private set; }
        public ObservableCollection<UndefinedSummaryViewModel> UnDefinedSummaries { get; private set; }

        private readonly IDiagnosisTermManager _termManager;
        private readonly IUIManager _uiManager;

        private readonly TermApplication _application;
        private string _applicationName;
        public TermCategoryViewModel Category => _category;
        public string ApplicationName
        {
            get { return _applicationName; }
            set
            {
                if (_applicationName != value)
                {
                    // A rename is sent to the manager only after the first assignment and only for
                    // user-level applications when the manager allows saving. The constructor's
                    // initial set finds _applicationName null and skips this branch; in every
                    // skipped case the new name is simply stored.
                    if (_applicationName != null && _application.Level == TermElementLevel.User && _termManager.CanSave)
                    {
                        // When the rename is rejected, the old name is kept, no change
                        // notification is raised and IsEditing is switched on.
                        if (!UpdateApplication(_applicationName, value))
                        {
                            IsEditing = true;
                            return;
                        }
                    }
                    _applicationName = value;

                    OnPropertyChanged("ApplicationName");
                }
            }
        }

        public TermItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Null is ignored, so when a filter leaves ShowItems empty, the previous selection
                // stays in place.
                if (value != null)
                {
                    _selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        private readonly TermCategoryViewModel _category;


        private string _newDescription;

        public string NewDescription
        {
            get { return _newDescription; }
            set
            {
                if (_newDescription != value)
                {
                    _newDescription = value;
                    OnPropertyChanged("NewDescription");
                }
            }
        }

        private string _newSummary;

        public string NewSummary
        {
            get => _newSummary;
            set
            {
                if (_newSummary != value)
                {
                    _newSummary = value;
                    OnPropertyChanged("NewSummary");
                }
            }
        }


        private string _itemDescriptionSearchKeyword;

        public string ItemDescriptionSearchKeyword
        {
            get => _itemDescriptionSearchKeyword;
            set
            {
                if (_itemDescriptionSearchKeyword != value)
                {
                    _itemDescriptionSearchKeyword = value;
                    DescriptionSearchKeywordChanged(value);
                    OnPropertyChanged("ItemDescriptionSearchKeyword");
                }
            }
        }

        /// <summary>
        /// This flag is set only in the constructor and raises no change notification.
        /// </summary>
        public bool HasUndefinedSummary { get; private set; }

        public ButtonCommand CreateItem { get; private set; }
        public ButtonCommand FinishCommand { get; private set; }

        public TermApplicationViewModel(TermApplication applicationInfo, TermCategoryViewModel category) : base(applicationInfo.Level)
        {
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _application = applicationInfo;
            _category = category;
            ApplicationName = applicationInfo.Name;
            ShowItems = new ObservableCollection<TermItemViewModel>();
            ShowItemSummaries = new ObservableCollection<TermItemSummaryViewModel>();
            TermItems = new Collection<TermItemViewModel>();
            TermItemSummaries = new Collection<TermItemSummaryViewModel>();
            UnDefinedSummaries = new ObservableCollection<UndefinedSummaryViewModel>();
            var items = _application.Items;
            foreach (var itemInfo in items)
            {
                var itemVm = new TermItemViewModel(itemInfo, this);
                ShowItems.Add(itemVm);
                TermItems.Add(itemVm);
                // One summary view model is kept per distinct summary text, tied to the first item
                // that carries it. For example, items (A,"x"), (B,"x") and (C,"y") produce two
                // summaries, one for A and one for C.
                if (ShowItemSummaries.All(q => q.Summary != itemInfo.Summary))
                {
                    var itemSummaryVm = new TermItemSummaryViewModel(itemInfo, itemVm);
                    ShowItemSummaries.Add(itemSummaryVm);
                    TermItemSummaries.Add(itemSummaryVm);
                }
            }

            if (_application.UnDefinedSummaries != null && _application.UnDefinedSummaries.Count > 0)
            {
                foreach (var unDefinedSummary in _application.UnDefinedSummaries)
                {
                    var unDefinedSummaryVm = new UndefinedSummaryViewModel(unDefinedSummary, this);
                    UnDefinedSummaries.Add(unDefinedSummaryVm);
                }
                HasUndefinedSummary = true;
            }

            SelectedItem = ShowItems.FirstOrDefault();

            CreateItem = new ButtonCommand(OnCreateItem);
            FinishCommand = new ButtonCommand(OnSelectItemFinish);//多选模式，完成多选

            // Through this subscription, a clear-selection request from the manager resets
            // IsSelected on the shown items.
            _termManager.SelectTermItemsCleared += OnSelectTermItemsCleared;
        }

        private void OnSelectTermItemsCleared(object sender, System.EventArgs e)
        {
            // The matching items are copied into a list first, so the flags are changed over a
            // fixed list rather than a live query.
            var selectedItems = ShowItems.Where(s => s.IsSelected).ToList();
            foreach (var item in selectedItems)
            {
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Filters both shown lists without regard to case by comparing upper-invariant forms. An
        /// item matches if its description or summary contains the keyword, and a summary matches
        /// if its text does. A null or empty keyword restores everything; for example, keyword "ab"
        /// matches the description "xAbc".
        /// </summary>
        public void LoadTermItemsByKeyword(string keyword)
        {
            ShowItems.Clear();
            var items = TermItems.Where(x => string.IsNullOrEmpty(keyword) ||
                x.ItemDescription.ToUpperInvariant().Contains(keyword.ToUpperInvariant()) ||
                x.ItemSummary.ToUpperInvariant().Contains(keyword.ToUpperInvariant()));
            foreach (var item in items)
            {
                ShowItems.Add(item);
            }
            ShowItemSummaries.Clear();
            var itemSummaries = TermItemSummaries.Where(x => string.IsNullOrEmpty(keyword) || x.Summary.ToUpperInvariant().Contains(keyword.ToUpperInvariant()));
            foreach (var item in itemSummaries)
            {
                ShowItemSummaries.Add(item);
            }
            SelectedItem = ShowItems.FirstOrDefault();
        }

        /// <summary>
        /// Called from the ItemDescriptionSearchKeyword setter. It narrows only ShowItems and only
        /// by description, leaving ShowItemSummaries as they were.
        /// </summary>
        private void DescriptionSearchKeywordChanged(string keyword)
        {
            ShowItems.Clear();
            var items = TermItems.Where(x => string.IsNullOrEmpty(keyword) || x.ItemDescription.ToUpperInvariant().Contains(keyword.ToUpperInvariant()));
            foreach (var item in items)
            {
                ShowItems.Add(item);
            }
            SelectedItem = ShowItems.FirstOrDefault();
        }

        private void OnSelectItemFinish(object o)
        {
            _termManager.FinishSelectedTermItem();
        }

        private async void OnCreateItem(object o)
        {
            if (string.IsNullOrEmpty(NewDescription))
            {
                await _uiManager.ShowMessageBoxAsync("Warning", "InputDescription", MessageBoxButtonEnum.Ok);
                return;
            }

            if (string.IsNullOrEmpty(NewSummary))
            {
                await _uiManager.ShowMessageBoxAsync("Warning", "InputSummary", MessageBoxButtonEnum.Ok);
                return;
            }

            // The duplicate check runs against the currently shown, possibly filtered, items. It
            // compares each trimmed description with the input exactly as typed.
            if (ShowItems.FirstOrDefault(x => x.ItemDescription.Trim() == NewDescription) != null)
            {
                await _uiManager.ShowMessageBoxAsync("Warning", "ExistSameName", MessageBoxButtonEnum.Ok);
                return;
            }


            var itemInfo = new TermItem(NewDescription, NewSummary, _category.CategoryName, ApplicationName, TermElementLevel.User);
            // The term is added and saved through the manager before the local lists are updated.
            _termManager.AddTerm(itemInfo);
            _termManager.SaveChanged();


            var item = new TermItemViewModel(itemInfo, this);
            // The new item goes to the front of both TermItems and ShowItems.
            TermItems.Insert(0, item);
            ShowItems.Insert(0, item);
            // As in the constructor, a new summary view model is created only when no shown
            // summary has the same text.
            if (ShowItemSummaries.All(q => q.Summary != itemInfo.Summary))
            {
                var itemSummary = new TermItemSummaryViewModel(itemInfo, item);
                TermItemSummaries.Insert(0, itemSummary);
                ShowItemSummaries.Insert(0, itemSummary);
            }
            // Clearing the inputs readies the form for the next entry, and the new item, now first
            // in ShowItems, becomes selected.
            NewDescription = string.Empty;
            NewSummary = string.Empty;
            SelectedItem = ShowItems.FirstOrDefault();
        }

        /// <summary>
        /// Returns false after a warning when the new name is empty or is already used by an
        /// application in the same category, comparing against trimmed existing names. Otherwise it
        /// asks the manager to rename the user-level application identified by old name and
        /// category, then returns true.
        /// </summary>
        private bool UpdateApplication(string oldName, string newName)
        {
            if (string.IsNullOrEmpty(newName))
            {
                _uiManager.ShowMessageBox("Warning", "InputIsEmpty", MessageBoxButtonEnum.Ok);
                return false;
            }

            var application = _category.Applications.FirstOrDefault(x => x.ApplicationName.Trim() == newName);
            if (application != null)
            {
                _uiManager.ShowMessageBox("Warning", "ExistSameName", MessageBoxButtonEnum.Ok);
                return false;
            }

            if (!string.IsNullOrEmpty(oldName) && !string.IsNullOrEmpty(newName))
            {
                _termManager.UpdateTerm(
                    new TermApplication(oldName, TermElementLevel.User) { ParentName = _category.CategoryName },
                    new TermApplication(newName, TermElementLevel.User) { ParentName = _category.CategoryName });
            }
            return true;
        }


        /// <summary>
        /// Deletes only after a Yes answer. The manager identifies the application by its current
        /// name together with the category name, and the change is saved immediately.
        /// </summary>
        protected override async void OnDelete(object o)
        {
            var result = await _uiManager.ShowMessageBoxAsync("Warning", "ConfirmToDelete",
                MessageBoxButtonEnum.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                _termManager.RemoveTerm(new TermApplication(ApplicationName, TermElementLevel.User) { ParentName = _category.CategoryName });
                _termManager.SaveChanged();
            }
        }
    }
}
