/*
 * Rebuilds a two-column image grid each time the binding context changes. When the context is an
 * ImageTwoColumnsViewModel of ImageInfo, each non-null column item becomes a black, aspect-fit
 * image 150 high, with a white label showing its index.
 */
using System.IO;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Alsaren.vCloud.Report.Shared.Models;
namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportPatientImagesView : ContentView
    {
        public ReportPatientImagesView ()
        {
            InitializeComponent ();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Clearing first stops cells from an earlier context piling up, and a context of
            // another type leaves the grid empty.
            this.ImagesGrid.Children.Clear();

            var viewModel = BindingContext as ImageTwoColumnsViewModel<ImageInfo>;
            if (viewModel != null)
            {
                AddImageCell(viewModel.LeftColumn, 0, viewModel.LeftIndex);
                AddImageCell(viewModel.RightColumn, 1, viewModel.RightIndex);
            }
        }

        private void AddImageCell(ImageInfo columnViewModel, int index, int imageIndex)
        {
            if (columnViewModel == null)
            {
                return;
            }
            var image = new Image()
            {
                BackgroundColor = Color.Black,
                Aspect = Aspect.AspectFit,
                HeightRequest = 150
            };
            // A missing or empty buffer leaves the image without a source, so only the black box
            // and its label show.
            if (columnViewModel.ImageBuffer != null && columnViewModel.ImageBuffer.GetBytes().Length > 0)
            {
                image.Source = ImageSource.FromStream(() => new MemoryStream(columnViewModel.ImageBuffer.GetBytes()));
            }
            image.SetValue(Grid.ColumnProperty, index);
            this.ImagesGrid.Children.Add(image);

            var imageIndexLabel = new Label
            {
                TextColor = Color.White,
                Text = imageIndex.ToString(),
                Margin = new Thickness(3,3,0,0)
            };
            // The label shares the image's column and is added after it, so it sits over the
            // image's top-left corner.
            imageIndexLabel.SetValue(Grid.ColumnProperty, index);
            this.ImagesGrid.Children.Add(imageIndexLabel);
        }
    }
}
