using System;
using Alsaren.vCloud.Common.Client.Managers;
using Syncfusion.XForms.TabView;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// A main tab. The main page calls ClickTabItem when the tab is selected and LeaveTabItem when
    /// another one is; the first click since the tab was added or left raises ClickMenuEvent.
    /// </summary>
    public class TabItemView : SfTabItem
    {
        private bool _clicked;

        public event EventHandler ClickMenuEvent;

        public virtual void ClickTabItem()
        {
            if (!_clicked)
                ClickMenuEvent?.Invoke(this, EventArgs.Empty);
            _clicked = true;
        }

        public virtual void LeaveTabItem()
        {
            _clicked = false;
        }

        /// <summary>
        /// Forgets that the tab was clicked, as for a tab added anew after a log-in.
        /// </summary>
        public void ResetFirstClick()
        {
            _clicked = false;
        }
    }

    /// <summary>
    /// A main tab page, known by the plugin it shows.
    /// </summary>
    public interface IMainTabItem
    {
        PluginType PluginType { get; }
    }
}
