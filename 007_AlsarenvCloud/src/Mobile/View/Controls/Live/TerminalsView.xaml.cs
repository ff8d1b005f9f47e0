/*
 * A pull-to-refresh control that passes refresh gestures to whichever of two view models is its
 * binding context, and stops offline terminals in its list from being selected. The
 * binding-context handler stores the typed references that the refresh handler then uses.
 */
using System;
using Syncfusion.ListView.XForms;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Live
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalsView : Syncfusion.SfPullToRefresh.XForms.SfPullToRefresh
    {
        #region Private Memebers

        private LivePageViewModel _livePageViewModel;
        private ChooseTerminalPageViewModel _chooseTerminalPageViewModel;

        #endregion

        #region Public Methods

        public TerminalsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both casts run on each context change, so at most one field is non-null and the other is
        /// reset; any other context leaves both null, and refreshing then does nothing.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _livePageViewModel = BindingContext as LivePageViewModel;
            _chooseTerminalPageViewModel = BindingContext as ChooseTerminalPageViewModel;
        }

        #endregion

        #region Private Methods

        private void OnRefreshing(object sender, EventArgs e)
        {
            _livePageViewModel?.RefreshTerminalsCommand.Execute(null);
            _chooseTerminalPageViewModel?.RefreshTerminalsCommand.Execute(null);
        }

        private void SfListView_OnSelectionChanging(object sender, ItemSelectionChangingEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Only the first added item is checked, and cancelling leaves the current
                // selection unchanged.
                if (e.AddedItems[0] is TerminalViewModel terminal && !terminal.IsTerminalOnline)
                {
                    e.Cancel = true;
                }
            }
        }

        #endregion
    }
}
