/*
 * Keeps a private master list of cells and rebuilds the bound Tables collection from it on every
 * change. The message manager's create and remove events may arrive on any thread. The master list
 * is therefore guarded by a lock, and the copy into Tables is marshalled onto the main dispatcher.
 * Each cell gets two callbacks: one sets IsBusy when its delete starts, and OnDeleteEnded clears
 * it and raises Deleted. DoDispose unhooks both manager events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.ViewModels.Community;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// The chat tab: a cell per chat table of the account (a course's conversation is none),
    /// filtered by the search text on the table name. Tables created or removed by the message
    /// manager come and go; Deleted is raised after a cell's delete finished.
    /// </summary>
    public class ChatTabViewModel : CommunityViewModelBase
    {
        /// <summary>
        /// Every known cell, newest first. Tables holds only the cells matching the search text.
        /// </summary>
        private readonly List<ChatTabCellViewModel> _cells = new List<ChatTabCellViewModel>();
        private readonly IMessageManager _messageManager;
        private bool _isBusy;

        /// <summary>
        /// Static, so listeners hear about deletes from any instance of the tab.
        /// </summary>
        public static event EventHandler Deleted;

        public ObservableCollection<ChatTabCellViewModel> Tables { get; } = new ObservableCollection<ChatTabCellViewModel>();

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(() => IsBusy);
            }
        }

        public ChatTabViewModel()
        {
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _messageManager.ChatTablesCreated += OnChatTablesCreated;
            _messageManager.ChatTableRemoved += OnChatTableRemoved;
            // Course tables are filtered out only here at start-up. Tables passed later by
            // ChatTablesCreated are added as they come.
            OnChatTablesCreated(this, _messageManager.GetAllChatTables().Where(t => !t.IsCourse));
        }

        private void OnChatTablesCreated(object sender, IEnumerable<LocalChatTable> chatTables)
        {
            lock (_cells)
            {
                // Tables whose Id is already present are skipped, so a repeated event adds no
                // duplicates. Each new cell is inserted at the front. For example, tables A and B
                // created together end up as B, A.
                foreach (var chatTable in chatTables.Where(t => _cells.All(c => c.ChatTable.Id != t.Id)))
                {
                    _cells.Insert(0, new ChatTabCellViewModel(chatTable, () => IsBusy = true, OnDeleteEnded));
                }
            }

            FilterData();
        }

        private void OnChatTableRemoved(object sender, string chatTableId)
        {
            lock (_cells)
            {
                _cells.RemoveAll(c => c.ChatTable.Id == chatTableId);
            }

            // Removing an unknown Id changes nothing, but the filter still runs.
            FilterData();
        }

        private void OnDeleteEnded()
        {
            IsBusy = false;
            Deleted?.Invoke(this, EventArgs.Empty);
        }

        protected override void FilterData()
        {
            var text = SearchViewModel?.SearchBarText;
            List<ChatTabCellViewModel> shown;
            lock (_cells)
            {
                // Empty or null search text shows every cell. Otherwise the cell name must contain
                // the text, ignoring case, and a null name counts as empty. For example, "te"
                // matches "Team A".
                shown = _cells.Where(c => string.IsNullOrEmpty(text) ||
                                          (c.Name ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            }

            // The filtered snapshot is taken under the lock and copied to Tables outside it, so
            // the dispatcher call never runs while holding the lock.
            AppManager.Instance.GetManager<IPlatformManager>().MainDispatcher.Invoke(() =>
            {
                Tables.Clear();
                foreach (var cell in shown)
                {
                    Tables.Add(cell);
                }
            });
        }

        protected override void DoDispose()
        {
            _messageManager.ChatTablesCreated -= OnChatTablesCreated;
            _messageManager.ChatTableRemoved -= OnChatTableRemoved;
            base.DoDispose();
        }
    }
}
