/*
 * Role view for an assistant with exactly one tab, score management, created with true as its
 * second argument. That tab is preselected, and InitData loads only that tab.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class AssistantViewModel : AbstractRoleViewModel
    {
        #region Ctor
        public AssistantViewModel()
        {
            TabItems = new List<AbstractTeachingTabItemViewModel> { new ScoreManageViewModel("ScoreManage", true) };
            _selectedTabItem = TabItems.First();
        }
        #endregion Ctor

        #region Overridden
        public override void InitData()
        {
            _selectedTabItem.InitData();
        }
        #endregion
    }
}
