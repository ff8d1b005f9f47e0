/*
 * Player view model that passes a single-channel player to UsPlayerViewModel and adds nothing
 * else.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class CombinePlayerViewModel : UsPlayerViewModel
    {
        public CombinePlayerViewModel(UsSingleChannelPlayer player) : base(player)
        {

        }
    }
}
