/*
 * Turns a block-level report element from JSON into its concrete model by reading the Name inside
 * its ElementType object and branching on it. Paragraphs and tables are assembled step by step.
 * Their child content goes through ElementJsonConverter or ReadOnlyCellDictionaryJsonConverter,
 * and each child's Parent is pointed back at the new block. Image lists and atlas elements are
 * read whole, with ElementTagJsonConverter handling their tags.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class BlockJsonConverter : AbstractElementConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // The whole element is loaded into a JToken first so the reader moves past it and its
            // properties can be read in any order; branches that deserialize it whole rebuild a
            // JSON string from this token.
            var jsonElement = JToken.ReadFrom(reader);
            // The type key is the Name inside ElementType, e.g.
            // {"ElementType":{"Name":"Paragraph"}} selects the Paragraph branch; with no
            // ElementType at all the chain yields null and the default case is taken.
            var elementTypeName = jsonElement?["ElementType"]?["Name"].ToString();
            // Settings for the branches that deserialize the whole token, so ElementTag values
            // inside them are read by ElementTagJsonConverter.
            var converter = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter>
                {
                    new ElementTagJsonConverter()
                }
            };

            switch (elementTypeName)
            {
                case nameof(Paragraph):
                {
                    // The constructor gets null; fields shared by all elements are then copied
                    // from the token by the base class's InitializeElement.
                    Paragraph paragraph = new Paragraph(null);
                    InitializeElement(paragraph, jsonElement);

                    // LineSpace is only overwritten when the token text parses as a float;
                    // otherwise the value already on the paragraph stays.
                    if (float.TryParse(jsonElement?["LineSpace"].ToString(), out var lineSpace))
                    {
                        paragraph.LineSpace = lineSpace;
                    }

                    // Children are read through ElementJsonConverter, which picks each concrete
                    // type from the child's own ElementType.Name and returns null for names it
                    // does not know.
                    var elements = JsonConvert.DeserializeObject<List<IElement>>(jsonElement?["Elements"].ToString(),
                        new JsonSerializerSettings() {ReferenceLoopHandling = ReferenceLoopHandling.Ignore, Converters= new List<JsonConverter>
                        {
                            new Newtonsoft.Json.Converters.StringEnumConverter(),
                            new ElementJsonConverter(),
                        }});

                    // Only inline elements are kept: null entries and anything not implementing
                    // IInLineElemnt are skipped, and each kept child gets this paragraph as Parent
                    // before it is added in list order.
                    foreach (var element in elements)
                    {
                        if (element is IInLineElemnt inLineElemnt)
                        {
                            inLineElemnt.Parent = paragraph;
                            paragraph.AddElement(inLineElemnt);
                        }
                    }

                    return paragraph;
                }
                case nameof(RTTable):
                {
                    var rtTable = new RTTable(null);
                    InitializeElement(rtTable, jsonElement);
                    // Column and row definitions use default settings and are set on the table
                    // before the cells are attached.
                    var columnDefinitions = JsonConvert.DeserializeObject<List<RTColumnDefinition>>(jsonElement?["ColumnDefinitions"].ToString());
                    var rowDefinitions = JsonConvert.DeserializeObject<List<RTRowDefinition>>(jsonElement?["RowDefinitions"].ToString());
                    rtTable.SetColumnDefinitions(columnDefinitions);
                    rtTable.SetRowDefinitions(rowDefinitions);

                    var cellsConverter = new JsonSerializerSettings
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                        Converters = new List<JsonConverter>
                        {
                            new ReadOnlyCellDictionaryJsonConverter()
                        }
                    };
                    // Cells arrive as a flat array of alternating position and cell objects, which
                    // ReadOnlyCellDictionaryJsonConverter turns into a dictionary keyed by
                    // CellPostion.
                    var cells =
                        JsonConvert.DeserializeObject<IReadOnlyDictionary<CellPostion, ICell>>(jsonElement?["Cells"].ToString(), cellsConverter);
                    // Each cell is linked back to this table before the dictionary is assigned to
                    // it.
                    foreach (var keyValuePair in cells)
                    {
                        keyValuePair.Value.Parent = rtTable;
                    }

                    // JToken.ToString prints a JSON boolean as "True" or "False", which the JSON
                    // parser rejects, so it is lower-cased; a missing property becomes an empty
                    // string, which deserializes to null and keeps the current value, e.g. no
                    // AutoHide key leaves rtTable.AutoHide unchanged.
                    rtTable.AutoHide = JsonConvert.DeserializeObject<bool?>(jsonElement?[nameof(RTTable.AutoHide)]?.ToString().ToLower() ?? "") ?? rtTable.AutoHide;
                    rtTable.IsAverageColumnWidth = JsonConvert.DeserializeObject<bool?>(jsonElement?[nameof(RTTable.IsAverageColumnWidth)]?.ToString().ToLower() ?? "") ?? rtTable.IsAverageColumnWidth;
                    rtTable.AllowBreakAcrossPages = JsonConvert.DeserializeObject<bool?>(jsonElement?[nameof(RTTable.AllowBreakAcrossPages)]?.ToString().ToLower()?? "") ?? rtTable.AllowBreakAcrossPages;
                    rtTable.Cells = cells;

                    return rtTable;
                }
                // The literal name "ImageList" maps to the InputImageList class, so this key is
                // not a class name.
                case "ImageList":
                    return JsonConvert.DeserializeObject<InputImageList>(jsonElement.ToString(), converter);
                case nameof(AtlasElement):
                    return JsonConvert.DeserializeObject<AtlasElement>(jsonElement.ToString(), converter);
                default:
                    // Names not listed yield null rather than an exception.
                    return null;
            }

        }

        public override bool CanConvert(Type objectType)
        {
            // Claims every type that implements IBlockElement, including the interface itself.
            return typeof(IBlockElement).IsAssignableFrom(objectType);
        }
    }
}
