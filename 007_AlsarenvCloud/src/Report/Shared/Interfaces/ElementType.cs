using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    /// <summary>
    /// 表示模版节点的类型
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable, JsonObject]
    public struct ElementType : IEquatable<ElementType>
    {
        /// <summary>
        /// 获取或设置模版节点类型的原始名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 初始化 <see cref="ElementType"/> 的新实例
        /// </summary> 
        /// <param name="name">模版节点类型的原始名称</param>
        public ElementType(string name)
        {
            // Name is the whole identity of the struct. default(ElementType) has a null Name.
            Name = name;
        }

        /// <summary>
        /// 判断两个对象是否相同
        /// </summary>
        /// <param name="other">要比较的另一个对象</param>
        public bool Equals(ElementType other)
        {
            // Ordinal, case-sensitive comparison, so "line" does not equal Line. Two default
            // instances, each with a null Name, are equal.
            return string.Equals(Name, other.Name);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            // Because this is a struct, a boxed ElementType is never null. Null here only means no
            // value was passed.
            if (obj == null) return false;
            // Unboxes and compares by Name. Any other type returns false.
            return obj is ElementType && Equals((ElementType)obj);
        }

        /// <summary>
        /// 返回当前实例的哈希值
        /// </summary>
        public override int GetHashCode()
        {
            // Matches Equals: a null Name hashes to 0, so default instances share one hash.
            return Name?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// 空格
        /// </summary>
        public static readonly ElementType Space = new ElementType("Space");
        /// <summary>
        /// 线条
        /// </summary>
        public static readonly ElementType Line = new ElementType("Line");
        /// <summary>
        /// 静态图片
        /// </summary>
        public static readonly ElementType StaticImage = new ElementType("StaticImage");
        /// <summary>
        /// 输入图片
        /// </summary>
        public static readonly ElementType InputImage = new ElementType("InputImage");
        /// <summary>
        /// 图片列表
        /// </summary>
        public static readonly ElementType ImageList = new ElementType("ImageList");
        /// <summary>
        /// 自动图谱
        /// </summary>
        public static readonly ElementType AtlasElement = new ElementType("AtlasElement");
        /// <summary>
        /// 静态文本
        /// </summary>
        public static readonly ElementType StaticText = new ElementType("StaticText");
        /// <summary>
        /// 输入文本
        /// </summary>
        public static readonly ElementType InputText = new ElementType("InputText");
        /// <summary>
        /// 单选
        /// </summary>
        public static readonly ElementType SingleSelected = new ElementType("SingleSelected");
        /// <summary>
        /// 垂直单选
        /// </summary>
        public static readonly ElementType SingleSelectedVertical = new ElementType("SingleSelectedVertical");
        /// <summary>
        /// 多选
        /// </summary>
        public static readonly ElementType MultiSelected = new ElementType("MultiSelected");
        /// <summary>
        /// 垂直多选
        /// </summary>
        public static readonly ElementType MultiSelectedVertical = new ElementType("MultiSelectedVertical");
        /// <summary>
        /// 日期时间
        /// </summary>
        public static readonly ElementType DateTime = new ElementType("DateTime");
        /// <summary>
        /// 页码
        /// </summary>
        public static readonly ElementType PageNumber = new ElementType("PageNumber");
        /// <summary>
        /// 段落
        /// </summary>
        public static readonly ElementType Paragraph = new ElementType("Paragraph");

        #region 表格节点类型
        /// <summary>
        /// 表示Word图形表的行与列，即表格布局
        /// </summary>
        public static readonly ElementType RTGrid = new ElementType("RTGrid");
        /// <summary>
        /// 表示Word图形表中的一个单元格
        /// </summary>
        public static readonly ElementType RTCell = new ElementType("RTCell");
        /// <summary>
        /// 表示Word图形表
        /// </summary>
        public static readonly ElementType RTTable = new ElementType("RTTable");
        
        #endregion
    }
}
