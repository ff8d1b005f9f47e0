/*
 * Edits a Space element's unit count and width with undo support. Each setter snapshots the
 * element before changing it and pushes the before and after clones onto the undo stack. Each
 * setter also raises Width, which simply mirrors SpaceWidth.
 */
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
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
                    var undoOperations = CreateUpdateElementUndoRedo(Element);
                    Element.SpaceUnitCount = value;
                    undoOperations.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoOperations);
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
                    var undoOperations = CreateUpdateElementUndoRedo(Element);
                    // The width is capped at the page width minus both paddings minus 4. For
                    // example, page width 800 with padding 50 on each side gives 696, so a request
                    // of 1000 stores 696. With no template document, maxW stays 0 and any value is
                    // accepted.
                    double maxW = 0.0;
                    var templateDocument = Element.GetReportTemplateDocument();
                    if (templateDocument != null)
                    {
                        maxW = templateDocument.PageSize.Width - templateDocument.PagePadding.Left - templateDocument.PagePadding.Right - 4;
                    }
                    //超出范围处理
                    if (maxW > 0 && value > maxW)
                    {
                        Element.SpaceWidth = maxW;
                    }
                    else
                    {
                        Element.SpaceWidth = value;
                    }

                    undoOperations.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoOperations);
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
