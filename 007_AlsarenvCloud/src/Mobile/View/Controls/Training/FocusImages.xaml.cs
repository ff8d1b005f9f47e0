/*
 * Shows course posters as a cross-fading carousel with a row of indicator dots, starting from a
 * default poster until view models with images are added. AddImages turns each new focus view
 * model into an image button placed in row 0, and adds a matching dot to a horizontal stack placed
 * in row 1. A five-second timer fades out the shown button, fades in the next one and whitens that
 * button's dot. A tap anywhere runs the tap command of the view model whose course id matches the
 * shown button. Adding to the view model list and the timer's rotation both hold the same lock
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using ImageButton = Alsaren.vCloud.Mobile.View.Controls.Common.ImageButton;

namespace Alsaren.vCloud.Mobile.View.Controls.Training
{
     public partial class FocusImages : Grid, IDisposable
    {
        #region Properties

        /// <summary>
        /// Two-way bindable backing store for Command, defaulting to null.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            "Command",
            typeof(ICommand),
            typeof(FocusImages), null,BindingMode.TwoWay);

        public ICommand Command
        {
            get { return (ICommand) GetValue(CommandProperty); }
            set {SetValue(CommandProperty, value); }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Held by OnFocusImageViewModelChanged while adding and by each timer tick, so the lists
        /// and indexes are not changed mid-rotation.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Kept parallel to the dots in _pointStack: button i belongs to dot i, which the timer
        /// relies on when recolouring dots by index.
        /// </summary>
        private readonly IList<ImageButton> _imageButtons = new List<ImageButton>();

        /// <summary>
        /// Also holds view models skipped for having no image, so a view model added again is still
        /// ignored.
        /// </summary>
        private readonly List<FocusImageViewModel> _focusImageViewModels = new List<FocusImageViewModel>();

        private StackLayout _pointStack;

        /// <summary>
        /// Index of the button now visible, which the next tick fades out.
        /// </summary>
        private int _index;

        /// <summary>
        /// Index the last tick faded in, read by OnTapped; both indexes start at 0 and are equal
        /// after every tick.
        /// </summary>
        private int _currentIndex;

        /// <summary>
        /// Zero until the first positive width arrives, then fixed.
        /// </summary>
        private double _height;

        /// <summary>
        /// A single recognizer is shared by the grid and every poster button, so every tap lands in
        /// OnTapped.
        /// </summary>
        private readonly TapGestureRecognizer _tapGesture;

        private TrainingPageViewModel _trainingPageViewModel;

        #endregion

        #region Constructors

        public FocusImages()
        {
            // Init adds the default poster and starts the timer before the tap recognizer exists.
            InitializeComponent();
            Init();
            _tapGesture=new TapGestureRecognizer();
            _tapGesture.Tapped += OnTapped;
            GestureRecognizers.Add(_tapGesture);
        }

        #endregion

        #region Methods

        protected override void OnSizeAllocated(double width, double height)
        {
            // Height is derived only once; later resizes keep it. A 320-wide phone gets 320 / 16 *
            // 9 = 180, and a 1024-wide tablet gets 1024 / 16 * 5 = 320.
            if (width > 0 && _height <= 0)
            {
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    _height = width / 16 * 5;
                }
                else
                {
                    _height = width / 16 * 9;
                }
                HeightRequest = _height;

            }
            base.OnSizeAllocated(width, height);
        }

        private void OnTapped(object sender, System.EventArgs e)
        {
            try
            {
                if (_imageButtons.Any())
                {
                    // StyleId holds the course id, which is how the button is matched back to its
                    // view model.
                    ImageButton button = _imageButtons[_currentIndex];
                    string id = button.StyleId;
                    FocusImageViewModel focus = _focusImageViewModels.FirstOrDefault(f => f.Course.Id == id);
                    focus?.TapCommand.Execute(null);
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteLineError($"Tap course poster error:{ex}");
            }
        }

        private void Init()
        {
            _pointStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            AddDefaultCoursePoster();

            StartTakeTurns();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Only the first TrainingPageViewModel context is captured; later context changes are
            // ignored.
            if (_trainingPageViewModel != null) return;

            _trainingPageViewModel = BindingContext as TrainingPageViewModel;

            if (_trainingPageViewModel == null) return;

        }

        private void OnFocusImageViewModelChanged(object sender,CollectionChangedArgs<FocusImageViewModel> imageViewModels)
        {
            if (imageViewModels.AddedItems.Any())
            {
                lock (_locker)
                {
                    AddImages(imageViewModels.AddedItems.ToList());
                }
            }
        }

        private void AddImages(IList<FocusImageViewModel> imageViewModels)
        {
            IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Drops view models already known, and returns early when nothing is new, so repeated
            // notifications add no duplicate posters.
            var addViewModels = imageViewModels.Where(t => !_focusImageViewModels.Contains(t)).ToList();
            if (!addViewModels.Any()) return;
            _focusImageViewModels.AddRange(addViewModels);
            platformManager.MainDispatcher.Invoke(() =>
            {
                // A single child here can only be the default poster, so it is cleared. Otherwise
                // the dot stack is removed so it can be re-added last and stay on top of the new
                // buttons.
                if (Children.Count == 1)
                {
                    Children.Clear();
                }
                else
                {
                    Children.Remove(_pointStack);
                }

                double height = Height;
                double width = Width;

                foreach (var courseImage in addViewModels)
                {
                    // View models without image bytes get no button or dot, keeping buttons and
                    // dots one-to-one.
                    if (courseImage.Image == null || !courseImage.Image.Any()) continue;
                    var imageButton = new ImageButton()
                    {
                        Image = ImageResourceHelper.GetImageSource(courseImage.Image),
                        Aspect = "AspectFill",
                        HeightRequest = height,
                        WidthRequest = width,
                        StyleId = courseImage.Course.Id,
                    };
                    imageButton.SetBinding(BindingContextProperty, new Binding("BindingContext")
                    {
                        Source = courseImage
                    });
                    imageButton.SetBinding(ImageButton.CommandProperty,new Binding("Command", source: courseImage.TapCommand));
                    imageButton.GestureRecognizers.Add(_tapGesture);

                    var point=new Frame
                    {
                        HeightRequest = 10,
                        WidthRequest = 10,
                        CornerRadius = 5,
                        Padding = 0,
                        StyleId = courseImage.Course.Id,
                        BackgroundColor = AppManager.IsVelrilorService ? Color.FromHex("#0081A4") : Color.FromHex("#7AC1FE")
                    };
                    Children.Add(imageButton, 0, 0);
                    // New buttons start fully transparent; only the current one is faded in below.
                    imageButton.FadeTo(0, 0);
                    // Spanning both rows lets the dot stack in row 1 overlay the bottom of the
                    // poster.
                    Grid.SetRowSpan(imageButton, 2);
                    _pointStack.Children.Add(point);
                    _imageButtons.Add(imageButton);
                }

                // If every view model lacked an image and the default poster was cleared, it is
                // restored.
                if (Children.Count == 0)
                {
                    AddDefaultCoursePoster();
                }
                else
                {
                    _imageButtons[_index].FadeTo(1, 0);
                    _pointStack.Children[_index].BackgroundColor = Color.White;
                    Children.Add(_pointStack, 0, 1);
                }
            });
        }

        private void StartTakeTurns()
        {
            // Returning true on every path keeps the timer repeating, even while there are fewer
            // than two posters.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                lock (_locker)
                {
                    var count = _imageButtons.Count;
                    if (count <= 1) return true;
                    // Wraps to the start: with 3 buttons and _index 2, _currentIndex becomes 3 and
                    // then 0, button 2 fades out, button 0 fades in, and _index wraps to 0 as
                    // well.
                    _currentIndex = _index + 1;
                    if (_currentIndex >= count)
                    {
                        _currentIndex = 0;
                    }
                    _imageButtons[_index].FadeTo(0, 500);
                    _imageButtons[_currentIndex].FadeTo(1, 1000);

                    for (int i = 0; i < count; i++)
                    {
                        var child = _pointStack.Children[i];
                        // Defensive check; the dot stack holds only Frames added alongside the
                        // buttons.
                        if (!(child is Frame)) continue;
                        child.BackgroundColor = i == _currentIndex ? Color.White : Color.FromHex("#7AC1FE");
                    }
                    _index++;
                    if (_index >= count)
                    {
                        _index = 0;
                    }
                    return true;
                }
            });
        }


        private void AddDefaultCoursePoster()
        {
            // Fixed 150 height placeholder in row 0, used until posters with images arrive.
            var defaultImage = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 150,
                Source = ImageSource.FromStream(() => LoadImageHelper.LoadImageStream("DefaultCoursePoster"))
            };
            Children.Add(defaultImage, 0, 0);
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            if (_trainingPageViewModel == null) return;
        }

        #endregion
    }
}
