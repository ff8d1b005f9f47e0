/*
 * Rebuilds typed parameters from serialized settings sections, the reverse of the client
 * serializer. Each serialized parameter is dispatched through FunsDictionary by the runtime type
 * of its Value. Values of type List<SerializableParameter> go to GetEnumObjectParameter, which
 * picks the storage-disk or report-storage builder by parameter name. The builders fill
 * StorageDiskInfo or ReportPathInfo objects by matching child names to property names through
 * reflection. Results collect in the inherited Parameters dictionary, keyed by parameter name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.ConfigHelper;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class ConvertSerislizableParameterToParameterClient : ConvertSerislizableParameterToParameter
    {
        /// <summary>
        /// The base constructor runs first and may already map List&lt;SerializableParameter&gt;.
        /// The entry is overwritten in that case, and added otherwise, so the client handler always
        /// wins.
        /// </summary>
        public ConvertSerislizableParameterToParameterClient()
        {
            if (FunsDictionary.Keys.Contains(typeof(List<SerializableParameter>)))
            {
                FunsDictionary[typeof(List<SerializableParameter>)] = GetEnumObjectParameter;
            }
            else
            {
                FunsDictionary.Add(typeof(List<SerializableParameter>), GetEnumObjectParameter);
            }
        }

        /// <summary>
        /// Declared with new, so this version runs only when the object is referenced as the client
        /// type. A call through a base-typed reference reaches the base method instead.
        /// </summary>
        public new Dictionary<string, IParameter> GetAllSectionParameters(
            List<ISerializableParameterSection> sections)
        {
            // With no sections, the current Parameters are returned unchanged. Parameters persist
            // across calls, so loading the same names twice makes Add fail on the duplicate key.
            if (!sections.Any())
                return Parameters;
            foreach (var item in sections)
            {
                LoadParameteterFromSetion(item);
            }
            return Parameters;
        }

        void LoadParameteterFromSetion(ISerializableParameterSection section)
        {
            var sectionName = section.Name;

            //加载每个section下的所有选项
            foreach (var item in section.Parameters)
            {
                // Dispatch depends on the runtime type of the value, not on the parameter name. A
                // value type with no registered converter stops the load with an exception.
                var paramType = item.Value.GetType();
                if (!FunsDictionary.ContainsKey(paramType))
                {
                    throw new Exception("load paramteter failed,unknown type:" + paramType.Name);
                }

                var param = FunsDictionary[paramType].Invoke(item, sectionName);

                // ChangeInitialValue is called before the parameter is stored.
                param.ChangeInitialValue();

                Parameters.Add(item.Name, param);
            }

        }

        protected static new IParameter GetEnumObjectParameter(ISerializableParameter item,
            string sectionName)
        {
            // Example: a parameter named "StorageDisks" builds an EnumStorageDiskParametrer. One
            // named "ReportStorage" builds an EnumReportStorageParameter. Any other name returns
            // null.
            if (item.Name == "StorageDisks")
            {
                var param = GetEnumStorgeDiskParameter(sectionName,
                    item.Name, (List<SerializableParameter>)item.Value);
                return param;
            }

            if (item.Name == "ReportStorage")
            {
                var param = GetEnumReportStorageParameter(sectionName,
                    item.Name, (List<SerializableParameter>)item.Value);
                return param;
            }
            return null;
        }

        private static IParameter GetEnumStorgeDiskParameter(string setionNmae, string name,
            List<SerializableParameter> serializableParameters)
        {
            var param = new EnumStorageDiskParametrer
            {
                Section = setionNmae,
                Name = name
            };

            foreach (var serializableParameter in serializableParameters)
            {
                var info = new StorageDiskInfo();

                // Only children whose Value is exactly a List<ISerializableParameter> are copied.
                // Any other child still adds a StorageDiskInfo, left with its default property
                // values.
                if (serializableParameter.Value is List<ISerializableParameter> list)
                {
                    var properties = info.GetType().GetProperties();
                    foreach (var innerItem in list)
                    {
                        foreach (var property in properties)
                        {
                            // Names that match no property are ignored. A matching name stops the
                            // inner search after one assignment.
                            if (property.Name != innerItem.Name)
                            {
                                continue;
                            }

                            // SetValue assigns the raw value, so it must already have the
                            // property's type; otherwise reflection throws.
                            info.GetType().GetProperty(property.Name)?.SetValue(info, innerItem.Value);
                            break;
                        }
                    }
                }
                param.AddStorageDiskParameter(info);
            }

            return param;
        }

        protected static IParameter GetEnumReportStorageParameter(string setionNmae, string name,
            List<SerializableParameter> serializableParameters)
        {
            var param = new EnumReportStorageParameter
            {
                Section = setionNmae,
                Name = name
            };

            foreach (var serializableParameter in serializableParameters)
            {
                var info = new ReportPathInfo();

                if (serializableParameter.Value is List<ISerializableParameter> list)
                {
                    var properties = info.GetType().GetProperties();
                    foreach (var innerItem in list)
                    {
                        foreach (var property in properties)
                        {
                            if (property.Name != innerItem.Name)
                            {
                                continue;
                            }

                            // IsDefault is parsed from text. Both the bool true (whose text is
                            // "True") and the string "true" give true after lowercasing. Anything
                            // else, such as "false" or "1", gives false.
                            if (property.Name == nameof(info.IsDefault))
                            {
                                info.GetType().GetProperty(property.Name)?.SetValue(info, innerItem.Value.ToString().ToLower().StartsWith("true"));
                            }
                            else
                            {
                                info.GetType().GetProperty(property.Name)?.SetValue(info, innerItem.Value);
                            }

                            break;
                        }
                    }
                }
                param.AddReportParameter(info);
            }

            return param;
        }
    }
}
