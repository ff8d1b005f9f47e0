/*
 * Player that raises PlayerStopped when it stops.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    public interface ICartStopPlayer
    {
        event EventHandler PlayerStopped;
    }

}
