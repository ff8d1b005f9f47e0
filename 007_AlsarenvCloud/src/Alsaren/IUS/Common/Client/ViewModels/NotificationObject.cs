/*
 * Base for objects that raise PropertyChanged, letting callers name the property by caller member
 * name, by string, or by a lambda such as () => Description. Lambda forms are reduced to a member
 * name by GetPropertyName and then sent through the string overload, so an override of the virtual
 * string overload sees every notification.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Alsaren.IUS.Common.Client.ViewModels
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The local copy keeps the null check and the invoke on the same delegate instance
            // even if subscribers change in between.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var propertyName = GetPropertyName(propertyExpression);
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged(params Expression<Func<object>>[] propertyExpressions)
        {
            foreach (var expression in propertyExpressions)
            {
                // Each lambda is typed Func<object>, so value-type properties arrive wrapped in a
                // conversion node, which GetPropertyName unwraps.
                OnPropertyChanged<object>(expression);
            }
        }

        private static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException(nameof(propertyExpression));
            }

            var memberExpression = propertyExpression.Body as MemberExpression;

            if (memberExpression != null)
            {
                return memberExpression.Member.Name;
            }

            // Boxing a value-type property to object wraps the member access in a UnaryExpression
            // conversion, e.g. () => IsVisible as Func<object>; its operand is the member access
            // that holds the name.
            var unaryExpression = propertyExpression.Body as UnaryExpression;

            if (unaryExpression != null)
            {
                var operand = (MemberExpression) unaryExpression.Operand;
                return operand.Member.Name;
            }

            // Any other body shape yields an empty name rather than throwing.
            return string.Empty;
        }
    }
}
