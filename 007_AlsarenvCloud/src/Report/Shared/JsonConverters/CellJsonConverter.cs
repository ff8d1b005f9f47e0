/*
 * Rebuilds an RTCell from JSON. ReadJson loads the whole token and checks that its ElementType
 * name is RTCell. It then fills the shared element fields through InitializeElement and reads the
 * background, borders and blocks, each with its own converter settings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class CellJsonConverter : AbstractElementConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Serializing through this converter throws, so it can only be used for reading.
            throw new System.NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken jToken = JToken.ReadFrom(reader);
            // The token is consumed before the type check, so a value of any other element type is
            // skipped in the reader and returns null rather than an error.
            string type = jToken["ElementType"]["Name"].ToString();

            if (type == nameof(RTCell))
            {
                // The cell is built with a null parent, and this method does not set one.
                var cell = new RTCell(null);
                InitializeElement(cell, jToken);
                var convertColor = new JsonSerializerSettings
                {
                    Converters = new List<JsonConverter> { new RTColorJsonConverter() }
                };
                cell.Background = JsonConvert.DeserializeObject<RTColor>(jToken["Background"].ToString(), convertColor);
                var borderColor = new JsonSerializerSettings
                {
                    Converters = new List<JsonConverter> { new StringEnumConverter(), new RTColorJsonConverter() }
                };
                // In borders, enum values are read with StringEnumConverter and colors with
                // RTColorJsonConverter.
                cell.Borders = JsonConvert.DeserializeObject<Borders>(jToken["Borders"].ToString(), borderColor);
                JsonSerializerSettings convert = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Converters = new List<JsonConverter> { new BlockJsonConverter() }
                };
                var blocks = JsonConvert.DeserializeObject<List<IBlockElement>>(jToken["Blocks"].ToString(), convert);
                // Blocks must be a JSON array. Each block's Parent is set to the new cell before
                // AddBlock, so every block points back to the cell that holds it.
                foreach (var item in blocks)
                {
                    item.Parent = cell;
                    cell.AddBlock(item);
                }
                return cell;
            }
            else
            {
                return null;
            }
        }

        public override bool CanConvert(System.Type objectType)
        {
            // Claims every type assignable to ICell, but ReadJson only ever builds RTCell
            // instances.
            return typeof(ICell).IsAssignableFrom(objectType);
        }
    }
}
