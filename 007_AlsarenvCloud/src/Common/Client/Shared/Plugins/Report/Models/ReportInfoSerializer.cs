/*
 * Reads and writes ReportInfo as JSON. Writing is handed to ReportJsonSerializer. The two read
 * methods build the same Newtonsoft settings with ReportInfoJsonConverter and differ only in
 * whether the JSON comes from a file or a string. Both read methods catch every exception, log it
 * at info level and return null, so callers must treat null as a failed read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.JsonConverters;
using Alsaren.vCloud.Common.Client.Shared.Services;
using Alsaren.vCloud.Report.Shared.JsonConverters;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Models
{
    public class ReportInfoSerializer
    {
        public static void Serialize(string filePath, ReportInfo reportInfo)
        {
            // Unlike the read methods, nothing here catches exceptions, so a failure raised by
            // ReportJsonSerializer reaches the caller.
            ReportJsonSerializer.Serialize(filePath, reportInfo);
        }

        public static ReportInfo DeSerialize(string filePath)
        {
            try
            {
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                    Converters = new List<JsonConverter>{ new ReportInfoJsonConverter()},
                };
                // A missing file or null path makes File.ReadAllText throw, and the catch below
                // turns that into a null result, as it does for malformed JSON.
                return JsonConvert.DeserializeObject<ReportInfo>(File.ReadAllText(filePath), settings);
            }
            catch (Exception exception)
            {
                Logger.WriteLineInfo($"Deserialize report info error {exception}");
                return null;
            }
        }

        public static ReportInfo DeSerializeByJsonString(string jsonString)
        {
            try
            {
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                    Converters = new List<JsonConverter> { new ReportInfoJsonConverter() },
                };
                // A null jsonString makes DeserializeObject throw an ArgumentNullException, which
                // is caught below and returned as null like any other failure.
                return JsonConvert.DeserializeObject<ReportInfo>(jsonString, settings);
            }
            catch (Exception exception)
            {
                Logger.WriteLineInfo($"DeSerializeByJsonString report info error {exception}");
                return null;
            }
        }
    }
}
