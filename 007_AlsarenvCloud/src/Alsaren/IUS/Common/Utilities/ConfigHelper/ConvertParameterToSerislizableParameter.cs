/*
 * Converts a flat list of IParameter objects into serializable sections, one per distinct Section
 * value. Each parameter is converted by a function chosen by its exact runtime type. Range and
 * enum-string parameters become the same IntRangeValue, LongRangeValue and SourceValue models that
 * AnalysisSerializableParamter parses back from text, with the current Value stored as
 * DefaultValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.ConfigModel.Parameters;
using Alsaren.IUS.Common.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels;

namespace Alsaren.IUS.Common.Utilities.ConfigHelper
{
    public class ConvertParameterToSerislizableParameter
    {
        /// <summary>
        /// Lookup uses the exact runtime type, so a subclass of a listed parameter class is treated
        /// as unknown and throws.
        /// </summary>
        protected readonly Dictionary<Type, Func<IParameter, SerializableParameter>> FunsDictionary =
            new Dictionary<Type, Func<IParameter, SerializableParameter>>()
            {
                {typeof (IntParameter),GetIntSerializableParameter},
                {typeof (LongParameter),GetLongSerializableParameter},
                {typeof (BoolParameter),GetBoolSerializableParameter},
                {typeof (StringParameter),GetStringSerializableParameter},
                {typeof(RangeLongParameter),GetRangeLongSerializableParameter },
                {typeof(RangeIntParameter),GetRangIntSerializableParameter },
                {typeof(EnumStringParameter),GetEnumStringSerializableParameter },
            };

        /// <summary>
        /// Sections come out in the order their names first appear, since LINQ GroupBy keeps
        /// first-occurrence order, and each keeps its parameters in input order. An unknown type
        /// throws partway through, so no partial list is returned.
        /// </summary>
        public List<ISerializableParameterSection> ChangeToSectionParameters(List<IParameter> parameters)
        {
            var sections = parameters.GroupBy(x => x.Section).Select(x => x.Key);
            var serializableParameterSections = new List<ISerializableParameterSection>();
            foreach (var sectionName in sections)
            {
                var section = new SerializableParameterSection { Name = sectionName };
                // Re-filters the whole list for each section name; the result equals that group's
                // members.
                var pSections = parameters.Where(x => x.Section == sectionName).ToList();
                foreach (var parameter in pSections)
                {
                    var type = parameter.GetType();
                    if (!FunsDictionary.ContainsKey(type))
                    {
                        throw new Exception(string.Format("convert to file failed, unknown type:{0}", type.Name));
                    }
                    var sp = FunsDictionary[type](parameter);
                    section.Parameters.Add(sp);
                }
                serializableParameterSections.Add(section);
            }
            return serializableParameterSections;
        }

        /// <summary>
        /// The simple converters copy Name and Value unchanged; when called through the table, the
        /// cast matches the type that selected the converter.
        /// </summary>
        protected static SerializableParameter GetIntSerializableParameter(IParameter parameter)
        {
            var parameterInfo = (IntParameter)parameter;
            var sp = new SerializableParameter
            {
                Name = parameterInfo.Name,
                Value = parameterInfo.Value
            };
            return sp;
        }

        protected static SerializableParameter GetLongSerializableParameter(IParameter parameter)
        {
            var parameterInfo = (LongParameter)parameter;
            var sp = new SerializableParameter
            {
                Name = parameterInfo.Name,
                Value = parameterInfo.Value
            };
            return sp;
        }

        protected static SerializableParameter GetBoolSerializableParameter(IParameter parameter)
        {
            var parameterInfo = (BoolParameter)parameter;
            var sp = new SerializableParameter
            {
                Name = parameterInfo.Name,
                Value = parameterInfo.Value
            };
            return sp;
        }

        protected static SerializableParameter GetStringSerializableParameter(IParameter parameter)
        {
            var parameterInfo = (StringParameter)parameter;
            var sp = new SerializableParameter
            {
                Name = parameterInfo.Name,
                Value = parameterInfo.Value
            };
            return sp;
        }

        /// <summary>
        /// Boxes each Source item into a list of object and stores the selected Value as
        /// DefaultValue.
        /// </summary>
        protected static SerializableParameter GetEnumStringSerializableParameter(IParameter parameter)
        {
            var parameterInfo = (EnumStringParameter)parameter;
            var source = parameterInfo.Source.Select(soucreItem => (object)soucreItem).ToList();
            var sv = new SourceValue { Source = source, DefaultValue = parameterInfo.Value };
            var sp = new SerializableParameter
            {
                Name = parameterInfo.Name,
                Value = sv,
            };
            return sp;
        }

        /// <summary>
        /// The parameter's Value becomes DefaultValue next to the bounds, matching the DefaultValue
        /// property that GetRnageValue reads back by name.
        /// </summary>
        protected static SerializableParameter GetRangeLongSerializableParameter(IParameter parameter)
        {
            var parameterInfo = (RangeLongParameter)parameter;
            var value = new LongRangeValue
            {
                MaxValue = parameterInfo.MaxValue,
                MinValue = parameterInfo.MinValue,
                DefaultValue = parameterInfo.Value
            };
            var sp = new SerializableParameter
            {
                Name = parameterInfo.Name,
                Value = value
            };
            return sp;
        }

        protected static SerializableParameter GetRangIntSerializableParameter(IParameter parameter)
        {
            var parameterInfo = (RangeIntParameter)parameter;
            var value = new IntRangeValue
            {
                MaxValue = parameterInfo.MaxValue,
                MinValue = parameterInfo.MinValue,
                DefaultValue = parameterInfo.Value
            };
            var sp = new SerializableParameter
            {
                Name = parameterInfo.Name,
                Value = value
            };
            return sp;
        }
    }
}
