// Shared helper of the stand-ins in this project: declares a BindableProperty in one line.
using Xamarin.Forms;

namespace Stubs.Packages
{
    /// <summary>
    /// Wraps BindableProperty.Create and casts the bindable to TOwner before calling the changed
    /// callback.
    /// </summary>
    internal static class Bindable
    {
        internal delegate void Changed<TOwner>(TOwner owner, object oldValue, object newValue);

        internal static BindableProperty Create<TOwner, T>(string name, T defaultValue = default,
            BindingMode mode = BindingMode.OneWay, Changed<TOwner> changed = null) where TOwner : BindableObject
        {
            return BindableProperty.Create(name, typeof(T), typeof(TOwner), defaultValue, mode,
                propertyChanged: changed == null ? null : (BindableProperty.BindingPropertyChangedDelegate)
                    ((b, o, n) => changed((TOwner)b, o, n)));
        }
    }
}
