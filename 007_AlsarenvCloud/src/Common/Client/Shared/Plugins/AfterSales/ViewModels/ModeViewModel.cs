/*
 * Builds paged groups of parameter view models for one mode entry. Initialize clears a page-number
 * dictionary. Only when the mode's DisplayValue is "Checked" does it fill page 1 with three lists:
 * keyboard items, the remaining function items, and a few choice items. It then adds pages for the
 * mode's children, grouped by action type, and a page for SGC children when its conditions hold.
 * Setting SelectedPageIndex swaps Groups to the chosen page's lists. Update takes fresh data and
 * rebuilds everything while trying to keep the current page.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class ModeViewModel : ViewModel
    {
        /// <summary>
        /// Equality used by Distinct so that repeated function items or children appear only once
        /// in each list.
        /// </summary>
        private readonly IEqualityComparer<ApiInfoViewModel> _compare;
        /// <summary>
        /// Maps a page number to that page's groups, where each inner list is one group of view
        /// models. Initialize rebuilds it completely, and SelectedPageIndex reads from it.
        /// </summary>
        private readonly Dictionary<int, List<List<ApiInfoViewModel>>> _parametersDictionary;
        /// <summary>
        /// Read only when deciding whether the SGC page is added.
        /// </summary>
        private bool _isFreezed;
        private IEnumerable<ApiInfo> _keyboardApiInfos;
        private IEnumerable<ApiInfo> _functionApiInfos;
        private int _selectedPageIndex;
        
        private List<List<ApiInfoViewModel>> _groups;
        private IEnumerable<int> _pageIndexes;

        public ApiInfoViewModel ApiInfoViewModel { get; }

        public IEnumerable<int> PageIndexes
        {
            get
            {
                return _pageIndexes;
            }

            private set
            {
                if (_pageIndexes != value)
                {
                    _pageIndexes = value;
                    OnPropertyChanged(() => PageIndexes);
                }
            }
        }

        public List<List<ApiInfoViewModel>> Groups
        {
            get
            {
                return _groups;
            }

            private set
            {
                if (_groups != value)
                {
                    _groups = value;
                    OnPropertyChanged(() => Groups);
                }
            }
        }

        public int SelectedPageIndex
        {
            get
            {
                return _selectedPageIndex;
            }

            set
            {
                if (_selectedPageIndex != value)
                {
                    _selectedPageIndex = value;
                    // If the page is missing from the dictionary, the index still changes but
                    // Groups keeps its previous lists.
                    if (_parametersDictionary.ContainsKey(_selectedPageIndex))
                    {
                        Groups = _parametersDictionary[_selectedPageIndex];
                    }

                    OnPropertyChanged(() => SelectedPageIndex);
                }
            }
        }
        /// <summary>
        /// Function items whose description matches one of these go to the third group on page 1
        /// instead of the others group.
        /// </summary>
        IEnumerable<string> _choiceItemDescriptions = new List<string>() { "Display format", "显示格式", "Image Reference", "参考图像" };

        /// <summary>
        /// Children with these descriptions are left off every parameter page.
        /// </summary>
        IEnumerable<string> _hideParameterKeys = new List<string>() { "BiopsyFunctionPanel", "ActiveCategory", "DopplerTraceFunctionPanel", "ECGFunctionPanel", "ECGFunctionPanelOn" };

        public ModeViewModel(ApiInfoViewModel apiInfoViewModel, IEnumerable<ApiInfo> keyboardApiInfos, IEnumerable<ApiInfo> functionApiInfos, bool isFreezed)

        {
            _isFreezed = isFreezed;
            _keyboardApiInfos = keyboardApiInfos;
            _functionApiInfos = functionApiInfos;
            _compare = new ApiInfoCompare();

            _parametersDictionary = new Dictionary<int, List<List<ApiInfoViewModel>>>();
            
            ApiInfoViewModel = apiInfoViewModel;
            // The view opens on page 1.
            Initialize(1);
        }

        private void Initialize(int selectedIndex)
        {
            try
            {
                // The reset happens before the early return, so an unchecked mode shows no pages
                // and no groups.
                _parametersDictionary.Clear();
                PageIndexes = new List<int>();
                Groups = new List<List<ApiInfoViewModel>>();

                // In this case SelectedPageIndex keeps whatever value it had.
                if (ApiInfoViewModel.DisplayValue != "Checked")
                {
                    return;
                }

                var choiceItemApiInfos = _functionApiInfos.Where(a => _choiceItemDescriptions.Contains(a.GetDescriptionAndKey().Item2)).ToList();
                var choiceItemApiInfoViewModels = choiceItemApiInfos.Select(a => new ApiInfoViewModel(a)).ToList();

                // Sorting by the action view model's type name in descending order puts, for
                // example, UpdownActionViewModel items before ToggleActionViewModel items and
                // those before ClickActionViewModel items.
                var channelInfoViewModels = _keyboardApiInfos.Select(a => new ApiInfoViewModel(a)).OrderByDescending(p => p.ActionViewModel.GetType().Name).ToList();

                var expectedPresetFunctionApiInfos = new List<ApiInfo>();
                // For CF and PDI, the TView items are excluded from the others group and so appear
                // in no list.
                if (ApiInfoViewModel.Description == "CF" || ApiInfoViewModel.Description == "PDI")
                {
                    var tviewApiInfos = _functionApiInfos.Where(a => a.GetDescriptionAndKey().Item2 == "TView");
                    expectedPresetFunctionApiInfos.AddRange(tviewApiInfos);
                }

                var others = _functionApiInfos.Except(choiceItemApiInfos).Except(expectedPresetFunctionApiInfos).Select(a => new ApiInfoViewModel(a))
                                              .Distinct(_compare).OrderByDescending(p => p.ActionViewModel.GetType().Name).ToList();

                // The dictionary was just cleared, so this is always 1.
                var pageIndex = GetPageIndex();

                _parametersDictionary.Add(pageIndex, new List<List<ApiInfoViewModel>> { channelInfoViewModels, others, choiceItemApiInfoViewModels });

                // Children without an action are skipped, and the rest are split by the runtime
                // type of their action view model.
                var parameterGroups = ApiInfoViewModel.Children.Where(c => c.ActionViewModel != null && !_hideParameterKeys.Contains(c.Description))
                                                      .Distinct(_compare).GroupBy(c => c.ActionViewModel.GetType()).ToList();

                // Page 2 holds the click, toggle, choices and rotary groups, in that order. A
                // missing type adds nothing, and if all four are missing, page 2 is never created.
                pageIndex = _parametersDictionary.Max(d => d.Key) + 1;
                var clickahs = parameterGroups.FirstOrDefault(g => g.Key == typeof(ClickActionViewModel));
                AddParameterGroup(pageIndex, clickahs);
                var toggleldvm = parameterGroups.FirstOrDefault(g => g.Key == typeof(ToggleActionViewModel));
                AddParameterGroup(pageIndex, toggleldvm);
                var choicesvm = parameterGroups.FirstOrDefault(g => g.Key == typeof(ChoicesActionViewModel));
                AddParameterGroup(pageIndex, choicesvm);
                var rotarysvm = parameterGroups.FirstOrDefault(g => g.Key == typeof(RotaryActionViewModel));
                AddParameterGroup(pageIndex, rotarysvm);

                // Up/down groups take the next free page: page 3 if page 2 exists, otherwise page
                // 2. Children with any other action type are not placed on any page.
                pageIndex = GetPageIndex();
                var updownvm = parameterGroups.FirstOrDefault(g => g.Key == typeof(UpdownActionViewModel));
                AddParameterGroup(pageIndex, updownvm);

                var sgc = ApiInfoViewModel.Children.FirstOrDefault(c => c.Description == "SGC");
                // SGC children get their own last page, but only when not frozen and when the mode
                // is HAR or B.
                if (sgc != null && !_isFreezed && (ApiInfoViewModel.DisplayDescription == "HAR" || ApiInfoViewModel.DisplayDescription == "B"))
                {
                    pageIndex = GetPageIndex();
                    foreach (var child in sgc.Children)
                    {
                        // This renames the shared child view models themselves, not copies, for
                        // display.
                        child.DisplayDescription = "SGC-" + child.Description;
                    }
                    _parametersDictionary.Add(pageIndex, new List<List<ApiInfoViewModel>> { sgc.Children });
                }

                PageIndexes = _parametersDictionary.Select(d => d.Key);

                // Falls back to page 1, which always exists once this point is reached.
                if (PageIndexes.Contains(selectedIndex))
                {
                    SelectedPageIndex = selectedIndex;
                }
                else
                {
                    SelectedPageIndex = 1;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so any pages built before the failure stay
                // in place.
                Logger.WriteLineError(string.Format("Update remote control parameters error {0}", ex));
            }
        }

        private int GetPageIndex()
        {
            // Returns the number after the highest page, or 1 when there are no pages. For
            // example, with pages 1 and 2 it returns 3.
            return _parametersDictionary.Any() ? _parametersDictionary.Max(d => d.Key) + 1 : 1;
        }

        /// <summary>
        /// Appends the group as a new list on the given page, creating the page if needed. A null
        /// group, meaning that action type was absent, is ignored.
        /// </summary>
        private void AddParameterGroup(int toggleGroupPageIndex, IGrouping<Type, ApiInfoViewModel> toggleGroup)
        {
            if (toggleGroup == null)
            {
                return;
            }
            if (_parametersDictionary.ContainsKey(toggleGroupPageIndex))
            {
                _parametersDictionary[toggleGroupPageIndex].Add(toggleGroup.ToList());
            }
            else
            {
                _parametersDictionary.Add(toggleGroupPageIndex, new List<List<ApiInfoViewModel>> { toggleGroup.ToList() });
            }
        }

        /// <summary>
        /// Refreshes in place with fresh data, updating the existing ApiInfoViewModel object rather
        /// than replacing it.
        /// </summary>
        public void Update(ApiInfo apiInfo, IEnumerable<ApiInfo> keyboardApiInfos, IEnumerable<ApiInfo> functionApiInfos,bool isfreezed)
        {
            _isFreezed = isfreezed;
            _keyboardApiInfos = keyboardApiInfos;
            _functionApiInfos = functionApiInfos;
            // Remembers the current page, defaulting to 1 when none was set.
            var selectedIndex = _selectedPageIndex > 0 ? _selectedPageIndex : 1;
            // Zeroing the backing field makes the later SelectedPageIndex assignment in Initialize
            // differ from the stored value. That way Groups is reloaded from the rebuilt
            // dictionary even when the page number stays the same.
            _selectedPageIndex = 0;
            ApiInfoViewModel.Update(apiInfo);
            Initialize(selectedIndex);
        }
    }
}
