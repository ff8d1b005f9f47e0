/*
 * Wraps a static image element, records source swaps and resizes as single undo steps, and relays
 * the element's width-changed event to listeners of the view model. Callers set
 * OriginalWidth/OriginalHeight and NewWidth/NewHeight before a change. The element is reset to the
 * original size before the undo snapshot and given the new size after it, so one step covers both
 * the image and its size.
 */
using Alsaren.vCloud.Report.Shared.Models;
using System;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    /// <summary>
    /// 为报告单中静态图像元素建立的ViewModel
    /// </summary>
    public class StaticImageViewModel : ImageViewModel<StaticImage>
    {
        /// <summary>
        /// Same object as Element, kept here with its concrete type.
        /// </summary>
        private readonly StaticImage _staticImage;

        public event EventHandler SourceChanged;

        public event EventHandler WidthChanged;

        /// <summary>
        /// 图像内容
        /// </summary>
        public byte[] Source
        {
            get => _staticImage.Source;
            set
            {
                if (_staticImage.Source != value)
                {
                    IsChanged = true;

                    // Restoring the original size before the snapshot makes undo return to that
                    // size even if the element was already resized in the view; zero leaves the
                    // current size in place.
                    if (OriginalWidth > 0 && OriginalHeight > 0)
                    {
                        Element.Width = OriginalWidth;
                        Element.Height = OriginalHeight;
                    }

                    var undoRedoOp = CreateUpdateElementUndoRedo(Element);

                    Element.Source = value;
                    if (NewWidth > 0 && NewHeight > 0)
                    {
                        Element.Width = NewWidth;
                        Element.Height = NewHeight;
                    }

                    undoRedoOp.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOp);

                    SourceChanged?.Invoke(this, EventArgs.Empty);

                    OnPropertyChanged(() => Source);
                }
            }
        }

        /// <summary>
        /// Zero means not set; a pair with any non-positive value is ignored by the size steps.
        /// </summary>
        public double OriginalWidth = 0;
        
        public double OriginalHeight = 0;

        public double NewWidth = 0;
        
        public double NewHeight = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="element"></param>
        public StaticImageViewModel(StaticImage element) : base(element)
        {
            _staticImage = element;
            element.OnWidthChanged += Element_OnWidthChanged;
        }

        private void Element_OnWidthChanged(object sender, EventArgs e)
        {
            // The element's own sender is forwarded unchanged, not this view model.
            WidthChanged?.Invoke(sender, EventArgs.Empty);
        }

        public void AddStaticImageUoDoRedo(double width, double height)
        {
            // No undo step is recorded while IsChanging is set.
            if (!IsChanging)
            {
                if (OriginalWidth > 0 && OriginalHeight > 0)
                {
                    Element.Width = OriginalWidth;
                    Element.Height = OriginalHeight;
                }

                var undoRedoOp = CreateUpdateElementUndoRedo(Element);
                
                Element.Width = width;
                Element.Height = height;
                
                undoRedoOp.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(undoRedoOp);
            }
        }
    }
}
