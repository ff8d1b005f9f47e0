/*
 * Header control for a training page: tapping a header item switches the bound view model's
 * selected tab, and the course poster is kept at 16:9 of the control's width. Each tap handler
 * returns early until a TrainingPageViewModel is bound and not busy, then picks the first matching
 * tab item. The past-video tap shows the categories row at height 24, and the course taps collapse
 * it to 0.
 */
using Syncfusion.ListView.XForms;
using System.Linq;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace Alsaren.vCloud.Mobile.View.Controls.Training
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainingPageHeader : Grid
    {
        /// <summary>
        /// Cast of the BindingContext, refreshed whenever it changes; it is null when the context
        /// is any other type, which makes every tap handler return early.
        /// </summary>
        private TrainingPageViewModel _trainingPageViewModel;
        /// <summary>
        /// Last poster height computed in OnSizeAllocated.
        /// </summary>
        private double _height;
        public TrainingPageHeader()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _trainingPageViewModel = BindingContext as TrainingPageViewModel;
        }

        private void SelectedVideoTapped(object sender, EventArgs e)
        {
            if (_trainingPageViewModel == null)
            {
                return;
            }
            if (_trainingPageViewModel.IsBusy)
            {
                return;
            }

            // If no PastVideoTabItemViewModel exists, FirstOrDefault yields null and
            // SelectedTabItem becomes null.
            _trainingPageViewModel.SelectedTabItem = _trainingPageViewModel.TabItems.FirstOrDefault(i => i is PastVideoTabItemViewModel);
            CategoriesRow.Height = 24;
        }

        private void OtherTapped(object sender, EventArgs e)
        {
            if (_trainingPageViewModel == null)
            {
                return;
            }
            if (_trainingPageViewModel.IsBusy)
            {
                return;
            }
            _trainingPageViewModel.SelectedTabItem = _trainingPageViewModel.TabItems.FirstOrDefault(i =>
            {
                if (i is CourseTabItemViewModel subscribedCourses)
                {
                    // This runs inside the predicate, so the row collapses only if the search
                    // reaches a CourseTabItemViewModel.
                    CategoriesRow.Height = 0;
                    return subscribedCourses.CourseFilter == CourseFilter.UnSubscribed;
                }

                return false;
            });
        }

        private void MyTapped(object sender, EventArgs e)
        {
            if (_trainingPageViewModel == null)
            {
                return;
            }
            if (_trainingPageViewModel.IsBusy)
            {
                return;
            }

            _trainingPageViewModel.SelectedTabItem = _trainingPageViewModel.TabItems.FirstOrDefault(i =>
            {
                if (i is CourseTabItemViewModel subscribedCourses)
                {
                    CategoriesRow.Height = 0;
                    return subscribedCourses.CourseFilter == CourseFilter.Subscribed;
                }

                return false;
            });
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            // _height holds the poster height, not the allocated height, so this passes whenever
            // the two differ.
            if (width > 0 && _height != height)
            {
                // 16:9 from width; a width of 320 gives 320 / 16 * 9 = 180.
                _height = width / 16 * 9;
                CoursePoster.HeightRequest = this._height;
            }
            base.OnSizeAllocated(width, height);
        }
    }
}
