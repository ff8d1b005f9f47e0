/*
 * Menu entry view model for the data statistics plugin. It marks itself as the DataStatistics
 * plugin and takes its managers from the AppManager singleton when constructed. On each menu click
 * it shows its page, then refreshes the home data of a tab view model that it creates on the first
 * click and keeps for later clicks. Disposal releases that tab view model before the base cleanup
 * runs.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels
{
	public class DataStatisticsViewModel : MainMenuItemViewModel, IDataStatisticsViewModel
    {
        /// <summary>
        /// UI管理
        /// </summary>
        private readonly IUIManager _uiManager;

        /// <summary>
        /// 统计管理类
        /// </summary>
        private readonly IDataStatisticsManager _dataStatisticsManager;

        /// <summary>
        /// 用户管理
        /// </summary>
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// 平台管理
        /// </summary>
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Null until the first menu click; created once there, reused on later clicks, and
        /// disposed in DoDispose.
        /// </summary>
        public DataStatisticsTabViewModel DataStatisticsTabViewModel { get; set; }

        /// <summary>
		/// 构造函数
		/// </summary>
		public DataStatisticsViewModel()
        {
            PluginType = PluginType.DataStatistics;

            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            _dataStatisticsManager = AppManager.Instance.GetManager<IDataStatisticsManager>();

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// 显示领域菜单执行方法
        /// </summary>
        protected override async void OnClickMenuItem(object o)
        {
            try
            {
                // Because creation is lazy, clicking the menu again keeps the same tab view model
                // and its state instead of building a new one.
                if (DataStatisticsTabViewModel == null )
                {
                    DataStatisticsTabViewModel = new DataStatisticsTabViewModel();
                }

                await _uiManager.ShowPageAsync<IDataStatisticsViewModel>(this, true, true, null);

                // Runs only after the page show completes; if ShowPageAsync throws, the refresh is
                // skipped and the error is logged below.
                DataStatisticsTabViewModel.HomePageDataRefresh();
            }
            catch (Exception e)
            {
                // The handler is async void, so no caller awaits it and this catch is the only
                // place a failure is observed.
                Logger.WriteLineError($"Show IDataStatisticsViewModel ex :{e}");
            }
        }

        /// <summary>
        /// 回收资源
        /// </summary>
        protected override void DoDispose()
        {
           // The guard is needed because the tab view model exists only if the menu was clicked at
           // least once.
           if(DataStatisticsTabViewModel != null)
            {
                DataStatisticsTabViewModel.Dispose();
            }

            base.DoDispose();
        }
    }
}
