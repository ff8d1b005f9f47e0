using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// Unpacks the carotid AI measurement image tokens, which the server sends packed in one JSON field.
    /// </summary>
    public static class CarotidAIImageTokenParser
    {
        public static List<CarotidAIImage> Deparse(string packedTokens)
        {
            if (string.IsNullOrWhiteSpace(packedTokens))
            {
                return new List<CarotidAIImage>();
            }
            return JsonConvert.DeserializeObject<List<CarotidAIImage>>(packedTokens) ?? new List<CarotidAIImage>();
        }
    }
}
