/*
 * Builds paged groups of remote-control parameters for one mode's ApiInfoViewModel and exposes the
 * selected page's groups for binding. The constructor and Update both store the keyboard and
 * function ApiInfo lists and the freeze flag, then call Initialize. Initialize rebuilds
 * _parametersDictionary from scratch. Page 1 holds keyboard, function and choice items; the next
 * page holds child items grouped by action kind plus prefixed grandchildren; later pages hold
 * up-down actions and the SGC and TGC children. PageIndexes lists the built page keys, and setting
 * SelectedPageIndex swaps Groups to that page's lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions;
using Alsaren.vCloud.Report;
using Alsaren.vCloud.ReportTemplate.ViewModel;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ModeViewModel : ViewModel
    {
        private readonly IEqualityComparer<ApiInfoViewModel> _compare;

        /// <summary>
        /// Maps a page number to the ordered list of groups shown on that page. It is rebuilt by
        /// every Initialize call, and GetPageIndex assigns its keys consecutively from 1.
        /// </summary>
        private readonly Dictionary<int, List<List<ApiInfoViewModel>>> _parametersDictionary;

        /// <summary>
        /// When true, Initialize leaves out the SGC and TGC pages.
        /// </summary>
        private bool _isFreezed;

        private IEnumerable<ApiInfo> _keyboardApiInfos;

        private IEnumerable<ApiInfo> _functionApiInfos;

        private int _selectedPageIndex;

        private List<List<ApiInfoViewModel>> _groups;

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
            get { return _groups; }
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
                    // Groups changes only when the page exists. An index with no page still
                    // updates the stored index and raises the notification, and the previous
                    // Groups stays in place.
                    if (_parametersDictionary.ContainsKey(_selectedPageIndex))
                    {                    
                        Groups = _parametersDictionary[_selectedPageIndex];
                    }
                    OnPropertyChanged(() => this.SelectedPageIndex);
                }
            }
        }
        /// <summary>
        /// Function items whose second GetDescriptionAndKey item matches one of these form the
        /// separate choice group on page 1, instead of joining the general parameter group.
        /// </summary>
        private IEnumerable<string> _choiceItemDescriptions = new List<string>() { "Display format", "显示格式", "Image Reference", "参考图像" };
        private IEnumerable<int> _pageIndexes;
        /// <summary>
        /// Children with these descriptions are never placed into any group, whether they are
        /// direct children or grandchildren.
        /// </summary>
        private IEnumerable<string> _hideParameterKeys = new List<string>() { "BiopsyFunctionPanel", "ActiveCategory", "DopplerTraceFunctionPanel", "ECGFunctionPanel", "ECGFunctionPanelOn" };
        public ModeViewModel(ApiInfoViewModel apiInfoViewModel, IEnumerable<ApiInfo> keyboardApiInfos, IEnumerable<ApiInfo> functionApiInfos, bool isFreezed)
        {
            _isFreezed = isFreezed;
            _keyboardApiInfos = keyboardApiInfos;
            _functionApiInfos = functionApiInfos;
            this._compare = new ApiInfoCompare();
            _parametersDictionary = new Dictionary<int, List<List<ApiInfoViewModel>>>();
            ApiInfoViewModel = apiInfoViewModel;
            // Starts on page 1, which is the page that exists whenever the mode is checked.
            Initialize(1);
        }

        private void Initialize(int selectedIndex)
        {
            try
            {
                // Resetting happens before the Checked test, so an unchecked mode ends with no
                // pages and empty Groups.
                _parametersDictionary.Clear();
                PageIndexes = new List<int>();
                Groups = new List<List<ApiInfoViewModel>>();
                if (ApiInfoViewModel.DisplayValue != "Checked")
                {
                    return;
                }
                var choiceApiInfos = _functionApiInfos.Where(a => _choiceItemDescriptions.Contains(a.GetDescriptionAndKey().Item2)).ToList();
                var choiceApiViewModels = choiceApiInfos.Select(a =>new ApiInfoViewModel(a, null)).ToList();
                // Sorting by the action view model's type name in descending order places items of
                // the same action kind next to each other.
                var keyboardApiInfoViewModels = _keyboardApiInfos.Select(a =>new ApiInfoViewModel(a, null)).OrderByDescending(p => p.ActionViewModel.GetType().Name).ToList();
                var hasShownApiInfos = new List<ApiInfo>();
                // For CF and PDI modes, TView function items are kept off page 1.
                if (ApiInfoViewModel.Description == "CF"
                    || ApiInfoViewModel.Description =="PDI")
                {
                    var showApiInfos = _functionApiInfos.Where(a => a.GetDescriptionAndKey().Item2 == "TView");
                    hasShownApiInfos.AddRange(showApiInfos);
                }
                // Takes the remaining function items, minus the choice and TView ones, and
                // deduplicates them with ApiInfoCompare.
                var parameterViewModels = _functionApiInfos.Except(choiceApiInfos).Except(hasShownApiInfos)
                    .Select(a =>new ApiInfoViewModel(a, null))
                    .Distinct(_compare).OrderByDescending(p => p.ActionViewModel.GetType().Name).ToList();
                // The dictionary is empty after Clear, so this is page 1.
                int toggleGroupPageIndex= GetPageIndex();
                // Group order on page 1 is keyboard items, then general parameters, then choice
                // items.
                _parametersDictionary.Add(toggleGroupPageIndex, new List<List<ApiInfoViewModel>> { keyboardApiInfoViewModels, parameterViewModels ,choiceApiViewModels});
                // Keeps direct children that have an action and are not hidden, deduplicates them,
                // then buckets them by the concrete action view model type so each bucket can be
                // placed by kind.
                List<IGrouping<Type, ApiInfoViewModel>> forEachGroup = ApiInfoViewModel.Children.Where(c => c.ActionViewModel != null && !_hideParameterKeys.Contains(c.Description))
                       .Distinct(_compare)
                       .GroupBy(c => c.ActionViewModel.GetType()).ToList();
                // Page 1 is the only key so far, so this evaluates to 2.
                toggleGroupPageIndex = _parametersDictionary.Max(d => d.Key) + 1;

                IGrouping<Type, ApiInfoViewModel> toggleUnits = forEachGroup.FirstOrDefault(g => g.Key == typeof(ClickActionViewModel));
                // The click, toggle, choices and rotary buckets are appended to page 2 in that
                // order. AddParameterGroup skips absent kinds, and the first bucket present
                // creates page 2.
                AddParameterGroup(toggleGroupPageIndex, toggleUnits);

                IGrouping<Type, ApiInfoViewModel> switchGroup = forEachGroup.FirstOrDefault(g => g.Key == typeof(ToggleActionViewModel));
                AddParameterGroup(toggleGroupPageIndex, switchGroup);

                IGrouping<Type, ApiInfoViewModel> choicesGroup = forEachGroup.FirstOrDefault(g => g.Key == typeof(ChoicesActionViewModel));
                AddParameterGroup(toggleGroupPageIndex, choicesGroup);

                IGrouping<Type, ApiInfoViewModel> swingGroup = forEachGroup.FirstOrDefault(g => g.Key == typeof(RotaryActionViewModel));
                AddParameterGroup(toggleGroupPageIndex, swingGroup);

                // Selects children that have their own children, except TGC and SGC, which get
                // pages of their own below.
                IEnumerable<ApiInfoViewModel> grandoptions = ApiInfoViewModel.Children.Where(c => c.Children != null && c.Children.Any() && c.Description != "TGC" && c.Description != "SGC");
                List<ApiInfoViewModel> grandoptionChildrens = new List<ApiInfoViewModel>();
                foreach (ApiInfoViewModel layer2 in grandoptions)
                {                   
                    foreach (ApiInfoViewModel layer3 in layer2.Children)
                    {
                        if (layer3.ActionViewModel != null && !_hideParameterKeys.Contains(layer3.Description))
                        {
                            // Prefixing the parent's description distinguishes sub-options of
                            // different parents; for example, a child Gain under a parent Power
                            // displays as Power-Gain.
                            layer3.DisplayDescription = layer2.Description + "-" + layer3.Description;
                            grandoptionChildrens.Add(layer3);
                        }
                    }                   
                }
                // Page 2 exists already if at least one of the four groups above was added;
                // otherwise it is created here when there are sub-options.
                if (_parametersDictionary.ContainsKey(toggleGroupPageIndex))
                {
                    // The list is appended even when it is empty, so page 2 can end with an empty
                    // group.
                    _parametersDictionary[toggleGroupPageIndex].Add(grandoptionChildrens);
                }
                else if (grandoptionChildrens.Any())
                {
                    _parametersDictionary.Add(toggleGroupPageIndex, new List<List<ApiInfoViewModel>> { grandoptionChildrens });
                }
                // This is the next free key: 3 if page 2 was built, otherwise 2. The up-down
                // bucket gets its own page, and no page is made when that bucket is absent.
                toggleGroupPageIndex = GetPageIndex();
                IGrouping<Type, ApiInfoViewModel> swingDoubleActionGroup = forEachGroup.FirstOrDefault(g => g.Key == typeof(UpdownActionViewModel));
                AddParameterGroup (toggleGroupPageIndex, swingDoubleActionGroup);

                var sgc=ApiInfoViewModel.Children.FirstOrDefault(c => c.Description == "SGC");
                // The SGC page is built only when the view is not frozen and the mode's display
                // description is HAR or B. After their display names are prefixed, its children
                // list is used directly as the page's only group.
                if (sgc != null && !_isFreezed)
                {
                    if (ApiInfoViewModel.DisplayDescription == "HAR" || ApiInfoViewModel.DisplayDescription == "B")
                    {
                        toggleGroupPageIndex = GetPageIndex();
                        foreach (var sgci in sgc.Children)
                        {
                            sgci.DisplayDescription = "SGC-" + sgci.Description;
                        }
                        _parametersDictionary.Add(toggleGroupPageIndex, new List<List<ApiInfoViewModel>> { sgc.Children });
                    }
                }
                
                var tgc = ApiInfoViewModel.Children.FirstOrDefault(c => c.Description == "TGC");
                // Unlike SGC, TGC also requires a non-empty children list.
                if (tgc != null && tgc.Children != null && tgc.Children.Any() && !_isFreezed)
                {
                    if (ApiInfoViewModel.DisplayDescription == "HAR" || ApiInfoViewModel.DisplayDescription == "B")
                    {
                        toggleGroupPageIndex = GetPageIndex();
                        foreach (var tgci in tgc.Children)
                        {
                            tgci.DisplayDescription = "TGC-" + tgci.Description;
                        }
                        _parametersDictionary.Add(toggleGroupPageIndex, new List<List<ApiInfoViewModel>> { tgc.Children });
                    }
                }                
                // This is a deferred query over the dictionary keys, so it is re-read each time it
                // is enumerated. For example, with page 2 built, an SGC page, and no up-down
                // bucket, the keys are 1, 2 and 3.
                PageIndexes= _parametersDictionary.Select(d => d.Key);
                // If the previously selected page no longer exists, selection falls back to page
                // 1.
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
                // Any failure is logged and swallowed, leaving the pages as far as they were
                // built. PageIndexes stays an empty list if the failure came before it was set.
                Logger.WriteLineError(string.Format("Update remote control parameters error {0}", ex));
            }
        }
        /// <summary>
        /// Walks the tree under the given node depth-first. A child that has an action and is not
        /// hidden is yielded before its own descendants, and children without actions are still
        /// descended into.
        /// </summary>
        private IEnumerable<ApiInfoViewModel> GetAllAipInfos(ApiInfoViewModel apiInfoViewModel)
        {
            foreach (var child in apiInfoViewModel.Children)
            {
                if (child.ActionViewModel != null&&!_hideParameterKeys.Contains(child.Description))
                {
                    yield return child;
                }

                if (child.Children != null && child.Children.Any())
                {
                    foreach (var c in GetAllAipInfos(child))
                    {
                        yield return c;
                    }
                }
            }
        }
        /// <summary>
        /// Returns one past the highest existing key, or 1 when there are no pages, so keys stay
        /// consecutive from 1.
        /// </summary>
        private int GetPageIndex()
        {
            if (_parametersDictionary.Any())
            {
                return _parametersDictionary.Max(d => d.Key) + 1;
            }
            return 1;
        }
        /// <summary>
        /// Appends the bucket's items as one new group on the given page, creating the page if
        /// needed; a null bucket adds nothing.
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
        public void Update(ApiInfo apiInfo, IEnumerable<ApiInfo> keyboardApiInfos, IEnumerable<ApiInfo> functionApiInfos,bool isfreezed)
        {
            _isFreezed = isfreezed;
            _keyboardApiInfos = keyboardApiInfos;
            _functionApiInfos = functionApiInfos;
            // Remembers the current page so it can be restored after rebuilding, using 1 if no
            // page has been set.
            var seletedindex = _selectedPageIndex > 0 ? _selectedPageIndex : 1;
            // Clearing the backing field makes the later SelectedPageIndex assignment differ from
            // the stored value. The setter then reloads Groups from the rebuilt dictionary, even
            // when the same page number is restored.
            _selectedPageIndex = 0;
            // The mode's view model is refreshed before Initialize reads its DisplayValue and
            // Children.
            ApiInfoViewModel.Update(apiInfo);
            Initialize(seletedindex);
        }
    }
}
