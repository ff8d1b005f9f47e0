/*
 * Sets up the student role with three tabs: exam info, mutual-evaluation assignments and the image
 * bank. InitData asks the teaching manager for the user's classes to set IsJoinClass, then
 * initializes the selected tab and the base role. The apply command opens the join-class page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
	public class StudentViewModel : AbstractRoleViewModel
	{
		private bool _isBusy;
		private bool _isJoinClass;

		public bool IsBusy
		{
			get { return _isBusy; }
			set
			{
				if (_isBusy == value) return;
				_isBusy = value;
				OnPropertyChanged(() => IsBusy);
			}
		}

        public bool IsJoinClass
        {
            get { return _isJoinClass; }
            set
            {
                if (_isJoinClass == value) return;
                _isJoinClass = value;
                OnPropertyChanged(() => IsJoinClass);
            }
        }
        public ButtonCommand ApplyJoinClassCommand { get; set; }

        public StudentViewModel()
		{
			// The first entry becomes the initially selected tab, so this order decides which tab
			// loads first.
			TabItems = new List<AbstractTeachingTabItemViewModel>
			{
                new StudentExamInfosViewModel("StudentExamInfoTab"),
                new MutualEvaluationListViewModel("MutualEvaluationAssignment"),
                new ImageManageViewModel("MyImagesBank")
			};
            ApplyJoinClassCommand = new ButtonCommand(OnApplyJoinClass);
            // Set through the field, so no selection-change logic runs during construction.
            _selectedTabItem = TabItems.First();
		}

        private void OnApplyJoinClass(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var applyJoinContext = new ApplyJoinClassViewModel();
            uiManager.ShowPageAsync<IApplyJoinClassViewModel>(applyJoinContext);
        }

		/// <summary>
		/// async void: failures are caught here so that IsBusy is always reset.
		/// </summary>
		public override async void InitData()
		{
            // Set before the try so the finally block always pairs it with the reset.
            IsBusy = true;
            try
            {
            var teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            var joinClass = await teachingManager.GetUserClasses();
            // True as soon as the user belongs to at least one class.
            IsJoinClass = joinClass.Count() > 0;
			// Only the currently selected tab is loaded here, before the base class's InitData
			// runs.
			_selectedTabItem.InitData();
			base.InitData();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get user classes ex:{e}");
            }
            finally
            {
            IsBusy = false;
            }
		}
	}
}
