/*
 * Reads a whole ReportInfo by loading the token and deserializing it again with the converters its
 * nested parts need. These cover enums as strings, the template document, element values and their
 * tag-keyed dictionaries, and the measure-tag text dictionaries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class ReportJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonElement = JToken.ReadFrom(reader);
            // ReportJsonConverter is not in this list; with it, the inner call for ReportInfo
            // would come back to this ReadJson.
            var converters = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = new List<JsonConverter>
                {
                    new Newtonsoft.Json.Converters.StringEnumConverter(),
                    new ReportTemplateDocumentJsonConverter(),
                    new ElementValueDictionaryJsonConverter(),
                    new ElementValueJsonConverter(),
                    new DictionaryJsonConverter<MeasureTag, TextElementValue>(),
                    new DictionaryJsonConverter<ElementTag, Dictionary<MeasureTag, TextElementValue>>(),
                }
            };

            return JsonConvert.DeserializeObject<ReportInfo>(jsonElement.ToString(), converters);
        }

        public override bool CanConvert(Type objectType)
        {
            // Claims ReportInfo and any type derived from it.
            return typeof(ReportInfo).IsAssignableFrom(objectType);
        }
    }
}
