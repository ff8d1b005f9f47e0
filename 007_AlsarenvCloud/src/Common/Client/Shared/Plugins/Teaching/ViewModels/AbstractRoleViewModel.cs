using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// Base for role screens that hold a list of tabs, where exactly one tab is loaded at a time.
    /// </summary>
    public abstract class AbstractRoleViewModel : ViewModel
    {
        protected AbstractTeachingTabItemViewModel _selectedTabItem;

        public ButtonCommand CourseTabItemSingleClickCommand { get; private set; }

        public List<AbstractTeachingTabItemViewModel> TabItems { get; set; }

        public AbstractTeachingTabItemViewModel SelectedTabItem
        {
            get => _selectedTabItem;
            set
            {
                // The previous tab is cleared before the new one loads, so only the selected tab
                // keeps its data. Selecting the tab that is already selected does nothing.
                if (_selectedTabItem != value)
                {
                    //clear last tab item data
                    _selectedTabItem?.Clear();
                    _selectedTabItem = value;
                    //initialize current tab item data
                    _selectedTabItem?.InitData();
                    OnPropertyChanged(() => SelectedTabItem);
                }
            }
        }

        public AbstractRoleViewModel()
        {
            CourseTabItemSingleClickCommand = new ButtonCommand(OnCourseTabItemSingleClick, "CourseTabItemSingleClick");
        }

        private void OnCourseTabItemSingleClick(object obj)
        {
            // Clicks that pass anything other than a tab view model are ignored.
            var tabItem = obj as AbstractTeachingTabItemViewModel;
            if (tabItem != null)
            {
                SelectedTabItem = tabItem;
            }
        }

        public virtual void InitData()
        {
        }

        /// <summary>
        /// Reloads the role's data; roles with a refresh command override it.
        /// </summary>
        public virtual void OnRefresh(object obj)
        {
        }

        /// <summary>
        /// Shows or hides the refresh command of the role's page.
        /// </summary>
        protected virtual void ControlRefreshCommad(bool canShow)
        {
        }
    }
}
