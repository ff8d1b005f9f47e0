/*
 * Reads an UploadInfo after moving older JSON into the current shape. When NewReportInfo is
 * absent, the value under ReportInfo is moved there and ReportInfo is set to an empty string. The
 * adjusted token is then deserialized with ReportInfoJsonConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.JsonConverters
{
    public class UploadInfoJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            //这里选择不重写，因为传进来的对象是ReportInfoSerializerObject类型，不符合需要的反序列化目标对象，所以不需要重写Write
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken jToken = JToken.ReadFrom(reader);
            // Example: {"ReportInfo": X} becomes {"ReportInfo": "", "NewReportInfo": X}, and a
            // token that already has NewReportInfo is passed on unchanged.
            if (jToken["NewReportInfo"] == null)
            {
                jToken["NewReportInfo"] = jToken["ReportInfo"];
                jToken["ReportInfo"] = "";
            }

            // Reference loops are skipped rather than raising errors during this inner
            // deserialization.
            var activeSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = new List<JsonConverter> { new ReportInfoJsonConverter() }
            };

            return JsonConvert.DeserializeObject<UploadInfo>(jToken.ToString(), activeSettings);

        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(UploadInfo).IsAssignableFrom(objectType);
        }
    }
}
