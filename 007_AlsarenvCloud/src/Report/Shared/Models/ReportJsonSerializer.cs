/*
 * Converts ReportInfo objects to and from JSON text and files. Writing uses string enums and
 * several custom converters for cell and element-value dictionaries. Reading relies on
 * ReportJsonConverter alone. Both directions skip reference loops, and both read methods log any
 * failure and return null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.JsonConverters;

namespace Alsaren.vCloud.Report.Shared.Models
{
    public class ReportJsonSerializer
    {
        /// <summary>
        /// needLine picks indented output, while false gives single-line JSON. The settings and
        /// converter instances are built anew on each call.
        /// </summary>
        public static string Serialize(ReportInfo reportInfo, bool needLine = true)
        {
            // Reference loops are skipped rather than raising an error, so a back-reference in the
            // model is left out of the output.
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = new List<JsonConverter>
                {
                    new StringEnumConverter(),
                    new ReadOnlyCellDictionaryJsonConverter(),
                    new ElementValueDictionaryJsonConverter(),
                    new ElementValueJsonConverter(),
                    new DictionaryJsonConverter<MeasureTag, TextElementValue>(),
                    new DictionaryJsonConverter<ElementTag, Dictionary<MeasureTag, TextElementValue>>(),
                }
            };

            return JsonConvert.SerializeObject(reportInfo, needLine ? Formatting.Indented : Formatting.None, settings);
        }

        public static void Serialize(string filePath, ReportInfo reportInfo)
        {
            // GetBytes returns only the encoded characters, so the saved file has no byte order
            // mark. This overload always writes indented JSON.
            var encoding = new System.Text.UTF8Encoding();
            var bytes = encoding.GetBytes(Serialize(reportInfo));
            FileHelper.SaveFile(filePath, bytes);
        }

        public static ReportInfo Deserialize(string jsonStr)
        {
            try
            {
                // The reading converter list is separate from the writing list above, so changing
                // one does not affect the other.
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Converters = new List<JsonConverter>()
                    {
                        new ReportJsonConverter(),
                    }
                };

                return JsonConvert.DeserializeObject<ReportInfo>(jsonStr, settings);
            }
            catch (Exception e)
            {
                // Any parse or converter error ends here as a logged null result, so callers must
                // check for null.
                Logger.WriteLineError(string.Format("Deserialize report info error {0}", e));
                return null;
            }
        }

        public static ReportInfo DeSerialize(string filePath)
        {
            try
            {
                // Errors from reading the file, such as a missing path, are caught here. Parse
                // errors are already caught inside Deserialize, so both cases end in null.
                string jsonStr = File.ReadAllText(filePath);

                return Deserialize(jsonStr);
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Deserialize report info error {0}", e));
                return null;
            }
        }
    }
}
