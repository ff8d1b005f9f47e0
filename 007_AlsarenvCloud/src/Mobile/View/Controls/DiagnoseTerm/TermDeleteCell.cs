/*
 * Provides the two row layouts of a diagnosis term list. TermDeleteCell is a fixed-height grid:
 * its text, bound to the cell's own Text and TextColor, fills a stretching column, and a 20×20
 * delete image sits in an auto column and takes its command from the term's Delete.
 * TermTemplateSelector picks that cell for terms in edit mode and TermViewCell otherwise; whoever
 * sets up the selector must assign both templates.
 */
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.DiagnoseTerm
{
    /// <summary>
    /// A term row while its list is being edited: the text with a delete mark that runs the
    /// term's Delete command.
    /// </summary>
    public class TermDeleteCell : Grid
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TermDeleteCell), string.Empty);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TermDeleteCell), Color.Black);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

        public TermDeleteCell()
        {
            Padding = new Thickness(15, 0, 10, 0);
            HeightRequest = 49;
            // The star column takes the width the auto column leaves, which keeps the delete mark
            // at the right edge.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var label = new Label { VerticalTextAlignment = TextAlignment.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            Children.Add(label, 0, 0);
            var delete = new Common.ImageButton { Image = ImageResourceHelper.GetImageSource("DeleteTerm"), ImageWidth = 20, ImageHeight = 20, AutomationId = "DeleteTerm" };
            // Unlike the label, this binds to the BindingContext, which must be a
            // TermElementViewModel for the delete to run.
            delete.SetBinding(Common.ImageButton.CommandProperty, nameof(TermElementViewModel.Delete));
            Children.Add(delete, 1, 0);
        }
    }

    /// <summary>
    /// Shows a term with TermDeletedCell while it is being edited, else with TermViewCell.
    /// </summary>
    public class TermTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TermViewCell { get; set; }

        public DataTemplate TermDeletedCell { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Anything that is not a TermElementViewModel, null included, gets TermViewCell.
            return item is TermElementViewModel term && term.IsEditing ? TermDeletedCell : TermViewCell;
        }
    }
}
