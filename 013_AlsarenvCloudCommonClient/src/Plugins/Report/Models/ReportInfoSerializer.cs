/*
 * Entry points for saving and loading a ReportInfo. Saving is handed to ReportJsonSerializer. Both
 * loaders run the JSON through ReportInfoJsonConverter, so either stored shape is accepted, and
 * any failure is logged and returned as null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.Report.JsonConverters;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.JsonConverters;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.Models
{
    public class ReportInfoSerializer
    {
        /// <summary>
        /// filePath is passed through unchanged, including null.
        /// </summary>
        public static void Serialize(string? filePath, ReportInfo reportInfo)
        {
            ReportJsonSerializer.Serialize(filePath, reportInfo);
        }

        /// <summary>
        /// Any exception is logged at info level and turned into null, whether it comes from a
        /// missing or unreadable file, malformed JSON or a field the converter needs. Callers must
        /// check for null.
        /// </summary>
        public static ReportInfo? DeSerialize(string filePath)
        {
            try
            {
                var jsonSettings = new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Converters = new List<JsonConverter>() { new ReportInfoJsonConverter() }
                };
                return JsonConvert.DeserializeObject<ReportInfo>(File.ReadAllText(filePath), jsonSettings);
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Deserialize report info error {ex}");
                return null;
            }
        }

        /// <summary>
        /// Same as DeSerialize but takes the JSON text directly; failures also give null.
        /// </summary>
        public static ReportInfo? DeSerializeByJsonString(string jsonString)
        {
            try
            {
                var jsonSettings = new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Converters = new List<JsonConverter>() { new ReportInfoJsonConverter() }
                };
                return JsonConvert.DeserializeObject<ReportInfo>(jsonString, jsonSettings);
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"DeSerializeByJsonString report info error {ex}");
                return null;
            }
        }
    }
}
