/*
 * Saves ConsultationReportUploadInfo and UploadInfo objects as indented UTF-8 JSON files and reads
 * them back. The two Serialize overloads build identical converter lists, turn the object into
 * text and pass the bytes to FileHelper.SaveFile. Each read method uses one type-specific
 * converter, UploadInfoJsonConverter or ConsultationReportUploadInfoJsonConverter, instead of the
 * six used for writing. What the writers produce must therefore stay readable by those converters.
 * Writers let exceptions propagate, while readers log them at info level and return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.JsonConverters;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.JsonConverters;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Models
{
    public class UploadInfoSerializer
    {
        public static void Serialize(string filePath, ConsultationReportUploadInfo uploadInfo)
        {
            // Newtonsoft uses the first converter in this list whose CanConvert accepts a type, so
            // the order matters when more than one could match. StringEnumConverter writes enum
            // values as their names. The two DictionaryJsonConverter closures cover the nested map
            // of ElementTag to a dictionary of MeasureTag to TextElementValue.
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                Converters = new List<JsonConverter>
                {
                    new StringEnumConverter(),
                    new ReadOnlyCellDictionaryJsonConverter(),
                    new ElementValueDictionaryJsonConverter(),
                    new ElementValueJsonConverter(),
                    new DictionaryJsonConverter<MeasureTag, TextElementValue>(),
                    new DictionaryJsonConverter<ElementTag, Dictionary<MeasureTag, TextElementValue>>()
                },
            };

            var jsonString = JsonConvert.SerializeObject(uploadInfo, Formatting.Indented, settings);
            // GetBytes returns only the encoded text, with no byte-order mark in front of it.
            var bytes = new UTF8Encoding().GetBytes(jsonString);

            FileHelper.SaveFile(filePath, bytes);
        }

        public static void Serialize(string filePath, UploadInfo uploadInfo)
        {
            // This converter list is a separate copy of the one in the
            // ConsultationReportUploadInfo overload, so a change to one list does not reach the
            // other.
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                Converters = new List<JsonConverter>
                {
                    new StringEnumConverter(),
                    new ReadOnlyCellDictionaryJsonConverter(),
                    new ElementValueDictionaryJsonConverter(),
                    new ElementValueJsonConverter(),
                    new DictionaryJsonConverter<MeasureTag, TextElementValue>(),
                    new DictionaryJsonConverter<ElementTag, Dictionary<MeasureTag, TextElementValue>>()
                },
            };

            var jsonString = JsonConvert.SerializeObject(uploadInfo, Formatting.Indented, settings);
            var bytes = new UTF8Encoding().GetBytes(jsonString);

            FileHelper.SaveFile(filePath, bytes);
        }

        public static UploadInfo DeSerialize(string filePath)
        {
            try
            {
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                    Converters = new List<JsonConverter> { new UploadInfoJsonConverter() },
                };
                // Any failure, including a missing file or malformed JSON, is logged below and
                // turned into a null result.
                return JsonConvert.DeserializeObject<UploadInfo>(File.ReadAllText(filePath), settings);
            }
            catch (Exception exception)
            {
                Logger.WriteLineInfo($"Deserialize report info error {exception}");
                return null;
            }
        }

        public static ConsultationReportUploadInfo DeSerializeConsultationUploadInfo(string filePath)
        {
            try
            {
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                    Converters = new List<JsonConverter> { new ConsultationReportUploadInfoJsonConverter() },
                };
                // Works like DeSerialize but targets ConsultationReportUploadInfo. The logged text
                // is the same in both, so only the exception detail tells the two apart.
                return JsonConvert.DeserializeObject<ConsultationReportUploadInfo>(File.ReadAllText(filePath), settings);
            }
            catch (Exception exception)
            {
                Logger.WriteLineInfo($"Deserialize report info error {exception}");
                return null;
            }
        }
    }
}
