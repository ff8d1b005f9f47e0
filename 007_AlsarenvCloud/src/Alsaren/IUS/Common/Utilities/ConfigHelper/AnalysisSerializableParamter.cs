/*
 * Reads typed parameter values out of JSON-like configuration text by scanning characters
 * directly. AnalyeseInfo first strips whitespace outside quoted strings and cuts the text after
 * its first top-level object. For each requested section and parameter it then finds the quoted
 * keys and passes the text that follows to the parser registered for the value type. Each parser
 * reads only from the start of the text it receives and returns a SerializableParameterResult. An
 * unregistered type or a failed parse aborts the whole call with an exception, while a missing key
 * just skips that entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;
using Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.Utilities.ConfigHelper
{
    public class AnalysisSerializableParamter
    {
        /// <summary>
        /// Parsers keyed by exact Type and looked up with fs.ValueType, so a subtype of a listed
        /// type is not found and makes AnalyeseInfo throw.
        /// </summary>
        private readonly Dictionary<Type, Func<string, SerializableParameterResult>> _functions =
            new Dictionary<Type, Func<string, SerializableParameterResult>>
            {
                {typeof (string), GetStringValue},
                {typeof (bool), GetBoolValue},
                {typeof (int), GetIntNumberValue},
                {typeof (long), GetLongNumberValue},
                {typeof (LongRangeValue), GetRnageValue<LongRangeValue>},
                {typeof (IntRangeValue), GetRnageValue<IntRangeValue>},
                {typeof (SourceValue), GetSourceValueFromString },
                {typeof (List<ISerializableParameter>), GetSerializableParametersFromString }
            };

        /// <summary>
        /// Formats to the quoted key plus colon, for example Port gives "Port": and it only matches
        /// because RemoveEmptyString has already dropped any space before the colon.
        /// </summary>
        private static string _parameterKeyFormat = "\"{0}\":";
        /// <summary>
        /// The doubled brace is a format escape, so General yields "General":{ and a section is
        /// found only when its key is directly followed by an object.
        /// </summary>
        private static string _sectionKeyFormat = "\"{0}\":{{";

        private const char LeftBrace = '{';
        private const char RightBrace = '}';
        private const char LeftBracket = '[';
        private const char RightBracket = ']';
        private const char Colon = ':';
        private const char Comma = ',';
        private const char DoubleQuotes = '\"';
        private const char Space = ' ';
        private const char Tab = '\t';

        /// <summary>
        /// Returns one parameter per struct whose section and parameter keys are both found, in
        /// struct order. Example: for {"General":{"Port":8080}} and a struct General/Port of type
        /// int, the text after "Port": is 8080}} and GetNumberValue stops at the brace, giving
        /// 8080.
        /// </summary>
        public SerializableParameterSection AnalyeseInfo(string name, string content,
            IEnumerable<FileParameterStruct> structs)
        {
            // 去除无效字符（换行、空格、制表符）
            content = RemoveEmptyString(content);

            var section = new SerializableParameterSection { Name = name };
            foreach (var fs in structs)
            {
                // Checked before any search, so an unsupported type throws even when its key is
                // absent from the content.
                if (!_functions.ContainsKey(fs.ValueType))
                {
                    throw new Exception(String.Format("Unknown Type:{0}", fs.ValueType.Name));
                }

                var begin = content.IndexOf(string.Format(_sectionKeyFormat, fs.SectionName),
                    StringComparison.OrdinalIgnoreCase);
                // A missing section or parameter key is not an error; the struct is skipped and
                // the section simply lacks that parameter.
                if (begin < 0)
                    continue;
                var temp = content.Substring(begin + string.Format(_sectionKeyFormat, fs.SectionName).Length);
                begin = temp.IndexOf(string.Format(_parameterKeyFormat, fs.ParameterName),
                    StringComparison.OrdinalIgnoreCase);
                if (begin < 0)
                    continue;
                //将后面的数据都向下传，减小耗时
                var contentTemp = temp.Substring(begin + string.Format(_parameterKeyFormat, fs.ParameterName).Length);
                // The parser receives all text after the key, not just the value; each stops at
                // its own terminator: closing quote, non-digit, or the matching brace or bracket.
                var result = _functions[fs.ValueType](contentTemp);
                if (result.IsSuccess)
                {
                    // The stored name is the struct's ParameterName rather than the key as spelled
                    // in the file, since the key match ignores case.
                    var parameter = new SerializableParameter { Name = fs.ParameterName, Value = result.ResultValue };
                    section.Parameters.Add(parameter);
                }
                else
                {
                    // A found key whose value the parser rejects, such as 1.5 for an int, aborts
                    // the call and discards every parameter read so far.
                    throw new Exception(String.Format("file {0} data not match", fs.ValueType.Name));
                }
            }
            return section;
        }

        #region get string

        /// <summary>
        /// Appends every non-quote character until a second quote is seen, so "abc"}} gives abc; it
        /// always reports success.
        /// </summary>
        private static SerializableParameterResult GetStringValue(string value)
        {
            var isEnd = false;
            var i = 0;
            var doubleQuotes = 0;
            var sbValue = new StringBuilder();
            while (!isEnd)
            {
                var character = value[i];
                if (character == DoubleQuotes)
                {
                    doubleQuotes++;
                    if (doubleQuotes > 1)
                        isEnd = true;
                    //开头引号不追加
                }
                else
                {
                    sbValue.Append(character);
                }
                i++;
            }
            var result = new SerializableParameterResult
            {
                IsSuccess = true,
                ResultValue = sbValue.ToString()
            };
            return result;
        }

        /// <summary>
        /// Reports failure instead of throwing when the collected text is not a valid long, for
        /// example 1.5, or an empty string when the value starts with a letter.
        /// </summary>
        private static SerializableParameterResult GetLongNumberValue(string value)
        {
            var numberValue = GetNumberValue(value);
            long returnValue;
            if (long.TryParse(numberValue, out returnValue))
            {
                return new SerializableParameterResult
                {
                    IsSuccess = true,
                    ResultValue = returnValue
                };
            }
            return new SerializableParameterResult { IsSuccess = false };
        }

        /// <summary>
        /// Same path as the long parser with int range, so 3000000000 passes GetNumberValue but
        /// fails int.TryParse and yields IsSuccess false.
        /// </summary>
        private static SerializableParameterResult GetIntNumberValue(string value)
        {
            var numberValue = GetNumberValue(value);
            int returnvalue;
            if (int.TryParse(numberValue, out returnvalue))
            {
                return new SerializableParameterResult
                {
                    IsSuccess = true,
                    ResultValue = returnvalue
                };
            }
            return new SerializableParameterResult { IsSuccess = false };
        }

        /// <summary>
        /// Collects leading digits and dots, for example 42,"x" gives 42. A minus sign is kept
        /// only as the first character, so -5 gives -5.
        /// </summary>
        private static string GetNumberValue(string value)
        {
            var isEnd = false;
            var i = 0;
            var builderReturnValue = new StringBuilder();
            while (!isEnd)
            {
                var character = value[i];
                // Characters strictly between '/' and ':' are exactly '0' through '9' in ASCII.
                if ('/' < character && character < ':' || character == '.' || (character == '-' && i == 0))
                {
                    builderReturnValue.Append(character);
                }
                else
                {
                    isEnd = true;
                }
                i++;
            }
            return builderReturnValue.ToString();
        }

        /// <summary>
        /// Matches by case-insensitive prefix, so True, or false} both parse; a quoted "true"
        /// starts with a quote and fails.
        /// </summary>
        private static SerializableParameterResult GetBoolValue(string value)
        {
            if (value.ToLower().StartsWith("true"))
            {
                return new SerializableParameterResult
                {
                    IsSuccess = true,
                    ResultValue = true
                };
            }
            if (value.ToLower().StartsWith("false"))
            {
                return new SerializableParameterResult
                {
                    IsSuccess = true,
                    ResultValue = false
                };
            }
            return new SerializableParameterResult { IsSuccess = false };
        }
        #endregion
        /// <summary>
        /// Reads the object at the start of the text into a new T. For
        /// {"MinValue":1,"MaxValue":10,"DefaultValue":5} the body is split on commas, each property
        /// takes the first piece containing its name, and the text after the colon is parsed as int
        /// when T is IntRangeValue and as long for any other T.
        /// </summary>
        private static SerializableParameterResult GetRnageValue<T>(string content)
            where T : new()
        {
            var model = new T();
            var contentTemp = GetRangeAndSourcrValue(content);
            var modelProperty = contentTemp.Split(Comma);
            var properties = model.GetType().GetProperties();
            // A property with no matching piece keeps whatever value T's constructor gave it.
            foreach (var propertyInfo in properties)
            {
                foreach (var item in modelProperty)
                {
                    if (!item.Contains(propertyInfo.Name))
                    {
                        continue;
                    }
                    // strArray[1] is the text after the first colon; a quoted number such as "5"
                    // fails TryParse and the whole result fails.
                    var strArray = item.Split(Colon);
                    if (model.GetType() == typeof(IntRangeValue))
                    {
                        int number;
                        if (int.TryParse(strArray[1], out number))
                        {
                            model.GetType().GetProperty(propertyInfo.Name)?.SetValue(model, number);
                        }
                        else
                        {
                            return new SerializableParameterResult { IsSuccess = false };
                        }
                    }
                    else
                    {
                        long number;
                        if (long.TryParse(strArray[1], out number))
                        {
                            model.GetType().GetProperty(propertyInfo.Name)?.SetValue(model, number);
                        }
                        else
                        {
                            return new SerializableParameterResult { IsSuccess = false };
                        }
                    }
                    break;
                }
            }
            return new SerializableParameterResult
            {
                IsSuccess = true,
                ResultValue = model
            };
        }

        /// <summary>
        /// Builds a SourceValue from the object at the start of the text: DefaultValue is read as a
        /// quoted string and every other property as a bracketed list split on commas with quotes
        /// and spaces trimmed, so ["a","b"] becomes the array a, b. It always reports success.
        /// </summary>
        private static SerializableParameterResult GetSourceValueFromString(string content)
        {
            var contentTemp = GetRangeAndSourcrValue(content);
            var model = new SourceValue();
            var properties = model.GetType().GetProperties();
            foreach (var propertyInfo in properties)
            {
                // Keys are searched anywhere in the object body and case-insensitively, so their
                // order in the file does not matter.
                var begin = contentTemp.IndexOf(string.Format(_parameterKeyFormat, propertyInfo.Name),
                    StringComparison.OrdinalIgnoreCase);
                var contentPartOne = contentTemp.Substring(begin + string.Format(_parameterKeyFormat, propertyInfo.Name).Length);
                if (propertyInfo.Name == "DefaultValue")
                {
                    var obj = GetStringValue(contentPartOne).ResultValue;
                    model.GetType().GetProperty(propertyInfo.Name)?.SetValue(model, obj);
                }
                else
                {
                    var valueStr = GetListParameterValue(contentPartOne);
                    var valueArray = valueStr.Split(Comma);
                    for (int i = 0; i < valueArray.Length; i++)
                    {
                        valueArray[i] = valueArray[i].Trim(DoubleQuotes, Space);
                    }
                    model.GetType().GetProperty(propertyInfo.Name)?.SetValue(model, valueArray);
                }
            }
            return new SerializableParameterResult { IsSuccess = true, ResultValue = model };
        }

        /// <summary>
        /// Turns a bracketed list of flat objects into parameters each named Name, whose Value is a
        /// list of that object's key/value pairs as strings. For
        /// [{"Name":"a","Value":"1"},{"Name":"b"}] splitting on braces gives "",
        /// "Name":"a","Value":"1", ",", "Name":"b", "". Pieces of length 2 or less, which are the
        /// empty strings and separating commas, are dropped. Each remaining piece is split on
        /// commas and then at its first colon.
        /// </summary>
        private static SerializableParameterResult GetSerializableParametersFromString(string content)
        {
            var content1 = GetListParameterValue(content);
            var serializableParaList = new List<SerializableParameter>();
            var parametersArrary = content1.Split(LeftBrace, RightBrace);
            var parametersList = parametersArrary.Where(item => item.Length > 2).ToList();
            foreach (var parameterStr in parametersList)
            {
                var sp1 = new SerializableParameter { Name = "Name" };
                var spList = new List<SerializableParameter>();
                var arrary1 = parameterStr.Split(Comma);
                foreach (var item1 in arrary1)
                {
                    var index = item1.IndexOf(Colon);
                    string name = item1.Substring(0, index).Trim(DoubleQuotes, Space);
                    string value = item1.Substring(index + 1).Trim(DoubleQuotes, Space);

                    var sp2 = new SerializableParameter { Name = name, Value = value };
                    spList.Add(sp2);
                }
                sp1.Value = spList;
                serializableParaList.Add(sp1);
            }
            return new SerializableParameterResult { IsSuccess = true, ResultValue = serializableParaList };
        }

        /// <summary>
        /// Returns the text inside the outermost brackets and drops every bracket character, nested
        /// ones included; scanning ends at the bracket that brings depth back to zero.
        /// </summary>
        private static string GetListParameterValue(string value)
        {
            var isEnd = false;
            var i = 0;
            var doubleQuotes = 0;
            var sbValue = new StringBuilder();
            while (!isEnd)
            {
                var character = value[i];
                switch (character)
                {
                    case LeftBracket:
                        doubleQuotes++;
                        break;
                    case RightBracket:
                        doubleQuotes--;
                        if (doubleQuotes == 0)
                            isEnd = true;
                        break;
                    default:
                        sbValue.Append(character);
                        break;
                }
                i++;
            }
            return sbValue.ToString();
        }

        /// <summary>
        /// Brace counterpart of GetListParameterValue: the body of the first object, with all brace
        /// characters removed.
        /// </summary>
        private static string GetRangeAndSourcrValue(string value)
        {
            var isEnd = false;
            var i = 0;
            var doubleQuotes = 0;
            var sbValue = new StringBuilder();
            while (!isEnd)
            {
                var character = value[i];
                switch (character)
                {
                    case LeftBrace:
                        doubleQuotes++;
                        break;
                    case RightBrace:
                        doubleQuotes--;
                        if (doubleQuotes == 0)
                            isEnd = true;
                        break;
                    default:
                        sbValue.Append(character);
                        break;
                }
                i++;
            }
            return sbValue.ToString();
        }

        /// <summary>
        /// Copies text up to and including the brace that closes the first top-level object;
        /// anything after the root object is dropped. Only CRLF pairs are replaced up front, so a
        /// lone newline is copied through.
        /// </summary>
        private string RemoveEmptyString(string content)
        {
            content = content.Replace("\r\n", "");
            var sbcontent = new StringBuilder();
            var index = 0;
            var doubleQuotes = 0;
            var leftBrace = 0;
            var isEnd = false;

            while (!isEnd)
            {
                var character = content[index];
                switch (character)
                {
                    case LeftBrace:
                        leftBrace++;
                        sbcontent.Append(character);
                        break;
                    case RightBrace:
                        leftBrace--;
                        sbcontent.Append(character);
                        if (leftBrace == 0)
                        {
                            isEnd = true;
                        }
                        break;
                    case DoubleQuotes:
                        doubleQuotes++;
                        sbcontent.Append(character);
                        break;
                    case Tab:
                    case Space:
                        // An odd quote count means the scan is inside a string, so whitespace
                        // there belongs to the value; for example "My Name" keeps its space.
                        if (doubleQuotes % 2 != 0)
                        {
                            sbcontent.Append(character);
                        }
                        break;
                    default:
                        sbcontent.Append(character);
                        break;
                }
                index++;
            }
            return sbcontent.ToString();
        }
    }
}
