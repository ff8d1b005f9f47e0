/*
 * Builds a white share panel bound to a ShareRemedicalPageViewModel: a remark line, one button per
 * share target and a Cancel button, with each target button shown only while its visibility flag
 * is set. The panel's own visibility is set in code, not by binding. Whenever the binding context
 * changes, it moves its SharePopup and ShareEnd handlers to the new view model, and those handlers
 * show or hide the panel on the main thread.
 */
using System;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// The share panel of a ShareRemedicalPageViewModel: hidden until the view model raises
    /// SharePopup, it offers the installed targets (ShareCommand with the target name) and hides
    /// again on ShareEnd or a tap on Cancel.
    /// </summary>
    public class ShareView : StackLayout
    {
        /// <summary>
        /// The view model whose events are currently subscribed, kept so the handlers can be
        /// detached when the context changes.
        /// </summary>
        private ShareRemedicalPageViewModel _viewModel;

        public ShareView()
        {
            IsVisible = false;
            BackgroundColor = Color.White;
            Padding = 10;
            var remark = new Label { HorizontalOptions = LayoutOptions.Center };
            remark.SetBinding(Label.TextProperty, nameof(ShareRemedicalPageViewModel.ShareRemark));
            remark.SetBinding(IsVisibleProperty, nameof(ShareRemedicalPageViewModel.InvalidShareVisible));
            Children.Add(remark);
            AddTarget("Wechat", nameof(ShareRemedicalPageViewModel.WechatVisible));
            AddTarget("WechatMoments", nameof(ShareRemedicalPageViewModel.WechatMomentsVisible));
            AddTarget("Facebook", nameof(ShareRemedicalPageViewModel.FacebookVisible));
            AddTarget("WhatsApp", nameof(ShareRemedicalPageViewModel.WhatsappVisible));
            var cancel = new Button { Text = TranslateHelper.Translate("Cancel") };
            // Cancel only hides the panel here; the view model is not told.
            cancel.Clicked += (s, e) => IsVisible = false;
            Children.Add(cancel);
        }

        private void AddTarget(string target, string visibleProperty)
        {
            // The untranslated target name is the command parameter, so ShareCommand receives for
            // example "Wechat" while the button shows the translated text.
            var button = new Button { Text = TranslateHelper.Translate(target), CommandParameter = target };
            button.SetBinding(Button.CommandProperty, nameof(ShareRemedicalPageViewModel.ShareCommand));
            button.SetBinding(IsVisibleProperty, visibleProperty);
            Children.Add(button);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Detach from the previous view model first, so a replaced view model no longer shows
            // or hides this panel.
            if (_viewModel != null)
            {
                _viewModel.SharePopup -= OnSharePopup;
                _viewModel.ShareEnd -= OnShareEnd;
            }
            _viewModel = BindingContext as ShareRemedicalPageViewModel;
            if (_viewModel != null)
            {
                _viewModel.SharePopup += OnSharePopup;
                _viewModel.ShareEnd += OnShareEnd;
            }
        }

        /// <summary>
        /// Visibility is always set through the main thread, whichever thread raises the event.
        /// </summary>
        private void OnSharePopup(object sender, EventArgs e) => Device.BeginInvokeOnMainThread(() => IsVisible = true);

        private void OnShareEnd(object sender, EventArgs e) => Device.BeginInvokeOnMainThread(() => IsVisible = false);
    }
}
