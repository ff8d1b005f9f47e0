/*
 * Reads JSON configuration text with Json.NET and turns it into sections of parameters. Each
 * property of the root object becomes a section, and the properties of that section's object
 * become its parameters. ParseToken sorts each property by the JSON kind of its value and recurses
 * into plain nested objects and into array elements. Objects holding "MaxValue" become int or long
 * ranges, objects holding "Source" become SourceValue, and other objects become nested parameter
 * lists. Arrays must hold only objects, and scalars become int, long, bool, string or double
 * values; any other shape raises ArgumentException.
 */
namespace Alsaren.IUS.Common.Setting.ConfigHelper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Alsaren.IUS.Common.Setting.ConfigModel.Serializable;
    using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
    using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;

    public class NewtonSoftJsonParse : IParameterParse
    {
        public IEnumerable<ISerializableParameterSection> Parse(string json)
        {
            JEnumerable<JToken> jTokens;
            // DateParseHandling.None keeps date-like text as a string token, which
            // ParseBasicParameter accepts. A Date token would fall through to its
            // ArgumentException.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                // The root must be an object: its children are cast to JProperty in
                // ParseTokenSetions, and each one becomes a section in document order.
                jTokens = JToken.ReadFrom(reader).Children();
            }
            List<ISerializableParameterSection> sections = new List<ISerializableParameterSection>();
            foreach (JToken child in jTokens)
            {
                var section = this.ParseTokenSetions(child);
                sections.Add(section);
            }

            return sections;
        }

        private ISerializableParameterSection ParseTokenSetions(JToken children)
        {
            // The property key becomes the section name. Its value must be an object, because
            // every child is cast to JProperty in ParseToken.
            JProperty docObj = (JProperty) children;
            var paraObj = this.ParseToken(docObj.Value.Children()).ToList();

            return new SerializableParameterSection()
            {
                Name = docObj.Name,
                Parameters = paraObj
            };
        }

        /// <summary>
        /// Builds a List&lt;SerializableParameter&gt; and returns it typed as the interface
        /// sequence. Each property's value is tested as an array, then an object, then a scalar.
        /// </summary>
        private IEnumerable<ISerializableParameter> ParseToken(JEnumerable<JToken> childrenList)
        {
            List<SerializableParameter> serializableTokens = new List<SerializableParameter>();
            foreach (JToken doc in childrenList)
            {
                JProperty docObj = (JProperty) doc;
                JArray jArray = docObj.Value as JArray;
                if (jArray != null)
                {
                    serializableTokens.Add(this.ParseArray(jArray, docObj.Name));
                    continue;
                }
                
                JObject jObject = docObj.Value as JObject;
                if (jObject != null)
                {
                    // The range test runs first, so an object holding both "MaxValue" and "Source"
                    // is read as a range.
                    if (this.IsRangeParameter(jObject))
                    {
                        serializableTokens.Add(this.ParseRangeParameter(jObject, docObj.Name));
                        continue;
                    }

                    if (this.IsEnumParameter(jObject))
                    {
                        serializableTokens.Add(new SerializableParameter()
                        {
                            Name = docObj.Name,
                            Value = this.ParseEnumParameter(jObject)
                        });
                        continue;
                    }
                    
                    // Plain objects recurse. ToList over the interface sequence makes the Value a
                    // List<ISerializableParameter>.
                    var param = this.ParseToken(jObject.Children()).ToList();
                    serializableTokens.Add(new SerializableParameter()
                    {
                        Name = docObj.Name,
                        Value = param
                    });
                    
                    continue;
                }
                
                // A JSON null is a JValue of type Null, which ParseBasicParameter rejects with
                // ArgumentException.
                JValue jValue = docObj.Value as JValue;
                if (jValue != null)
                {
                    SerializableParameter basicValue = this.ParseBasicParameter(jValue, docObj.Name);
                    serializableTokens.Add(basicValue);
                }
            }

            return serializableTokens;
        }

        private bool IsEnumParameter(JObject jObject)
        {
            // Names are compared exactly and case-sensitively, so "source" does not mark an enum
            // parameter.
            return jObject.Children().Any(m => ((JProperty) m).Name == "Source");
        }

        private bool IsRangeParameter(JObject jObject)
        {
            return jObject.Children().Any(m => ((JProperty) m).Name == "MaxValue");
        }

        private SourceValue ParseEnumParameter(JObject jObject)
        {

            // DefaultValue must be a JSON string, otherwise ArgumentException is thrown. Each
            // Source entry is taken as the underlying value of its array element.
            JValue defaultValue = jObject["DefaultValue"].Value<JValue>();
            if (defaultValue.Type == JTokenType.String)
            {
                return new SourceValue()
                {
                    Source = jObject["Source"].Values<object>().ToList(),
                    DefaultValue = defaultValue.Value<string>()
                };
            }

            throw new ArgumentException("Invalid enum parameter.");
        }

        private SerializableParameter ParseRangeParameter(JObject jObject, string key)
        {
            JValue maxValue = jObject["MaxValue"].Value<JValue>();
            // MaxValue must be a JSON integer, and it alone decides the width of all three values.
            // MaxValue 3000000000 exceeds int.MaxValue and gives a LongRangeValue, while MaxValue
            // 100 gives an IntRangeValue.
            if (maxValue.Type == JTokenType.Integer)
            {
                if (maxValue.Value<long>() > int.MaxValue)
                {
                    var defaultValue = jObject["DefaultValue"].Value<JValue>();
                    var minValue = jObject["MinValue"].Value<JValue>();
                    LongRangeValue longRangeValue = new LongRangeValue()
                    {
                        DefaultValue = defaultValue.Value<long>(),
                        MaxValue = maxValue.Value<long>(),
                        MinValue = minValue.Value<long>()
                    };
                    return new SerializableParameter()
                    {
                        Value = longRangeValue,
                        Name = key
                    };
                }
                else
                {
                    var defaultValue = jObject["DefaultValue"].Value<JValue>();
                    var minValue = jObject["MinValue"].Value<JValue>();

                    int defaultInt = defaultValue.Value<int>();
                    int minInt = minValue.Value<int>();
                    int maxInt = maxValue.Value<int>();
                    IntRangeValue intRange = new IntRangeValue()
                    {
                        DefaultValue = defaultInt,
                        MaxValue = maxInt,
                        MinValue = minInt

                    };
                    return new SerializableParameter()
                    {
                        Name = key,
                        Value = intRange
                    };
                }
            }

            throw new ArgumentException("Invalid range parameter.");
        }

        private SerializableParameter ParseArray(JArray jArray, string key)
        {
            // An empty array passes All and yields an empty list. Any element that is not an
            // object throws, with the array's JSON in the message.
            if (jArray.All(m => m is JObject))
            {
                return ParseArrayObject(jArray, key);
            }

            throw new ArgumentException($"Can't parse jarray {jArray}");
        }

        private SerializableParameter ParseArrayObject(JArray jArray, string key)
        {
            // Each element becomes a parameter named by the array's key, holding that element's
            // parsed property list. The returned parameter holds these in array order.
            List<SerializableParameter> jObjectParameters = new List<SerializableParameter>();
            foreach (JToken tokens in jArray)
            {
                var jObject = this.ParseToken(tokens.Children()).ToList();
                jObjectParameters.Add(new SerializableParameter()
                {
                    Value = jObject,
                    Name = key
                });
            }

            return new SerializableParameter()
            {
                Name = key,
                Value = jObjectParameters
            };
        }
        

        private SerializableParameter ParseBasicParameter(JValue jValue, string key)
        {
            // Float tokens become double; any other token type, such as Null, throws. For example,
            // -5 stays an int and 3000000000 becomes a long.
            if (jValue.Type == JTokenType.Integer)
            {
                // An integer that fits in an int becomes an int, a larger one a long.
                return new SerializableParameter()
                {
                    Name = key,
                    Value = jValue.Value<long>() > int.MaxValue || jValue.Value<long>() < int.MinValue
                        ? (object) jValue.Value<long>()
                        : jValue.Value<int>()
                };
            }

            if (jValue.Type == JTokenType.Boolean)
            {
                return new SerializableParameter()
                {
                    Name = key,
                    Value = jValue.Value<bool>()
                };
            }

            if (jValue.Type == JTokenType.String)
            {
                return new SerializableParameter()
                {
                    Name = key,
                    Value = jValue.Value<string>()
                };
            }

            if (jValue.Type == JTokenType.Float)
            {
                return new SerializableParameter()
                {
                    Name = key,
                    Value = jValue.Value<double>()
                };
            }

            throw new ArgumentException($"Invalid jValue type {jValue.Type}");
        }
    }
}
