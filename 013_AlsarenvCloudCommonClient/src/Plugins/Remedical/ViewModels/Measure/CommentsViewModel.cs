/*
 * Drives the comment tool on an image. The user either types free text into a new text shape
 * (input mode, IsInputText true) or clicks a preset comment whose text fills the shape (select
 * mode). Presets are rebuilt into Comments whenever the current display channel changes, from the
 * helper's items for the probe's application. StartDrawingShape, OnCommentClicked and the
 * Complete, Undo and Clear commands all act on DrawManager's current shape, and IsInputText
 * decides whether each one finishes, drops or reuses that shape. CreateShape reads IsInputText and
 * CurrentComment, so both must be set before StartNewDrawingShape is called.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Alsaren.vCloud.Common.Vid2;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    public class CommentsViewModel : ImageBaseViewModel<ITextShape>
    {
        /// <summary>
        /// True while the user types free text and false while a preset comment is used;
        /// CreateShape and the Text property both depend on it.
        /// </summary>
        private bool _isInputText;
        private readonly IDisplayChannelManager _channelManager;
        private readonly IPlatformManager _platformManager;

        public ObservableCollection<CustomCommentViewModel> Comments { get; private set; }
        /// <summary>
        /// The preset clicked last. Its IsSelect flag is cleared when another preset is clicked,
        /// when a new input shape is started, or on Complete, Undo and Clear.
        /// </summary>
        public CustomCommentViewModel CurrentComment { get; private set; }

        public ICommand UndoCommand { get; }
        public ICommand CompleteCommand { get; }
        public ICommand ClearCommand { get; }
        public bool IsInputText
        {
            get { return _isInputText; }
            set
            {
                if (_isInputText == value)
                {
                    return;
                }
                _isInputText = value;
                OnPropertyChanged("IsInputText");
            }
        }

        public string Text
        {
            get
            {
                // Reads through to the current shape, so the value is empty in select mode or when
                // the current shape is missing or is not a text shape.
                ITextShape shape = DrawManager.CurrentShape as ITextShape;
                if (!IsInputText)
                {
                    return string.Empty;
                }
                if (shape != null)
                {
                    return shape.Text;
                }
                return string.Empty;
            }

            set
            {
                // 若是影像評論為編輯或新增狀態時
                // 才會去編輯Text屬性
                ITextShape shape = DrawManager.CurrentShape as ITextShape;
                // Writes are dropped unless a text shape is current and the value differs; a real
                // change redraws the image and raises Text for the binding.
                if (shape != null && shape.Text != value && IsInputText)
                {
                    shape.Text = value;
                    DrawManager.OnRefresh();
                    OnPropertyChanged("Text");
                }
            }
        }

        public CommentsViewModel()
        {
            // Comments stays empty here; only the display channel change handler fills it, through
            // AssignDefaultComments, and DoDispose removes that subscription.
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
            // Clears the selection and any typed text first, then drops the most recent text shape
            // from DrawManager.
            Clear();
            DrawManager.Undo<ITextShape>();
        }

        /// <summary>
        /// There are three cases. With no current shape, only the preset is deselected. In input
        /// mode, the typed shape is finished or dropped and input mode ends. In select mode, the
        /// preset is deselected and the shape is released without a new one being started.
        /// </summary>
        private void OnExecuteComplete()
        {
            if (DrawManager.CurrentShape == null)
            {
                if (CurrentComment!=null)
                {
                    CurrentComment.IsSelect = false;
                }
            }
            else 
            {
                if (IsInputText)
                {
                    CompleteInputComment();
                    IsInputText = false;
                }
                else
                {
                    if (CurrentComment != null)
                    {
                        CurrentComment.IsSelect = false;
                    }
                    CompleteSelectComment();
                }
            }
        }
        
        private void OnExecuteClear()
        {
            // Works like undo, but drops every text shape instead of only the latest one.
            Clear();
            DrawManager.UndoAll<ITextShape>();
        }

        private void OnCurrentDisplayChannelChanged(object sender, EventArgs e)
        {
            AssignDefaultComments();
        }

        /// <summary>
        /// Returns without change when there is no probe. Otherwise the application's preset items,
        /// if any, replace the presets in Comments.
        /// </summary>
        private void AssignDefaultComments()
        {
            var probe = _channelManager.CurrentDisplayChannel?.AlsarenProbe;
            if (probe == null)
            {
                return;
            }

            AlsarenApplication app = probe.Application;
            var items = LoadImageCommentsHelper.GetItems(app?.ApplicationId, app?.ApplicationCategoryName);
            // ToList gives CreateCommentGroups an indexable list.
            CreateCommentGroups(items.ToList());
        }

        public void RefreshText()
        {
            OnPropertyChanged("Text");
        }

        /// <summary>
        /// With no current shape, this enters input mode and starts a blank text shape. In input
        /// mode with a text shape current, a blank shape is dropped and a non-blank one is left as
        /// it is, and no new shape starts. In select mode, a preset shape still in Create state is
        /// undone and a placed one is only released; then input mode starts with a new blank shape.
        /// A current shape that is not a text shape changes nothing.
        /// </summary>
        public void StartDrawingShape()
        {
            if (DrawManager.CurrentShape == null)
            {
                if (CurrentComment!=null)
                {
                    CurrentComment.IsSelect = false;
                }
                IsInputText = true;
                StartNewDrawingShape(typeof(ITextShape));
            }
            else 
            {
                var shape = DrawManager.CurrentShape as ITextShape;
                if (shape == null)
                {
                    return;
                }

                if (IsInputText)
                {
                    if (string.IsNullOrWhiteSpace(shape.Text))
                    {
                        DrawManager.Undo<ITextShape>();
                    }
                }
                else
                {
                    if (shape.State == TextShapeState.Create)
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
            }
        }

        private void CreateCommentGroups(IList<string> items)
        {
            // Comments is cleared and filled on the main dispatcher, one item per call. After each
            // dispatched add, the loop blocks on resetEvent until that add has run, so items
            // appear in list order. The finally sets the event even when Add throws, so a failed
            // add still releases the wait.
            var resetEvent = new ManualResetEvent(true);
            _platformManager.MainDispatcher.Invoke(() => Comments.Clear());
            for (int i = 0; i < items.Count; i++)
            {
                resetEvent.Reset();
                var control = new CustomCommentViewModel(items[i]);
                // Each preset routes its clicks to OnCommentClicked.
                control.Clicked += OnCommentClicked;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    try
                    {
                        Comments.Add(control);
                    }
                    finally
                    {
                        resetEvent.Set();
                    }
                });
                resetEvent.WaitOne();
            }
        }

        private void OnCommentClicked(object sender, EventArgs e)
        {
            CustomCommentViewModel item = sender as CustomCommentViewModel;
            if (item == null)
            {
                return;
            }

            if (CurrentComment!=null)
            {
                CurrentComment.IsSelect = false;
            }
            CurrentComment = item;

            // In input mode, any typed shape is finished or dropped, the mode switches to select,
            // and a new shape is started. IsInputText must be false before StartNewDrawingShape so
            // that CreateShape fills the shape with CurrentComment's text. In select mode,
            // CompleteSelectComment reuses or replaces the shape.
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

        private void CompleteInputComment()
        {
            // Text is read while IsInputText is still true, so it reflects the shape. Blank text
            // drops the shape and other text finishes it. In both cases the current shape is then
            // released, and RefreshText lets bindings read the Text, which is now empty.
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

        private void CompleteSelectComment(bool isCreateNewShape = false)
        {
            // A shape still in Create state is reused when a new preset is clicked, by swapping in
            // that preset's text, and is released otherwise. A placed shape is released, and a new
            // one starts only when asked for, as it also does when no text shape exists. Example:
            // clicking preset B while A's shape is still in Create state changes that shape's text
            // to B without creating another shape.
            ITextShape shape = DrawManager.CurrentShape as ITextShape;
            if (shape != null)
            {
                if (shape.State == TextShapeState.Create)
                {
                    if (isCreateNewShape)
                    {
                        shape.Text = CurrentComment.Comment;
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

        public void Clear()
        {
            if (CurrentComment!=null)
            {
                if (CurrentComment.IsSelect)
                {
                    CurrentComment.IsSelect = false;
                }
            }
            // The reset only takes effect in input mode, because the Text setter ignores writes
            // otherwise; in select mode, only the preset's selection is cleared.
            if (!string.IsNullOrWhiteSpace(Text))
            {
                Text = string.Empty;
            }
        }
        protected override void CreateShape(Type type)
        {
            // The IsInputText flag passed to TextRectangle and the preset text set below both
            // follow the current mode.
            ITextShape shape = new TextRectangle(DrawManager.DrawingRect, IsInputText);
            if (!IsInputText)
            {
                shape.Text = CurrentComment.Comment;
            }
            DrawManager.SetCurrentShape(shape);
        }

        protected override void DoDispose()
        {
            // Unhooked so that the channel manager's event no longer holds or calls this instance.
            _channelManager.CurrentDisplayChannelChanged -= OnCurrentDisplayChannelChanged;
        }
    }
}
