/*
 * Fills the grid with up to two PreviewImageCell views, one for each non-null column of the bound
 * two-column view model, and rebuilds them each time the binding context changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviewImagesView : ContentView
    {
        /// <summary>
        /// Copied into each cell only when the cells are built, so changing it later leaves the
        /// existing cells unchanged.
        /// </summary>
        public bool IsCheckBoxVisible { get; set; }

        public PreviewImagesView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();

            // Walks backwards so RemoveAt does not shift indexes not yet visited, and children
            // that are not cells stay in place.
            for (int i = ImagesGrid.Children.Count - 1; i >= 0; i--)
                if (ImagesGrid.Children[i] is PreviewImageCell)
                    ImagesGrid.Children.RemoveAt(i);

            // Any other binding context leaves the grid with no cells.
            if (!(this.BindingContext is ImageTwoColumnsViewModel<ExamDataViewModel> cellViewModel))
                return;

            AddImageCell(cellViewModel.LeftColumn, 0);
            AddImageCell(cellViewModel.RightColumn, 1);
        }

        void AddImageCell(ExamDataViewModel columnViewModel, int index) {
            if (columnViewModel == null) {
                return;
            }

            var view = new PreviewImageCell() { BindingContext = columnViewModel, IsCheckBoxVisible = this.IsCheckBoxVisible };
            view.SetValue(Grid.ColumnProperty, index);
            ImagesGrid.Children.Add(view);
        }
    }

}
