/*
 * Exposes a text element's font, colour, line and wrap settings to binding, reading and writing
 * most of them straight through to Element. The italic, bold and underline flags are the
 * exception: they are cached in fields and kept in step with Element.FontStyles. Every setter acts
 * only when the value really differs, then marks the view model changed and raises a notification,
 * and seven of the ten also wrap the mutation in an undo operation. The constructor seeds the
 * cached flags and subscribes to the element's font-colour and font-style events, so changes made
 * on the element itself reach bound views; DoDispose removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public abstract class AbstractTextViewModel<T> : InlineElementViewModel<T>, ITextViewModel where T : class, ITextElement
    {
        /// <summary>
        /// Cached style flags that the getters return instead of querying Element.FontStyles; they
        /// are seeded in the constructor and refreshed by FontStyles_OnChanged.
        /// </summary>
        private bool _isItalic;
        private bool _isBold;
        private bool _isUnderline;
        /// <summary>
        /// Equality margin for FontSize: setting 12.00005 when the size is 12 differs by 0.00005,
        /// below the margin, so nothing is stored, recorded or notified.
        /// </summary>
        private const double Tolerance = 0.0001;
        /// <summary>
        /// Floor for LineWidth: a positive width below this is stored as this value.
        /// </summary>
        private const double MinLineWidth = 22.73;

        public string FontName
        {
            get => Element.FontName;
            set
            {
                if (Element.FontName != value)
                {
                    IsChanged = true;
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    // The operation is created from the element before this assignment, and
                    // NewValue is filled from a clone taken after it before the operation is
                    // pushed; moving the assignment above the creation call would build both sides
                    // from the already-changed element.
                    Element.FontName = value;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => FontName);
                }
            }
        }

        public double FontSize
        {
            get => Element.FontSize;
            set
            {
                // Compared against Tolerance rather than with != so that floating-point noise
                // produces no undo entry.
                if (Math.Abs(Element.FontSize - value) > Tolerance)
                {
                    IsChanged = true;
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.FontSize = value;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => FontSize);
                }
            }
        }

        public bool IsItalic
        {
            get => _isItalic;
            set
            {
                if (_isItalic != value)
                {
                    IsChanged = true;
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    _isItalic = value;
                    // The cached field and Element.FontStyles are both updated so the getter and
                    // the element agree, since FontStyles_OnChanged re-reads the collection as its
                    // source.
                    if (_isItalic)
                        Element.FontStyles.Add(RTFontStyle.Italic);
                    else
                        Element.FontStyles.Remove(RTFontStyle.Italic);
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => IsItalic);
                }
            }
        }

        public bool IsBold
        {
            get => _isBold;
            set
            {
                if (_isBold != value)
                {
                    IsChanged = true;
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    _isBold = value;
                    if (_isBold)
                        Element.FontStyles.Add(RTFontStyle.Bold);
                    else
                        Element.FontStyles.Remove(RTFontStyle.Bold);
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => IsBold);
                }
            }
        }

        public bool IsUnderline
        {
            get => _isUnderline;
            set
            {
                if (_isUnderline != value)
                {
                    IsChanged = true;
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    _isUnderline = value;
                    if (_isUnderline)
                        Element.FontStyles.Add(RTFontStyle.Underline);
                    else
                        Element.FontStyles.Remove(RTFontStyle.Underline);
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => IsUnderline);
                }
            }
        }

        public RTColor FontColor
        {
            get => Element.FontColor;
            set
            {
                // Colours are compared with Equals, so assigning an equal RTColor produces no undo
                // entry or notification.
                if (!Element.FontColor.Equals(value))
                {
                    IsChanged = true;
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.FontColor = value;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => FontColor);
                }
            }
        }

        public RTColor Background
        {
            get => Element.Background;
            set
            {
                if (!Element.Background.Equals(value))
                {
                    // Unlike the font setters, Background, LineLength and TextWrap change the
                    // element without adding an undo entry.
                    IsChanged = true;
                    Element.Background = value;
                    OnPropertyChanged(() => Background);
                }
            }
        }

        public int LineLength
        {
            get => Element.LineLength;
            set
            {
                // Zero or negative lengths are dropped silently, keeping the current length and
                // raising no notification.
                if (value <= 0) return;
                if (Element.LineLength != value)
                {
                    IsChanged = true;
                    Element.LineLength = value;
                    OnPropertyChanged(() => LineLength);
                }
            }
        }

        public double LineWidth
        {
            get => Element.LineWidth;
            set
            {
                if (value <= 0)
                {
                    return;
                }
                if (Element != null && Element.LineWidth != value)
                {
                    IsChanged = true;
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    // Positive values under MinLineWidth are raised to it: setting 10 stores
                    // 22.73, while setting 30 stores 30. The getter then reports the stored value,
                    // not the requested one.
                    Element.LineWidth = value > MinLineWidth ? value : MinLineWidth;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => LineWidth);
                }
            }
        }
        public bool TextWrap
        {
            get => Element.TextWrap;
            set
            {
                if (Element.TextWrap != value)
                {
                    IsChanged = true;
                    Element.TextWrap = value;
                    OnPropertyChanged(() => TextWrap);
                }
            }
        }

        protected AbstractTextViewModel(T element) : base(element)
        {
            // The flags are read from the element only once here; after this they follow the
            // element only through FontStyles_OnChanged.
            _isItalic = element.FontStyles.Contains(RTFontStyle.Italic);
            _isBold = element.FontStyles.Contains(RTFontStyle.Bold);
            _isUnderline = element.FontStyles.Contains(RTFontStyle.Underline);
            Element.OnFontColorChanged += FontColor_OnChanged;
            Element.OnFontStylesChanged += FontStyles_OnChanged;
        }

        /// <summary>
        /// Handles style changes made on the element itself by re-reading all three flags and
        /// notifying each one, whichever changed, without touching IsChanged or the undo stack.
        /// </summary>
        private void FontStyles_OnChanged(object sender, EventArgs e)
        {
            _isBold = Element.FontStyles.Contains(RTFontStyle.Bold);
            OnPropertyChanged(() => IsBold);

            _isItalic = Element.FontStyles.Contains(RTFontStyle.Italic);
            OnPropertyChanged(() => IsItalic);

            _isUnderline = Element.FontStyles.Contains(RTFontStyle.Underline);
            OnPropertyChanged(() => IsUnderline);
        }

        private void FontColor_OnChanged(object sender, EventArgs e)
        {
            // The FontColor setter finds the element already holding this colour, so it records
            // nothing; the explicit notification that follows is what refreshes bound views.
            FontColor = Element.FontColor;
            OnPropertyChanged(() => FontColor);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Unsubscribing drops the element's references to this view model's handlers, which
            // otherwise keep it reachable and keep firing after disposal.
            Element.OnFontColorChanged -= FontColor_OnChanged;
            Element.OnFontStylesChanged -= FontStyles_OnChanged;
        }

    }
}
