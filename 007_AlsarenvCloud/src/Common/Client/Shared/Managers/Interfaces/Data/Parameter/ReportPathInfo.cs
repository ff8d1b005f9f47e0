/*
 * Serializable report path setting for one organization. Changing Path or IsDefault to a different
 * value sets IsChanged, which is excluded from serialization and is not reset anywhere here.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter
{
    [DataContract]
    public class ReportPathInfo
    {
        private bool _isDefault;
        private string _path;

        [IgnoreDataMember]
        public bool IsChanged { get; private set; }

        [DataMember]
        public string Organization { get; set; }
        
        [DataMember]
        public string OrganizationName { get; set; }

        [DataMember]
        public string Path
        {
            get => _path;
            set
            {
                // Equal values leave IsChanged alone, so assigning the current path again does not
                // count; setting it from its initial null to any other value does.
                if (value == _path)
                    return;
                _path = value;
                IsChanged = true;
            }
        }

        [DataMember]
        public bool IsDefault
        {
            get => _isDefault;
            set
            {
                if (value == _isDefault)
                    return;
                _isDefault = value;
                IsChanged = true;
            }
        }
    }
}
