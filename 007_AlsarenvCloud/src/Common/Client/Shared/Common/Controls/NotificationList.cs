/*
 * Wraps a List<T> and reports each change made through Add, AddRange, Insert, InsertRange, the
 * indexer setter, Remove, RemoveAt and Clear to one callback given at construction, as a pair of
 * removed and added item lists. Each of these methods changes the inner list first and then calls
 * OnCollectionChanged. That method either invokes the callback at once or, while a
 * LockOnCollectionChanged handle is open, queues the args on the shared locker. When the last open
 * handle is disposed, the queued changes are merged into one net callback. Sort and Reverse
 * reorder the list without any notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Args;


namespace Alsaren.vCloud.Common.Client.Common.Controls
{

    /// <summary>
    /// list that can be notified when data that it contains been changed
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class NotificationList<T> : IList<T>, INotificationList<T>
    {
        /// <summary>
        /// Default capacity of the inner list in the first constructor; the collection constructor
        /// does not use it.
        /// </summary>
        protected const int DefaultCapacity = 4;
        private readonly CollectionChangedEventHandler<T> _collectionChangedCallback;
        /// <summary>
        /// Non-null only while a lock is open; nested LockOnCollectionChanged calls share it, and
        /// the locker's final Dispose sets it back to null.
        /// </summary>
        private CollectionChangedLocker _locker;

        /// <summary>
        /// Get the data with a specific capacity
        /// </summary>
        /// <param name="collectionChangedCallback"></param>
        /// <param name="capacity"></param>
        public NotificationList(CollectionChangedEventHandler<T> collectionChangedCallback = null,
            int capacity = DefaultCapacity)
        {
            // Zero is allowed; only a negative capacity throws.
            if (capacity < 0)
                throw new ArgumentOutOfRangeException("capacity", "capcity less than zero");

            _collectionChangedCallback = collectionChangedCallback;

            Items = new List<T>(capacity);
        }

        /// <summary>
        /// Get the data from an existing set
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="collectionChangedCallback"></param>
        public NotificationList(IEnumerable<T> collection, CollectionChangedEventHandler<T> collectionChangedCallback = null)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            Items = new List<T>(collection);

            // Must be assigned before the notification below, or the initial contents would not
            // reach the callback.
            _collectionChangedCallback = collectionChangedCallback;

            // Reports the whole initial contents as added, passing the inner list itself; because
            // OnCollectionChanged is virtual, an override runs here before any derived constructor
            // body.
            OnCollectionChanged(null, Items);
        }

        protected List<T> Items { get; private set; }

        /// <summary>
        /// Get the element count
        /// </summary>
        public int Count
        {
            get { return Items.Count; }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }


        /// <summary>
        /// Routes interface writes through the public indexer so they are range-checked and
        /// notified the same way.
        /// </summary>
        T IList<T>.this[int index]
        {
            get { return this[index]; }
            set
            {
                this[index] = value;
            }
        }

        /// <summary>
        /// Get if this collection is empty
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Count == 0;
            }
        }

        public T this[int index]
        {
            get { return Items[index]; }
            set
            {
                // Only the upper bound is checked here; a negative index fails when Items[index]
                // is read below, also with ArgumentOutOfRangeException.
                if (index >= Count)
                    throw new ArgumentOutOfRangeException("index", string.Format("index out of range[0-{0}]", Count));

                // Uses object.Equals, so assigning an equal value, or null over null, changes
                // nothing and sends no notification; a real replacement is reported as the old
                // item removed and the new one added.
                if (!Equals(Items[index], value))
                {
                    var original = Items[index];
                    Items[index] = value;

                    OnCollectionChanged(new[] { original }, new[] { value });
                }
            }
        }

        T INotificationList<T>.this[int index]
        {
            get { return this[index]; }
        }

        /// <summary>
        /// Add an element to this collection
        /// </summary>
        /// <param name="item"></param>
        public void Add(T item)
        {
            Items.Add(item);
            OnCollectionChanged(null, new[] { item });
        }

        public void AddRange(IEnumerable<T> collection)
        {
            // Appending is inserting at Count, so it shares InsertRange's single notification.
            InsertRange(Count, collection);
        }

        /// <summary>
        /// Clear the data in this collection
        /// </summary>
        public void Clear()
        {
            // An empty list gets no notification; otherwise the contents are copied first so the
            // callback still receives the removed items after Items.Clear() empties the list.
            if (Items.Count > 0)
            {
                var oldItems = Items.ToList();
                Items.Clear();

                OnCollectionChanged(oldItems, null);
            }
        }


        /// <summary>
        /// If the collection contains a specific element
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(T item)
        {
            return Items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        public bool Exists(Predicate<T> match)
        {
            return Items.Exists(match);
        }
        public T Find(Predicate<T> match)
        {
            return Items.Find(match);
        }

        public IEnumerable<T> FindAll(Predicate<T> match)
        {
            return Items.FindAll(match);
        }

        public int FindIndex(Predicate<T> match)
        {
            return Items.FindIndex(match);
        }

        public int FindIndex(int startIndex, int count, Predicate<T> match)
        {
            return Items.FindIndex(startIndex, count, match);
        }

        public void ForEach(Action<T> action)
        {
            Items.ForEach(action);
        }

        /// <summary>
        /// Get the index of a specific element, -1 if this element not exists
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf(T item)
        {
            return Items.IndexOf(item);
        }

        /// <summary>
        /// Insert an element to a specific index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void Insert(int index, T item)
        {
            Items.Insert(index, item);
            OnCollectionChanged(null, new[] { item });
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            // Materializes the input once, so a lazy sequence is enumerated a single time and the
            // same items are both inserted and reported; a null collection throws here before
            // anything changes, and an empty one still sends a notification with no items.
            var items = collection.ToList();
            Items.InsertRange(index, items);

            OnCollectionChanged(null, items);
        }


        /// <summary>
        /// Remove an element from this collection
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Remove(T item)
        {
            var removed = Items.Remove(item);

            // The argument item is reported, not the stored element it matched by equality;
            // nothing is reported when no match was found.
            if (removed)
            {
                OnCollectionChanged(new[] { item }, null);
            }

            return removed;
        }

        /// <summary>
        /// Remove an element at a specific index
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException();

            // Read before removal so the removed element can be reported.
            var oldItem = Items[index];
            Items.RemoveAt(index);
            OnCollectionChanged(new[] { oldItem }, null);
        }

        /// <summary>
        /// Reordering is not reported; the callback never sees Reverse or Sort.
        /// </summary>
        public void Reverse()
        {
            Items.Reverse();
        }

        public void Reverse(int index, int count)
        {
            Items.Reverse(index, count);
        }

        public void Sort()
        {
            Items.Sort();
        }

        public void Sort(IComparer<T> comparer)
        {
            Items.Sort(comparer);
        }

        public void Sort(Comparison<T> comparison)
        {
            Items.Sort(comparison);
        }

        public void Sort(int index, int count, IComparer<T> comparer)
        {
            Items.Sort(index, count, comparer);
        }

        public T[] ToArray()
        {
            return Items.ToArray();
        }

        public void TrimExcess()
        {
            Items.TrimExcess();
        }

        /// <summary>
        /// Call back when collection changed
        /// </summary>
        /// <param name="removed"></param>
        /// <param name="added"></param>
        protected virtual void OnCollectionChanged(IList<T> removed, IList<T> added)
        {
            // Args are built even when there is no callback; while a lock is open they are queued
            // for the locker instead of delivered.
            var args = new CollectionChangedArgs<T>(removed, added);

            if (_collectionChangedCallback != null)
            {
                if (_locker != null)
                {
                    _locker.Args.Add(args);
                }
                else
                {
                    _collectionChangedCallback(this, args);
                }
            }
        }

        /// <summary>
        /// To avoid the multiple update call back
        /// </summary>
        /// <returns></returns>
        public IDisposable LockOnCollectionChanged()
        {
            // A nested lock reuses the open locker and raises its counter, so each returned handle
            // must be disposed once and only the last dispose sends the merged change.
            if (_locker != null)
            {
                _locker.Counter++;
            }
            else
            {
                _locker = new CollectionChangedLocker(this);
            }

            return _locker;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Hands out the inner list's enumerator, so changing the collection while enumerating
            // it throws InvalidOperationException.
            return Items.GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        #region Nested type: CollectionChangedLocker

        /// <summary>
        /// Counts the open lock handles for one owner and collects the args queued while any are
        /// open.
        /// </summary>
        public class CollectionChangedLocker : IDisposable
        {
            private NotificationList<T> _owner;

            public List<CollectionChangedArgs<T>> Args { get; private set; }

            public int Counter { get; set; }

            public CollectionChangedLocker(NotificationList<T> owner)
            {
                if (owner == null) throw new ArgumentNullException("owner");
                _owner = owner;
                Args = new List<CollectionChangedArgs<T>>();
                // Starts at 1 for the handle returned by the lock call that created it.
                Counter++;
            }

            public void Dispose()
            {
                Counter--;

                if (Counter > 0)
                    return;

                if (_owner._collectionChangedCallback != null && Args.Count > 0)
                {
                    var allAdd = new List<T>();
                    var allRemove = new List<T>();

                    foreach (var arg in Args)
                    {
                        if (arg.AddedItems != null)
                        {
                            allAdd.AddRange(arg.AddedItems);
                        }

                        if (arg.RemovedItems != null)
                        {
                            allRemove.AddRange(arg.RemovedItems);
                        }
                    }

                    // Except acts as a set difference with duplicates removed, so changes that
                    // cancel out disappear: Add(a) then Remove(a) leaves both lists empty and no
                    // callback fires, while Add(a) twice reports a once. The order and positions
                    // of the original changes are lost.
                    var add = allAdd.Except(allRemove).ToList();
                    var remove = allRemove.Except(allAdd).ToList();
                    if (add.Count > 0 ||
                        remove.Count > 0)
                    {
                        _owner._collectionChangedCallback(_owner,
                            new CollectionChangedArgs<T>(remove, add));
                    }
                }

                // Detaching from the owner lets the next LockOnCollectionChanged create a fresh
                // locker.
                Args.Clear();
                _owner._locker = null;
                _owner = null;
            }
        }

        #endregion
    }
}
