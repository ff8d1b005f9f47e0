/*
 * Backs the editing of one term template. It wraps each category of the given template in a
 * TermCategoryViewModel, selects the first one, and lets the user create a new user-level category
 * by name. A new category is only handed to the diagnosis term manager and saved; this class does
 * not add it to Categories itself. The name input is cleared after a successful save and kept when
 * the request is refused.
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
    public class TermTemplateViewModel : ViewModel
    {
        private TermCategoryViewModel _selectedCategory;
        private string _categoryName;

        private readonly IDiagnosisTermManager _termManager;
        private readonly IUIManager _uiManager;

        public ButtonCommand CreateCategory { get; private set; }

        public ObservableCollection<TermCategoryViewModel> Categories { get; private set; }

        public TermCategoryViewModel SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                if (_selectedCategory != value)
                {
                    _selectedCategory = value;
                    OnPropertyChanged("SelectedCategory");
                }
            }
        }

        public string CategoryName
        {
            get
            {
                return _categoryName;
            }
            set
            {
                if (_categoryName != value)
                {
                    _categoryName = value;
                    OnPropertyChanged("CategoryName");
                }
            }
        }

        /// <summary>
        /// The term and UI managers must be registered with AppManager before construction, and
        /// template must be non-null because its Categories are read at once.
        /// </summary>
        public TermTemplateViewModel(TermTemplate template)
        {
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            Categories = new ObservableCollection<TermCategoryViewModel>();
            foreach (var cate in template.Categories)
            {
                var cateViewModel = new TermCategoryViewModel(cate, this);
                Categories.Add(cateViewModel);
            }
            // FirstOrDefault leaves SelectedCategory null when the template has no categories.
            SelectedCategory = Categories.FirstOrDefault();

            CreateCategory = new ButtonCommand(OnCreateCategory);
        }

        private async void OnCreateCategory(object o)
        {
            if (!string.IsNullOrEmpty(CategoryName))
            {
                // Duplicates are judged on trimmed names with case-sensitive equality, so " Liver"
                // matches an existing "Liver" but "liver" does not. Every existing CategoryName
                // must be non-null, since Trim is called on it.
                var existingCategory = Categories.FirstOrDefault(x => x.CategoryName.Trim() == CategoryName.Trim());
                if (existingCategory != null)
                {
                    await _uiManager.ShowMessageBoxAsync("Warning", "ExistSameName", MessageBoxButtonEnum.Ok, null, "", "");
                    return;
                }

                // The trimmed name is stored at User level and persisted by AddTerm followed by
                // SaveChanged; Categories is not updated here.
                var cate = new TermCategory(CategoryName.Trim(), TermElementLevel.User);
                _termManager.AddTerm(cate);
                _termManager.SaveChanged();
                CategoryName = string.Empty;
            }
            else
            {
                await _uiManager.ShowMessageBoxAsync("Warning", "InputIsEmpty", MessageBoxButtonEnum.Ok, null, "", "");
            }
        }
    }
}
