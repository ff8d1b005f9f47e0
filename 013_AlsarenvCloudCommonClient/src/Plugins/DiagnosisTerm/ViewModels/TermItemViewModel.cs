/*
 * Represents one term item (description plus summary) inside an application's list, with edit and
 * delete buttons shown only for user-defined items. Later changes to the description or summary
 * are sent to the term manager through UpdateTerm, as an old/new pair of records. This happens
 * only when the element level is Item and the manager allows saving. Selecting the item adds it to
 * the manager's selected set, and deselecting removes it. Deletion asks for confirmation, removes
 * the record, saves, and blanks both texts.
 */
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.Interfaces;
using Alsaren.vCloud.DiagnosisTerm.Data;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    public class TermItemViewModel : TermElementViewModel
    {

        private readonly TermApplicationViewModel _application;

        private readonly IDiagnosisTermManager _termManager;
        private readonly IUIManager _uiManager;

        private readonly Alsaren.vCloud.DiagnosisTerm.Data.TermItem _termItem;
        /// <summary>
        /// Which text is shown depends on the manager's IsDescription flag, read at each get.
        /// </summary>
        public string ItemText => _termManager.IsDescription ? ItemDescription : ItemSummary;

        private string _itemSummary;

        public string ItemSummary
        {
            get { return _itemSummary; }
            set
            {
                if (_itemSummary != value)
                {
                    // The null check skips persistence for the first assignment made in the
                    // constructor, so only later edits reach the manager; if the item started with
                    // a null summary, its first edit is not sent either.
                    if (_itemSummary != null && _termItem.Level == TermElementLevel.Item && _termManager.CanSave)
                    {
                        // Runs before the field changes, so the old summary still identifies the
                        // stored record.
                        UpdateItemSummary(_itemSummary, value);
                    }
                    _itemSummary = value;
                    OnPropertyChanged("ItemSummary");
                }
            }
        }
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    // The manager's selected set follows this flag; a repeated assignment of the
                    // same value adds or removes nothing.
                    if (_isSelected)
                    {
                        _termManager.AddSelectedTermItem(_termItem);
                    }
                    else
                    {
                        _termManager.RemoveSelectedTermItem(_termItem);
                    }
                    OnPropertyChanged("IsSelected");
                }
            }
        }
        private string _itemDescription;
        public string ItemDescription
        {
            get { return _itemDescription; }
            set
            {
                if (_itemDescription != value)
                {
                    if (_itemDescription != null && _termItem.Level == TermElementLevel.Item && _termManager.CanSave)
                    {
                        // On rejection the old description is kept, no change is raised, and
                        // IsEditing is set to true.
                        if (!UpdateItemDescription(_itemDescription, value))
                        {
                            IsEditing = true;
                            return;
                        }
                    }
                    _itemDescription = value;
                    OnPropertyChanged("ItemDescription");
                }

            }
        }
        public ButtonCommand EditItem { get; private set; }
        public ButtonCommand DeleteItem { get; private set; }

        // ReSharper disable once SuggestBaseTypeForParameter
        public TermItemViewModel(Alsaren.vCloud.DiagnosisTerm.Data.TermItem itemInfo, TermApplicationViewModel application) : base(itemInfo.Level)
        {
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            _termItem = itemInfo;
            _application = application;
            // Both first assignments find a null backing field, so neither calls UpdateTerm.
            ItemDescription = itemInfo.Description;
            ItemSummary = itemInfo.Summary;
            EditItem = new ButtonCommand(OnEditItem, "/Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm;component/Images/edit_20.png");
            DeleteItem = new ButtonCommand(OnDeleteItem, "/Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm;component/Images/cancel_20.png");
            // IsUserdefined comes from the base class; built-in items get no edit or delete
            // button.
            EditItem.IsVisible = IsUserdefined;
            DeleteItem.IsVisible = IsUserdefined;
        }

        private bool UpdateItemDescription(string oldDescription, string newDescription)
        {

            if (string.IsNullOrEmpty(newDescription))
            {
                _uiManager.ShowMessageBox("Warning", "InputIsEmpty", MessageBoxButtonEnum.OK);
                return false;
            }
            // Compares each shown item's trimmed description with the new value as typed; any
            // match, this item included, is treated as a duplicate.
            var item = _application.ShowItems.FirstOrDefault(x => x.ItemDescription.Trim() == newDescription);
            if (item != null)
            {
                _uiManager.ShowMessageBox("Warning", "ExistSameName", MessageBoxButtonEnum.OK);
                return false;
            }

            // An empty old description skips the manager call but still returns true. For example,
            // going from "" to "x" changes only the local field.
            if (!string.IsNullOrEmpty(oldDescription) && !string.IsNullOrEmpty(newDescription))
            {
                // Old and new records differ only in description; summary, category and
                // application come from current state.
                _termManager.UpdateTerm(new TermItem(oldDescription, _itemSummary, _application.Category.CategoryName,
                   _application.ApplicationName, TermElementLevel.Item),new TermItem(newDescription, _itemSummary, _application.Category.CategoryName,
                   _application.ApplicationName, TermElementLevel.Item));
                
            }
            return true;
        }

        private void UpdateItemSummary(string oldSummary, string newSummary)
        {
            // Nothing is saved if both sides are empty; the setter still takes the new value.
            if (!string.IsNullOrEmpty(oldSummary) || !string.IsNullOrEmpty(newSummary))
            {
                // The description is held fixed, so only the summary differs between the two
                // records. Neither update method calls SaveChanged here, unlike RemoveTermItem.
                _termManager.UpdateTerm(new TermItem(_itemDescription, oldSummary, _application.Category.CategoryName,
                    _application.ApplicationName, TermElementLevel.Item), new TermItem(_itemDescription, newSummary, _application.Category.CategoryName,
                    _application.ApplicationName, TermElementLevel.Item));
            }
        }

        private void OnEditItem(object o)
        {
            var windowViewModel = new TermItemEditorWindowViewModel(this);
            _uiManager.ShowPageAsync<ITermItemEditorWindowViewModel>(windowViewModel, false, false, null);
        }

        private void OnDeleteItem(object o)
        {
            RemoveTermItem();
        }

        /// <summary>
        /// The base delete command and the DeleteItem button both go through the same confirmed
        /// removal.
        /// </summary>
        protected override void OnDelete(object o)
        {
            RemoveTermItem();
        }

        /// <summary>
        /// Being async void, it returns to the command handler at the await, and the caller cannot
        /// observe its completion or exceptions.
        /// </summary>
        private async void RemoveTermItem()
        {
            var result = await _uiManager.ShowMessageBoxAsync("Warning", "ConfirmToDelete", MessageBoxButtonEnum.YesNo, null);
            if (result == MessageBoxResult.Yes)
            {
                // The record to remove is rebuilt from the current fields, then SaveChanged
                // commits the removal.
                _termManager.RemoveTerm(new TermItem(_itemDescription, _itemSummary, _application.Category.CategoryName,
                   _application.ApplicationName, TermElementLevel.Item));
                _termManager.SaveChanged();
                // Fields are cleared directly, bypassing the setters, so blanking does not trigger
                // UpdateTerm; notifications are raised by hand instead.
                _itemDescription = string.Empty;
                OnPropertyChanged(() => ItemDescription);
                _itemSummary = string.Empty;
                OnPropertyChanged(() => ItemSummary);
            }
        }
    }
}
