/*
 * Event arguments carrying one settable flag, CanDrawable, that handlers may change.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class DrawableEventArgs : EventArgs
    {
        public bool CanDrawable { get; set; }
    }
}
