/*
 * Exposes a page-number element's numbering style with undo support and supplies a fixed sample
 * text for display.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class PageNumberElementViewModel : AbstractTextViewModel<IPageNumberElement>
    {
        public PageNumberStyle PageNumberStyle
        {
            get => Element.PageNumberStyle;
            set
            {
                if (Element.PageNumberStyle != value)
                {
                    IsChanged = true;
                    // A style change adds an undo record spanning the edit and also notifies Text,
                    // since the sample text depends on the style.
                    var undoRedo = CreateUpdateElementUndoRedo(Element);
                    Element.PageNumberStyle = value;
                    undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedo);
                    OnPropertyChanged(() => PageNumberStyle);
                    OnPropertyChanged(() => Text);
                }
            }
        }

        public string Text
        {
            get
            {
                // Number style shows "88"; any other style shows the two-part form "88/88".
                if (PageNumberStyle == PageNumberStyle.Number)
                {
                    return "88";
                }

                return "88/88";
            }
        }

        public PageNumberElementViewModel(IPageNumberElement element)
            : base(element)
        {
        }
    }
}
