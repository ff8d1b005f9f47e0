using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    //修改XmlInclude时请保持声明顺序为：
    //先父类
    //后根据父类名称的字母表顺序排
    [Serializable]
    //FeatureItemInfo相关
    [XmlInclude(typeof(FeatureItemInfo))]
    [XmlInclude(typeof(ApplyLicenseInfo))]
    //ParameterInfo相关
    [XmlInclude(typeof(BoolParameterInfo))]
    [XmlInclude(typeof(StringParameterInfo))]
    [XmlInclude(typeof(ChoiceParameterInfo))]
    //SettingObject相关
    [XmlInclude(typeof(GroupSettingInfo))]
    [XmlInclude(typeof(ListPageSettingInfo))]
    [XmlInclude(typeof(CommandSettingInfo))]
    [XmlInclude(typeof(CommandResultPageSettingInfo))]
    [XmlInclude(typeof(ExtendCommandSettingInfo))]
    public abstract class NameItemSettingInfo : ISerializable
    {
        /// <summary>
        /// 元素名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 元素Key
        /// </summary>
        public string Key { get; set; }

        #region Implementation of ISerializable

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Subclasses that override this must call the base method so Name and Key are still
            // written.
            info.AddValue("Name", Name);
            info.AddValue("Key", Key);
        }

        #endregion
    }
}
