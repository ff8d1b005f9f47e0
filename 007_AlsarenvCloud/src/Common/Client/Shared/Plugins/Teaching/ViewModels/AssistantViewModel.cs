/*
 * Sets up the assistant's teaching view with a single score-management tab, selected from the
 * start, and loads data by passing InitData on to that tab.
 */
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class AssistantViewModel : AbstractRoleViewModel
    {
        #region ctor
        public AssistantViewModel()
        {
            TabItems = new System.Collections.Generic.List<AbstractTeachingTabItemViewModel>
                        {
                            new ScoreManageViewModel("ScoreManage", true),
                        };
            _selectedTabItem = TabItems.First();
        }
        #endregion

        #region public method
        public override void InitData()
        {
            _selectedTabItem.InitData();
        }
        #endregion
    }
}
