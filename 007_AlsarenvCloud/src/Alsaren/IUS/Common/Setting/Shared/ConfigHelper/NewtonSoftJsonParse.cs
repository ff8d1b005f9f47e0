/*
 * Turns JSON configuration text into a list of named parameter sections. Parse reads the root
 * token with date parsing off. It hands each top-level child to ParseTokenSetions, which runs the
 * child's value through the recursive ParseToken. ParseToken picks a parameter shape from the kind
 * of each value and from marker keys: arrays of objects, ranges marked by MaxValue, enums marked
 * by Source, nested objects, and plain scalars. A shape it does not support throws instead of
 * being skipped, so one bad entry fails the whole parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.ParameterModels;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigHelper
{
    // The parser's parse convention follows solid single responsibility principle
    // rather than widely used null-valid but insane return strategy
    public class NewtonSoftJsonParse : IParameterParse
    {
        /// <summary>
        /// Each child of the root becomes one section, in document order; for a root object those
        /// children are its top-level properties.
        /// </summary>
        public IEnumerable<ISerializableParameterSection> Parse(string json)
        {
            // Dates are not parsed, so a string value in date-time form stays a string.
            JEnumerable<JToken> tokens;
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                // JToken.ReadFrom loads the whole tree into memory, so the children can still be
                // enumerated after the reader is disposed.
                tokens = JToken.ReadFrom(reader).Children();
            }
            var list = new List<ISerializableParameterSection>();
            foreach (var t in tokens)
            {
                var section = ParseTokenSetions(t);
                list.Add(section);
            }

            return list;
        }

        // For convenience the assumption of json data should follow: 
        // The json's outer children should be must be a JObject or
        // a Jproperty with a JObject as it's value, jarray is not allowed here
        // concequently a jdata should be a Mapping of name and parameter
        private ISerializableParameterSection ParseTokenSetions(JToken children)
        {
            // The cast throws InvalidCastException for any root child that is not a property, such
            // as the items of a root array.
            var token = (JProperty) children;
            // For an object value the children are its properties, and each one becomes a
            // parameter of the section.
            var parameterList = ParseToken(token.Value.Children()).ToList();
            var section = new SerializableParameterSection
            {
                Name = token.Name,
                Parameters = parameterList
            };
            return section;
        }

        /// <summary>
        /// Recursive: each property becomes one SerializableParameter, and a plain nested object
        /// recurses so that its Value is a list of child parameters. The checks run in the order
        /// array, range, enum, nested object, scalar, so an object holding both MaxValue and Source
        /// is read as a range.
        /// </summary>
        private IEnumerable<ISerializableParameter> ParseToken(JEnumerable<JToken> childrenList)
        {
            var serializableParameters = new List<SerializableParameter>();
            // reflective order of current json grammer
            foreach (var child in childrenList)
            {
                // Every child must be a property, and the casts in IsRangeParameter and
                // IsEnumParameter rely on the same rule.
                var nameAndChildren = (JProperty) child;
                var jArray = nameAndChildren.Value as JArray;
                if (jArray != null)
                {
                    serializableParameters.Add(ParseArray(jArray, nameAndChildren.Name));
                    continue;
                }

                var jObject = nameAndChildren.Value as JObject;
                if (jObject != null)
                {
                    // Example: "Timeout": {"MinValue": 1, "MaxValue": 10, "DefaultValue": 5}
                    // becomes a parameter named Timeout that holds an IntRangeValue.
                    if (IsRangeParameter(jObject))
                    {
                        serializableParameters.Add(ParseRangeParameter(jObject, nameAndChildren.Name));
                        continue;
                    }

                    // Example: "Mode": {"Source": ["A", "B"], "DefaultValue": "A"} becomes a
                    // parameter named Mode that holds a SourceValue.
                    if (IsEnumParameter(jObject))
                    {
                        serializableParameters.Add(new SerializableParameter
                        {
                            Name = nameAndChildren.Name,
                            Value = ParseEnumParameter(jObject),
                        });
                        continue;
                    }

                    // An object with neither marker key is treated as a group, and its own
                    // properties are parsed the same way.
                    var parameterList =
                        ParseToken(jObject.Children()).ToList();

                    serializableParameters.Add(new SerializableParameter
                    {
                        Name = nameAndChildren.Name,
                        Value = parameterList
                    });
                }

                // An object value never gets past this test because a JObject is not a JValue, so
                // each property is added once.
                var jValue = nameAndChildren.Value as JValue;
                if (jValue != null)
                {
                    // JSON null is also a JValue, and ParseBasicParameter throws for it.
                    var parameter = ParseBasicParameter(jValue, nameAndChildren.Name);
                    serializableParameters.Add(parameter);
                }
            }

            return serializableParameters;
        }

        private bool IsEnumParameter(JObject jObject)
        {
            // Detection rests only on the key name Source, not on the type of its value.
            return jObject.Children().Any(m => ((JProperty) m).Name == "Source");
        }

        private bool IsRangeParameter(JObject jObject)
        {
            // Detection rests only on the key name MaxValue, so MinValue and DefaultValue are
            // assumed to be present.
            return jObject.Children().Any(m => ((JProperty) m).Name == "MaxValue");
        }

        private SourceValue ParseEnumParameter(JObject jObject)
        {
            // Only a string DefaultValue is accepted, and a number or boolean default throws.
            // Source keeps the raw values of its items, so ["A", "B"] gives a list of two strings.
            var value = jObject["DefaultValue"].Value<JValue>();
            switch (value.Type)
            {
                case JTokenType.String:
                    return new SourceValue
                    {
                        Source = jObject["Source"].Values<object>().ToList(),
                        DefaultValue = value.Value<string>()
                    };
                default:
                    throw new ArgumentException("Invalid enum parameter.");
            }
        }

        private SerializableParameter ParseRangeParameter(JObject jObject, string key)
        {
            // MaxValue alone decides the width. Example: 5000000000 is above int.MaxValue
            // 2147483647, so all three values are read as long into a LongRangeValue, while
            // MaxValue 100 gives an IntRangeValue. A non-integer MaxValue such as 1.5 throws.
            var value = jObject["MaxValue"].Value<JValue>();
            switch (value.Type)
            {
                case JTokenType.Integer:
                    if (value.Value<long>() > int.MaxValue)
                    {
                        var defaultValue = jObject["DefaultValue"].Value<long>();
                        var minValue = jObject["MinValue"].Value<long>();
                        var maxValue = value.Value<long>();
                        var longRangeValue = new LongRangeValue
                        {
                            DefaultValue = defaultValue,
                            MaxValue = maxValue,
                            MinValue = minValue
                        };

                        return new SerializableParameter
                        {
                            Value = longRangeValue,
                            Name = key
                        };
                    }
                    else
                    {
                        var defaultValue = jObject["DefaultValue"].Value<int>();
                        var minValue = jObject["MinValue"].Value<int>();
                        var maxValue = value.Value<int>();
                        var intRangeValue = new IntRangeValue
                        {
                            DefaultValue = defaultValue,
                            MaxValue = maxValue,
                            MinValue = minValue
                        };

                        return new SerializableParameter
                        {
                            Name = key,
                            Value = intRangeValue
                        };
                    }
                default:
                    throw new ArgumentException("Invalid range parameter.");
            }
        }

        private SerializableParameter ParseArray(JArray jArray, string key)
        {
            // All returns true for an empty array, so [] gives a parameter with an empty list; an
            // array holding any scalar or nested array throws.
            if (jArray.All(m => m is JObject))
            {
                return ParseArrayObject(jArray, key);
            }

            throw new ArgumentException($"Can't parse jarray {jArray}");
        }

        private SerializableParameter ParseArrayObject(JArray jArray, string key)
        {
            var parameters = new List<SerializableParameter>();
            foreach (var jToken in jArray)
            {
                // Each array item becomes its own parameter under the array's key, with its
                // properties parsed into a list. The outer parameter collects these in array
                // order.
                var list = ParseToken(jToken.Children()).ToList();
                parameters.Add(new SerializableParameter
                {
                    Value = list,
                    Name = key
                });
            }

            return new SerializableParameter
            {
                Name = key,
                Value = parameters
            };
        }

        private SerializableParameter ParseBasicParameter(JValue jValue, string key)
        {
            if (jValue.Type == JTokenType.Integer)
            {
                // Integers that fit in int become int and the others become long: 3000000000
                // becomes long, -5 becomes int. The (object) cast keeps each branch's own type,
                // because without it the conditional would widen both branches to long.
                return new SerializableParameter
                {
                    Name = key,
                    Value = jValue.Value<long>() > int.MaxValue || jValue.Value<long>() < int.MinValue
                        ? (object) jValue.Value<long>()
                        : jValue.Value<int>()
                };
            }

            if (jValue.Type == JTokenType.Boolean)
            {
                return new SerializableParameter
                {
                    Name = key,
                    Value = jValue.Value<bool>()
                };
            }

            if (jValue.Type == JTokenType.String)
            {
                return new SerializableParameter
                {
                    Name = key,
                    Value = jValue.Value<string>()
                };
            }

            if (jValue.Type == JTokenType.Float)
            {
                return new SerializableParameter
                {
                    Name = key,
                    Value = jValue.Value<double>()
                };
            }

            // Null and every other token kind end here.
            throw new ArgumentException($"Invalid jValue type {jValue.Type}");
        }
    }
}
