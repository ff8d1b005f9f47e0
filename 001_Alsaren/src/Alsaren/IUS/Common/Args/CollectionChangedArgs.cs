/*
 * Event arguments listing the items removed from and added to a collection. A null list becomes an
 * empty list, so handlers can enumerate both without null checks.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Args
{
    public class CollectionChangedArgs<T> : EventArgs
    {
        public IEnumerable<T> RemovedItems { get; }
        public IEnumerable<T> AddedItems { get; }

        public CollectionChangedArgs(IEnumerable<T> removed, IEnumerable<T> added)
        {
            RemovedItems = removed ?? new List<T>();
            AddedItems = added ?? new List<T>();
        }
    }
}
