/*
 * Routing effect resolved by the name VCloud.TouchEffect; OnTouchAction raises TouchAction with
 * the given element as the sender, and does nothing when there are no subscribers.
 */
#region

using System;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class TouchEffect : RoutingEffect
    {
        public event EventHandler<TouchActionEventArgs> TouchAction;

        public bool Capture { set; get; }

        public TouchEffect() : base("VCloud.TouchEffect")
        {
        }

        public void OnTouchAction(Element element, TouchActionEventArgs args)
        {
            this.TouchAction?.Invoke(element, args);
        }
    }
}
