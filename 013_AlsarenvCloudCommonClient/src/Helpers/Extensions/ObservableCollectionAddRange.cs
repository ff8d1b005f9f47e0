/*
 * Adds each item of a sequence to an ObservableCollection through Add, so every item raises its
 * own change notification.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;

namespace Alsaren.vCloud.Common.Client.Helpers.Extensions
{
    public static class ObservableCollectionAddRange
    {
        public static void AddRange<T>(this ObservableCollection<T> observableCollection, IEnumerable<T> listTobeAdded)
        {
            // Only the target collection is checked for null here.
            if (observableCollection == null)
            {
                throw new ArgumentNullException("observableCollection");
            }
            foreach (var item in listTobeAdded)
            {
                observableCollection.Add(item);
            }
        }
    }
}
