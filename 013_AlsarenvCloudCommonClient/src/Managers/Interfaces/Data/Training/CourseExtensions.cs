/*
 * Keeps a CourseConfig under an Id as an internal IFileStorage record. DataContract and DataMember
 * mark both properties for data contract serialization, and within the class Content is set only
 * in the constructor.
 */
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    [DataContract]
    internal class CourseExtensions : IFileStorage
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public CourseConfig Content { get; private set; }

        public CourseExtensions(string id, CourseConfig content)
        {
            this.Id = id;
            this.Content = content;
        }
    }
}
