/*
 * Storable settings object pairing an Id with a list of serializable parameter sections; both are
 * plain properties with no logic, and Sections starts as null.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter
{
    public class SectionParameters : ISetting, IFileStorage
    {
        public string Id { get; set; }
        public List<ISerializableParameterSection> Sections { get; set; }
    }
}
