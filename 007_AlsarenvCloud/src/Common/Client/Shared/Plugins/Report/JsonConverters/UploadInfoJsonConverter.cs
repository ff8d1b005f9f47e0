/*
 * Reads an UploadInfo from JSON, and writing does nothing. Records that lack NewReportInfo are
 * normalized first. The record is then deserialized with ReportInfoJsonConverter, so either report
 * shape can be read.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.JsonConverters
{
    public class UploadInfoJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JToken.ReadFrom(reader);
            
            //since ReportRecord changed; should handle data in kvstore which NewReportInfo is not exists
            if (jObject["NewReportInfo"] == null)
            {
                // The record's ReportInfo moves under NewReportInfo, so that payload goes through
                // ReportInfoJsonConverter in the new slot, and ReportInfo is left as an empty
                // string.
                jObject["NewReportInfo"] = jObject["ReportInfo"];
                jObject["ReportInfo"] = string.Empty;
            }

            // Settings are built on each call and hold only ReportInfoJsonConverter.
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = new List<JsonConverter>
                {
                    new ReportInfoJsonConverter()
                }
            };

            return JsonConvert.DeserializeObject<UploadInfo>(jObject.ToString(), settings);
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(UploadInfo).IsAssignableFrom(objectType);
        }
    }
}
