/*
 * Converts the two client-only storage parameter types, storage disks and report storage paths,
 * into the generic SerializableParameter tree. The constructor registers one converter for each
 * type in the inherited FunsDictionary, keyed by the parameter's type. Each converter casts the
 * parameter, then builds one child per usable entry with a Detail helper. Each child carries the
 * outer parameter's name, and its Value is a list of name/value pairs named after the info
 * properties. The reading side matches these pair names against property names by reflection, so
 * renaming a property changes the stored format.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Setting.ConfigHelper;
using Alsaren.IUS.Common.Setting.ConfigModel;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class ConvertParameterToSerislizableParameterClient:ConvertParameterToSerislizableParameter
    {

        /// <summary>
        /// Base constructors run before this body, so these entries sit alongside whatever
        /// converters the base class registered.
        /// </summary>
        public ConvertParameterToSerislizableParameterClient()
        {
            FunsDictionary.Add(typeof(EnumStorageDiskParametrer), GetEnumStorageDiskSerializableParametrer);
            FunsDictionary.Add(typeof(EnumReportStorageParameter), GetEnumReportStorageSerializableParameter);
        }


        /// <summary>
        /// Only called through FunsDictionary with an EnumStorageDiskParametrer, so the direct cast
        /// is expected to succeed.
        /// </summary>
        private static SerializableParameter GetEnumStorageDiskSerializableParametrer(IParameter parameter)
        {
            var param = (EnumStorageDiskParametrer)parameter;
            var serializableInfos = GetStorageDiskDetailParameters(param.Name, param.StorageDiskInfos);

            // When every disk entry was filtered out, the parameter serializes to null rather than
            // to an empty list. The report storage converter below differs on this.
            if (serializableInfos.Any())
            {
                var serializableParameter = new SerializableParameter
                {
                    Name = param.Name,
                    Value = serializableInfos
                };
                return serializableParameter;
            }

            return null;
        }

        /// <summary>
        /// Unlike the disk converter, this always returns a parameter, even when the list of report
        /// paths is empty.
        /// </summary>
        private static SerializableParameter GetEnumReportStorageSerializableParameter(IParameter parameter)
        {
            var param = (EnumReportStorageParameter)parameter;
            var serializableInfos = GetReportStorageDetailParameters(param.Name, param.ReportsPathInfoes);

            var serializableParameter = new SerializableParameter
            {
                Name = param.Name,
                Value = serializableInfos
            };
            return serializableParameter;
        }

        /// <summary>
        /// Example: with infos [{AccountId "a1", Disk "D:"}, {AccountId "", Disk "E:"}], the second
        /// entry is skipped. The result is one child named name whose Value is [{AccountId, "a1"},
        /// {Disk, "D:"}].
        /// </summary>
        static List<ISerializableParameter> GetStorageDiskDetailParameters(string name,
            List<StorageDiskInfo> infos)
        {
            // The platform manager is looked up once per call, so the root-folder comparison
            // inside the loop uses a single RootFolderPath value.
            var mPlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var parameters = new List<ISerializableParameter>();

            foreach (var item in infos)
            {
                if (string.IsNullOrWhiteSpace(item.AccountId) || string.IsNullOrWhiteSpace(item.Disk))
                {
                    continue;
                }
                // A disk equal to the platform root folder is left out of the saved settings. The
                // == comparison is an exact, case-sensitive string match.
                if (item.Disk == mPlatformManager.RootFolderPath)
                {
                    continue;
                }
                var parameter = new SerializableParameter()
                {
                    Name = name
                };
                var innerParameters = new List<SerializableParameter>
                {
                    new SerializableParameter
                    {
                        // nameof yields the plain property name, here "AccountId", which is the
                        // key the reader later matches by reflection.
                        Name = nameof(item.AccountId),
                        Value = item.AccountId
                    },
                    new SerializableParameter
                    {
                        Name = nameof(item.Disk),
                        Value = item.Disk
                    }
                };
                parameter.Value = innerParameters;
                parameters.Add(parameter);
            }

            return parameters;
        }

        static List<ISerializableParameter> GetReportStorageDetailParameters(string name,
            List<ReportPathInfo> infos)
        {
            var parameters = new List<ISerializableParameter>();

            foreach (var item in infos)
            {
                // An entry is written only if Organization, OrganizationName and Path are all
                // non-blank. IsDefault is not checked because it is not a string.
                if (string.IsNullOrWhiteSpace(item.Organization) || string.IsNullOrWhiteSpace(item.OrganizationName) ||
                    string.IsNullOrWhiteSpace(item.Path))
                {
                    continue;
                }
                
                var parameter = new SerializableParameter()
                {
                    Name = name
                };
                var innerParameters = new List<SerializableParameter>
                {
                    new SerializableParameter
                    {
                        Name = nameof(item.Organization),
                        Value = item.Organization
                    },
                    new SerializableParameter
                    {
                        Name = nameof(item.OrganizationName),
                        Value = item.OrganizationName
                    },
                    new SerializableParameter
                    {
                        Name = nameof(item.Path),
                        Value = item.Path
                    },
                    new SerializableParameter
                    {
                        Name = nameof(item.IsDefault),
                        Value = item.IsDefault
                    }
                };
                parameter.Value = innerParameters;
                parameters.Add(parameter);
            }

            return parameters;
        }
    }
}
