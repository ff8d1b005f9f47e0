/*
 * One selectable preset comment in the comments list. SelectCommand raises Clicked first and only
 * then sets IsSelect, so a listener can clear the previous selection before this item turns
 * selected.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Measure
{
	public class CustomCommentViewModel : ViewModel
	{
		private bool _isSelect;

		public event EventHandler Clicked;

		public bool IsSelect
		{
			get => _isSelect;
			set
			{
				if (_isSelect == value)
				{
					return;
				}
				_isSelect = value;
				OnPropertyChanged();
			}
		}

		public string Comment
		{
			get;
		}

		public ICommand SelectCommand
		{
			get;
		}

		public CustomCommentViewModel(string comment)
		{
			Comment = comment;
			SelectCommand = new RelayCommand(OnExecuteSelect);
		}

		private void OnExecuteSelect()
		{
			Clicked?.Invoke(this, EventArgs.Empty);
			IsSelect = true;
		}
	}
}
