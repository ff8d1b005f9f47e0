/*
 * Builds a modal popup entirely in code: a text note in a white frame, with Cancel and Confirm
 * aligned right beneath it. Both buttons remove the popup through PopupNavigation, and Confirm
 * then runs the caller's action.
 */
using System;
using Alsaren.IUS.Common.Utilities;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Pages
{
    /// <summary>
    /// The popup that tells of a new version: its note, Confirm (closes the popup, then runs the
    /// confirm action) and Cancel (closes it), shown while canCancel answers true.
    /// </summary>
    public class NewVersionNotePage : PopupPage
    {
        public NewVersionNotePage(string content, Func<bool> canCancel, Action confirmAction)
        {
            // Taps outside the frame do nothing, so the popup leaves the screen only through one
            // of the two buttons.
            CloseWhenBackgroundIsClicked = false;
            var confirm = new Button { Text = TranslateHelper.Translate("Confirm"), AutomationId = "Confirm" };
            confirm.Clicked += async (s, e) =>
            {
                // Removal is awaited first, so confirmAction runs only after the popup is gone. A
                // null action is skipped.
                await PopupNavigation.Instance.RemovePageAsync(this);
                confirmAction?.Invoke();
            };
            // canCancel is asked only once, here at construction. A null delegate leaves Cancel
            // visible, and later changes to its answer never hide or show the button.
            var cancel = new Button { Text = TranslateHelper.Translate("Cancel"), AutomationId = "Cancel", IsVisible = canCancel?.Invoke() ?? true };
            cancel.Clicked += async (s, e) => await PopupNavigation.Instance.RemovePageAsync(this);
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0),
                Children =
                {
                    new Frame
                    {
                        BackgroundColor = Color.White,
                        Content = new StackLayout
                        {
                            Spacing = 20,
                            Children =
                            {
                                new Label { Text = content },
                                new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End, Children = { cancel, confirm } }
                            }
                        }
                    }
                }
            };
        }
    }
}
