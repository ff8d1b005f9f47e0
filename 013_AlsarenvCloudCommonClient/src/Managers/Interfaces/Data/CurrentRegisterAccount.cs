/*
 * Event data carrying a newly registered account name and password exactly as passed, with the
 * password held as a plain string.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class CurrentRegisterAccount : EventArgs
    {
        public string AccountName { get; }

        public string Password { get; }

        public CurrentRegisterAccount(string accountName,string password)
        {
            AccountName = accountName;
            Password = password;
        }
    }
}
