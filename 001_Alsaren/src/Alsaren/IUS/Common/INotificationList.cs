using System.Collections.Generic;

namespace Alsaren.IUS.Common
{
    /// <summary>
    /// Non-generic methods.
    /// </summary>
    public interface INotificationList<T> : IEnumerable<T>
    {
        /// <summary>
        /// Gets the number of items in the list.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets or sets the item of the given index.
        /// </summary>
        /// <param name="index">Zero-based index.</param>
        /// <returns>Item at given index.</returns>
        T this[int index] { get; }

        /// <summary>
        /// 判斷此集合中元素是否為0.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Judge whether there is the given item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>Flag to show whether there is the given item.</returns>
        bool Contains(T item);

        /// <summary>
        /// Gets the index of the given item.
        /// </summary>
        /// <param name="item">Given item.</param>
        /// <returns>item index.</returns>
        int IndexOf(T item);
    }
}
