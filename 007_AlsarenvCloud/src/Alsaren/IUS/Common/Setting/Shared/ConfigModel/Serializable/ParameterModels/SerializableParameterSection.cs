/*
 * A named group of serializable parameters, produced by the converter for each section name.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.ParameterModels
{
    public class SerializableParameterSection : ISerializableParameterSection
    {
        /// <summary>
        /// Parameters starts as an empty list so the converter can add to it directly.
        /// </summary>
        public SerializableParameterSection()
        {
            this.Parameters = new List<ISerializableParameter>();
        }
        public string Name { get; set; }
        public IList<ISerializableParameter> Parameters { get; set; }
    }
}
