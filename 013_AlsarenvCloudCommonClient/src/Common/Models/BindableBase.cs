/*
 * Keeps property values of bindable records and tells bindings when they change. SetProperty
 * stores through SetPropertyWithoutRaise, which compares with the type's default equality
 * comparer, and raises PropertyChanged only when that store happened.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Alsaren.IUS.Common.Client
{
    /// <summary>
    /// Base of the bindable data records: a global id and property setters that either raise
    /// PropertyChanged or only store the value.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public long GlobalId { get; set; }

        /// <summary>
        /// Returns false and raises nothing when the value equals the stored one. CallerMemberName
        /// fills in the calling property's name.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!SetPropertyWithoutRaise(ref field, value))
            {
                return false;
            }

            OnPropertyChanged(propertyName);
            return true;
        }

        protected bool SetPropertyWithoutRaise<T>(ref T field, T value)
        {
            // Setting 5 over a stored 5 returns false and leaves the field as it is.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // When no handler is attached, the null check skips the raise.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
