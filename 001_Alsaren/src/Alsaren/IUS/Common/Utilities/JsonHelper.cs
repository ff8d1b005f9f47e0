/*
 * Converts between objects and JSON text with DataContractJsonSerializer, using UTF-8 throughout.
 * Deserialising from a string lets serializer exceptions reach the caller, while the file variant
 * catches everything, logs it and returns default(T). Serialising formats the output with
 * JsonFormatter unless told otherwise.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// Json助手类
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// 反序列化Json
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonResult"></param>
        /// <returns></returns>
        public static T DeserializerJsonResult<T>(string jsonResult)
        {
            // Null or empty text returns default(T), null for reference types, without touching
            // the serializer.
            if (!string.IsNullOrEmpty(jsonResult))
            {
                using (var buffer = new MemoryStream(Encoding.UTF8.GetBytes(jsonResult)))
                {
                    Type tgtType = typeof(T);

                    var deserializer = new DataContractJsonSerializer(tgtType);

                    Logger.WriteLineDebug(tgtType.Name + "  new DataContractJsonSerializer(type)");

                    // Only ReadObject is timed; the elapsed milliseconds go to the debug log with
                    // the type name.
                    var sw = new Stopwatch();
                    sw.Start();
                    var result = deserializer.ReadObject(buffer);
                    sw.Stop();
                    Logger.WriteLineDebug($"{tgtType.Name}  serializer.ReadObject(ms)- {sw.ElapsedMilliseconds}");
                    return (T)result;
                }
            }

            return default(T);
        }

        /// <summary>
        /// 模型转化成Json格式字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance"></param>
        /// <param name="useJsonFormatter"></param>
        /// <returns></returns>
        public static string SerializerToJsonString<T>(T instance, bool useJsonFormatter = true)
        {
            // The runtime type of instance is serialized, not T, so members of a derived type are
            // written; instance must not be null.
            var jsonSerializer = new DataContractJsonSerializer(instance.GetType());
            using (var stream = new MemoryStream())
            {
                jsonSerializer.WriteObject(stream, instance);
                string jsonString = Encoding.UTF8.GetString(stream.ToArray());

                return useJsonFormatter ? JsonFormatter.FormatJson(jsonString) : jsonString;
            }
        }

        /// <summary>
        /// 从Json文件里获取模型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonFilePath">Json文件路径</param>
        /// <returns></returns>
        public static T GetModelFromJsonFile<T>(string jsonFilePath)
        {
            try
            {
                // FileShare.Read lets other readers keep the file open while it is read.
                using (var fileStream = new FileStream(jsonFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var streamReader = new StreamReader(fileStream))
                    {
                        return DeserializerJsonResult<T>(streamReader.ReadToEnd());
                    }
                }
            }
            catch (Exception e)
            {
                // A missing file, a read error and invalid JSON all end here, so the caller cannot
                // tell them from an empty file, which also yields default(T).
                Logger.WriteLineError(string.Format("GetModelFromJsonFile, error:{0}", e));
                return default(T);
            }
        }
    }
}
