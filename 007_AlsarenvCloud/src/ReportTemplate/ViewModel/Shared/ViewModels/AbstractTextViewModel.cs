/*
 * Base view model for text elements that exposes the wrapped element's font, color, line and wrap
 * settings for binding. Most setters follow one sequence: mark IsChanged, build an undo operation
 * from the element, apply the change, set the operation's new value from a clone, push it onto the
 * undo manager, then notify. Bold, italic and underline are cached in fields taken from
 * Element.FontStyles, and are kept in step both by their setters and by the element's
 * style-changed event. The element handlers are attached in the constructor and removed in
 * DoDispose.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    /// <summary>
    /// 文本元素视图模型基类
    /// </summary>
    public abstract class AbstractTextViewModel<T> : InlineElementViewModel<T>, ITextViewModel where T : class, ITextElement
    {
        /// <summary>
        /// Cached flags for whether FontStyles contains each style, so the getters do not search
        /// the collection.
        /// </summary>
        private bool _isItalic;
        private bool _isBold;
        private bool _isUnderline;
        /// <summary>
        /// Font sizes closer than this count as equal, so setting 12.00001 after 12 records no undo
        /// step.
        /// </summary>
        private const double Tolerance = 0.0001;
        /// <summary>
        /// Lower bound that the LineWidth setter applies to any positive value.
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
                    // The operation is created from the element before FontName changes, and
                    // NewValue is set from Element.Clone() after the change, so the step brackets
                    // it; the same order repeats in the other undoable setters.
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.FontName = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => FontName);
                }
            }
        }

        public double FontSize
        {
            get => Element.FontSize;
            set
            {
                // Compared with a tolerance rather than ==, e.g. going from 10.5 to 10.50005
                // differs by 0.00005 and is ignored.
                if (Math.Abs(Element.FontSize - value) > Tolerance)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.FontSize = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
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
                    var operation = CreateUpdateElementUndoRedo(Element);
                    _isItalic = value;
                    // The field is updated first and FontStyles is changed to match, so the getter
                    // and the element agree before listeners are notified.
                    if (_isItalic)
                    {
                        Element.FontStyles.Add(RTFontStyle.Italic);
                    }
                    else
                    {
                        Element.FontStyles.Remove(RTFontStyle.Italic);
                    }
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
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
                    var operation = CreateUpdateElementUndoRedo(Element);
                    _isBold = value;
                    if (_isBold)
                    {
                        Element.FontStyles.Add(RTFontStyle.Bold);
                    }
                    else
                    {
                        Element.FontStyles.Remove(RTFontStyle.Bold);
                    }
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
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
                    var operation = CreateUpdateElementUndoRedo(Element);
                    _isUnderline = value;
                    if (_isUnderline)
                    {
                        Element.FontStyles.Add(RTFontStyle.Underline);
                    }
                    else
                    {
                        Element.FontStyles.Remove(RTFontStyle.Underline);
                    }
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => IsUnderline);
                }
            }
        }

        public RTColor FontColor
        {
            get => Element.FontColor;
            set
            {
                if (!Element.FontColor.Equals(value))
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo( Element);
                    Element.FontColor = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => FontColor);
                }
            }
        }

        public RTColor Background
        {
            get => Element.Background;
            set
            {
                // Unlike the font setters, Background, LineLength and TextWrap mark the model
                // changed without pushing an undo operation.
                if (!Element.Background.Equals(value))
                {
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
                // Zero or negative lengths are ignored without error, leaving the old value in
                // place.
                if (value <= 0)
                {
                    return;
                }

                if (!(Element.LineLength == value))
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

                if (Element != null && !(Element.LineWidth == value))
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    // Positive values below the minimum are raised to it, e.g. 10 becomes 22.73;
                    // the comparison above uses the unclamped value.
                    Element.LineWidth = value > MinLineWidth ? value : MinLineWidth;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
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

        /// <summary>
        /// Style flags are seeded from the element's FontStyles, and the handlers attached here
        /// keep the model in step with changes made directly on the element.
        /// </summary>
        protected AbstractTextViewModel(T element) : base(element)
        {
            _isItalic = element.FontStyles.Contains(RTFontStyle.Italic);
            _isBold = element.FontStyles.Contains(RTFontStyle.Bold);
            _isUnderline = element.FontStyles.Contains(RTFontStyle.Underline);
            Element.OnFontColorChanged += FontColor_OnChanged;
            Element.OnFontStylesChanged += FontStyles_OnChanged;
        }

        /// <summary>
        /// Re-reads all three flags on any style change and notifies each one, without recording an
        /// undo step.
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

        /// <summary>
        /// Raises FontColor change notification after the element reports a new color.
        /// </summary>
        private void FontColor_OnChanged(object sender, EventArgs e)
        {
            FontColor = Element.FontColor;
            OnPropertyChanged(() => FontColor);
        }

        /// <summary>
        /// Base disposal runs first, then both element handlers are removed so the element no
        /// longer holds delegates pointing at this view model.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            Element.OnFontColorChanged -= FontColor_OnChanged;
            Element.OnFontStylesChanged -= FontStyles_OnChanged;
        }
    }
}
