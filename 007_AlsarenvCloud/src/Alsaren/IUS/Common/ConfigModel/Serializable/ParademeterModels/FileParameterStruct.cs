/*
 * Identifies one setting by file, section and parameter name, together with a Type for its value.
 */
using System;

namespace Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels
{
    public struct FileParameterStruct
    {
        public string SettingFileName { get; set; }
        public string SectionName { get; set; }
        public string ParameterName { get; set; }
        public Type ValueType { get; set; }
    }
}
