/*
 * Storable list of string values tagged with an Id. Both are data members, and Values can only be
 * replaced through the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    [DataContract]
    internal class CourseExtensions : IFileStorage
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public List<string> Values { get; private set; }

        public CourseExtensions(List<string> values)
        {
            Values = values;
        }
    }
}
