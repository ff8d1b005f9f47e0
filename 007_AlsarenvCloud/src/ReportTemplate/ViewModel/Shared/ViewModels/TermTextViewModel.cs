/*
 * A text input view model for term templates that moves through "__" placeholders with Tab and
 * inserts diagnosis terms at the caret. The Tab command selects the next placeholder and wraps
 * around to the start, or raises NoRedirectEvent when there is none. UpdateDiagnoseTerm replaces
 * the selection or appends the term, using SelectionStart and SelectionLength kept in sync with
 * the view.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
	public class TermTextViewModel : InputTextViewModel
	{
		private const string SearchString = "__";
		private bool _isTextFocused;
		private int _selectionLength;
		private int _selectionStart;

		public event EventHandler NoRedirectEvent;

		/// <summary>
		/// PropertyChanged is raised only when the value really changes; the same applies to both
		/// selection properties.
		/// </summary>
		public bool IsTextFocused
		{
			get { return _isTextFocused; }
			set
			{
				if (_isTextFocused != value)
				{
					_isTextFocused = value;
					OnPropertyChanged(nameof(IsTextFocused));
				}
			}
		}

		public int SelectionLength
		{
			get { return _selectionLength; }
			set
			{
				if (_selectionLength != value)
				{
					_selectionLength = value;
					OnPropertyChanged(() => SelectionLength);
				}
			}
		}

		public int SelectionStart
		{
			get { return _selectionStart; }
			set
			{
				if (_selectionStart != value)
				{
					_selectionStart = value;
					OnPropertyChanged(() => SelectionStart);
				}
			}
		}

		public ICommand TabKeyCommand { get; private set; }

		public ButtonCommand ClearCommand { get; private set; }

		public TermTextViewModel(IInputText element, IElementValue elementValue = null) : base(element, elementValue)
		{
			TabKeyCommand = new ButtonCommand(OnTabKeyCommandExecute, "", null);
			ClearCommand = new ButtonCommand(OnClearCommandExecute, "Clear", null);
		}

		private void OnClearCommandExecute(object o)
		{
			Value = string.Empty;
		}

		private void OnTabKeyCommandExecute(object o)
		{
			try
			{
				// The search starts one past the end of the current selection, so a selected blank
				// is skipped. If the selection reaches the end, the search starts from 0.
				var index = Value.IndexOf(SearchString,
					SelectionStart + SelectionLength < Value.Length ? SelectionStart + SelectionLength + 1 : 0,
					StringComparison.Ordinal);

				// If nothing is found after the selection, the search wraps to the start. For
				// example, in "a__b__" with the selection at 4 and length 2, the end of the
				// selection reaches the end of the text, so the search starts at 0 and finds 1.
				if (index == -1)
				{
					index = Value.IndexOf(SearchString, 0, StringComparison.Ordinal);
				}

				// A found blank is selected in full, which puts the selection over both
				// underscores.
				if (index != -1)
				{
					SelectionStart = index;
					SelectionLength = SearchString.Length;
				}
				else
				{
					// If the text has no placeholder at all, listeners are told through
					// NoRedirectEvent, with null event args.
					OnNoRedirected();
				}
			}
			catch (Exception e)
			{
				// Failures, such as a null Value, are logged and not thrown out of the command.
				Logger.WriteLineError($"OnTabKeyCommandExecute exception: {e}");
			}
		}

		private void OnNoRedirected()
		{
			NoRedirectEvent?.Invoke(this, null);
		}

		public void UpdateDiagnoseTerm(string diagnoseTerm)
		{
			if (string.IsNullOrEmpty(Value))
			{
				Value += diagnoseTerm;
			}
			else
			{
				// When the caret is inside the text, the selected range is replaced; for example,
				// in "x __ y" with start 2 and length 2, the result is "x " + term + " y".
				if (SelectionStart != Value.Length)
				{
					var tmpEndIndex = SelectionStart + SelectionLength;
					Value = Value.Substring(0, SelectionStart) + diagnoseTerm + Value.Substring(tmpEndIndex);
				}
				else
				{
					// When the caret is at the end, the term is added on a new line.
					Value = Value + Environment.NewLine + diagnoseTerm;
				}
			}
			// The caret moves to the end of the new text; SelectionLength keeps its earlier value.
			SelectionStart = Value.Length;
		}
	}
}
