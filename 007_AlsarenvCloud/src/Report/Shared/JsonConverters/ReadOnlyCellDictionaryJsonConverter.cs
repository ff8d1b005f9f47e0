/*
 * Stores the read-only table cell map keyed by CellPostion as one JSON array that alternates
 * position and cell, the same layout ElementValueDictionaryJsonConverter uses. Reading rebuilds a
 * Dictionary from that array. Each position is read with default settings, and each cell is read
 * as an RTCell with CellJsonConverter and ElementTagJsonConverter registered. BlockJsonConverter
 * then sets the owning table on every cell.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class ReadOnlyCellDictionaryJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is IReadOnlyDictionary<CellPostion, ICell> dictionary)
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
                // Values that are not such a dictionary are written as an empty object.
                writer.WriteStartObject();
                writer.WriteEndObject();
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Dictionary<CellPostion, ICell> cellMap = new Dictionary<CellPostion, ICell>();

            // Non-array tokens and arrays shorter than two entries give an empty map.
            if (reader.TokenType == JsonToken.StartArray)
            {
                var jArray = JArray.Load(reader);

                if (jArray != null && jArray.Count >= 2)
                {
                    // Even indexes hold positions and odd indexes the cells, e.g. [posA, cellA,
                    // posB, cellB] yields two entries.
                    for (int i = 0; i < jArray.Count; i += 2)
                    {
                        string keyJson = jArray[i].ToString();
                        string valueJson = jArray[i + 1].ToString();

                        var cellPostion = JsonConvert.DeserializeObject<CellPostion>(keyJson);
                        var converter = new JsonSerializerSettings
                        {
                            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                            Converters = new List<JsonConverter>
                            {
                                new Newtonsoft.Json.Converters.StringEnumConverter(),
                                new CellJsonConverter(),
                                new ElementTagJsonConverter()
                            }
                        };
                        // Every value is built as an RTCell, whatever ICell type the map declares.
                        RTCell rtCell = JsonConvert.DeserializeObject<RTCell>(valueJson, converter);

                        // A repeated position keeps the first cell.
                        if (!cellMap.ContainsKey(cellPostion))
                            cellMap.Add(cellPostion, rtCell);
                    }
                }
            }

            return cellMap;
        }

        public override bool CanConvert(Type objectType)
        {
            // Matches any type assignable to IReadOnlyDictionary<CellPostion, ICell>, which
            // includes Dictionary<CellPostion, ICell>.
            return typeof(IReadOnlyDictionary<CellPostion, ICell>).IsAssignableFrom(objectType);
        }
    }
}
