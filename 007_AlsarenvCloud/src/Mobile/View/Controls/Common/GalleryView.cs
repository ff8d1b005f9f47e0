/*
 * Fills a wrapping grid of thumbnails from the picture folder once, when the view is built, and
 * turns taps on them into edits of the bound view model's path list. Each thumbnail's tap handler
 * captures its own Image and file path, so OnPicked knows which tile to dim and which path to add
 * or remove.
 */
using System.IO;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// The pictures of the device's picture folder (AppManager.DirectoryDcimFolder). A tap adds a
    /// picture to the view model's SelectedImagePaths; with IsMultiPick a second tap removes it,
    /// without it the pick is confirmed at once (OkCommand).
    /// </summary>
    public class GalleryView : ScrollView
    {
        public static readonly BindableProperty IsMultiPickProperty = BindableProperty.Create(nameof(IsMultiPick), typeof(bool), typeof(GalleryView), false);

        private readonly FlexLayout _images = new FlexLayout { Wrap = FlexWrap.Wrap };

        public bool IsMultiPick { get => (bool)GetValue(IsMultiPickProperty); set => SetValue(IsMultiPickProperty, value); }

        public GalleryView()
        {
            Content = _images;
            var folder = AppManager.DirectoryDcimFolder;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;
            // Searches every subfolder. The extension test ignores case, so "A.JPG" passes, while
            // other extensions such as ".jpeg" are left out.
            var files = Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".jpg", System.StringComparison.OrdinalIgnoreCase) || f.EndsWith(".png", System.StringComparison.OrdinalIgnoreCase));
            foreach (var file in files)
            {
                var image = new Image { Source = ImageSource.FromFile(file), WidthRequest = 100, HeightRequest = 100, Aspect = Aspect.AspectFill, Margin = 1, AutomationId = Path.GetFileName(file) };
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => OnPicked(image, file);
                image.GestureRecognizers.Add(tap);
                _images.Children.Add(image);
            }
        }

        private void OnPicked(Image image, string file)
        {
            // Taps are ignored while the BindingContext is not an IGalleryPageViewModel.
            if (!(BindingContext is IGalleryPageViewModel vm))
                return;
            // IsMultiPick is read at tap time, so a later change applies from the next tap on.
            if (!IsMultiPick)
            {
                vm.SelectedImagePaths.Add(file);
                vm.OkCommand.Execute(null);
                return;
            }
            // Remove returns true when the path was already chosen, so a second tap deselects the
            // tile and restores full opacity. Half opacity marks a chosen tile.
            if (vm.SelectedImagePaths.Remove(file))
            {
                image.Opacity = 1;
            }
            else
            {
                vm.SelectedImagePaths.Add(file);
                image.Opacity = 0.5;
            }
        }
    }
}
