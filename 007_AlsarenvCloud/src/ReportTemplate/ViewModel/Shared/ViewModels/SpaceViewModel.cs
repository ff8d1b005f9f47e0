/*
 * Edits a space element's unit count and width with undo support, clamping the width to the page's
 * usable width. Width mirrors SpaceWidth, so both setters also raise a change notification for it.
 */
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class SpaceViewModel : InlineElementViewModel<Space>
    {
        public int SpaceUnitCount
        {
            get => Element.SpaceUnitCount;
            set
            {
                if (Element.SpaceUnitCount != value)
                {
                    // The operation is created before the assignment and completed with a clone
                    // taken after it, so the change becomes a single undo step.
                    var undoRedoOp = CreateUpdateElementUndoRedo(Element);

                    Element.SpaceUnitCount = value;
                    undoRedoOp.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOp);

                    OnPropertyChanged(() => SpaceUnitCount);
                    OnPropertyChanged(() => Width);
                }
            }
        }

        public double SpaceWidth
        {
            get => Element.SpaceWidth;
            set
            {
                if (Element.SpaceWidth != value)
                {
                    var undoRedoOp = CreateUpdateElementUndoRedo(Element);

                    // Stays zero when the element has no template document, which turns the clamp
                    // off.
                    var uppVisibleWidth = 0.0d;
                    var templateDocument = Element.GetReportTemplateDocument();
                    if (templateDocument != null)
                    {
                        // Usable width is the page width minus left and right padding minus a
                        // 4-unit margin. For example, a page of 800 with padding of 50 on each
                        // side gives 696, so a requested 1000 is stored as 696 while 500 is stored
                        // as is.
                        uppVisibleWidth = templateDocument.PageSize.Width - templateDocument.PagePadding.Left - templateDocument.PagePadding.Right - 4.0d;
                    }

                    if (uppVisibleWidth > 0.0d && value > uppVisibleWidth)
                    {
                        Element.SpaceWidth = uppVisibleWidth;
                    }
                    else
                    {
                        Element.SpaceWidth = value;
                    }
                    undoRedoOp.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOp);

                    OnPropertyChanged(() => SpaceWidth);
                    OnPropertyChanged(() => Width);
                }
            }
        }

        public double Width => SpaceWidth;

        public SpaceViewModel(Space element) : base(element)
        {

        }

    }
}
