/*
 * Manages annotation comments drawn as text shapes on the image, in two modes: free text typed by
 * the user (IsInputText true) or a preset comment chosen from the Comments list. The list is
 * rebuilt from LoadImageCommentsHelper whenever the display channel changes. Clicks on list items
 * come in through OnCommentClicked. StartDrawingShape switches to typing, and the Complete, Undo
 * and Clear commands end or discard the shape that DrawManager holds. The mode flag and
 * CurrentComment together decide whether a new TextRectangle is editable or pre-filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Measure
{
	public class CommentsViewModel : ImageBaseViewModel<ITextShape>
	{
		private bool _isInputText;
		private readonly IDisplayChannelManager _channelManager;
		private readonly IPlatformManager _platformManager;

		public ObservableCollection<CustomCommentViewModel> Comments
		{
			get;
			private set;
		}

		public CustomCommentViewModel CurrentComment
		{
			get;
			private set;
		}

		public ICommand UndoCommand
		{
			get;
		}

		public ICommand CompleteCommand
		{
			get;
		}

		public ICommand ClearCommand
		{
			get;
		}

		public bool IsInputText
		{
			get => _isInputText;
			set
			{
				if (_isInputText == value)
				{
					return;
				}
				_isInputText = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Reads as empty unless typing mode is on and the current shape is a text shape. Writes
		/// are ignored outside typing mode or when the value is unchanged; otherwise the drawing is
		/// refreshed and the change is raised.
		/// </summary>
		public string Text
		{
			get
			{
				var textShape = DrawManager.CurrentShape as ITextShape;
				return IsInputText ? textShape == null ? string.Empty : textShape.Text : string.Empty;
			}
			set
			{
				var textShape = DrawManager.CurrentShape as ITextShape;
				if (textShape != null)
				{
					if (textShape.Text != value && IsInputText)
					{
						textShape.Text = value;
						DrawManager.OnRefresh();
						OnPropertyChanged();
					}
				}
			}
		}

		/// <summary>
		/// Comments starts empty and is filled only when the display channel changes, because the
		/// constructor does not call AssignDefaultComments itself.
		/// </summary>
		public CommentsViewModel()
		{
			Comments = new ObservableCollection<CustomCommentViewModel>();
			LoadImageCommentsHelper.LoadComments();

			_platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			_channelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();

			_channelManager.CurrentDisplayChannelChanged += OnCurrentDisplayChannelChanged;

			UndoCommand = new RelayCommand(OnExecuteUndo);
			CompleteCommand = new RelayCommand(OnExecuteComplete);
			ClearCommand = new RelayCommand(OnExecuteClear);
		}

		public void CompleteComment()
		{
			OnExecuteComplete();
		}

		private void OnExecuteUndo()
		{
			Clear();
			DrawManager.Undo<ITextShape>();
		}

		/// <summary>
		/// With no current shape, this only deselects the list item. In typing mode it finishes or
		/// discards the typed text and leaves typing mode. Otherwise it deselects and drops a
		/// preset shape that was never placed.
		/// </summary>
		private void OnExecuteComplete()
		{
			if (DrawManager.CurrentShape == null)
			{
				if (CurrentComment != null)
				{
					CurrentComment.IsSelect = false;
				}
				return;
			}
			if (IsInputText)
			{
				CompleteInputComment();
				IsInputText = false;
				return;
			}
			if (CurrentComment != null)
			{
				CurrentComment.IsSelect = false;
			}
			CompleteSelectComment();
		}

		private void OnExecuteClear()
		{
			Clear();
			DrawManager.UndoAll<ITextShape>();
		}

		private void OnCurrentDisplayChannelChanged(object sender, EventArgs e)
		{
			AssignDefaultComments();
		}

		private void AssignDefaultComments()
		{
			var probe = _channelManager.CurrentDisplayChannel?.AlsarenProbe;
			if (probe == null)
			{
				return;
			}
			var application = probe.Application;
			var items = LoadImageCommentsHelper.GetItems(application?.ApplicationId, application?.ApplicationCategoryName);
			// An empty result clears the comments of the previous application.
			CreateCommentGroups(items.ToList());
		}

		public void RefreshText()
		{
			OnPropertyChanged(nameof(Text));
		}

		/// <summary>
		/// Switches to typing. With no shape, a new editable one is started. A non-text shape is
		/// left alone. In typing mode, a blank shape is undone and no new one starts.
		/// </summary>
		public void StartDrawingShape()
		{
			if (DrawManager.CurrentShape == null)
			{
				if (CurrentComment != null)
				{
					CurrentComment.IsSelect = false;
				}
				IsInputText = true;
				StartNewDrawingShape(typeof(ITextShape));
				return;
			}

			var textShape = DrawManager.CurrentShape as ITextShape;
			if (textShape == null)
			{
				return;
			}
			if (IsInputText)
			{
				if (string.IsNullOrWhiteSpace(textShape.Text))
				{
					DrawManager.Undo<ITextShape>();
				}
				return;
			}

			// A preset shape still in its Create state is undone, while a placed one is kept and
			// only released as the current shape.
			if (textShape.State == TextShapeState.Create)
			{
				DrawManager.Undo<ITextShape>();
			}
			else
			{
				DrawManager.ClearCurrentShape<ITextShape>();
			}
			IsInputText = true;
			CurrentComment.IsSelect = false;
			StartNewDrawingShape(typeof(ITextShape));
		}

		private void CreateCommentGroups(IList<string> items)
		{
			var resetEvent = new ManualResetEvent(true);
			_platformManager.MainDispatcher.Invoke(() => Comments.Clear());
			// WaitOne blocks until the posted delegate has run, so groups are added one at a time
			// in list order. Set sits in finally so the wait ends even if Add throws.
			for (int i = 0; i < items.Count; i++)
			{
				resetEvent.Reset();
				var group = new CustomCommentViewModel(items[i]);
				group.Clicked += OnCommentClicked;
				_platformManager.MainDispatcher.Invoke(() =>
				{
					try
					{
						Comments.Add(group);
					}
					finally
					{
						resetEvent.Set();
					}
				});
				resetEvent.WaitOne();
			}
		}

		/// <summary>
		/// CustomCommentViewModel raises Clicked before it sets its own IsSelect, so this handler
		/// deselects the previous item and the clicked one becomes selected after it returns.
		/// </summary>
		private void OnCommentClicked(object sender, EventArgs e)
		{
			var customComment = sender as CustomCommentViewModel;
			if (customComment == null)
			{
				return;
			}
			if (CurrentComment != null)
			{
				CurrentComment.IsSelect = false;
			}
			CurrentComment = customComment;
			// Leaving typing mode finishes any typed shape first; the new shape then starts with
			// IsInputText false, so CreateShape fills it with the clicked comment.
			if (IsInputText)
			{
				if (DrawManager.CurrentShape != null)
				{
					CompleteInputComment();
				}
				IsInputText = false;
				StartNewDrawingShape(typeof(ITextShape));
			}
			else
			{
				CompleteSelectComment(true);
			}
		}

		/// <summary>
		/// Blank text is undone instead of finished. Either way the current shape is released and
		/// the Text binding is told to re-read.
		/// </summary>
		private void CompleteInputComment()
		{
			if (string.IsNullOrWhiteSpace(Text))
			{
				DrawManager.Undo<ITextShape>();
			}
			else
			{
				DrawManager.CurrentShape.Finished();
			}
			DrawManager.ClearCurrentShape<ITextShape>();
			RefreshText();
		}

		/// <summary>
		/// isCreateNewShape is true only for a list click. An unplaced Create-state shape then just
		/// takes the new comment text instead of being replaced. A placed shape is released, and a
		/// new one starts only on a click.
		/// </summary>
		private void CompleteSelectComment(bool isCreateNewShape = false)
		{
			var textShape = DrawManager.CurrentShape as ITextShape;
			if (textShape != null)
			{
				if (textShape.State == TextShapeState.Create)
				{
					if (isCreateNewShape)
					{
						textShape.Text = CurrentComment.Comment;
					}
					else
					{
						DrawManager.ClearCurrentShape<ITextShape>();
					}
				}
				else
				{
					DrawManager.ClearCurrentShape<ITextShape>();
					if (isCreateNewShape)
					{
						StartNewDrawingShape(typeof(ITextShape));
					}
				}
			}
			else
			{
				if (isCreateNewShape)
				{
					StartNewDrawingShape(typeof(ITextShape));
				}
				
			}
		}

		/// <summary>
		/// Setting Text to empty only takes effect in typing mode, because the Text setter ignores
		/// writes otherwise.
		/// </summary>
		public void Clear()
		{
			if (CurrentComment != null && CurrentComment.IsSelect)
			{
				CurrentComment.IsSelect = false;
			}

			if (!string.IsNullOrWhiteSpace(Text))
			{
				Text = string.Empty;
			}
		}

		/// <summary>
		/// Typing mode gives an editable rectangle. Otherwise the rectangle is pre-filled from
		/// CurrentComment, which must then be set.
		/// </summary>
		protected override void CreateShape(Type type)
		{
			var shape = new TextRectangle(DrawManager.DrawingRect, IsInputText);
			if (!IsInputText)
			{
				shape.Text = CurrentComment.Comment;
			}
			DrawManager.SetCurrentShape(shape);
		}

		protected override void DoDispose()
		{
			_channelManager.CurrentDisplayChannelChanged -= OnCurrentDisplayChannelChanged;
		}
	}
}
