using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// The named values a QR code carries, written as JSON; values added with AddEncryptItem are
    /// stored encoded and read back with GetDecodeValue. A missing name reads as empty.
    /// </summary>
    public class QrCodeParameter
    {
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();

        public void AddItem(string name, string value)
        {
            _items[name] = value;
        }

        public void AddEncryptItem(string name, string value)
        {
            _items[name] = EncryptHelper.Encode(value);
        }

        public string GetValue(string name)
        {
            return _items.TryGetValue(name, out var value) ? value : string.Empty;
        }

        public string GetDecodeValue(string name)
        {
            var value = GetValue(name);
            return string.IsNullOrEmpty(value) ? string.Empty : EncryptHelper.Decode(value);
        }

        public string SerializeToString()
        {
            return JsonConvert.SerializeObject(_items);
        }

        /// <summary>
        /// Content that is not such a JSON object gives an empty parameter.
        /// </summary>
        public static QrCodeParameter Deserialize(string content)
        {
            var parameter = new QrCodeParameter();
            try
            {
                var items = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        parameter._items[item.Key] = item.Value;
                    }
                }
            }
            catch (JsonException)
            {
            }

            return parameter;
        }
    }
}
