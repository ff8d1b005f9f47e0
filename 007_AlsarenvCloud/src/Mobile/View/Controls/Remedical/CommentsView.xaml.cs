/*
 * A comments panel that hides its comment list while the screen is in landscape and shows it
 * otherwise, driven by the screen status manager's event. When the text entry gains or loses
 * focus, it calls StartDrawingShape on the CommentsViewModel bound to the input grid. Dispose
 * detaches the event handler that the constructor attaches.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommentsView : ContentView,IDisposable
    {
        readonly IScreenStatusManager _screenStatusManager;
        public CommentsView()
        {
            InitializeComponent();
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            // The manager holds a reference to this view through this handler until Dispose
            // removes it.
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
        }

        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            // Every status other than Landscape makes the list visible.
            if (e == ScreenStatus.Landscape)
            {
                CommentsList.IsVisible = false;
            }
            else
            {
                CommentsList.IsVisible = true;
            }
        }

        private void OnEntryFocused(object sender, FocusEventArgs e)
        {
            // If the binding context is missing or is not a CommentsViewModel, the cast yields
            // null and no call is made.
            var viewmodel = InputGrid.BindingContext as CommentsViewModel;
            viewmodel?.StartDrawingShape();
        }

        private void OnEntryUnFocused(object sender, FocusEventArgs e)
        {
            var viewmodel = InputGrid.BindingContext as CommentsViewModel;
            viewmodel?.StartDrawingShape();
        }

        public void Dispose()
        {
            _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
        }
    }
}
