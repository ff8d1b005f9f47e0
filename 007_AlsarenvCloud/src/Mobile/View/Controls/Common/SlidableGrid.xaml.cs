/*
 * Lays out group member tiles and button tiles in a grid named Container, filling cells left to
 * right, row by row, with ColumnNumber columns, and sizes ScrollGrid to the rows used. The bound
 * ISlidableGridViewModel reports additions and removals through two events, and the handlers pass
 * the work to the main dispatcher while holding a shared lock. Member and button view models are
 * kept in two lists, and buttons are placed after the members. Adding members lifts the buttons
 * off, appends the members, then places the buttons again; removing members rebuilds every tile
 * from the lists. A tap on a tile either runs the view model's TappedCommand or is re-raised as
 * ItemClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlidableGrid : StackLayout
    {
        /// <summary>
        /// Taken from the first binding context that implements ISlidableGridViewModel and never
        /// replaced afterwards, so later binding context changes do not rewire the events.
        /// </summary>
        private ISlidableGridViewModel _slidableGridViewModel;
        /// <summary>
        /// Member view models in placement order; RemoveGroupMember rebuilds the grid from this
        /// list.
        /// </summary>
        private readonly List<GroupMemberBaseViewModel> _groupMembers;
        /// <summary>
        /// Button view models; each time AddButtonMember runs it places all of them at the cursor.
        /// </summary>
        private readonly List<GroupMemberBaseViewModel> _buttonMembers;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Serializes AddGroupMember, RemoveGroupMember and AddGroupButtonMember so their edits to
        /// the lists and the cursor do not interleave.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// The cursor marks the next free cell and advances left to right, wrapping to column 0 of
        /// the next row when the column reaches ColumnNumber. With 3 columns, placing 4 tiles from
        /// (0,0) leaves it at row 1, column 1.
        /// </summary>
        private int _currentRow;
        private int _currentColumn;

        /// <summary>
        /// Raised with the string from a tile's Click when tiles are built with commandEnable
        /// false.
        /// </summary>
        public event EventHandler<string> ItemClick;

        public SlidableGrid()
        {
            InitializeComponent();

            _groupMembers = new List<GroupMemberBaseViewModel>();
            _buttonMembers = new List<GroupMemberBaseViewModel>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _currentColumn = 0;
            _currentRow = 0;
        }

        public int ColumnNumber
        {
            get => (int)GetValue(ColumnNumberProperty);
            set => SetValue(ColumnNumberProperty, value);
        }

        /// <summary>
        /// ColumnNumber is the divisor in every row-count calculation, so a value of 0 would throw
        /// there.
        /// </summary>
        public static readonly BindableProperty ColumnNumberProperty =
            BindableProperty.Create("ColumnNumber", typeof(int), typeof(SlidableGrid), 1, propertyChanged: IsColumnNumberPropertyChanged);

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // If the context is not an ISlidableGridViewModel the field stays null and the next
            // binding context change tries again.
            if (_slidableGridViewModel == null)
            {
                _slidableGridViewModel = BindingContext as ISlidableGridViewModel;

                if (_slidableGridViewModel != null)
                {
                    // Handlers are attached before InitDatas so any change events it raises while
                    // loading reach this control.
                    _slidableGridViewModel.GroupMemberViewModelChanged += OnGroupMemberViewModelChanged;
                    _slidableGridViewModel.GroupMemberButtonViewModelChanged += OnGroupMemberButtonViewModelChanged;
                    _slidableGridViewModel.InitDatas();
                }
            }
        }

        private void OnGroupMemberButtonViewModelChanged(object sender, GroupMemberChangedArgs<GroupMemberButtonViewModel> e)
        {
            // For buttons only additions are handled; removals in the arguments are not read.
            if (e.AddGroupMembers != null && e.AddGroupMembers.Any())
            {
                AddGroupButtonMember(e.AddGroupMembers, e.CommandEnable);
            }
        }

        private void OnGroupMemberViewModelChanged(object sender, GroupMemberChangedArgs<GroupMemberViewModel> e)
        {
            if (e.AddGroupMembers != null && e.AddGroupMembers.Any())
            {
                // Additions are applied before removals, so a member listed in both ends up
                // removed.
                AddGroupMember(e.AddGroupMembers, e.CommandEnable);
            }

            if (e.RemoveGroupMembers != null && e.RemoveGroupMembers.Any())
            {
                RemoveGroupMember(e.RemoveGroupMembers, e.CommandEnable);
            }
        }

        private void RemoveGroupMember<T>(IEnumerable<T> members, bool commandEnable) where T : GroupMemberBaseViewModel
        {
            lock (_locker)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    // A deferred query, enumerated again for each member RemoveAll tests; matching
                    // is by MemberId.
                    var removedMemberIds = members.Select(x => x.MemberId);
                    _groupMembers.RemoveAll(m => removedMemberIds.Contains(m.MemberId));

                    if (members.Any())
                    {
                        // A removal can leave gaps anywhere, so the whole grid is rebuilt:
                        // children cleared, cursor reset to (0,0), members placed again from
                        // _groupMembers, then buttons through AddButtonMember.
                        Container.Children.Clear();
                        _currentColumn = 0;
                        _currentRow = 0;
                        // Integer division with the cursor already reset: with 5 members, 2
                        // buttons and 3 columns, 7 / 3 - 0 adds 2 Auto-height rows.
                        var rowCount = (_groupMembers.Count + _buttonMembers.Count) / ColumnNumber - _currentRow;
                        for (var i = 0; i < rowCount; i++)
                        {
                            Container.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                        }

                        foreach (var member in _groupMembers)
                        {
                            var memberView = GetMemberView(member, commandEnable);
                            // Only GroupMemberViewModel and GroupMemberButtonViewModel produce a
                            // view; any other type yields null and does not advance the cursor.
                            if (memberView != null)
                            {
                                Container.Children.Add(memberView, _currentColumn, _currentRow);
                                _currentColumn++;
                                if (_currentColumn >= ColumnNumber)
                                {
                                    _currentColumn = 0;
                                    _currentRow++;
                                }
                            }
                        }

                        AddButtonMember(commandEnable);
                    }
                });
            }
        }

        private static void IsColumnNumberPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is SlidableGrid grid)
            {
                // Adds newvalue equal-width star columns to Container; existing column definitions
                // are kept.
                var count = (int) newvalue;

                for (var i = 0; i < count; i++)
                {
                    grid.Container.ColumnDefinitions.Add(new ColumnDefinition
                        {Width = new GridLength(1, GridUnitType.Star)});
                }
            }
        }

        private void AddGroupMember<T>(IEnumerable<T> members, bool commandEnable) where T : GroupMemberBaseViewModel
        {
            lock (_locker)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _groupMembers.AddRange(members);
                    // Counts rows for every tile once the new members are stored, minus the
                    // cursor's row: with 4 members, 1 button, 2 columns and the cursor on row 1, 5
                    // / 2 - 1 adds 1 row.
                    var rowCount = (_groupMembers.Count + _buttonMembers.Count) / ColumnNumber - _currentRow;
                    for (var i = 0; i < rowCount; i++)
                    {
                        Container.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                    }

                    if (members.Any())
                    {
                        // Button tiles always sit after the member tiles. Here one trailing
                        // child per button is removed and the cursor is stepped back for each, so new
                        // members fill those cells. AddButtonMember then re-adds every button
                        // after them.
                        foreach (var unused in _buttonMembers)
                        {
                            // remove button row
                            Container.Children.RemoveAt(Container.Children.Count - 1);
                            // With 3 columns and one button sitting at (1, 0), the cursor moves
                            // from (1, 1) back to (1, 0), where the first new member goes.
                            ChangeIndex();
                        }

                        foreach (var member in members)
                        {
                            var memberView = GetMemberView(member, commandEnable);
                            if (memberView != null)
                            {
                                Container.Children.Add(memberView, _currentColumn, _currentRow);
                                _currentColumn++;
                                if (_currentColumn >= ColumnNumber)
                                {
                                    _currentColumn = 0;
                                    _currentRow++;
                                }
                            }
                        }

                        AddButtonMember(commandEnable);
                    }
                });
            }
        }

        private GroupMemberView GetMemberView(GroupMemberBaseViewModel viewModel, bool commandEnable)
        {
            GroupMemberView memberView = null;

            // Member tiles get MemberId as StyleId, an icon and a display name; button tiles get
            // only an icon.
            if (viewModel is GroupMemberViewModel member)
            {
                memberView = new GroupMemberView
                {
                    StyleId = member.MemberId,
                    Image = ImageResourceHelper.GetImageSource(viewModel.Icon),
                    DisplayName = member.DisplayName
                };
            }

            if (viewModel is GroupMemberButtonViewModel button)
            {
                memberView = new GroupMemberView
                {
                    Image = ImageResourceHelper.GetImageSource(button.Icon)
                };
            }

            if (memberView != null)
            {
                // With commandEnable set, the view model's TappedCommand handles taps; otherwise
                // Click is forwarded through OnClicked to ItemClick.
                if (commandEnable)
                {
                    memberView.Command = viewModel.TappedCommand;
                }
                else
                {
                    memberView.Click += OnClicked;
                }
            }

            return memberView;
        }

        /// <summary>
        /// Moves the placement cursor back one cell so a removed trailing tile's cell is reused.
        /// When it steps back past column 0, it goes to the previous row at its last column.
        /// </summary>
        private void ChangeIndex()
        {
            _currentColumn--;
            // With 3 columns, stepping back from (row 1, column 0) lands on (row 0, column 2).
            if (_currentColumn < 0)
            {
                _currentRow--;
                _currentColumn = ColumnNumber - 1;
            }
        }

        private void AddGroupButtonMember<T>(IEnumerable<T> members, bool commandEnable) where T : GroupMemberBaseViewModel
        {
            lock (_locker)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    // Buttons are stored so later member additions and removals can place them
                    // again, then placed now starting at the cursor.
                    _buttonMembers.AddRange(members);
                    AddButtonMember(commandEnable);
                });
            }
        }

        private void AddButtonMember(bool commandEnable)
        {
            // With no buttons, only the height is recalculated.
            if (_buttonMembers.Any())
            {
                var rowCount = (_groupMembers.Count + _buttonMembers.Count) / ColumnNumber - _currentRow;
                for (var i = 0; i < rowCount; i++)
                {
                    Container.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                }

                foreach (var button in _buttonMembers)
                {
                    var buttonView = GetMemberView(button, commandEnable);

                    if (buttonView != null)
                    {
                        Container.Children.Add(buttonView, _currentColumn, _currentRow);

                        _currentColumn++;
                        if (_currentColumn >= ColumnNumber)
                        {
                            _currentColumn = 0;
                            _currentRow++;
                        }
                    }
                }
            }

            // Runs after every placement pass because the cursor position decides the height.
            ChangeScrollViewHeight();
        }

        private void ChangeScrollViewHeight()
        {
            // Height comes from the cursor: from row 2 on it is fixed at 301, otherwise each
            // started row counts 97 plus 10. Cursor (1, 0) means one full row, 1 * 97 + 10 = 107;
            // cursor (1, 2) starts a second row, 2 * 97 + 10 = 204.
            if (_currentRow >= 2)
                ScrollGrid.HeightRequest = 301;
            else
            {
                if (_currentColumn == 0)
                {
                    ScrollGrid.HeightRequest = _currentRow * 97 + 10;
                }
                else
                {
                    ScrollGrid.HeightRequest = (_currentRow + 1) * 97 + 10;

                }
            }

        }

        private void OnClicked(object sender, string e)
        {
            // Re-raised with this control as sender, passing the tile's string through unchanged.
            ItemClick?.Invoke(this, e);
        }
    }
}
