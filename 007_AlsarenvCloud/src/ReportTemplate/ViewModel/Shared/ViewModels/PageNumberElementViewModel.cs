/*
 * Exposes a page number element's style to the editor, recording style changes on the undo stack
 * and showing a fixed sample text chosen by that style.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class PageNumberElementViewModel : AbstractTextViewModel<IPageNumberElement>
    {
        public PageNumberStyle PageNumberStyle
        {
            get => Element.PageNumberStyle;
            set
            {
                if (Element.PageNumberStyle == value)
                {
                    return;
                }

                IsChanged = true;

                var operation = CreateUpdateElementUndoRedo(Element);
                Element.PageNumberStyle = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);

                OnPropertyChanged(() => PageNumberStyle);
                // Text is derived from PageNumberStyle, so it is re-announced with it.
                OnPropertyChanged(() => Text);
            }
        }

        public string Text
        {
            get
            {
                // Fixed sample strings, not computed from any page count; any style other than
                // Number gets the two-part form.
                return PageNumberStyle == PageNumberStyle.Number ? "88" : "88/88";
            }
        }

        public PageNumberElementViewModel(IPageNumberElement element) : base(element)
        {
        }
    }
}
