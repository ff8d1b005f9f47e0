/*
 * Rebuilds parameter objects from serializable sections. It picks a builder from the runtime type
 * of each record's Value: bool, int, long, string, or one of the three wrapper records.
 * GetAllSectionParameters collects results into a name-keyed dictionary and marks each loaded
 * value as both initial and saved. GetServerParameters returns a plain list and leaves that state
 * untouched. The dictionary is a static field that every constructor call resets, so all instances
 * share whatever was loaded last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;

namespace Alsaren.IUS.Common.Setting.ConfigHelper
{
    public class ConvertSerislizableParameterToParameter
    {
        /// <summary>
        /// Replaces the shared static dictionary, discarding anything loaded through earlier
        /// instances.
        /// </summary>
        public ConvertSerislizableParameterToParameter()
        {
            Parameters = new Dictionary<string, IParameter>();
        }

        /// <summary>
        /// Static, so one dictionary is shared by every instance and is keyed only by parameter
        /// name, not by section.
        /// </summary>
        protected static Dictionary<string, IParameter> Parameters;

        /// <summary>
        /// Keys are the runtime types of the stored Value. A number boxed as long therefore builds
        /// a LongParameter, and one boxed as int builds an IntParameter.
        /// </summary>
        protected readonly Dictionary<Type, Func<ISerializableParameter, string, IParameter>> FunsDictionary = new Dictionary
            <Type, Func<ISerializableParameter, string, IParameter>>
        {
            {typeof (bool), GetBoolParameter},
            {typeof (int), GetIntParameter},
            {typeof (long), GetLongParameter},
            {typeof (string), GetStringParameter},
            {typeof (LongRangeValue), GetRangeLongParameter},
            {typeof (IntRangeValue), GetRangeIntParameter},
            {typeof (SourceValue), GetEnumStringParameter},
        };

        public Dictionary<string, IParameter> GetAllSectionParameters(List<ISerializableParameterSection> sections)
        {
            // With no sections the shared dictionary is returned as is, which may still hold
            // results of an earlier call on this instance.
            if (!sections.Any())
            { return Parameters; }
            foreach (var section in sections)
            {
                LoadParameteterFromSetion(section);
            }
            return Parameters;
        }

        /// <summary>
        /// Builds a fresh list on each call, and ChangeInitialValue is not called. Each parameter's
        /// initial value therefore stays default, and IsChanged reports true for any non-default
        /// value.
        /// </summary>
        public List<IParameter> GetServerParameters(List<ISerializableParameterSection> sections)
        {
            var parameters = new List<IParameter>();
            if (!sections.Any())
            { return parameters; }
            foreach (var section in sections)
            {
                LoadServerParameterFromSection(section, parameters);
            }
            return parameters;
        }

        private void LoadServerParameterFromSection(ISerializableParameterSection section, List<IParameter> parameters)
        {
            var sectionName = section.Name;
            foreach (var item in section.Parameters)
            {
                var type = IsTypeExist(item);
                var parameter = FunsDictionary[type](item, sectionName);
                parameters.Add(parameter);
            }
        }

        private void LoadParameteterFromSetion(ISerializableParameterSection section)
        {
            var sectionName = section.Name;
            foreach (var item in section.Parameters)
            {
                var type = IsTypeExist(item);
                var parameter = FunsDictionary[type](item, sectionName);
                // Called before the parameter is stored, so that IsChanged starts false and
                // SavedValue equals the loaded value.
                parameter.ChangeInitialValue();
                // Dictionary.Add throws on a duplicate name, even if the two parameters sit in
                // different sections.
                Parameters.Add(item.Name, parameter);
            }
        }

        /// <summary>
        /// Returns the Value's runtime type for dispatch. A null Value throws at GetType, and a
        /// type without a builder throws with its name.
        /// </summary>
        private Type IsTypeExist(ISerializableParameter item)
        {
            var objValueType = item.Value.GetType();
            if (!FunsDictionary.ContainsKey(objValueType))
            {
                throw new Exception("unknown type:" + objValueType.Name);
            }
            return objValueType;
        }

        protected static IParameter GetIntParameter(ISerializableParameter item, string sectionName)
        {
            // An unboxing cast, so it needs a boxed Int32 exactly; the dispatch by runtime type
            // guarantees that.
            var value = (Int32) item.Value;
            return new IntParameter {Section = sectionName, Value = value, Name = item.Name};
        }

        protected static IParameter GetLongParameter(ISerializableParameter item, string sectionName)
        {
            var value = (Int64) item.Value;
            return new LongParameter() {Section = sectionName, Value = value, Name = item.Name};
        }

        protected static IParameter GetBoolParameter(ISerializableParameter item, string sectionName)
        {
            var value = (bool) item.Value;
            return new BoolParameter {Section = sectionName, Value = value, Name = item.Name};
        }
        
        protected static IParameter GetStringParameter(ISerializableParameter item, string sectionName)
        {
            var value = (string) item.Value;
            return new StringParameter() {Section = sectionName, Value = value, Name = item.Name};
        }
        /// <summary>
        /// Stores the Value as JSON text in a StringParameter.
        /// </summary>
        protected static IParameter GetJsonParameter(ISerializableParameter item, string sectionName)
        {
            var value = JsonConvert.SerializeObject(item.Value);
            return new StringParameter() {Section = sectionName, Value = value, Name = item.Name};
        }
        protected static IParameter GetRangeLongParameter(ISerializableParameter item, string sectionName)
        {
            // Returns null when the Value is not a LongRangeValue; reached through the dictionary,
            // the type always matches.
            var range = item.Value as LongRangeValue;
            if (range == null)
            {
                return null;
            }
            return new RangeLongParameter()
            {
                Section = sectionName,
                MaxValue = range.MaxValue,
                MinValue = range.MinValue,
                Value = range.DefaultValue,
                Name = item.Name
            };
        }

        protected static IParameter GetRangeIntParameter(ISerializableParameter item, string sectionName)
        {
            var range = item.Value as IntRangeValue;
            if (range == null)
            {
                return null;
            }
            return new RangeIntParameter()
            {
                Section = sectionName,
                MaxValue = range.MaxValue,
                MinValue = range.MinValue,
                Value = range.DefaultValue,
                Name = item.Name
            };
        }

        /// <summary>
        /// Choices and the default are turned into text with ToString, so a null DefaultValue
        /// throws.
        /// </summary>
        protected static IParameter GetEnumStringParameter(ISerializableParameter item, string sectionName)
        {
            var sourceItem = item.Value as SourceValue;
            if (sourceItem == null)
            {
                return null;
            }
            var source = sourceItem.Source.Select(soucreItem => soucreItem.ToString()).ToList();
            return new EnumStringParameter()
            {
                Section = sectionName,
                Value = sourceItem.DefaultValue.ToString(),
                Source = source,
                Name = item.Name
            };
        }
    }
}
