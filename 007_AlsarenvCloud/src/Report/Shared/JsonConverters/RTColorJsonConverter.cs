/*
 * Reads colors from JSON into RTColor and treats an object with only R, G and B as fully opaque.
 * Writing throws, so this converter is for deserialization only.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class RTColorJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {

            JToken json = JToken.ReadFrom(reader);
            //some cases only have rgb, without a
            if (json["A"] == null)
            {
                byte r = json["R"].ToObject<byte>();
                byte g = json["G"].ToObject<byte>();
                byte b = json["B"].ToObject<byte>();
                // Alpha 255 is opaque, so {R:10,G:20,B:30} becomes A=255, R=10, G=20, B=30.
                return new RTColor(255, r, g, b);
            }
            // When A is present, the whole object is handed as text to Json.NET's default RTColor
            // deserialization.
            return JsonConvert.DeserializeObject<RTColor>(json.ToString());
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(RTColor).IsAssignableFrom(objectType);
        }
    }
}
