/*
 * Tags an untyped value with its AccountItemType so it can be read back typed.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class AccountDetailItem
    {
        public AccountItemType AccountItemType { get; }

        private readonly object _value;

        public AccountDetailItem(AccountItemType accountItemType, object value)
        {
            _value = value;
            AccountItemType = accountItemType;
        }

        /// <summary>
        /// Returns default(T) when the type doesn't match or the stored value is null; for example,
        /// a boxed int 5 read as long gives 0.
        /// </summary>
        public T GetValue<T>()
        {
            if (_value is T)
                return (T) _value;
            return default(T);
        }
    }
}
