/*
 * Setting record that is also file-storable, holding an Id and the list of serializable parameter
 * sections.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter
{
    public class SectionParameters : ISetting, IFileStorage
    {
        public string Id { get; set; }

        public List<ISerializableParameterSection> Sections { get; set; }
    }
}
