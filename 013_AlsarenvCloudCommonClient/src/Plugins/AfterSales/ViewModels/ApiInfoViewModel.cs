/*
 * Wraps one ApiInfo node as a bindable tree item with key, display text, value, CanExecute state,
 * action view model and child items. The constructor records the parent and calls Update, which
 * builds one child view model per child node, so a whole tree is built recursively from the root.
 * Later Update calls refresh the existing action view model in place and recompute default
 * visibility from the children and CanExecute.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ApiInfoViewModel : ViewModel
    {
        #region Fields

        private ApiInfo _apiInfo;

        private bool _expanded;
        private bool _selected;

        private bool? _defaultIsVisible;

        private List<ApiInfoViewModel> _children;

        private bool _canExecute;

        #endregion Fields

        #region Properties

        public List<string> Actions { get; private set; }

        public bool CanExecute
        {
            get => _canExecute;
            private set
            {
                if (_canExecute != value)
                {
                    _canExecute = value;
                    OnPropertyChanged(() => CanExecute);
                }
            }
        }

        /// <summary>
        /// Every Update assigns a new list, or null when the node has no children, so this raises a
        /// notification on each Update unless both the old and new values are null.
        /// </summary>
        public List<ApiInfoViewModel> Children
        {
            get => _children;

            private set
            {
                if (!ReferenceEquals(_children, value))
                {
                    _children = value;
                    OnPropertyChanged(() => Children);
                }
            }
        }

        public bool DefaultIsVisible
        {
            get
            {
                // Cached on first read; every Update clears the cache, so each Update recomputes
                // the result.
                if (!_defaultIsVisible.HasValue)
                {
                    // Recursive: a node with CanExecute false but one executable descendant yields
                    // true. With null or empty children the result falls back to CanExecute.
                    _defaultIsVisible = Children?.Any(x => x.DefaultIsVisible) == true ? true : CanExecute;
                }

                return _defaultIsVisible.Value;
            }
        }

        private string _displayValue;

        public string DisplayValue
        {
            get => _displayValue;
            private set
            {
                if (_displayValue != value)
                {
                    _displayValue = value;
                    OnPropertyChanged(() => DisplayValue);
                }
            }
        }

        public bool Expanded
        {
            get => _expanded;
            set
            {
                if (!Equals(_expanded, value))
                {
                    _expanded = value;
                    OnPropertyChanged(() => Expanded);
                }
            }
        }

        public ApiInfoViewModel Parent { get; }

        public string Path { get; private set; }

        public bool Selected
        {
            get => _selected;
            set
            {
                if (!Equals(_selected, value))
                {
                    _selected = value;
                    OnPropertyChanged(() => Selected);
                }
            }
        }

        private ActionViewModel _actionViewModel;

        public ActionViewModel ActionViewModel
        {
            get => _actionViewModel;
            set
            {
                if (_actionViewModel != value)
                {
                    _actionViewModel = value;
                    OnPropertyChanged(() => ActionViewModel);
                }
            }
        }

        public string Key { get; private set; }

        private string _displayDescription;
        public string DisplayDescription
        {
            get => _displayDescription;
            set
            {
                if (_displayDescription != value)
                {
                    _displayDescription = value;
                    OnPropertyChanged(() => DisplayDescription);
                }
            }
        }

        #endregion Properties

        #region Constructors

        public ApiInfoViewModel(ApiInfo apiInfo, ApiInfoViewModel parent)
        {
            // Assigned before Update so it is already set when Update passes this instance to
            // ActionFactory and to the children.
            Parent = parent;

            // Set through the field, so new items start expanded without raising a change
            // notification.
            _expanded = true;

            Update(apiInfo);
        }

        #endregion Constructors

        #region Public Methods

        public void Update(ApiInfo apiInfo)
        {
            _apiInfo = apiInfo;

            // Each child constructor runs its own Update, so this line builds the full subtree. It
            // must run before the visibility step at the end, which reads the children.
            Children = _apiInfo.Children?.Select(x => new ApiInfoViewModel(x, this)).ToList();

            // Item1 is the key and Item2 the description.
            Key = _apiInfo.GetDescriptionAndKey().Item1;
            Description = _apiInfo.GetDescriptionAndKey().Item2;

            // Only the exact text "Harmonic" is shortened, to "HAR". Any other description is
            // shown unchanged.
            DisplayDescription = Description == "Harmonic" ? "HAR" : Description;

            DisplayValue = _apiInfo.DisplayValue;

            CanExecute = _apiInfo.CanExecute;

            // The action is created once from the value map. Later Updates keep the same instance
            // and only ask it to refresh.
            if (ActionViewModel == null) ActionViewModel = ActionFactory.CreateAction(this, _apiInfo.ValuesMap);
            else ActionViewModel.Update();

            Actions = _apiInfo.ValuesMap?.Keys.ToList();

            Path = apiInfo.GetPath();

            // Clearing the cache makes DefaultIsVisible use the children and CanExecute set above.
            // IsVisible is then reset to that default.
            _defaultIsVisible = null;
            IsVisible = DefaultIsVisible;
        }

        public ApiInfo GetApiInfo()
        {
            return _apiInfo;
        }

        /// <summary>
        /// Any action other than a checked ToggleActionViewModel gives false.
        /// </summary>
        public bool Is3D4DChecked()
        {
            if (DisplayDescription != "3D" && DisplayDescription != "4D") return false;

            return ActionViewModel is ToggleActionViewModel toggleActionViewModel && toggleActionViewModel.IsChecked;
        }

        #endregion Public Methods
    }
}
