/*
 * Wraps a List<T> so that every insertion, removal and replacement reports the removed and added
 * items to one callback supplied at construction. Each mutating member changes Items first and
 * then calls OnCollectionChanged, which either invokes the callback at once or, while a lock is
 * open, queues the change. LockOnCollectionChanged hands out a shared CollectionChangedLocker;
 * when its last handle is disposed, the queued changes are merged into one notification. Reverse,
 * Sort and the query members touch Items without notifying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Args;

namespace Alsaren.IUS.Common
{
    /// <summary>
    /// 提供集合变化的通知回调
    /// </summary>
    [Serializable]
    public class NotificationList<T> : IList<T>, INotificationList<T>
    {
        #region Fields

        /// <summary>
        /// Null means no notification is ever raised or queued, even while a lock is open.
        /// </summary>
        private readonly CollectionChangedEventHandler<T> _collectionChangedCallback;
        /// <summary>
        /// Non-null only while at least one lock handle is outstanding; nested locks share this one
        /// instance.
        /// </summary>
        private CollectionChangedLocker _locker;

        /// <summary>
        /// 默认容量
        /// </summary>
        protected const int DefaultCapacity = 4;

        #endregion Fields

        #region Properties

        /// <summary>
        /// 元素个数
        /// </summary>
        public int Count => Items.Count;

        bool ICollection<T>.IsReadOnly => false;

        /// <summary>
        /// Forwards to the public indexer, so writes through the IList&lt;T&gt; interface still
        /// notify.
        /// </summary>
        T IList<T>.this[int index]
        {
            set => this[index] = value;
            get => this[index];
        }

        /// <summary>
        /// 是否为空列表
        /// </summary>
        public bool IsEmpty => Count == 0;

        T INotificationList<T>.this[int index] => this[index];

        /// <summary>
        /// 当前列表
        /// </summary>
        protected List<T> Items { get; private set; }

        #endregion Properties

        public T this[int index]
        {
            get => Items[index];

            set
            {
                // Only the upper bound is checked here; a negative index reaches Items[index],
                // which throws from List itself.
                if (index >= Count)
                {
                    throw new ArgumentOutOfRangeException(nameof(index), $"index out of range[0-{Count}]");
                }
                // Assigning an equal value raises nothing. For [1,2], this[0]=1 is silent, while
                // this[0]=3 reports removed [1] and added [3].
                if (!Equals(Items[index], value))
                {
                    var removed = Items[index];
                    Items[index] = value;
                    OnCollectionChanged(new []{removed}, new[] { value });
                }
            }
        }
        #region Constructors

        /// <summary>
        /// 创建默认的列表实例
        /// </summary>
        /// <param name="collectionChangedCallback">值变化事件</param>
        /// <param name="capacity">列表容量</param>
        public NotificationList(CollectionChangedEventHandler<T> collectionChangedCallback = null,int capacity = DefaultCapacity)
        {
            if(capacity < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(capacity),"capcity less than zero");
            }
            _collectionChangedCallback = collectionChangedCallback;
            Items = new List<T>(capacity);
        }
        /// <summary>
        /// 使用其它列表初始化列表实例
        /// </summary>
        /// <param name="collection">其它列表</param>
        public NotificationList(IEnumerable<T> collection, CollectionChangedEventHandler<T> collectionChangedCallback = null)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }
            Items = new List<T>(collection);
            _collectionChangedCallback = collectionChangedCallback;
            // The initial contents are reported as added, so a supplied callback already fires
            // during construction.
            OnCollectionChanged(null, Items);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// 添加元素
        /// </summary>
        /// <param name="item">被添加的元素</param>
        public void Add(T item)
        {
            Items.Add(item);
            OnCollectionChanged(null,new [] { item });
        }
        /// <summary>
        /// 将元素集合添加到现有列表中
        /// </summary>
        /// <param name="collection">欲要添加的元素集合</param>
        public void AddRange(IEnumerable<T> collection)
        {
            // Inserting at Count appends the whole batch with a single notification instead of one
            // per item.
            InsertRange(Count, collection);
        }
        /// <summary>
        /// 清空集合
        /// </summary>
        public void Clear()
        {
            // Clearing an empty list raises no notification.
            if (Items.Count>0)
            {
                // The snapshot is taken first because the removed items must still be reportable
                // after Items.Clear.
                var removed = Items.ToList();
                Items.Clear();
                OnCollectionChanged(removed, null);
            }
        }
        /// <summary>
        /// 判断列表是否含有指定元素
        /// </summary>
        /// <param name="item">欲寻找的元素</param>
        /// <returns>true表示包含，否则不包含</returns>
        public bool Contains(T item)
        {
            return Items.Contains(item);
        }
        /// <summary>
        /// 将列表元素复制到指定的数组
        /// </summary>
        /// <param name="array">指定数组</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// 确定列表中是否存在指定的匹配项
        /// </summary>
        /// <param name="match">指定的匹配方法</param>
        public bool Exists(Predicate<T> match)
        {
            return Items.Exists(match);
        }
        /// <summary>
        /// 查找符合匹配条件的第一个元素
        /// </summary>
        /// <param name="match">匹配逻辑</param>
        public T Find(Predicate<T> match)
        {
            return Items.Find(match);
        }
        /// <summary>
        /// 查找所有符合匹配条件的元素集合
        /// </summary>
        /// <param name="match">匹配逻辑</param>
        public IEnumerable<T> FindAll(Predicate<T> match)
        {
            return Items.FindAll(match);
        }
        /// <summary>
        /// 查找符合匹配条件的第一个元素的索引
        /// </summary>
        /// <param name="match">匹配逻辑</param>
        public int FindIndex(Predicate<T> match)
        {
            return Items.FindIndex(match);
        }
        /// <summary>
        /// 使用指定的数据，搜索指定范围内是否满足条件
        /// </summary>
        /// <param name="startIndex">开始范围位置</param>
        /// <param name="count">范围值</param>
        /// <param name="match">匹配逻辑</param>
        public int FindIndex(int startIndex, int count, Predicate<T> match)
        {
            return Items.FindIndex(startIndex, count, match);
        }
        /// <summary>
        /// 对每一个元素执行指定的操作
        /// </summary>
        /// <param name="action">指定操作</param>
        public void ForEach(Action<T> action)
        {
            Items.ForEach(action);
        }
        /// <summary>
        /// 查找指定元素的在列表中的索引
        /// </summary>
        /// <param name="item">欲查找的元素</param>
        /// <returns>元素位置，如果不存在，返回-1</returns>
        public int IndexOf(T item)
        {
            return Items.IndexOf(item);
        }
        /// <summary>
        /// 添加元素
        /// </summary>
        /// <param name="index">插入元素的位置</param>
        /// <param name="item">欲要添加的元素</param>
        public void Insert(int index, T item)
        {
            Items.Insert(index, item);
            OnCollectionChanged(null, new[] {  item });
        }
        /// <summary>
        /// 在指定索引处插入列表已要添加的一系列元素
        /// </summary>
        /// <param name="index">插入索引</param>
        /// <param name="collection">欲要添加的一系列元素</param>
        public void InsertRange(int index, IEnumerable<T> collection)
        {
            // The sequence is materialized once, so it is enumerated a single time and the
            // reported items match those inserted. An empty sequence still reaches
            // OnCollectionChanged with an empty added list.
            var list = collection.ToList();
            Items.InsertRange(index, list);
            OnCollectionChanged(null, list);
        }
        /// <summary>
        /// 移除指定的元素
        /// </summary>
        /// <param name="item">欲移除的元素</param>
        /// <returns>true表示成功，false 表示没有找到指定元素</returns>
        public bool Remove(T item)
        {
            // Only the first equal element is removed, and a notification is raised only when one
            // was found.
            var ret = Items.Remove(item);
            if (ret)
            {
                OnCollectionChanged(new[]{ item }, null);
            }
            return ret;
        }
        /// <summary>
        /// 移除指定索引处的元素
        /// </summary>
        /// <param name="index">欲移除的索引位置</param>
        public void RemoveAt(int index)
        {
            // Checked explicitly so both bounds fail before the item is read for the notification.
            if ((index < 0) || (index >= Count))
            {
                throw new ArgumentOutOfRangeException();
            }
            var removed = Items[index];
            Items.RemoveAt(index);
            OnCollectionChanged(new [] { removed }, null);
        }
        /// <summary>
        /// 将整个的元素顺序颠倒
        /// </summary>
        public void Reverse()
        {
            // Reordering only: OnCollectionChanged is not called, so listeners receive no event.
            Items.Reverse();
        }
        /// <summary>
        /// 将指定范围的元素顺序颠倒
        /// </summary>
        /// <param name="index">索引起始位置</param>
        /// <param name="count">范围长度</param>
        public void Reverse(int index, int count)
        {
            Items.Reverse(index, count);
        }
        /// <summary>
        /// 排序
        /// </summary>
        public void Sort()
        {
            // Like Reverse, every Sort overload reorders Items without notifying.
            Items.Sort();
        }
        /// <summary>
        /// 按照比较逻辑对元素排序
        /// </summary>
        /// <param name="comparer">比较逻辑</param>
        public void Sort(IComparer<T> comparer)
        {
            Items.Sort(comparer);
        }
        /// <summary>
        /// 按照比较逻辑对元素排序
        /// </summary>
        /// <param name="comparison">比较逻辑</param>
        public void Sort(Comparison<T> comparison)
        {
            Items.Sort(comparison);
        }
        /// <summary>
        /// 在指定范围内进行排序
        /// </summary>
        /// <param name="index">范围起始索引</param>
        /// <param name="count">范围大小</param>
        /// <param name="comparer">比较逻辑</param>
        public void Sort(int index, int count, IComparer<T> comparer)
        {
            Items.Sort(index, count, comparer);
        }
        /// <summary>
        /// 将元素复制到新的数组中
        /// </summary>
        /// <returns>新的数组</returns>
        public T[] ToArray()
        {
            return Items.ToArray();
        }
        /// <summary>
        /// 缩小列表容量
        /// </summary>
        public void TrimExcess()
        {
            Items.TrimExcess();
        }

        /// <summary>
        /// Listeners see the list after the change, and the callback runs synchronously with this
        /// list as sender. Overrides should keep the locker check so batching still works.
        /// </summary>
        protected virtual void OnCollectionChanged(IList<T> removed, IList<T> added)
        {
            var collectionChangedArgs = new CollectionChangedArgs<T>(removed, added);
            if (_collectionChangedCallback != null)
            {
                if (_locker != null)
                {
                    _locker.Args.Add(collectionChangedArgs);
                }
                else
                {
                    _collectionChangedCallback(this, collectionChangedArgs);
                }
            }
        }
        /// <summary>
        /// A nested call raises Counter on the existing locker and returns the same instance. For
        /// example, locking twice sets Counter to 2; the first Dispose drops it to 1 and emits
        /// nothing, and the second emits the merged change.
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
        /// <summary>
        /// Both enumerators come straight from Items, so changing the list during enumeration
        /// throws from List.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
        #endregion Methods

        /// <summary>
        /// Collects queued changes for its owner and emits them as one merged notification when the
        /// last handle is disposed.
        /// </summary>
        [Serializable]
        public class CollectionChangedLocker : IDisposable
        {
            private NotificationList<T> _owner;

            public List<CollectionChangedArgs<T>> Args { get; private set; }
            /// <summary>
            /// Number of outstanding handles; it reaches zero only after a Dispose for each lock
            /// call.
            /// </summary>
            public int Counter { get; set; }

            public CollectionChangedLocker(NotificationList<T> owner)
            {
                if (owner == null) throw new ArgumentNullException(nameof(owner));
                this._owner = owner;
                Args = new List<CollectionChangedArgs<T>>();
                // Starts at 1 to count the handle returned by the lock call that created this
                // locker.
                Counter++;
            }

            public void Dispose()
            {
                Counter--;
                // Inner handles only decrement; merging waits for the outermost Dispose.
                if (Counter > 0) return;
                // With no callback or nothing queued, merging is skipped, but the owner is still
                // detached below.
                if (_owner._collectionChangedCallback != null && Args.Count > 0)
                {
                    var addedItems = new List<T>();
                    var removedItems = new List<T>();
                    foreach (var changedArgs in Args)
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
                    // Except gives distinct set differences, so items both added and removed
                    // within the batch cancel out. For Add(A), Add(B), Remove(A), added is [A,B]
                    // and removed is [A], giving added [B] and removed []. Repeated additions of
                    // the same item collapse to one entry.
                    var added = addedItems.Except(removedItems).ToList();
                    var removed = removedItems.Except(addedItems).ToList();
                    // When every change cancels out, no notification is raised.
                    if (added.Count > 0 || removed.Count > 0)
                    {
                        _owner._collectionChangedCallback(_owner, new CollectionChangedArgs<T>(removed, added));
                    }
                }
                // Detaching the owner makes the next LockOnCollectionChanged create a fresh
                // locker.
                Args.Clear();
                if (_owner != null)
                {
                    _owner._locker = null;
                    _owner = null;
                }
            }
        }
    }
}
