/*
 * Reads and writes polymorphic report sections with Json.NET. On write, the section is stored as a
 * JSON string. On read, the token is first parsed as a base ReportSection to learn its
 * SectionType, then parsed again as the matching subclass. Unknown types stay as the base class.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;

    public class ReportSectionJsonConverter : JsonConverter<ReportSection>
    {
        public override void WriteJson(JsonWriter writer, ReportSection value, JsonSerializer serializer)
        {
            // Writes the indented JSON text as a string value, not as a nested object, so the
            // section appears escaped inside the outer document.
            writer.WriteValue(JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        public override ReportSection ReadJson(JsonReader reader, Type objectType, ReportSection existingValue, bool hasExistingValue,
            JsonSerializer serializer)
        {
            JToken token = JToken.ReadFrom(reader);
            // A string token gives back its raw JSON text and an object token gives its JSON form,
            // so both layouts reach the same deserialization below.
            string item = token.ToString();
            ReportSection section = JsonConvert.DeserializeObject<ReportSection>(item);
            // For example, a section whose SectionType is PatientInfo is deserialized a second
            // time as PatientInfoSection, so its extra fields are kept.
            switch (section.SectionType)
            {
                case ReportSectionType.ReportTitle:
                    return JsonConvert.DeserializeObject<ReportTitleSection>(item);
                case ReportSectionType.PatientInfo:
                    return JsonConvert.DeserializeObject<PatientInfoSection>(item);
                case ReportSectionType.DigitalSignature:
                    return JsonConvert.DeserializeObject<DigitalSignatureSection>(item);
                default:
                    return JsonConvert.DeserializeObject<ReportSection>(item);
            }
        }
    }
}
