/*
 * Abstract base for named, keyed setting items. Each XmlInclude names a derived setting type, so
 * XmlSerializer can handle those types wherever a member is declared as this base. GetObjectData
 * writes the Name and Key that every item shares.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    [Serializable]
    [XmlInclude(typeof(FeatureItemInfo))]
    [XmlInclude(typeof(ApplyLicenseInfo))]
    [XmlInclude(typeof(BoolParameterInfo))]
    [XmlInclude(typeof(StringParameterInfo))]
    [XmlInclude(typeof(ChoiceParameterInfo))]
    [XmlInclude(typeof(GroupSettingInfo))]
    [XmlInclude(typeof(ListPageSettingInfo))]
    [XmlInclude(typeof(CommandSettingInfo))]
    [XmlInclude(typeof(CommandResultPageSettingInfo))]
    [XmlInclude(typeof(ExtendCommandSettingInfo))]
    public abstract class NameItemSettingInfo : ISerializable
    {
        public string Name { get; set; }

        public string Key { get; set; }

        /// <summary>
        /// Virtual so that derived settings can call this first and then add their own entries
        /// under distinct keys.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("Key", Key);
        }
    }
}
