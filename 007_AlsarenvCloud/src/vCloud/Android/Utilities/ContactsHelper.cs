/*
 * Collects contacts that have mobile numbers from both the phone's contacts provider and the SIM
 * card's ADN table, on a worker thread. Each source is queried with its own column names. Numbers
 * are stripped of dashes and spaces, checked with TextValidator.IsMobile, and added only if an
 * equal ContactInfo is not already in the shared list.
 */
using Android.Database;
using Android.Net;
using Android.Provider;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Mobile.Utilities;

namespace vCloud.Android.Utilities
{
    class ContactsHelper : IContactsHelper
    {
        public ContactsHelper()
        {
            _contactList = new List<ContactInfo>();
            // The id, name and number columns are read from both the phone and the SIM source.
            _phonesProjection = new[] { "_id", "display_name", "data1" };
            _simProjection = new[] { "_id", "name", "number" };
        }

        private readonly string[] _phonesProjection;
        private readonly string[] _simProjection;
        /// <summary>
        /// Shared by every GetContacts call and cleared at the start of each one. Because Distinct
        /// is deferred, the returned sequence reads this list at the time it is enumerated.
        /// </summary>
        private readonly IList<ContactInfo> _contactList;

        public Task<IEnumerable<ContactInfo>> GetContacts() {
            return Task.Run(() => {
                // The phone provider is read before the SIM table, so when entries compare equal
                // the phone entry is kept. Both Contains and Distinct use ContactInfo's own
                // equality.
                _contactList.Clear();
                GetPhoneContacts(ContactsContract.CommonDataKinds.Phone.ContentUri);
                GetPhoneContacts(Uri.Parse("content://icc/adn"));
                return _contactList.Distinct();
            });
        }

        /// <summary>
        /// 读取手机上联系人（手机系统，sim卡）
        /// </summary>
        private void GetPhoneContacts(Uri uri)
        {
            // Only Java exceptions are caught and logged; a .NET exception faults the returned
            // task. The cursor is closed in finally either way.
            ICursor phonesCusor = null;
            try
            {
                // The SIM URI has authority "icc" and uses name and number columns. Both
                // projections list id, name and number in that order, so indexes 0 to 2 read the
                // same fields from either source.
                var projection = uri.Authority == "icc" ? _simProjection : _phonesProjection;
                phonesCusor = Xamarin.Forms.Forms.Context.ApplicationContext.ContentResolver.Query(uri, projection, null, null, null);
                if (phonesCusor != null) {
                    while (phonesCusor.MoveToNext()) {
                        //得到联系人ID
                        string contactId = phonesCusor.GetString(phonesCusor.GetColumnIndex(projection[0]));
                        //得到联系人名称
                        string contactName = phonesCusor.GetString(phonesCusor.GetColumnIndex(projection[1]));
                        //得到手机号码
                        string number = phonesCusor.GetString(phonesCusor.GetColumnIndex(projection[2]));
                        //当手机号码为空的或者为空字段 跳过当前循环
                        if (string.IsNullOrEmpty(number))
                            continue;

                        // For example, "12-34 56" becomes "123456" before the mobile check.
                        number = number.Replace("-", string.Empty).Replace(" ", string.Empty);
                        if (TextValidator.IsMobile(number)) {
                            var contact = new ContactInfo
                            {
                                ContactId = contactId,
                                ContactName = contactName,
                                PhoneList = new List<string> { number }
                            };
                            if (!_contactList.Contains(contact)) {
                                _contactList.Add(contact);
                            }
                        }
                    }
                }
            }
            catch (Java.Lang.Exception ex) {
                Logger.WriteLineError($"Load phone contacts error:{ex}");
            }
            finally
            {
                phonesCusor?.Close();
            }
        }
    }
}
