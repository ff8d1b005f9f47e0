/*
 * Role view model for the expert view, with three tabs: questionnaire management, marking and
 * class management. Marking and class management are created in non-assistant mode. The first tab
 * starts selected, and InitData loads only the selected tab.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ExpertViewModel : AbstractRoleViewModel
    {

        protected IPlatformManager PlatformManager { get; }

        public ExpertViewModel() {     
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            TabItems = new List<AbstractTeachingTabItemViewModel>()
                       {
                           new QuestionaireManageViewModel($"QuestionaireManage"),
                           new ScoreManageViewModel($"MarkExaminationOrExercises", false),
                           new ClassManageViewModel($"ClassManage",false),
                       };
            _selectedTabItem = TabItems.First();
        }

        public override void InitData()
        {
            _selectedTabItem.InitData();
        }
    }
}
