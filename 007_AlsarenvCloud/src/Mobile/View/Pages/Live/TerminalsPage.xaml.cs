/*
 * Keeps the terminal list view in step with the view model's Terminals collection by copying each
 * change into a collection owned by this page. When the binding context changes, the change
 * handler moves from the old view model's collection to the new one. A Reset swaps in a new empty
 * local collection, while Remove and Add are applied item by item. Pull-to-refresh and the menu
 * item both run the same refresh command.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Live
{
    /// <summary>
    /// 终端界面
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalsPage : PrimaryContentPage
    {
        /// <summary>
        /// 终端界面ViewModel
        /// </summary>
        private TerminalsPageViewModel _terminalsViewModel;

        /// <summary>
        /// 本地的终端列表，用于刷新终端列表时，减少屏幕闪烁
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TerminalViewModel> _localList =
            new System.Collections.ObjectModel.ObservableCollection<TerminalViewModel>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public TerminalsPage()
        {
            Logger.WriteLineInfo("TerminalsPage construct begin");
            InitializeComponent();
            // The list view is bound to the local collection rather than to the view model, so
            // only the edits copied by the change handler reach the screen.
            TerminalListView.ItemsSource = _localList;
            Logger.WriteLineInfo("TerminalsPage construct end");
        }

        /// <summary>
        /// 重载
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Detaching from the old collection first keeps one page from receiving events from
            // two view models, or twice from one.
            if (_terminalsViewModel != null)
            {
                _terminalsViewModel.Terminals.CollectionChanged -= TerminalsOnCollectionChanged;
            }

            // Any binding context that is not a TerminalsPageViewModel yields null, and the page
            // then follows no collection.
            _terminalsViewModel = this.BindingContext as TerminalsPageViewModel;
            if (_terminalsViewModel != null)
            {
                _terminalsViewModel.Terminals.CollectionChanged += TerminalsOnCollectionChanged;
            }
        }

        /// <summary>
        /// 终端发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TerminalsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                // The new collection starts empty, so items only show up again when later Add
                // events arrive.
                _localList = new System.Collections.ObjectModel.ObservableCollection<TerminalViewModel>();
                TerminalListView.ItemsSource = _localList;
            }

            // Replace and Move actions match none of these checks and leave the local list
            // unchanged.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (TerminalViewModel terminalViewModel in e.OldItems)
                {
                    // Removing an item that is not in the local list does nothing.
                    _localList.Remove(terminalViewModel);
                }
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (TerminalViewModel terminalViewModel in e.NewItems)
                {
                    _localList.Add(terminalViewModel);
                }
            }
        }

        /// <summary>
        /// 下拉刷新终端列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnRefreshing(object sender, EventArgs e)
        {
            // With no view model bound, nothing runs.
            _terminalsViewModel?.RefreshTerminalsCommand.Execute(null);
        }

        /// <summary>
        /// 点击菜单刷新终端
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnClickMenu(object sender, EventArgs e)
        {
            _terminalsViewModel?.RefreshTerminalsCommand.Execute(null);
        }
    }
}
