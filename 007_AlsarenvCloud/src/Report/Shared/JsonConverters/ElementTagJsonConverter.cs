/*
 * Reads ElementTag objects from JSON, accepting both a full object that has ElementTagType and a
 * shorter form without it; writing throws NotSupportedException.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class ElementTagJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonElement = JToken.ReadFrom(reader);
            // A null token or an empty object has no values and yields null.
            if (jsonElement.HasValues)
            {
                // Without ElementTagType the tag is rebuilt from Id, Name and IsDefault: the
                // report description and summary ids become DiagnosticEntry and all others
                // General, with an empty string as the last constructor argument.
                if (jsonElement["ElementTagType"] == null)
                {
                    var id = jsonElement["Id"].ToObject<string>();
                    var name = jsonElement["Name"].ToObject<string>();
                    var isDefault = jsonElement["IsDefault"].ToObject<bool>();
                    var elementTagType = ElementTagType.General;

                    if (id == ElementTag.ReportDescription.Id || id == ElementTag.ReportSummary.Id)
                    {
                        elementTagType = ElementTagType.DiagnosticEntry;
                    }
                    return new ElementTag(id, name, isDefault, elementTagType, "");
                }

                // Objects that already carry ElementTagType are handed to the default deserializer
                // unchanged.
                return JsonConvert.DeserializeObject<ElementTag>(jsonElement.ToString());
            }

            return null;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(ElementTag).IsAssignableFrom(objectType);
        }
    }
}
