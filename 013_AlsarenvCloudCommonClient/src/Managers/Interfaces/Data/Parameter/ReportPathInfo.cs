/*
 * Data-contract record of one organization's report storage path and default flag. The Path and
 * IsDefault setters set IsChanged only when the value really differs. Nothing here clears
 * IsChanged again. Because IsChanged is ignored by the serializer, it is not saved and reflects
 * only changes made in this instance.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter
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
                if (value != _path)
                {
                    _path = value;
                    IsChanged = true;
                }
            }
        }

        [DataMember]
        public bool IsDefault
        {
            get => _isDefault;
            set
            {
                if (value != _isDefault)
                {
                    _isDefault = value;
                    IsChanged = true;
                }
            }
        }
    }
}
