/*
 * Wraps a StaticImage element so that replacing its bytes or resizing it is recorded as one undo
 * step. Callers fill the public fields OriginalWidth/OriginalHeight and NewWidth/NewHeight. Before
 * each snapshot the element is reset to the original size, so undo returns to that size, and the
 * new size is applied afterward. Width changes on the element are forwarded through WidthChanged.
 */
using System;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    /// <summary>
    /// Defines the <see cref="StaticImageViewModel" />.
    /// </summary>
    public class StaticImageViewModel : ImageViewModel<StaticImage>
    {
        /// <summary>
        /// Holds the constructor's element; Source reads and compares through it, while writes go
        /// through Element.
        /// </summary>
        private readonly StaticImage _staticImage;
        public double OriginalWidth;
        public double OriginalHeight;
        public double NewWidth;
        public double NewHeight;
        /// <summary>
        /// Gets or sets the Source.
        /// </summary>
        public Byte[] Source
        {
            get => _staticImage.Source;
            set
            {
                if (_staticImage.Source != value)
                {
                    IsChanged = true;
                    // A size is applied only when both of its dimensions are positive, so leaving
                    // the fields at 0 keeps the element's current size.
                    if (OriginalWidth > 0 && OriginalHeight > 0)
                    {
                        Element.Width = OriginalWidth;
                        Element.Height = OriginalHeight;
                    }

                    var undoOperations = CreateUpdateElementUndoRedo(Element);
                    Element.Source = value;
                    if (NewWidth > 0 && NewHeight > 0)
                    {
                        Element.Width = NewWidth;
                        Element.Height = NewHeight;
                    }
                    undoOperations.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoOperations);
                    // SourceChanged fires after the undo entry is stored and before the property
                    // notification.
                    SourceChanged?.Invoke(this, EventArgs.Empty);
                    OnPropertyChanged(() => Source);
                }
            }
        }

        public event EventHandler SourceChanged;
        public event EventHandler WidthChanged;
        /// <summary>
        /// Initializes a new instance of the <see cref="StaticImageViewModel"/> class.
        /// </summary>
        /// <param name="element">The element<see cref="StaticImage"/>.</param>
        public StaticImageViewModel(StaticImage element) : base(element)
        {
            _staticImage = element;
            element.OnWidthChanged += Element_OnWidthChanged;
        }

        /// <summary>
        /// Re-raised with the element as sender, not this view model.
        /// </summary>
        private void Element_OnWidthChanged(object sender, EventArgs e)
        {
            WidthChanged?.Invoke(sender, EventArgs.Empty);
        }

        public void AddStaticImageUoDoRedo(double width, double height)
        {
            // Does nothing while IsChanging is set, so no undo entry is recorded then.
            if (!IsChanging)
            {
                if (OriginalWidth > 0 && OriginalHeight > 0)
                {
                    Element.Width = OriginalWidth;
                    Element.Height = OriginalHeight;
                }
                var undoOperations = CreateUpdateElementUndoRedo(Element);
                Element.Width = width;
                Element.Height = height;
                undoOperations.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(undoOperations);
            }
        }
    }
}
