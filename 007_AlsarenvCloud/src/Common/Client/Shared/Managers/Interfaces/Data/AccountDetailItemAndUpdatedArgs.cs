/*
 * Wraps account detail values as untyped pairs keyed by AccountItemType and delivers a batch of
 * them in an event argument; readers get each typed value back with GetValue<T>.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class AccountDetailUpdatedArgs : EventArgs
    {
        public IEnumerable<AccountDetailItem> Items { get; }

        public AccountDetailUpdatedArgs(IEnumerable<AccountDetailItem> items)
        {
            Items = items;
        }
    }
    public class AccountDetailItem
    {
        private readonly object _value;

        public AccountDetailItem(AccountItemType accountItemType, object value)
        {
            _value = value;
            AccountItemType = accountItemType;
        }

        public AccountItemType AccountItemType { get; }

        public T GetValue<T>()
        {
            // Returns the stored object only when it already is a T, so a boxed int fits
            // GetValue<int> but not GetValue<long>; a mismatch or a null value gives default(T).
            if (_value is T) { return (T)_value; }
            return default(T);
        }
    }
}
