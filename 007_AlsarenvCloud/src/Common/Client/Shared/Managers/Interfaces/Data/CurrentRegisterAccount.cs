/*
 * Event argument carrying an account name and a password, both stored as given.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class CurrentRegisterAccount : EventArgs
    {
        public string AccountName { get; }
        public string Password { get; }

        public CurrentRegisterAccount(string accountName, string password)
        {
            AccountName = accountName;
            Password = password;
        }
    }
}
