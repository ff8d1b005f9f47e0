/*
 * Event data listing the account fields that changed; the sequence is stored as given and is not
 * copied into a list.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class AccountDetailUpdatedArgs:EventArgs
    {
        public AccountDetailUpdatedArgs(IEnumerable<AccountDetailItem> items)
        {
            Items = items;
        }

        public IEnumerable<AccountDetailItem> Items { get; }
    }
}
