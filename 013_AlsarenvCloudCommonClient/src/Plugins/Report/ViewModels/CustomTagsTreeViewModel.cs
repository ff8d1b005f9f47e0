/*
 * Builds a two-level tag picker for a report from a CustomTagTree root. The root's Tab-type
 * children fill the first list. Choosing one of them clears the second choice and refills the
 * second list with the grandchildren found under that tab's Select-type children. Labels for the
 * two levels come from the root's description and from the first Select-type grandchild. When a
 * ReportInfo is given, its CustomTagList codes preselect an entry in each list, and Validate and
 * GetSubmitTagResult later read the two selections back as codes.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    public class CustomTagsTreeViewModel : ViewModel
    {
        private ObservableCollection<CustomTagTree> _firstGroupItemsCustomTagTrees;
        private ObservableCollection<CustomTagTree> _secondGroupItemsCustomTagTrees;
        private CustomTagTree _selectedFirstGroupItem;
        private CustomTagTree _selectedSecondGroupItem;
        private IUIManager _uiManager;
        private ReportInfo _reportInfo;
        private string _firstGroupLabel;
        private string _secondGroupLabel;

        /// <summary>
        /// True when the second-level label is non-empty; Validate uses it to demand a second
        /// choice only when that level has a label.
        /// </summary>
        public bool HasSecondLable { get; set; }

        public CustomTagsTreeViewModel(ReportInfo reportInfo, CustomTagTree customTagTree)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _reportInfo = reportInfo;

            FirstGroupLabel = customTagTree.Description;

            // 找二级label
            var secondGroups = customTagTree.Children?.Select(c => c.Children)?.ToList();
            // Flattens the grandchild lists of every child, so the label search below spans all
            // tabs, not only the one selected later.
            var seconds = new List<CustomTagTree>();
            foreach (var second in secondGroups)
            {
                seconds.AddRange(second);
            }

            // The label comes from the first Select-type node in that flattened order; when there
            // is none it is null and HasSecondLable becomes false.
            SecondGroupLabel = seconds.FirstOrDefault(c => c.LabelType == CustomTagEnumeration.Select)?.Description;
            HasSecondLable = !string.IsNullOrEmpty(SecondGroupLabel);

            InitCustomTagTrees(customTagTree);
        }

        public string FirstGroupLabel
        {
            get => _firstGroupLabel;
            set
            {
                if (_firstGroupLabel != value)
                {
                    _firstGroupLabel = value;
                    OnPropertyChanged(() => FirstGroupLabel);
                }
            }
        }

        public string SecondGroupLabel
        {
            get => _secondGroupLabel;
            set
            {
                if (_secondGroupLabel != value)
                {
                    _secondGroupLabel = value;
                    OnPropertyChanged(() => SecondGroupLabel);
                }
            }
        }

        public ObservableCollection<CustomTagTree> FirstGroupItemsCustomTagTrees
        {
            get => _firstGroupItemsCustomTagTrees;
            set
            {
                if (_firstGroupItemsCustomTagTrees != value)
                {
                    _firstGroupItemsCustomTagTrees = value;
                    OnPropertyChanged(() => FirstGroupItemsCustomTagTrees);
                }
            }
        }

        public ObservableCollection<CustomTagTree> SecondGroupItemsCustomTagTrees
        {
            get => _secondGroupItemsCustomTagTrees;
            set
            {
                if (_secondGroupItemsCustomTagTrees != value)
                {
                    _secondGroupItemsCustomTagTrees = value;
                    OnPropertyChanged(() => SecondGroupItemsCustomTagTrees);
                }
            }
        }

        private void InitCustomTagTrees(CustomTagTree customTagTree)
        {
            FirstGroupItemsCustomTagTrees = new ObservableCollection<CustomTagTree>();
            SecondGroupItemsCustomTagTrees = new ObservableCollection<CustomTagTree>();
            InitFistGroupTree(customTagTree);

            if (_reportInfo != null)
            {
                // Setting the first selection clears the second selection and rebuilds the second
                // list through its setter, so this line must run before the next one; the second
                // lookup then searches the list that belongs to the preselected tab. If no code
                // matches here, the first selection stays null, the second list stays empty and
                // the next lookup finds nothing.
                SelectedFirstGroupItem = FirstGroupItemsCustomTagTrees.FirstOrDefault(c => _reportInfo.CustomTagList.Contains(c.Code));
                SelectedSecondGroupItem = SecondGroupItemsCustomTagTrees.FirstOrDefault(c => _reportInfo.CustomTagList.Contains(c.Code));
            }
        }

        private void InitFistGroupTree(CustomTagTree customTagTree)
        {
            // Only direct children marked Tab become first-level choices; children with other
            // label types are ignored at this level.
            foreach (var tree in customTagTree.Children.Where(x => x.LabelType == CustomTagEnumeration.Tab))
            {
                FirstGroupItemsCustomTagTrees.Add(tree);
            }

            OnPropertyChanged(() => FirstGroupItemsCustomTagTrees);
        }

        public CustomTagTree SelectedFirstGroupItem
        {
            get => _selectedFirstGroupItem;
            set
            {
                if (_selectedFirstGroupItem != value)
                {
                    _selectedFirstGroupItem = value;
                    OnPropertyChanged(() => SelectedFirstGroupItem);

                    // Changing the first selection clears SelectedSecondGroupItem and rebuilds
                    // the second list.
                    SelectedSecondGroupItem = null;
                    RenderSecondGroup();
                }
            }
        }

        public CustomTagTree SelectedSecondGroupItem
        {
            get => _selectedSecondGroupItem;
            set
            {
                if (_selectedSecondGroupItem != value)
                {
                    _selectedSecondGroupItem = value;
                    OnPropertyChanged(() => SelectedSecondGroupItem);
                }
            }
        }

        /// <summary>
        /// Checks that the required selections exist and shows a translated hint that names the
        /// label of the missing level. The checks run only when the platform reports PC, so on any
        /// other OS type this returns true.
        /// </summary>
        public bool Validate()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.OSType == OSType.PC)
            {
                if (SelectedFirstGroupItem == null)
                {
                    _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("TagNullValidation"), FirstGroupLabel));
                    return false;
                }

                if (HasSecondLable && SelectedSecondGroupItem == null)
                {
                    _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("TagNullValidation"), SecondGroupLabel));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns zero, one or two codes in level order: empty when nothing is picked on the first
        /// level, only the first code when the second level has no selection, otherwise the first
        /// code followed by the second.
        /// </summary>
        public IList<string> GetSubmitTagResult()
        {
            if (SelectedFirstGroupItem == null)
            {
                return new List<string> { };
            }

            if (SelectedSecondGroupItem == null)
            {
                return new List<string> { SelectedFirstGroupItem.Code };
            }

            return new List<string> { SelectedFirstGroupItem?.Code, SelectedSecondGroupItem?.Code };
        }

        /// <summary>
        /// Rebuilds the second list from the selected tab by appending every child of each of its
        /// Select-type children; a tab with two Select children holding 3 and 2 items yields 5
        /// entries. Nothing happens when the first selection is null.
        /// </summary>
        private void RenderSecondGroup()
        {
            if (_selectedFirstGroupItem != null)
            {
                SecondGroupItemsCustomTagTrees.Clear();
                foreach (var diseaseCategory in _selectedFirstGroupItem.Children.Where(c => c.LabelType == CustomTagEnumeration.Select))
                {
                    foreach (var diseaseName in diseaseCategory.Children)
                    {
                        SecondGroupItemsCustomTagTrees.Add(diseaseName);
                    }
                    // The change notification is raised once per Select-type child, inside the
                    // loop.
                    OnPropertyChanged(() => SecondGroupItemsCustomTagTrees);
                }
            }
        }
    }
}
