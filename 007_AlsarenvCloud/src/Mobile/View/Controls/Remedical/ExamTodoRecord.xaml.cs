/*
 * A content view for an exam to-do record that raises ShowMenu with its bound record when the menu
 * is clicked, and hides its menu image while share mode is on.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamTodoRecord : ContentView
    {
        /// <summary>
        /// A two-way bindable flag that defaults to false; each change runs OnIsInShareModeChanged,
        /// so the menu visibility follows the bound value.
        /// </summary>
        public static readonly BindableProperty IsInShareModeProperty = BindableProperty.Create(
            "IsInShareMode",
            typeof(Boolean),
            typeof(ExamTodoRecord),
            false,
            BindingMode.TwoWay,
            null,
            OnIsInShareModeChanged,
            null,
            null,
            null);

        /// <summary>
        /// Subscribers get the record taken from BindingContext, not the control's own state.
        /// </summary>
        public event EventHandler<ExamRecordViewModel> ShowMenu;

        public ExamTodoRecord()
        {
            InitializeComponent();
        }

        public Boolean IsInShareMode
        {
            get { return (Boolean)GetValue(IsInShareModeProperty); }
            set { SetValue(IsInShareModeProperty, value); }
        }

        void OnMenuClick(object sender, EventArgs e)
        {
            ExamRecordViewModel viewModel = BindingContext as ExamRecordViewModel;

            // If the binding context is not an ExamRecordViewModel, for example null, the click is
            // ignored and no event is raised.
            if (viewModel != null)
            {
                ShowMenu?.Invoke(this, viewModel);
            }
        }
        static void OnIsInShareModeChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ExamTodoRecord view = bindable as ExamTodoRecord;

            // The menu image's visibility is the inverse of the new value: true hides the menu and
            // false shows it again.
            if (view != null)
                view.ImageMenu.IsVisible = !(Boolean)newvalue;
        }

    }
}
