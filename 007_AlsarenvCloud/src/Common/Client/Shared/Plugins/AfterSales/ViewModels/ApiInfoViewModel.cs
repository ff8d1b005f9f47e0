/*
 * Wraps one ApiInfo node as a tree-shaped view model. Update copies the node's key, description,
 * display value and execute flag into change-notifying properties. It also rebuilds one child view
 * model per child node, and it creates the node's action view model once and only refreshes it
 * afterwards. Visibility is worked out from the leaves up: each child's constructor runs its own
 * Update before the parent reads DefaultIsVisible. Is3D4DChecked reads the toggle state of nodes
 * described as 3D or 4D.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class ApiInfoViewModel : ViewModel
    {
        /// <summary>
        /// The source node last passed to Update; GetApiInfo hands back this same reference.
        /// </summary>
        private ApiInfo _apiInfo;
        private bool _expanded;
        private bool _selected;
        /// <summary>
        /// Null means not yet computed; Update clears it so that the next read of DefaultIsVisible
        /// computes it again.
        /// </summary>
        private bool? _defaultIsVisible;
        private List<ApiInfoViewModel> _children;
        private bool _canExecute;
        private string _displayValue;
        private ActionViewModel _actionViewModel;
        private string _displayDescription;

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

        public List<ApiInfoViewModel> Children
        {
            get => _children;
            private set
            {
                if (_children != value)
                {
                    _children = value;
                    OnPropertyChanged(() => Children);
                }
            }
        }

        /// <summary>
        /// Cached on first read: visible when it can execute or any descendant is visible. The
        /// cache is cleared on every Update, so each Update recomputes the result.
        /// </summary>
        public bool DefaultIsVisible
        {
            get
            {
                if (_defaultIsVisible == null)
                {
                    _defaultIsVisible = Children?.Any(x => x.DefaultIsVisible) == true || CanExecute;
                }

                return _defaultIsVisible.Value;
            }
        }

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
                if (_expanded != value)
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
                if (_selected != value)
                {
                    _selected = value;
                    OnPropertyChanged(() => Selected);
                }
            }
        }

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

        public ApiInfoViewModel(ApiInfo apiInfo, ApiInfoViewModel parent)
        {
            Parent = parent;
            // The field is written directly, so nodes start expanded without raising a change
            // notification during construction.
            _expanded = true;
            Update(apiInfo);
        }

        public void Update(ApiInfo apiInfo)
        {
            _apiInfo = apiInfo;
            // Children are replaced with new view models on every Update, so any Expanded or
            // Selected state on the old children is lost; a null child list on the source stays
            // null here.
            Children = _apiInfo.Children?.Select(x => new ApiInfoViewModel(x, this)).ToList();
            // GetDescriptionAndKey is called twice; Item1 becomes the key and Item2 the
            // description.
            Key = _apiInfo.GetDescriptionAndKey().Item1;
            Description = _apiInfo.GetDescriptionAndKey().Item2;
            // Only the exact description "Harmonic" is shortened to "HAR"; every other description
            // is shown unchanged.
            DisplayDescription = Description == "Harmonic" ? "HAR" : Description;
            DisplayValue = _apiInfo.DisplayValue;
            CanExecute = _apiInfo.CanExecute;
            // The factory builds the action from ValuesMap only on the first Update; later Updates
            // keep the same instance and call its Update instead.
            if (ActionViewModel == null)
            {
                ActionViewModel = ActionFactory.CreateAction(this, _apiInfo.ValuesMap);
            }
            else
            {
                ActionViewModel.Update();
            }

            Actions = _apiInfo.ValuesMap?.Keys.ToList();
            Path = apiInfo.GetPath();
            // The cache must be cleared before the read on the next line, or IsVisible would keep
            // the value from the previous Update. Example: a node that cannot execute but has one
            // visible child becomes visible; with no visible child and CanExecute false it is
            // hidden.
            _defaultIsVisible = null;
            IsVisible = DefaultIsVisible;
        }

        public ApiInfo GetApiInfo()
        {
            return _apiInfo;
        }

        public bool Is3D4DChecked()
        {
            // Returns false for any node not described as "3D" or "4D". For those two, it also
            // returns false when the action is not a ToggleActionViewModel or is not checked.
            if (DisplayDescription != "3D" && DisplayDescription != "4D")
            {
                return false;
            }

            ToggleActionViewModel action = ActionViewModel as ToggleActionViewModel;
            return action?.IsChecked == true;
        }
    }
}
