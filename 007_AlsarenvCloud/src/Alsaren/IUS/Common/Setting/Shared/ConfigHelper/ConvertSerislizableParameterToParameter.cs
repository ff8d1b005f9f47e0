/*
 * Turns deserialized configuration sections into typed parameter objects. Each entry's runtime
 * value type is looked up in a table of factory methods. The chosen factory builds an int, long,
 * bool, string, ranged or choice-list parameter tagged with its section name.
 * GetAllSectionParameters fills a static, name-keyed dictionary shared by all instances and calls
 * ChangeInitialValue on each parameter. GetServerParameters returns a fresh list per call without
 * touching that dictionary. Creating an instance replaces the shared dictionary with an empty one,
 * so it must happen before loading.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.ParameterModels;
using System.Linq;
using Newtonsoft.Json;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigHelper
{
    public class ConvertSerislizableParameterToParameter
    {
        /// <summary>
        /// Static, so every instance reads and writes the same dictionary; keys are parameter names
        /// only, without the section name.
        /// </summary>
        protected static Dictionary<string, IParameter> Parameters;

        /// <summary>
        /// Maps the exact runtime type of a parameter's Value to the factory that builds it; a
        /// value must have one of these types to load, so a double or a subclass of a listed type
        /// finds no entry.
        /// </summary>
        protected readonly Dictionary<Type, Func<ISerializableParameter, string, IParameter>> FunsDictionary = new Dictionary<Type, Func<ISerializableParameter, string, IParameter>>()
        {
            {typeof(bool),GetBoolParameter },
            {typeof(int),GetIntParameter },
            {typeof(long),GetLongParameter},
            {typeof(string),GetStringParameter },
            {typeof(LongRangeValue),GetRangeLongParameter },
            {typeof(IntRangeValue),GetRangeIntParameter },
            {typeof(SourceValue),GetEnumStringParameter },

        };

        /// <summary>
        /// Each new instance discards whatever was loaded before, because the dictionary it
        /// replaces is static.
        /// </summary>
        public ConvertSerislizableParameterToParameter()
        {
            Parameters = new Dictionary<string, IParameter>();
        }

        /// <summary>
        /// Returns the shared dictionary itself, so entries accumulate across calls and a reference
        /// held by a caller sees later additions; a null list makes Any throw
        /// ArgumentNullException.
        /// </summary>
        public Dictionary<string, IParameter> GetAllSectionParameters(List<ISerializableParameterSection> sections)
        {
            if (!sections.Any()) return Parameters;

            foreach (var section in sections)
            {
                LoadParameteterFromSetion(section);
            }
            return Parameters;
        }

        /// <summary>
        /// Appends to a new list instead of the name-keyed dictionary, so the same name in several
        /// sections is kept, and ChangeInitialValue is not called on this path.
        /// </summary>
        public List<IParameter> GetServerParameters(List<ISerializableParameterSection> sections)
        {
            var result = new List<IParameter>();
            if (!sections.Any()) return result;

            foreach (var section in sections)
            {
                LoadServerParameterFromSection(section, result);
            }
            return result;
        }


        private void LoadServerParameterFromSection(ISerializableParameterSection section, List<IParameter> parameters)
        {
            var sectionName = section.Name;
            foreach (var item in section.Parameters)
            {
                // Throws a descriptive exception for an unlisted type before the lookup below,
                // which would otherwise fail with KeyNotFoundException.
                var type = IsTypeExist(item);
                var funsDictionary = FunsDictionary[type](item, sectionName);
                parameters.Add(funsDictionary);
            }
        }


        private void LoadParameteterFromSetion(ISerializableParameterSection section)
        {
            var sectionName = section.Name;
            foreach (var item in section.Parameters)
            {
                var type = IsTypeExist(item);
                var funsDictionary = FunsDictionary[type](item, sectionName);
                funsDictionary.ChangeInitialValue();
                // Dictionary.Add throws ArgumentException when a parameter of the same name was
                // already added, from this or any earlier section, since the name is the only key.
                Parameters.Add(item.Name, funsDictionary);

            }
        }

        private Type IsTypeExist(ISerializableParameter item)
        {
            // Uses the runtime type, not the declared one: a boxed 5 gives Int32 and 5L gives
            // Int64, which select different factories.
            var type = item.Value.GetType();
            if (!FunsDictionary.ContainsKey(type))
            {
                throw new Exception("unknown type:" + type.Name);
            }

            return type;
        }


        #region 扩展,设置对应的参数值

        protected static IParameter GetIntParameter(ISerializableParameter item, string sectionName)
        {
            // Unboxing needs the exact type; when reached through the table this holds, because
            // this factory is keyed by Int32.
            var value = (int)item.Value;
            var intParameter = new IntParameter
            {
                Section = sectionName,
                Value = value,
                Name = item.Name
            };
            return intParameter;
        }
        protected static IParameter GetLongParameter(ISerializableParameter item, string sectionName)
        {
            var value = (long)item.Value;
            var longParameter = new LongParameter()
            {
                Section = sectionName,
                Value = value,
                Name = item.Name
            };
            return longParameter;
        }
        protected static IParameter GetBoolParameter(ISerializableParameter item, string sectionName)
        {
            var value = (bool)item.Value;
            var boolParameter = new BoolParameter
            {
                Section = sectionName,
                Value = value,
                Name = item.Name
            };
            return boolParameter;
        }
        protected static IParameter GetStringParameter(ISerializableParameter item, string sectionName)
        {
            var value = (string)item.Value;
            var stringParameter = new StringParameter()
            {
                Section = sectionName,
                Value = value,
                Name = item.Name
            };
            return stringParameter;
        }

        protected static IParameter GetJsonParameter(ISerializableParameter item, string sectionName)
        {
            // Serializes whatever object Value holds to JSON text and stores it as a string
            // parameter, so a list holding 1 and 2 becomes the string [1,2].
            var json = JsonConvert.SerializeObject(item.Value);
            var stringParameter = new StringParameter()
            {
                Section = sectionName,
                Value = json,
                Name = item.Name
            };
            return stringParameter;
        }

        protected static IParameter GetRangeLongParameter(ISerializableParameter item, string sectionName)
        {
            // The pattern binds the typed value; reached through the table it always matches,
            // since the key is this exact type.
            if (!(item.Value is LongRangeValue longRangeValue)) return null;
            // Example: MinValue 1, MaxValue 100 and DefaultValue 10 give a parameter whose current
            // Value starts at 10 within 1..100.
            var rangeLongParameter = new RangeLongParameter()
            {
                Section = sectionName,
                MaxValue = longRangeValue.MaxValue,
                MinValue = longRangeValue.MinValue,
                Value = longRangeValue.DefaultValue,
                Name = item.Name
            };
            return rangeLongParameter;
        }

        protected static IParameter GetRangeIntParameter(ISerializableParameter item, string sectionName)
        {
            if (!(item.Value is IntRangeValue intRangeValue)) return null;
            var rangeIntParameter = new RangeIntParameter()
            {
                Section = sectionName,
                MaxValue = intRangeValue.MaxValue,
                MinValue = intRangeValue.MinValue,
                Value = intRangeValue.DefaultValue,
                Name = item.Name
            };
            return rangeIntParameter;
        }

        protected static IParameter GetEnumStringParameter(ISerializableParameter item, string sectionName)
        {
            if (!(item.Value is SourceValue sourceValue)) return null;

            // Choices are stored as strings, like the Value; Source [1, 2, 3] with DefaultValue 2
            // gives Source ["1", "2", "3"] and Value "2".
            var source = sourceValue.Source.Select(soucreItem => soucreItem.ToString()).ToList();
            var enumStringParameter = new EnumStringParameter()
            {
                Section = sectionName,
                Value = sourceValue.DefaultValue.ToString(),
                Source = source,
                Name = item.Name
            };
            return enumStringParameter;
        }
        #endregion
    }
}
