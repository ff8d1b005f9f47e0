/*
 * Defines an abstract player view model whose constructor accepts a single-channel player but
 * keeps no reference to it, and a subclass that adds nothing.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public abstract class UsPlayerViewModel
    {
        protected UsPlayerViewModel(UsSingleChannelPlayer player)
        {
        }
    }

    public class SplitPlayerViewModel : UsPlayerViewModel
    {
        public SplitPlayerViewModel(UsSingleChannelPlayer player) : base(player)
        {
        }
    }
}
