/*
 * Writes a Dictionary<TKey, TValue> as an array of key/value pairs and reads it back the same way,
 * so keys that are not strings keep their type across a round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class DictionaryJsonConverter<TKey, TValue> : JsonConverter
    {
        /// <summary>
        /// Matches only the exact dictionary type, not types derived from it.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(Dictionary<TKey, TValue>);


        /// <summary>
        /// A JSON null gives null, and a repeated key makes ToDictionary throw.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => serializer.Deserialize<KeyValuePair<TKey, TValue>[]>(reader)?.ToDictionary(x => x.Key, x => x.Value);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var items = ((Dictionary<TKey, TValue>)value).ToArray();
            serializer.Serialize(writer, items);
        }
    }
}
