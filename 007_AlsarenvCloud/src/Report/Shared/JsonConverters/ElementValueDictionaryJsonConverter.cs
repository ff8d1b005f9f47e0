/*
 * Stores a Dictionary of ElementTag to IElementValue as one JSON array that alternates key and
 * value, which keeps each ElementTag key as a full object. Writing emits [key1, value1, key2,
 * value2, …]. Reading walks the array two entries at a time. Each key is read with default
 * settings, and each value goes through ElementValueJsonConverter so its concrete class comes from
 * its ValueType.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    [Obsolete]
    public class ElementValueDictionaryJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is Dictionary<ElementTag, IElementValue> dictionary)
            {
                writer.WriteStartArray();
                foreach (var keyValuePair in dictionary)
                {
                    serializer.Serialize(writer, keyValuePair.Key);
                    serializer.Serialize(writer, keyValuePair.Value);
                }

                writer.WriteEndArray();
            }
            else
            {
                // Anything that is not such a dictionary is written as an empty object {}.
                writer.WriteStartObject();
                writer.WriteEndObject();
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var elementValues = new Dictionary<ElementTag, IElementValue>();

            // Only an array is read; any other token gives an empty dictionary.
            if (reader.TokenType == JsonToken.StartArray)
            {
                var jArray = JArray.Load(reader);

                // Fewer than two entries also give an empty dictionary, e.g. [] or a lone key.
                if (jArray != null && jArray.Count >= 2)
                {
                    // Entry i is the key and i + 1 its value; for [tagA, valA, tagB, valB] the
                    // loop runs with i = 0 and i = 2.
                    for (int i = 0; i < jArray.Count; i += 2)
                    {
                        string keyJson = jArray[i].ToString();
                        string valueJson = jArray[i + 1].ToString();

                        // Keys use default settings, unlike the element converters, which register
                        // ElementTagJsonConverter.
                        var elementTag = JsonConvert.DeserializeObject<ElementTag>(keyJson);
                        var converter = new JsonSerializerSettings
                        {
                            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                            Converters = new List<JsonConverter>
                            {
                                new Newtonsoft.Json.Converters.StringEnumConverter(),
                                new ElementValueJsonConverter(),
                            }
                        };
                        var elementValue = JsonConvert.DeserializeObject<IElementValue>(valueJson, converter);

                        // On a repeated key the first value is kept and later ones are dropped.
                        if (!elementValues.ContainsKey(elementTag))
                            elementValues.Add(elementTag, elementValue);
                    }
                }
            }

            return elementValues;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(Dictionary<ElementTag, IElementValue>).IsAssignableFrom(objectType);
        }
    }
}
