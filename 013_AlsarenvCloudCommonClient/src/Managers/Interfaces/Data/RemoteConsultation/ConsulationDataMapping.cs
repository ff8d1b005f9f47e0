/*
 * Links a local data ID to a remote one for a consultation data item. ToString and Convert form a
 * round trip through the colon-separated text "Id:DataType:LocalDataId:RemoteDataId:UserName".
 */
using System;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    public class ConsulationDataMapping : IFileStorage
    {
        public string Id { get; set; }

        public string LocalDataId { get; set; }

        public string RemoteDataId { get; set; }

        public ConsulationDataType DataType { get; set; }

        public string UserName { get; set; }

        public override string ToString()
        {
            return $"{Id}:{DataType}:{LocalDataId}:{RemoteDataId}:{UserName}";
        }

        /// <summary>
        /// True when the name equals either the local or the remote ID.
        /// </summary>
        public static bool CheckMappingWithGivenFileName(string fileName, ConsulationDataMapping consulationDataMapping)
        {
            return consulationDataMapping.LocalDataId == fileName || consulationDataMapping.RemoteDataId == fileName;
        }

        /// <summary>
        /// Needs at least four fields and a DataType that parses, otherwise null; a fifth field
        /// sets UserName, further fields are ignored, and a colon inside any value shifts the
        /// fields that follow it.
        /// </summary>
        public static ConsulationDataMapping Convert(string context)
        {
            var contents = context.Split(':');
            if (contents.Length >= 4 && Enum.TryParse<ConsulationDataType>(contents[1], out var data))
            {
                var mapping = new ConsulationDataMapping();
                mapping.Id = contents[0];
                mapping.DataType = data;
                mapping.LocalDataId = contents[2];
                mapping.RemoteDataId = contents[3];
                if (contents.Length > 4)
                {
                    mapping.UserName = contents[4];
                }
                return mapping;
            }
            return null;
        }
    }
}
