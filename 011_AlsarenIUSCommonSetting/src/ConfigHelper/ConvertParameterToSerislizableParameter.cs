/*
 * Converts a flat list of parameter objects into serializable sections. Parameters are grouped by
 * their Section name. Each parameter then goes through a converter chosen by its exact runtime
 * type, which yields a name/value record. Plain int, long, bool and string parameters carry their
 * raw value. Range parameters are wrapped in a min/max/default record, and enum-string parameters
 * in a choice-list/default record. Sections left with no converted parameters are dropped, and a
 * parameter whose type has no converter aborts the whole call with an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;

namespace Alsaren.IUS.Common.Setting.ConfigHelper
{
    public class ConvertParameterToSerislizableParameter
    {
        public List<ISerializableParameterSection> ChangeToSectionParameters(List<IParameter> parameters)
        {
            // GroupBy keeps keys in order of first appearance, so sections come out in input
            // order: sections A, B, A give A then B.
            var sectionNames = parameters.GroupBy(x => x.Section).Select(x => x.Key);
            var sectionParameters = new List<ISerializableParameterSection>();
            foreach (var sectionName in sectionNames)
            {
                var section = new SerializableParameterSection()
                {
                    Name = sectionName,
                };
                // The whole list is scanned again for each section, which keeps the input order of
                // parameters within a section.
                var sectionParam = parameters.Where(x => x.Section == sectionName).ToList();
                foreach (var item in sectionParam)
                {
                    var type = item.GetType();
                    // The lookup matches the exact runtime type, so any type not registered below,
                    // ListParameter for example, throws here even if it derives from a registered
                    // one.
                    if (!FunsDictionary.ContainsKey(type))
                    {
                        throw new Exception("convert to file failed, unknown type:" + type.Name);
                    }
                    // A null result is skipped rather than added to the section.
                    var p = FunsDictionary[type](item);
                    if (p != null)
                    {
                        section.Parameters.Add(p);
                    }
                }
                // A section whose parameters all yielded null is left out of the output.
                if (section.Parameters.Any())
                {
                    sectionParameters.Add(section);
                }
            }
            return sectionParameters;
        }

        /// <summary>
        /// Maps each concrete parameter class to the static method that builds its serializable
        /// record. Every entry's method casts to that same class, which is safe only because
        /// dispatch is by exact type.
        /// </summary>
        protected readonly Dictionary<Type, Func<IParameter, SerializableParameter>> FunsDictionary = new Dictionary<Type, Func<IParameter, SerializableParameter>>
        {
            {typeof(IntParameter), GetIntSerializableParameter},
            {typeof(LongParameter), GetLongSerializableParameter},
            {typeof(BoolParameter), GetBoolSerializableParameter},
            {typeof(StringParameter), GetStringSerializableParameter},

            {typeof(RangeLongParameter), GetRangeLongSerializableParameter},
            {typeof(RangeIntParameter), GetRangIntSerializableParameter},

            {typeof(EnumStringParameter), GetEnumStringSerializableParameter},
        };

        /// <summary>
        /// The cast cannot fail here because this method is reached only through the IntParameter
        /// entry of the dictionary; the boxed int becomes the record's Value.
        /// </summary>
        protected static SerializableParameter GetIntSerializableParameter(IParameter parameter)
        {
            var param = (IntParameter) parameter;
            return new SerializableParameter()
            {
                Name = param.Name,
                Value = param.Value,
            };
        }
        protected static SerializableParameter GetLongSerializableParameter(IParameter parameter)
        {
            var param = (LongParameter) parameter;
            return new SerializableParameter()
            {
                Name = param.Name,
                Value = param.Value,
            };
        }
        protected static SerializableParameter GetBoolSerializableParameter(IParameter parameter)
        {
            var param = (BoolParameter) parameter;
            return new SerializableParameter()
            {
                Name = param.Name,
                Value = param.Value,
            };
        }
        protected static SerializableParameter GetStringSerializableParameter(IParameter parameter)
        {
            var param = (StringParameter) parameter;
            return new SerializableParameter()
            {
                Name = param.Name,
                Value = param.Value,
            };
        }



        /// <summary>
        /// Each choice is boxed to object so the list fits SourceValue.Source, and the current
        /// Value is written as DefaultValue.
        /// </summary>
        protected static SerializableParameter GetEnumStringSerializableParameter(IParameter parameter)
        {
            var param = (EnumStringParameter) parameter;
            // ToList makes a new list, so later edits to the parameter's Source do not change the
            // record.
            var source = param.Source.Select(soucreItem => (object)soucreItem).ToList();
            var sourceListItem = new SourceValue()
            {
                Source = source,
                DefaultValue = param.Value
            };
            return new SerializableParameter()
            {
                Name = param.Name,
                Value = sourceListItem,
            };
        }

        /// <summary>
        /// MinValue, MaxValue and the current Value travel together in a LongRangeValue so the
        /// reverse converter can rebuild the range.
        /// </summary>
        protected static SerializableParameter GetRangeLongSerializableParameter(IParameter parameter)
        {
            var param = (RangeLongParameter) parameter;
            var longRangeValue = new LongRangeValue()
            {
                MaxValue = param.MaxValue,
                MinValue = param.MinValue,
                DefaultValue = param.Value
            };
            return new SerializableParameter()
            {
                Name = param.Name,
                Value = longRangeValue,
            };
        }

        /// <summary>
        /// Same shape as the long range case, but with an IntRangeValue, which lets the reader tell
        /// the two apart by the Value's type.
        /// </summary>
        protected static SerializableParameter GetRangIntSerializableParameter(IParameter parameter)
        {
            var param = (RangeIntParameter) parameter;
            var intRangeValue = new IntRangeValue()
            {
                MaxValue = param.MaxValue,
                MinValue = param.MinValue,
                DefaultValue = param.Value
            };
            return new SerializableParameter()
            {
                Name = param.Name,
                Value = intRangeValue,
            };
        }

    }
}
