/*
 * Carries one touch report to TouchEffect handlers: an id, the kind of action, the location, and
 * whether contact continues. Every value is set in the constructor and cannot change afterwards.
 */
#region

using System;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class TouchActionEventArgs : EventArgs
    {
        public long Id { get; }

        public TouchActionType Type { get; }

        public Point Location { get; }

        public bool IsInContact { get; }

        public TouchActionEventArgs(long id, TouchActionType type, Point location, bool isInContact)
        {
            this.Id = id;
            this.Type = type;
            this.Location = location;
            this.IsInContact = isInContact;
        }
    }
}
