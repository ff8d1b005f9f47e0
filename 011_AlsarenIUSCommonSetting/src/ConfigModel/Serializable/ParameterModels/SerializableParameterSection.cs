/*
 * A named group of serializable parameters, matching one Section name.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels
{
    public class SerializableParameterSection : ISerializableParameterSection
    {
        public string Name { get; set; }
        public IList<ISerializableParameter> Parameters { get; set; }

        /// <summary>
        /// Starts with an empty list so callers can Add straight away and an unfilled section
        /// counts as empty.
        /// </summary>
        public SerializableParameterSection()
        {
            Parameters = new List<ISerializableParameter>();
        }
    }
}
