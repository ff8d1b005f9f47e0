/*
 * Read-only indexed list view that adds count, emptiness, membership and position lookup to
 * enumeration.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Common.Controls
{
    public interface INotificationList<T> : IEnumerable<T>
    {
        int Count { get; }
        T this[int index] { get; }

        bool IsEmpty { get; }

        bool Contains(T item);

        int IndexOf(T item);
    }
}
