using System;
using System.IO;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    /// <summary>
    /// Newton json serializer and deserializer
    /// </summary>
    public class NewtonJsonHelper
    {
        /// <summary>
        /// Deserializer json string to instance
        /// </summary>
        /// <typeparam name="T">Class type</typeparam>
        /// <param name="jsonResult">json string value</param>
        /// <param name="typeNameHandling">types of json properties to be serialized/deserialized</param>
        /// <returns>T instance</returns>
        public static T DeserializerJsonResult<T>(string jsonResult, TypeNameHandling typeNameHandling = TypeNameHandling.None)
        {
            // Null or empty input returns default(T) instead of letting the parser throw.
            if (!string.IsNullOrEmpty(jsonResult))
            {
                // TypeNameHandling other than None lets the JSON choose which .NET type is
                // created, so callers pick it per call.
                JsonSerializerSettings settings = new JsonSerializerSettings
                {
                    TypeNameHandling = typeNameHandling
                };
                return JsonConvert.DeserializeObject<T>(jsonResult, settings);
            }
            return default(T);
        }

        /// <summary>
        /// Serializer to json string
        /// </summary>
        /// <typeparam name="T">Class type</typeparam>
        /// <param name="instance">json string value</param>
        /// <param name="useJsonFormatter">Whether to serialize the JSON prettier or tightly</param>
        /// <param name="typeNameHandling">types of json properties to be serialized/deserialized</param>
        /// <returns>Json string value.</returns>
        public static string SerializerToJsonString<T>(T instance, bool useJsonFormatter = true, TypeNameHandling typeNameHandling = TypeNameHandling.None)
        {
            Formatting value = Formatting.None;
            if (useJsonFormatter)
            {
                value = Formatting.Indented;
            }
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                Formatting = value,
                TypeNameHandling = typeNameHandling
            };
            return JsonConvert.SerializeObject(instance, settings);
        }

        /// <summary>
        /// Returns default(T) for a missing, unreadable or malformed file and logs the error
        /// instead of throwing.
        /// </summary>
        public static T GetModelFromJsonFile<T>(string jsonFilePath)
        {
            try
            {
                // FileShare.Read lets other readers open the file at the same time but blocks
                // writers while it is read.
                using (FileStream fileStream = new FileStream(jsonFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader streamReader = new StreamReader(fileStream))
                    {
                        return DeserializerJsonResult<T>(streamReader.ReadToEnd());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetModelFromJsonFile, error:{0}", ex));
                return default;
            }
        }
    }
}
