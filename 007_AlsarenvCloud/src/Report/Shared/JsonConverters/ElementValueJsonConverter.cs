/*
 * Reads an IElementValue from JSON by parsing its ValueType field and deserializing the token into
 * the matching value class. Scalar kinds are read whole with default settings. List kinds read
 * only the Value array, with this same converter registered so nested items go through the same
 * switch, then wrap the items in the matching list class. Writing is switched off, so Json.NET
 * serializes these values by its normal rules.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Report.Shared.Models;
using ValueType = Alsaren.vCloud.Report.Shared.Models.ValueType;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class ElementValueJsonConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false, Json.NET does not call WriteJson and uses its default serialization
        /// instead.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var jsonElement = JToken.ReadFrom(reader);
            // An explicit JSON null returns null before any property is read.
            if (jsonElement.Type == JTokenType.Null)
                return null;
            var json = jsonElement.ToString();
            // Enum.TryParse accepts the ValueType text as an enum name or number and matches case
            // exactly; text that does not parse falls through to return null.
            if (Enum.TryParse(jsonElement?["ValueType"].ToString(), out ValueType valueType))
            {
                switch (valueType)
                {
                    // Scalar kinds deserialize the whole token into the concrete class with
                    // default settings.
                    case ValueType.String:
                        return JsonConvert.DeserializeObject<TextElementValue>(json);
                    case ValueType.Integer:
                        return JsonConvert.DeserializeObject<IntegerElementValue>(json);
                    case ValueType.Float:
                        return JsonConvert.DeserializeObject<FloatElementValue>(json);
                    case ValueType.Datetime:
                        return JsonConvert.DeserializeObject<DateTimeElementValue>(json);
                    case ValueType.BufferImage:
                        return JsonConvert.DeserializeObject<BufferImageValue>(json);
                    case ValueType.FileImage:
                        return JsonConvert.DeserializeObject<FileImageValue>(json);
                    case ValueType.StringList:

                        // This converter is registered again so nested items are built through the
                        // same ValueType switch.
                        var stringListSettings = new JsonSerializerSettings
                        {
                            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                            Converters = new System.Collections.Generic.List<JsonConverter>
                            {
                                new Newtonsoft.Json.Converters.StringEnumConverter(),
                                new ElementValueJsonConverter()
                            }
                        };

                        var elements =
                            JsonConvert.DeserializeObject<System.Collections.Generic.List<TextElementValue>>(
                                jsonElement?["Value"].ToString(), stringListSettings);
                        // E.g. {"ValueType":"StringList","Value":[{…},{…}]} becomes a
                        // StringListElementValue over two TextElementValue items.
                        return new StringListElementValue(elements);
                    case ValueType.ImageList:
                        var imageListSettings = new JsonSerializerSettings
                        {
                            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                            Converters = new System.Collections.Generic.List<JsonConverter>
                            {
                                new Newtonsoft.Json.Converters.StringEnumConverter(),
                                new ElementValueJsonConverter()
                            }
                        };

                        // The items are declared as IImageElementValue, an interface, so their
                        // concrete classes have to come from a converter during this call.
                        var images =
                            JsonConvert.DeserializeObject<System.Collections.Generic.IEnumerable<IImageElementValue>>(
                                jsonElement?["Value"].ToString(), imageListSettings);
                        return new ImageListElementValue(images);

                    case ValueType.CommentString:
                        // A single comment is read directly like the other scalar kinds.
                        return JsonConvert.DeserializeObject<CommentTextElementValue>(json);

                    case ValueType.CommentStringList:
                        var commentListSettings = new JsonSerializerSettings
                        {
                            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                            Converters = new System.Collections.Generic.List<JsonConverter>
                            {
                                new Newtonsoft.Json.Converters.StringEnumConverter(),
                                new ElementValueJsonConverter()
                            }
                        };
                        // Comment lists follow the string-list pattern and wrap their items in
                        // ReportCommentsElementValue.
                        var comments = JsonConvert.DeserializeObject<
                                System.Collections.Generic.List<CommentTextElementValue>>
                            (jsonElement?["Value"].ToString(), commentListSettings);
                        return new ReportCommentsElementValue(comments);
                }
            }

            // A ValueType that fails to parse or has no case above yields null.
            return null;
        }

        public override bool CanConvert(Type objectType)
        {
            // Claims IElementValue and every type implementing it.
            return typeof(IElementValue).IsAssignableFrom(objectType);
        }
    }
}
