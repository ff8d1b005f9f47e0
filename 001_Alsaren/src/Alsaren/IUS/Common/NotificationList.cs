/*
 * Wraps a List<T> so that every change made through Add, Insert, Remove, Clear or the indexer
 * setter reports the removed and added items to one callback given at construction. Reordering
 * calls (Sort, Reverse) and TrimExcess pass straight to the inner list and report nothing.
 * LockOnCollectionChanged lets a caller batch changes: while a locker is open, change arguments
 * are queued in it instead of being delivered, and disposing the outermost locker merges them into
 * one notification. The queue lives in the _locker field, so batching is per list instance and
 * every lock call needs a matching Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Args;

namespace Alsaren.IUS.Common
{
    [Serializable]
    public class NotificationList<T> : IList<T>, INotificationList<T>
    {
        /// <summary>
        /// Null means no notifications at all; in that case even a locked list queues nothing.
        /// </summary>
        private readonly CollectionChangedEventHandler<T> _collectionChangedCallback;
        /// <summary>
        /// Non-null only between the first LockOnCollectionChanged call and the Dispose that brings
        /// its counter back to zero.
        /// </summary>
        private CollectionChangedLocker _locker;
        protected const int DefaultCapacity = 4;

        /// <summary>
        /// Backing store for every read and write; subclasses can reach it directly, and changes
        /// made that way bypass the notifications.
        /// </summary>
        protected List<T> Items { get; private set; }

        public int Count => Items.Count;

        bool ICollection<T>.IsReadOnly => false;

        T IList<T>.this[int index]
        {
            get { return this[index]; }
            set { this[index] = value; }
        }

        public bool IsEmpty => Count == 0;

        T INotificationList<T>.this[int index] => this[index];

        public T this[int index]
        {
            get { return Items[index]; }
            // Index must be below Count; a negative index is left to the inner list, which throws.
            // A value equal to the current one by object.Equals changes nothing and raises no
            // event.
            set
            {
                //越界
                if (index >= Count)
                {
                    throw new ArgumentOutOfRangeException("index", string.Format("index out of range[0-{0}]", Count));
                }
                //值发生改变
                if (!Equals(Items[index], value))
                {
                    T oldItem = Items[index];
                    Items[index] = value;
                    // Reported as a removal of the old item plus an addition of the new one, so to
                    // the callback a replace looks like a remove and an add.
                    OnCollectionChanged(new[] { oldItem }, new[] { value });
                }
            }
        }

        /// <summary>
        /// A negative capacity is rejected; the default of 4 only presizes the inner list.
        /// </summary>
        public NotificationList(CollectionChangedEventHandler<T> collectionChangedCallback = null, int capacity = DefaultCapacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException("capacity", "capcity less than zero");
            }
            _collectionChangedCallback = collectionChangedCallback;
            Items = new List<T>(capacity);
        }

        public NotificationList(IEnumerable<T> collection, CollectionChangedEventHandler<T> collectionChangedCallback = null)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            Items = new List<T>(collection);
            _collectionChangedCallback = collectionChangedCallback;
            // The initial contents are reported as added items, with nothing removed.
            OnCollectionChanged(null, Items);
        }

        public void Add(T item)
        {
            Items.Add(item);
            OnCollectionChanged(null, new[] { item });
        }

        public void AddRange(IEnumerable<T> collection)
        {
            // Appending is an insert at Count, so both report one event holding all the new items.
            InsertRange(Count, collection);
        }

        public void Clear()
        {
            if (Items.Count > 0)
            {
                // The items are copied before clearing so the event can still list what was
                // removed; an empty list raises nothing.
                var clearedItems = Items.ToList();
                Items.Clear();
                OnCollectionChanged(clearedItems, null);
            }
        }

        /// <inheritdoc />
        public bool Contains(T item)
        {
            return Items.Contains(item);
        }

        /// <inheritdoc />
        public void CopyTo(T[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        /// <inheritdoc />
        public bool Exists(Predicate<T> match)
        {
            return Items.Exists(match);
        }

        /// <inheritdoc />
        public T Find(Predicate<T> match)
        {
            return Items.Find(match);
        }

        /// <inheritdoc />
        public IEnumerable<T> FindAll(Predicate<T> match)
        {
            return Items.FindAll(match);
        }

        /// <inheritdoc />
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

        public int IndexOf(T item)
        {
            return Items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            Items.Insert(index, item);
            OnCollectionChanged(null, new[] { item });
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            // Materialising the sequence once means the same items are inserted and reported even
            // when the source is lazy; a null collection throws here before anything changes.
            var items = collection.ToList();
            Items.InsertRange(index, items);
            OnCollectionChanged(null, items);
        }

        public bool Remove(T item)
        {
            bool isRemoved = Items.Remove(item);
            if (isRemoved)
            {
                OnCollectionChanged(new[] { item }, null);
            }
            return isRemoved;
        }

        public void RemoveAt(int index)
        {
            // Checked up front so a bad index fails before any item is read or reported.
            if (index < 0 || index >= Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            T item = Items[index];
            Items.RemoveAt(index);
            OnCollectionChanged(new[] { item }, null);
        }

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
        /// Builds the arguments first, then either delivers them at once or, while a locker is
        /// open, queues them for the merged event fired by CollectionChangedLocker.Dispose.
        /// </summary>
        protected virtual void OnCollectionChanged(IList<T> removed, IList<T> added)
        {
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
        /// Nested calls return the same locker and raise its counter, so only the outermost Dispose
        /// flushes; typical use is a using block around a group of edits.
        /// </summary>
        public IDisposable LockOnCollectionChanged()
        {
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
            return Items.GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        /// <summary>
        /// Collects the change arguments of one batch and replays them as a single net change when
        /// the last holder disposes it.
        /// </summary>
        [Serializable]
        public class CollectionChangedLocker : IDisposable
        {
            public List<CollectionChangedArgs<T>> Args { get; private set; }
            private NotificationList<T> _owner;

            /// <summary>
            /// Number of outstanding LockOnCollectionChanged calls; the constructor starts it at 1.
            /// </summary>
            public int Counter { get; set; }

            public CollectionChangedLocker(NotificationList<T> owner)
            {
                if (owner == null)
                {
                    throw new ArgumentNullException("owner");
                }
                _owner = owner;
                Args = new List<CollectionChangedArgs<T>>();
                Counter++;
            }

            public void Dispose()
            {
                //减去1
                Counter--;
                // Inner Dispose calls only lower the counter and keep the queued arguments.
                if (Counter > 0)
                {
                    return;
                }
                //如果被改变的集合的参数存在的话，但是并且被改变的集合的元素的数量>0

                if (_owner._collectionChangedCallback != null && Args.Count > 0)
                {
                    var addedItems = new List<T>();
                    var removedItems = new List<T>();
                    //循环更改的集合的参数
                    foreach (CollectionChangedArgs<T> changedArgs in Args)
                    {
                        if (changedArgs.AddedItems != null)
                        {
                            addedItems.AddRange(changedArgs.AddedItems);
                        }

                        if (changedArgs.RemovedItems != null)
                        {
                            removedItems.AddRange(changedArgs.RemovedItems);
                        }
                    }

                    // The net change uses set difference, so duplicates collapse and an item both
                    // added and removed in the batch cancels out. Example: Add(a), Add(b),
                    // Remove(a) queues added [a, b] and removed [a], giving added [b] and removed
                    // [].
                    List<T> setAdded = addedItems.Except(removedItems).ToList();
                    List<T> setRemoved = removedItems.Except(addedItems).ToList();

                    // If everything cancelled out, no event fires.
                    if (setAdded.Count > 0 || setRemoved.Count > 0)
                    {
                        _owner._collectionChangedCallback(_owner, new CollectionChangedArgs<T>(setRemoved, setAdded));
                    }
                }

                Args.Clear();

                // The list is detached from the locker, so the next LockOnCollectionChanged starts
                // a fresh batch with a new locker.
                if (_owner != null)
                {
                    _owner._locker = null;
                    _owner = null;
                }
            }
        }
    }
}
