/*
 * Adds placeholder navigation and term insertion to an input text box whose text holds "__"
 * markers. SelectionStart and SelectionLength mirror the caret and selection of the bound text
 * box. The Tab command uses them to select the next marker after the current selection, wrapping
 * to the first marker. When no marker exists, it raises NoRedirectEvent. ClearCommand empties the
 * value. UpdateDiagnoseTerm inserts a term at the caret or over the selection, then moves the
 * caret to the end.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class TermTextViewModel : InputTextViewModel
    {
        /// <summary>
        /// This is the placeholder marker that the Tab command searches for and selects.
        /// </summary>
        private const string SearchString = "__";

        private bool _isTextFocused;

        private int _selectionLength;
        private int _selectionStart;
        public event EventHandler NoRedirectEvent;

        public bool IsTextFocused
        {
            get { return _isTextFocused; }
            set
            {
                if (_isTextFocused != value)
                {
                    _isTextFocused = value;
                    OnPropertyChanged("IsTextFocused");
                }

            }
        }

        public int SelectionLength
        {
            get
            {
                return this._selectionLength;
            }
            set
            {
                if (this._selectionLength != value)
                {
                    this._selectionLength = value;
                    this.OnPropertyChanged(() => this.SelectionLength);
                }
            }
        }

        public int SelectionStart
        {
            get
            {
                return this._selectionStart;
            }
            set
            {
                if (this._selectionStart != value)
                {
                    this._selectionStart = value;
                    this.OnPropertyChanged(() => this.SelectionStart);
                }
            }
        }

        public ICommand TabKeyCommand { get; private set; }

        public ButtonCommand ClearCommand { get; private set; }

        public IInputText Element { get; private set; }

        public TermTextViewModel(IInputText element, IElementValue elementValue = null)
            : base(element, elementValue)
        {
            Element = element;

            TabKeyCommand = new ButtonCommand(OnTabKeyCommandExecute, "");
            ClearCommand = new ButtonCommand(OnClearCommandExecute, "Clear");
        }

        private void OnClearCommandExecute(object o)
        {
            Value = string.Empty;
        }

        private void OnTabKeyCommandExecute(object o)
        {
            // The search starts one character past the end of the selection, capped at the text
            // length. If the caret is at or past the end, the search starts at 0. For "a __ b __"
            // with selection 2/2, the search starts at 5 and finds 7. A null Value throws here,
            // and the exception is only logged.
            try
            {
                //设置位置
                var start = Value.IndexOf(SearchString, Math.Min(SelectionStart < Value.Length ? SelectionStart + SelectionLength + 1 : 0, Value.Length), StringComparison.Ordinal);
                if (start == -1)
                {
                    // When nothing follows the selection, the search wraps to the first marker in
                    // the text.
                    start = Value.IndexOf(SearchString, 0, StringComparison.Ordinal);
                }

                if (start != -1)
                {
                    // Selecting both underscores means the next typed text replaces the marker.
                    SelectionStart = start;
                    SelectionLength = SearchString.Length;
                }
                else
                {
                    //没有找到__ 通知跳转
                    OnNoRedirected();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnTabKeyCommandExecute exception: {ex}");
            }
        }

        private void OnNoRedirected()
        {
            // The handler receives null event args.
            NoRedirectEvent?.Invoke(this, null);
        }

        public void UpdateDiagnoseTerm(string diagnoseTerm)
        {
            // When there is no text yet, the term simply becomes the value.
            if (string.IsNullOrEmpty(Value))
            {
                Value += diagnoseTerm;
            }
            //如果光标存在，拼接到光标后面
            else if (SelectionStart != Value.Length)
            {
                // The selected characters are replaced. For "abc" with start 1, length 1 and term
                // "X", the result is "aXc".
                var index = SelectionStart + SelectionLength;
                Value = Value.Substring(0, SelectionStart) + diagnoseTerm + Value.Substring(index);
            }
            else
            {
                // When the caret sits at the end, the term goes on a new line instead of joining
                // the last line.
                Value = Value + Environment.NewLine + diagnoseTerm;
            }

            // The caret moves to the end after every insert. A later call therefore appends on a
            // new line unless the caret is moved first.
            SelectionStart = Value.Length;
        }
    }
}
