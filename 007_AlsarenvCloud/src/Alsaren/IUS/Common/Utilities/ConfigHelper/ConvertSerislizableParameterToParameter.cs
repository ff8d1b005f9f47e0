/*
 * Turns serialized sections of name/value pairs into typed IParameter objects. Each item's runtime
 * value type is looked up in FunsDictionary to pick a factory that builds the matching parameter
 * with its section name attached. GetAllSectionParameters snapshots each parameter's initial value
 * and collects them in a dictionary keyed by name, held in the Parameters field;
 * GetServerParameters returns a plain list without snapshotting. A value type with no factory
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.ConfigModel.Parameters;
using Alsaren.IUS.Common.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels;

namespace Alsaren.IUS.Common.Utilities.ConfigHelper
{
    public class ConvertSerislizableParameterToParameter
    {
        /// <summary>
        /// Owned by this instance and rebuilt on each call to GetAllSectionParameters.
        /// </summary>
        protected Dictionary<string, IParameter> Parameters;

        /// <summary>
        /// Maps the exact runtime type of a serialized value to the factory that builds its
        /// parameter; for example an int value 5 goes to GetIntParameter and yields an IntParameter
        /// with Value 5. A subclass of a listed type does not match, since the lookup is by the
        /// type itself.
        /// </summary>
        protected readonly Dictionary<Type, Func<ISerializableParameter, string, IParameter>> FunsDictionary =
            new Dictionary<Type, Func<ISerializableParameter, string, IParameter>>
            {
                {typeof(bool), GetBoolParameter },
                {typeof(int),  GetIntParameter },
                {typeof(long),  GetLongParameter},
                {typeof(string),  GetStringParameter },
                {typeof(LongRangeValue),  GetRangeLongParameter },
                {typeof(IntRangeValue),  GetRangeIntParameter },
                {typeof(SourceValue),  GetEnumStringParameter }
            };

        public ConvertSerislizableParameterToParameter()
        {
            Parameters = new Dictionary<string, IParameter>();
        }

        /// <summary>
        /// Adds the parameters of every section to a new dictionary, keyed by parameter name
        /// only, and returns that dictionary.
        /// </summary>
        public Dictionary<string, IParameter> GetAllSectionParameters(List<ISerializableParameterSection> sections)
        {
            Parameters = new Dictionary<string, IParameter>();
            // An empty list returns an empty dictionary.
            if (!sections.Any()) return Parameters;
            foreach (var item in sections)
            {
                LoadParameteterFromSetion(item);
            }

            return Parameters;
        }

        /// <summary>
        /// Builds one parameter per item across all sections, in order, without calling
        /// ChangeInitialValue and without touching the Parameters field; duplicate names are all
        /// kept because the result is a list.
        /// </summary>
        public List<IParameter> GetServerParameters(List<ISerializableParameterSection> sections)
        {
            var serverParameters = new List<IParameter>();
            if (!sections.Any()) return serverParameters;
            foreach (var item in sections)
            {
                LoadServerParameterFromSection(item, serverParameters);
            }
            return serverParameters;
        }

        private void LoadServerParameterFromSection(ISerializableParameterSection section, List<IParameter> parameters)
        {
            var sectionName = section.Name;
            foreach (var item in section.Parameters)
            {
                var t = IsTypeExist(item);
                // IsTypeExist has already confirmed the key, so this indexer cannot miss.
                var serParameter = FunsDictionary[t](item, sectionName);
                parameters.Add(serParameter);
            }
        }

        /// <summary>
        /// Fills the Parameters field; an unknown value type throws partway through, leaving the
        /// parameters added before it in the dictionary.
        /// </summary>
        private void LoadParameteterFromSetion(ISerializableParameterSection section)
        {
            var sectionName = section.Name;
            foreach (var item in section.Parameters)
            {
                var t = IsTypeExist(item);
                var parameter = FunsDictionary[t](item, sectionName);
                // Snapshots the loaded value so IsChanged reports false until the parameter is
                // edited.
                parameter.ChangeInitialValue();
                // Keys are names only, so the same name in two sections makes Dictionary.Add throw
                // ArgumentException.
                Parameters.Add(item.Name, parameter);
            }
        }

        /// <summary>
        /// Returns the exact runtime type of the item's value once a factory is known to exist for
        /// it, otherwise throws a plain Exception naming the type.
        /// </summary>
        private Type IsTypeExist(ISerializableParameter item)
        {
            // A null Value throws NullReferenceException here, before any lookup.
            var t = item.Value.GetType();
            if (!FunsDictionary.ContainsKey(t))
            {
                throw new Exception($"unknown type:{t.Name}");
            }
            return t;
        }

        /// <summary>
        /// Each factory copies name and section and sets Value through its setter; no handler can
        /// be subscribed yet, so nothing is notified.
        /// </summary>
        protected static IParameter GetIntParameter(ISerializableParameter item, string sectionName)
        {
            // Unboxing needs the boxed value to be exactly int, which the type check before the
            // lookup already guarantees.
            var val = (int) item.Value;
            var p = new IntParameter()
            {
                Section = sectionName,
                Value = val,
                Name = item.Name
            };
            return p;
        }

        protected static IParameter GetLongParameter(ISerializableParameter item, string sectionName)
        {
            var val = (long)item.Value;
            var p = new LongParameter()
            {
                Section = sectionName,
                Value = val,
                Name = item.Name
            };
            return p;
        }

        protected static IParameter GetBoolParameter(ISerializableParameter item, string sectionName)
        {
            var val = (bool)item.Value;
            var p = new BoolParameter()
            {
                Section = sectionName,
                Value = val,
                Name = item.Name
            };
            return p;
        }

        protected static IParameter GetStringParameter(ISerializableParameter item, string sectionName)
        {
            var val = (string) item.Value;
            var p = new StringParameter()
            {
                Section = sectionName,
                Value = val,
                Name = item.Name
            };
            return p;
        }

        protected static IParameter GetRangeLongParameter(ISerializableParameter item, string sectionName)
        {
            var val = item.Value as LongRangeValue;
            // Reached through FunsDictionary the as-cast always succeeds, because the type was
            // matched exactly; a direct call with another value type gets null.
            if (val == null) return null;
            var p = new RangeLongParameter()
            {
                Section = sectionName,
                MaxValue = val.MaxValue,
                MinValue = val.MinValue,
                Value = val.DefaultValue,
                Name = item.Name
            };
            return p;
        }

        protected static IParameter GetRangeIntParameter(ISerializableParameter item, string sectionName)
        {
            var val = item.Value as IntRangeValue;
            if (val == null) return null;
            var p = new RangeIntParameter()
            {
                Section = sectionName,
                MaxValue = val.MaxValue,
                MinValue = val.MinValue,
                Value = val.DefaultValue,
                Name = item.Name
            };
            return p;
        }

        protected static IParameter GetEnumStringParameter(ISerializableParameter item, string sectionName)
        {
            var val = item.Value as SourceValue;
            if (val == null) return null;
            // Each option is turned into text with ToString, so an option of int 3 becomes "3"; a
            // null Source or a null option throws.
            var stringList = val.Source.Select((object soucreItem) => soucreItem.ToString()).ToList();
            // The default is converted the same way as the options, so a DefaultValue of 3 gives
            // Value "3".
            var p = new EnumStringParameter()
            {
                Section = sectionName,
                Value = val.DefaultValue.ToString(),
                Source = stringList,
                Name = item.Name
            };
            return p;
        }
    }
}
