/*
 * Converts a flat list of IParameter objects into serializable sections grouped by each
 * parameter's Section name. Each parameter is turned into a SerializableParameter by a function
 * looked up by its exact runtime type. Range and choice parameters become structured values
 * holding their bounds or allowed values, and sections left with no parameters are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.ParameterModels;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigHelper
{
    public class ConvertParameterToSerislizableParameter
    {
        #region SerializableParams
        /// <summary>
        /// Keys are the exact concrete classes; a type derived from one of them has a different
        /// GetType() result and finds no entry. The field is protected and per instance, so
        /// subclasses can add or replace converters.
        /// </summary>
        protected readonly Dictionary<Type, Func<IParameter, SerializableParameter>> FunsDictionary = new Dictionary<Type, Func<IParameter, SerializableParameter>>
                                                                                                    {
                                                                                                        { typeof(IntParameter), GetIntSerializableParameter },
                                                                                                        { typeof(LongParameter), GetLongSerializableParameter },
                                                                                                        { typeof(BoolParameter),GetBoolSerializableParameter},
                                                                                                        { typeof(StringParameter),GetStringSerializableParameter},
                                                                                                        { typeof(RangeLongParameter),GetRangeLongSerializableParameter},
                                                                                                        { typeof(RangeIntParameter),GetRangIntSerializableParameter},
                                                                                                        { typeof(EnumStringParameter),GetEnumStringSerializableParameter},
                                                                                                    };
        #endregion SerializableParams

        #region Functions
        #region shared
        public List<ISerializableParameterSection> ChangeToSectionParameters(List<IParameter> parameters)
        {
            // GroupBy keeps sections in the order their first parameter appears; parameters with a
            // null Section form one group, which the Where below matches.
            var sectionNames = parameters.GroupBy(x => x.Section).Select(x => x.Key);

            var serializableParameterSections = new List<ISerializableParameterSection>();
            foreach (var sectionName in sectionNames)
            {
                var section = new SerializableParameterSection { Name = sectionName };
                // The full parameter list is rescanned once for each section name.
                var parametersList = parameters.Where(x => x.Section == sectionName).ToList();
                foreach (var parameter in parametersList)
                {
                    var type = parameter.GetType();
                    // An unmapped type aborts the whole conversion with an Exception naming that
                    // type.
                    if (!FunsDictionary.ContainsKey(type))
                    {
                        throw new Exception("convert to file failed, unknown type:" + type.Name);
                    }
                    var param = FunsDictionary[type](parameter);
                    // Null results are skipped; the converters shown here never return null.
                    if (param != null)
                    {
                        section.Parameters.Add(param);
                    }
                }
                // Sections whose parameters all produced null are left out of the result.
                if (section.Parameters.Any())
                {
                    serializableParameterSections.Add(section);
                }
            }
            return serializableParameterSections;
        }

        /// <summary>
        /// The int is boxed into the object-typed Value; the long, bool and string converters below
        /// work the same way.
        /// </summary>
        protected static SerializableParameter GetIntSerializableParameter(IParameter parameter)
        {
            var intParam = (IntParameter)parameter;
            return new SerializableParameter { Name = intParam.Name, Value = intParam.Value };
        }
        protected static SerializableParameter GetLongSerializableParameter(IParameter parameter)
        {
            var longParam = (LongParameter)parameter;
            return new SerializableParameter { Name = longParam.Name, Value = longParam.Value };
        }
        protected static SerializableParameter GetBoolSerializableParameter(IParameter parameter)
        {
            var boolParam = (BoolParameter)parameter;
            return new SerializableParameter { Name = boolParam.Name, Value = boolParam.Value };
        }
        //String	
        protected static SerializableParameter GetStringSerializableParameter(IParameter parameter)
        {
            var stringParam = (StringParameter)parameter;
            return new SerializableParameter { Name = stringParam.Name, Value = stringParam.Value };
        }
        // 枚举string
        protected static SerializableParameter GetEnumStringSerializableParameter(IParameter parameter)
        {
            // Each allowed value is boxed into an object list, and the current Value becomes the
            // default. For Source ["a","b"] and Value "b", the result is Source [a,b] with
            // DefaultValue b.
            var param = (EnumStringParameter)parameter;
            var list = param.Source.Select(soucreItem => (object)soucreItem).ToList();

            var sourceValue = new SourceValue
            {
                Source = list,
                DefaultValue = param.Value
            };
            return new SerializableParameter { Name = param.Name, Value = sourceValue };
        }

        // 范围 long
        protected static SerializableParameter GetRangeLongSerializableParameter(IParameter parameter)
        {
            // The bounds are copied, and the current Value is written out as DefaultValue.
            var param = (RangeLongParameter)parameter;
            var range = new LongRangeValue
            {
                MaxValue = param.MaxValue,
                MinValue = param.MinValue,
                DefaultValue = param.Value
            };
            return new SerializableParameter { Name = param.Name, Value = range };
        }
        // 范围 int
        protected static SerializableParameter GetRangIntSerializableParameter(IParameter parameter)
        {
            // Same as the long version, but with int bounds and an IntRangeValue.
            var param = (RangeIntParameter)parameter;
            var range = new IntRangeValue
            {
                MaxValue = param.MaxValue,
                MinValue = param.MinValue,
                DefaultValue = param.Value
            };
            return new SerializableParameter { Name = param.Name, Value = range };
        }
        #endregion
        #endregion
    }
}
