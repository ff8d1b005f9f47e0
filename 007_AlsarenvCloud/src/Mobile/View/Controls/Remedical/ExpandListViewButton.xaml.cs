/*
 * A collapsible header control that shows an image and a label above a vertical layout of
 * CheckableItemCell views built from ItemsSource, with an arrow image for the expanded state.
 * Tapping the header flips _isUpArrow, shows or hides the layout to match, and swaps the arrow.
 * Setting ItemsCount parses a number into _isUpArrow, while the arrow it draws follows the
 * layout's current visibility. When ItemsSource is an
 * ObservableCollection<TerminalOptionViewModel>, later adds and removes are mirrored as cells.
 * OnItemSelected toggles IsSelected on the item picked in a ListView sender.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    public partial class ExpandListViewButton : ContentView
    {
        /// <summary>
        /// Both arrow images are loaded once in the constructor, so each tap swaps between cached
        /// sources instead of looking them up again.
        /// </summary>
        private readonly ImageSource UpArrowSource;
        private readonly ImageSource DownArrowSource;
        /// <summary>
        /// Decides the state the next tap flips from. A tap and ItemsCountPropertyChanged set it,
        /// and only ReverseExpandListView copies it onto the layout's visibility.
        /// </summary>
        private bool _isUpArrow;

        #region property

        /// <summary>
        /// The handler ignores null values, so clearing this property leaves the last image shown.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(
            nameof(ImageSource),
            typeof(ImageSource),
            typeof(ExpandListViewButton),
            propertyChanged: ImagePropertyChanged);

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
           nameof(Text),
           typeof(string),
           typeof(ExpandListViewButton),
           propertyChanged: TextPropertyChanged);

        /// <summary>
        /// Rebuilds the cell layout on every change. Only an
        /// ObservableCollection&lt;TerminalOptionViewModel&gt; is tracked after that, and any other
        /// collection is copied once.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
           nameof(ItemsSource),
           typeof(IEnumerable),
           typeof(ExpandListViewButton),
           propertyChanged: ItemsSourcePropertyChanged);

        /// 用来判断ExpandListView应该属于哪个箭头
        public static readonly BindableProperty ItemsCountProperty = BindableProperty.Create(
           nameof(ItemsCount),
           typeof(string),
           typeof(ExpandListViewButton),
           propertyChanged: ItemsCountPropertyChanged);

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public IEnumerable ItemsSource
        {       
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
        public string ItemsCount
        {
            get => (string)GetValue(ItemsCountProperty);
            set => SetValue(ItemsCountProperty, value);
        }

        #endregion property

        public ExpandListViewButton()
        {
            InitializeComponent();
            //获取上下箭头
            UpArrowSource = ImageResourceHelper.GetImageSource("UpArrow", false);
            DownArrowSource = ImageResourceHelper.GetImageSource("DownArrow", false);
        }

        /// <summary>
        /// ExpandListView 中 选择一项，并勾选此项
        /// </summary>
        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var listView = sender as ListView;
            if (listView != null)
            {
                // The OrganizationOptionViewModel cast is tried first and the
                // TerminalOptionViewModel cast second. A selected item of any other type, or a
                // null selection, changes nothing.
                var sendItem = listView.SelectedItem as OrganizationOptionViewModel;
                if (sendItem != null)
                {
                    sendItem.IsSelected = !sendItem.IsSelected;
                }
                else
                {
                    var eventItem = listView.SelectedItem as TerminalOptionViewModel;
                    if (eventItem != null)
                    {
                        eventItem.IsSelected = !eventItem.IsSelected;
                    }
                }
            }
        }

        private static void ImagePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as ExpandListViewButton;
            if (control != null)
            {
                var source = newvalue as ImageSource;
                if (source != null)
                {
                    control.ExpandImage.Source = source;
                }
            }
        }
        private static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as ExpandListViewButton;
            if (control != null)
            {
                // The property is declared as string, so the cast holds, and null simply empties
                // the label.
                control.ExpandLabel.Text = (string)newvalue;
            }
        }

        private static void ItemsSourcePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ExpandListViewButton control = bindable as ExpandListViewButton;
            if (control != null)
            {
                // Cells from any previous source are cleared first. A null source leaves the
                // list empty.
                control.ExpandListView.Children.Clear();
                if (newvalue == null)
                {
                    return;
                }
                // Each item becomes one cell whose BindingContext is the item itself, in
                // enumeration order.
                foreach (var item in (IEnumerable)newvalue)
                {
                    //在控件内绑定ExpandListView
                    control.ExpandListView.Children.Add(new CheckableItemCell() { BindingContext = item });
                }
                // Other collection types get no change subscription, so later edits to them do not
                // reach the cells.
                var newViewList = newvalue as ObservableCollection<TerminalOptionViewModel>;
                if (newViewList != null)
                {
                    //为集合添加 集合发生改变的时候触发的事件
                    newViewList.CollectionChanged += ((sender, args) =>
                    {
                        //根据不同的 集合状态 处理垂直布局 的 子元素 将子元素作为子视图 加入到 垂直布局中
                        switch (args.Action)
                        {
                            // New cells are always appended at the end whatever NewStartingIndex
                            // is. An insert at index 0 still shows as the last cell.
                            case NotifyCollectionChangedAction.Add:
                                //只保持和数据集一样长的视图元素
                                foreach (var newItem in args.NewItems)
                                {
                                    control.ExpandListView.Children.Add(new CheckableItemCell { BindingContext = newItem });
                                }

                                break;
                            // Cells are matched to removed items by reference equality on
                            // BindingContext, and only the first match for each item is removed.
                            // Replace, Move and Reset actions fall through with no change to the
                            // cells.
                            case NotifyCollectionChangedAction.Remove:
                                foreach (var item in args.OldItems)
                                {
                                    //找出已被移除的项
                                    var view = control.ExpandListView.Children.FirstOrDefault(t => t.BindingContext == item);
                                    if (view != null)
                                    {
                                        control.ExpandListView.Children.Remove(view);
                                    }
                                }
                                break;
                        }

                    });
                }
            }
        }

        private static void ItemsCountPropertyChanged(BindableObject bindable,object oldvalue,object newvalue)
        {
            ExpandListViewButton control = bindable as ExpandListViewButton;
            if (control != null)
            {
                if (newvalue == null)
                {
                    return;
                }
                // double.Parse uses the current culture and throws on text that is not a number.
                // For example, "0" or "-1" gives false and "3" gives true.
                double newCount = double.Parse((string)newvalue);
                if (newCount <= 0)
                {
                    control._isUpArrow = false;
                    // Both branches pick the arrow from the layout's visibility, not from the flag
                    // just set. With the list hidden and a count of "3", the flag becomes true and
                    // the down arrow stays, so the next tap sets the flag to false and the list
                    // stays hidden.
                    control.ArrowImage.Source = ImageResourceHelper.GetImageSource(control.ExpandListView.IsVisible ? "UpArrow" : "DownArrow", false);
                }
                else
                {
                    control._isUpArrow = true;
                    control.ArrowImage.Source = ImageResourceHelper.GetImageSource(control.ExpandListView.IsVisible ? "UpArrow" : "DownArrow", false);
                }
            }
        }

        /// <summary>
        /// 点击展开设置项目，反转ExpandListView显示框，文字显示
        /// </summary>
        private void OnGridTapped(object sender, System.EventArgs e)
        {
            // A tap anywhere on the header grid runs the same toggle.
            ReverseExpandListView();
        }
 
        private void ReverseExpandListView()
        {
            // From false, a tap sets the flag to true, shows the layout and shows the up arrow. A
            // second tap sets it back to false, hides the layout and shows the down arrow.
            _isUpArrow = !_isUpArrow;
            ExpandListView.IsVisible = _isUpArrow;
            ArrowImage.Source = _isUpArrow ? UpArrowSource : DownArrowSource;
        }
    }
}
