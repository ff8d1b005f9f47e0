/*
 * Runs a tab control of statistics view models, filled from the available plugins when it is built
 * and then kept in step with the account's feature collection. The constructor resolves the UI,
 * platform and account managers from AppManager. It then subscribes to FeatureCollectionChanged,
 * creates the next and previous commands, and builds the initial tabs. Tab creation, insertion,
 * removal and reselection are passed to the platform's main dispatcher. DoDispose clears the tabs,
 * disposes the child view models it holds and drops the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels
{
    public class DataStatisticsTabViewModel : TabControlViewModel, IDataStatisticsTabViewModel
    {
        #region Field
        private readonly IUIManager _uiManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Holds the Remedical tab instance so that a feature removed and added again brings back
        /// the same object instead of a new one.
        /// </summary>
        private RemedicalHomeStatisticsViweModel _remedicalHomeStatisticsViweModel;
        private MaintainHomeStatisticsViewModel _maintainHomeStatisticsViewModel ;
        private DeviceDistributionViewModel _deviceDistributionViewModel;
        #endregion

        private readonly IAccountManager _accountManager;
        #region Command
        public ButtonCommand SwitchNext { get; }
        public ButtonCommand SwitchLast { get; }
        #endregion
        #region Constructor
        public DataStatisticsTabViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager=AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // This handler is detached in DoDispose; without that step the account manager would
            // keep this view model reachable.
            _accountManager.FeatureCollectionChanged += OnAccountManagerFeatureCollectionChanged;
            SwitchNext = new ButtonCommand(OnSwitchNextTabItem, "SwitchNext");
            SwitchLast = new ButtonCommand(OnSwitchLastTabItem, "SwicthLast");
            InitTabItembyFeature();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Does nothing unless the selected tab is a StatisticsTabItemViewModel; in that case it
        /// runs the tab's Refresh with true.
        /// </summary>
        public void HomePageDataRefresh()
        {
            if (SelectedTabItem is StatisticsTabItemViewModel item)
            {
                item.Refresh.Execute(true);
            }
        }
        #endregion

        #region private Method  
        /// <summary>
        /// Stops at the first tab. Unlike the move forward, it does not execute the newly selected
        /// tab's Refresh.
        /// </summary>
        private void OnSwitchLastTabItem(object obj)
        {
            if (SelectedIndex > 0)
            {
                SelectedTabItem = TabItems[SelectedIndex - 1];
            }
        }
        private void OnSwitchNextTabItem(object obj)
        {
            // Stops at the last tab: with three tabs and index 2, nothing changes.
            if (SelectedIndex < TabItems.Count - 1)
            {
                SelectedTabItem = TabItems[SelectedIndex + 1];

                if (SelectedTabItem is StatisticsTabItemViewModel item)
                {
                    item.Refresh.Execute(true);
                }
            }
        }
        /// <summary>
        /// 根据功能模块展示view  
        /// </summary>
        private void InitTabItembyFeature() 
        {
            // Clearing first lets a rebuild start from an empty list, so earlier tabs are not kept
            // twice.
            TabItems.Clear();
            var activePlugins = ClientPluginContainer.AvailablePlugins;//有插件

            // Of the available plugins, only one of type Remedical produces a tab here.
            var raemdical = activePlugins.FirstOrDefault(r=>r.Type==PluginType.Remedical);
            if (raemdical!=null)
            {
                //Remedical 器械消杀视图 
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _remedicalHomeStatisticsViweModel= new RemedicalHomeStatisticsViweModel();
                    TabItems.Add(_remedicalHomeStatisticsViweModel);
                });
            }
            if (TabItems.Count>0)
            {
                // Selects the first tab when any exists; with none, the selection is left as it
                // was.
                SelectedTabItem = TabItems[0];
            }
        }

      

        /// <summary>
        /// Added features named "Remedical" bring back or create the Remedical tab. Removed
        /// features named "Remedical" or "SalesAgent" drop the tab whose Description is the name
        /// plus "Statistics", for example "RemedicalStatistics". After either kind of change, the
        /// first tab is selected again.
        /// </summary>
        private void OnAccountManagerFeatureCollectionChanged(object sender, CollectionChangedArgs<Feature> e)
        {
            //添加了新Illustrated
            if (e.AddedItems.Count()>0)
            {
                foreach (var item in e.AddedItems)
                {
                    if (item.Name=="Remedical")
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            if (_remedicalHomeStatisticsViweModel == null)
                            {
                                _remedicalHomeStatisticsViweModel = new RemedicalHomeStatisticsViweModel();
                            }
                            // The Remedical view model is added only when it is not already
                            // present in the list.
                            if (!TabItems.Contains(_remedicalHomeStatisticsViweModel))
                                TabItems.Add(_remedicalHomeStatisticsViweModel);
                        });
                    }
                }
                if (TabItems.Count>0)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        SelectedTabItem = TabItems.FirstOrDefault();
                        SelectedTabItem = TabItems[0];
                    });
                }
               
            }
            //删除Illustrated
            if (e.RemovedItems.Count()>0)
            {
                foreach (var item in e.RemovedItems)
                {
                    if (item.Name == "Remedical"|| item.Name == "SalesAgent")
                    {
                        // The match depends on the tab's Description following the
                        // name-plus-"Statistics" pattern. A removed tab is not disposed, so the
                        // stored Remedical instance can be added again later.
                        TabItemViewModel hasFeature = TabItems.FirstOrDefault(r => r.Description == item.Name + "Statistics");
                        if (hasFeature!=null)
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                TabItems.Remove(hasFeature);
                            });
                        }
                    }
                }
                // If the removals empty the list, the selection is not reset here.
                if (TabItems.Count>0)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        SelectedTabItem = TabItems.FirstOrDefault();
                        SelectedTabItem = TabItems[0];
                    });
                }
            }
        }
        #endregion

        protected override void DoDispose()
        {
            // Tabs are cleared before the children are disposed, so the list never holds a
            // disposed view model.
            TabItems.Clear();
            _remedicalHomeStatisticsViweModel?.Dispose();
            _maintainHomeStatisticsViewModel?.Dispose();
            _deviceDistributionViewModel?.Dispose();
            _accountManager.FeatureCollectionChanged -= OnAccountManagerFeatureCollectionChanged;
            base.DoDispose();
        }
    }
}
