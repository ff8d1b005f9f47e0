/*
 * Walks up the Parent chain recursively and returns the nearest ancestor of type T, or null at the
 * root; the element itself is never returned.
 */
#region

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    internal static class ElementExtention
    {
        public static T FindParentElement<T>(this Element self)
            where T : Element
        {
            if (self.Parent == null)
                return null;

            if (self.Parent is T)
                return (T)self.Parent;

            return FindParentElement<T>(self.Parent);
        }
    }
}
