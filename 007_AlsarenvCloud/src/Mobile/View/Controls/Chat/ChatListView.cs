/*
 * A pull-to-refresh list using element-retaining caching that asks a registered callback for its
 * last visible row position. Callers register the callback, and GetLastVisiblePosition returns 0
 * when none is registered or after unregistering.
 */
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using System;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    public class ChatListView : PrimaryListView
    {
        public ChatListView() : base(ListViewCachingStrategy.RetainElement)
        {
            IsPullToRefreshEnabled = true;
        }

        private Func<int> _getLastVisiblePosition;
        public void RegisterGetLastVisiblePosition(Func<int> getIsOutOfOnePageImpl)
        {
            _getLastVisiblePosition = getIsOutOfOnePageImpl;
        }

        public void UnregisterGetLastVisiblePosition()
        {
            _getLastVisiblePosition = null;
        }

        public int GetLastVisiblePosition()
        {
            // With no callback registered this yields 0, not an error.
            return _getLastVisiblePosition != null ? _getLastVisiblePosition() : 0;
        }
    }
}
