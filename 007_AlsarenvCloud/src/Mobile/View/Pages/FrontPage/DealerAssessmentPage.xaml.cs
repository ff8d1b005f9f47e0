/*
 * Code-behind for a XAML page that passes a refresh gesture to the view model's refresh command.
 */
using System;
using Syncfusion.SfPullToRefresh.XForms;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    /// <summary>
    /// <经销商考核页面>
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerAssessmentPage
    {
        /// <summary>
        /// 初始化经销商考核页面
        /// </summary>
        public DealerAssessmentPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does no loading itself and passes null as the command parameter.
        /// </summary>
        void OnRefreshing(object sender, EventArgs e)
        {
            // If BindingContext is null or another type, the cast yields null and the
            // null-conditional call skips the command, so the refresh does nothing.
            var viewModel = BindingContext as DealerAssessmentPageViewModel;
            viewModel?.RefreshTerminalsCommand.Execute(null);
        }
    }
}
