using Xamarin.Forms;

namespace vCloud.Utils.Extensions
{
    /// <summary>
    /// Class providing a typed GetValue implementation.
    /// </summary>
    public static class BindableObjectExtensions
    {
        /// <summary>
        /// Implements a typed version of GetValue, so you don't
        /// have to explicitly cast the value in your code.
        /// </summary>
        /// <param name="bindableObject">The calling object.</param>
        /// <param name="property">The property to query.</param>
        /// <returns>A typed object with the value.</returns>
        public static T GetValue<T>(this BindableObject bindableObject, BindableProperty property)
        {
            // Direct cast: a mismatched T throws InvalidCastException, and a null value throws for
            // non-nullable value types.
            return (T)bindableObject.GetValue(property);
        }
    }
}
