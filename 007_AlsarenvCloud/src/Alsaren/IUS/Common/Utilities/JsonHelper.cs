/*
 * Wraps DataContractJsonSerializer to turn JSON text or files into objects and objects into JSON
 * text. GetModelFromJsonFile reads the whole file and passes it to DeserializerJsonResult, which
 * logs the type name and timing at debug level. SerializerToJsonString can also run its output
 * through JsonFormatter to add indentation.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Utilities
{
    public class JsonHelper
    {
        public static T DeserializerJsonResult<T>(string jsonResult)
        {
            // Null or empty text returns default(T) without deserializing.
            if (!string.IsNullOrEmpty(jsonResult))
            {
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonResult)))
                {
                    var type = typeof(T);
                    var serializer = new DataContractJsonSerializer(type);
                    Logger.WriteLineDebug(type.Name + "  new DataContractJsonSerializer(type)");
                    var stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();
                    var obj = serializer.ReadObject(ms);
                    stopwatch.Stop();
                    Logger.WriteLineDebug(type.Name + "  serializer.ReadObject(ms)- " + stopwatch.ElapsedMilliseconds);
                    return (T) obj;
                }
            }

            return default(T);
        }

        [SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
        public static string SerializerToJsonString<T>(T instance, bool useJsonFormatter = true)
        {
            // Uses the runtime type instead of T, so a derived instance is written with its own
            // members; a null instance throws NullReferenceException.
            var type = instance.GetType();
            var serializer = new DataContractJsonSerializer(type);
            using (var memory = new MemoryStream())
            {
                serializer.WriteObject(memory, instance);
                // DataContractJsonSerializer writes UTF-8 by default, so the bytes are decoded the
                // same way.
                var json = Encoding.UTF8.GetString(memory.ToArray());
                return useJsonFormatter ? JsonFormatter.FormatJson(json) : json;
            }
        }

        public static T GetModelFromJsonFile<T>(string jsonFilePath)
        {
            try
            {
                // FileShare.Read lets other readers open the file at the same time.
                using (var fs = new FileStream(jsonFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var reader = new StreamReader(fs))
                    {
                        return DeserializerJsonResult<T>(reader.ReadToEnd());
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a missing file or malformed JSON, is logged and returns
                // default(T), which is null for reference types.
                Logger.WriteLineError($"GetModelFromJsonFile, error:{ex}");
                return default(T);
            }
        }
    }
}
