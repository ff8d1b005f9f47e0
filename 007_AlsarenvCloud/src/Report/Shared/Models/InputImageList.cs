/*
 * Models an image-list block in a report: a container of image and caption elements laid out in a
 * set number of columns, with optional image border, gap, transparent background and read-only
 * settings. The Elements list is serialized through a private DataContract property, and column
 * changes are announced through an event. Clone and UpdateElementProperty copy the layout settings
 * between instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    /// 圖片列表容器
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true, Namespace = "")]
    [JsonObject]
    public class InputImageList : Element, IElement, IBlockElement, IInputImageListElement
    {
        public const float ImageListCellSpacing = 1.5f;
        private int _column;

        /// <summary>
        /// 圖片容器及標題元素
        /// </summary>
        public IReadOnlyList<IElement> Elements { get; private set; }

        /// <summary>
        /// 用於序列化的 DataContract 集合
        /// </summary>
        [JsonIgnore]
        [DataMember]
        private List<IElement> DataContractElements
        {
            get
            {
                // Gives the serializer a new list copied from Elements, so serialization works on
                // a copy rather than the list instance itself.
                return new List<IElement>(this.Elements);
            }
            set
            {
                // On deserialization the incoming list becomes Elements directly, without being
                // copied.
                this.Elements = value;
            }
        }

        /// <summary>
        /// 圖片寬度
        /// </summary>
        [DataMember]
        public double ImageWidth { get; set; }

        /// <summary>
        /// 圖片高度
        /// </summary>
        [DataMember]
        public double ImageHeight { get; set; }

        /// <summary>
        /// 是否顯示圖片邊框
        /// </summary>
        [DataMember]
        public bool HasImageBorder { get; set; }

        /// <summary>
        /// 圖片欄位數
        /// </summary>
        [DataMember]
        public int Column
        {
            get => _column;
            set
            {
                // The event fires only on a real change: setting 2 when Column is already 2 does
                // nothing, while setting 3 stores 3 and raises ColumnChanged.
                if(!_column.Equals(value))
                {
                    _column = value;
                    // The sender passed to handlers is the new column value as a boxed int, not
                    // this list, so handlers read the column count from sender.
                    ColumnChanged?.Invoke(_column, EventArgs.Empty);
                }
            }
        }

        public event EventHandler ColumnChanged;

        /// <summary>
        /// 圖片清單是否為唯讀
        /// </summary>
        [DataMember]
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// 是否為透明背景
        /// </summary>
        [DataMember]
        public bool TransparentBackground { get; set; }

        /// <summary>
        /// 是否有間隙
        /// </summary>
        [DataMember]
        public bool HasGap { get; set; }

        /// <summary>
        /// Defaults are an empty Elements list, two columns, left alignment and gaps on. No handler
        /// can be attached yet, so setting Column here raises no event.
        /// </summary>
        public InputImageList(IReportElement parent) : base(parent)
        {
            this.Elements = new List<IElement>();
            this.ElementType = ElementType.ImageList;
            this.Column = 2;
            this.HorizontalAlignment = HorizontalLayout.Left;
            this.HasGap = true;
        }

        public IElementValue GetDefaultValue()
        {
            // The default value is an image-list value wrapping an empty list of image values.
            return new ImageListElementValue(new List<IImageElementValue>());
        }

        public override IElement Clone()
        {
            // The clone starts with no parent and the constructor defaults. InitializeCloneElement
            // supplies the base element settings before each image-list setting is copied.
            var result = new InputImageList(null);
            this.InitializeCloneElement(result);
            result.ImageHeight = this.ImageHeight;
            result.ImageWidth = this.ImageWidth;
            result.HasImageBorder = this.HasImageBorder;
            result.Column = this.Column;
            result.IsReadOnly = this.IsReadOnly;
            result.TransparentBackground = this.TransparentBackground;
            result.HasGap = this.HasGap;

            return result;
        }
        public override void UpdateElementProperty(IElement element)
        {
            // Any argument that is not an InputImageList is ignored entirely, including the base
            // update. Otherwise all layout settings are copied, and assigning Column raises
            // ColumnChanged here if the count differs.
            var inputImgeList = element as InputImageList;
            if (inputImgeList != null)
            {
                this.ImageHeight = inputImgeList.ImageHeight;
                this.ImageWidth = inputImgeList.ImageWidth;
                this.HasImageBorder = inputImgeList.HasImageBorder;
                this.Column = inputImgeList.Column;
                this.IsReadOnly = inputImgeList.IsReadOnly;
                this.TransparentBackground = inputImgeList.TransparentBackground;
                this.HasGap = inputImgeList.HasGap;
                base.UpdateElementProperty(inputImgeList);
            }
        }
    }
}
