/*
 * Models a table cell that holds an ordered list of block elements plus background, width and
 * height types, and borders. Blocks live in a NotificationList whose callback re-raises changes as
 * BlocksCollectionChanged. AddBlock, InsertBlock and RemoveBlock keep each block's Index in step
 * with its list position. Clone builds a deep copy with cloned borders and blocks, while
 * UpdateElementProperty takes over another cell's borders object and block instances directly.
 */
namespace Alsaren.vCloud.Report.Shared.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using Newtonsoft.Json;

    using Alsaren.IUS.Common;
    using Alsaren.IUS.Common.Args;
    using Alsaren.vCloud.Report.Shared.Interfaces;

    [Serializable]
    [DataContract(IsReference = true, Namespace = "")]
    [JsonObject]
    public class RTCell : Element, ICell
    {
        private NotificationList<IBlockElement> _blocks;

        private RTColor _background;

        private Borders _borders;

        public event EventHandler<CollectionChangedArgs<IBlockElement>> BlocksCollectionChanged;

        /// <summary>
        /// Returns a new list on every call, so adding to or removing from the result never touches
        /// the cell.
        /// </summary>
        public IReadOnlyList<IBlockElement> Blocks => this._blocks.ToList();

        /// <summary>
        /// The data contract serializer reads and writes the blocks through this private member;
        /// the setter wraps the incoming sequence in a new NotificationList wired to the change
        /// handler, so deserialized cells still report block changes. JsonIgnore keeps it out of
        /// the JSON output.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        private IEnumerable<IBlockElement> DataContractBlocks
        {
            get => this._blocks;
            set => this._blocks =
                new NotificationList<IBlockElement>(
                    value,
                    this.OnBlocksCollectionChanged);
        }

        [DataMember]
        public RTColor Background
        {
            get => _background;
            set
            {
                if (!_background.Equals(value))
                {
                    _background = value;
                    this.OnCellBackGroundChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 寬度類型.
        /// </summary>
        [DataMember]
        public WidthTypeEnum WidthType { get; set; }

        /// <summary>
        /// 高度類型.
        /// </summary>
        [DataMember]
        public WidthTypeEnum HeightType { get; set; }

        [DataMember]
        public Borders Borders
        {
            get => _borders;
            set
            {
                // Compared by reference: assigning a different Borders with identical content
                // still raises OnBordersChanged, while editing the current object in place raises
                // nothing.
                if (!ReferenceEquals(_borders, value))
                {
                    _borders = value;
                    this.OnBordersChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler OnCellBackGroundChanged;

        public event EventHandler OnBordersChanged;

        /// <summary>
        /// The parent may be null, as Clone passes.
        /// </summary>
        public RTCell(IGrid parent)
            : base(parent)
        {
            this.WidthType = WidthTypeEnum.FixedValue;
            this.HeightType = WidthTypeEnum.MinValue;
            this.ElementType = ElementType.RTCell;
            _blocks =
                new NotificationList<IBlockElement>(this.OnBlocksCollectionChanged);
            _background = RTColor.Transparent;
            _borders = new Borders();
        }

        public void AddBlock(IBlockElement block)
        {
            // The count before adding becomes the Index, so the new block's Index equals its
            // position; a third block gets 2.
            int index = this._blocks.Count;
            block.Index = index;
            this._blocks.Add(block);
        }

        public void InsertBlock(IBlockElement block, int index)
        {
            // The lazy query runs before the insert, so only existing blocks shift. Inserting at 1
            // into Index values 0, 1, 2 makes them 0, 2, 3, and the new block takes 1.
            var blocks = this._blocks.Where(b => b.Index >= index);
            foreach (IBlockElement b in blocks)
            {
                b.Index++;
            }

            block.Index = index;
            this._blocks.Insert(index, block);
        }

        /// <summary>
        /// Goes only one level down: Paragraph and RTGrid blocks contribute their Elements,
        /// InputImageList and AtlasElement blocks add themselves, and any other block type adds
        /// nothing.
        /// </summary>
        public IEnumerable<IElement> GetAllElements()
        {
            var ret = new List<IElement>();
            foreach (var obj in this.Blocks)
            {
                var p = obj as Paragraph;
                if (p != null)
                {
                    ret.AddRange(p.Elements);
                }

                var g = obj as RTGrid;
                if (g != null)
                {
                    ret.AddRange(g.Elements);
                }

                if (obj is InputImageList ||
                    obj is AtlasElement)
                {
                    ret.Add(obj);
                }
            }

            return ret;
        }

        public void RemoveBlock(IBlockElement block)
        {
            if (this._blocks.Contains(block))
            {
                this._blocks.Remove(block);
            }

            // Blocks at or after the removed Index move down by one; removing Index 1 from 0, 1, 2
            // leaves 0, 1.
            var blocks = this._blocks.Where(b => b.Index >= block.Index);
            foreach (IBlockElement b in blocks)
            {
                b.Index--;
            }
        }

        public void ClearBlocks()
        {
            this._blocks.Clear();
        }

        /// <summary>
        /// Re-raises with the cell as sender and fresh args carrying the same removed and added
        /// items.
        /// </summary>
        private void OnBlocksCollectionChanged(object sender, CollectionChangedArgs<IBlockElement> e)
        {
            this.BlocksCollectionChanged?.Invoke(
                this,
                new CollectionChangedArgs<IBlockElement>(e.RemovedItems, e.AddedItems));
        }

        /// <summary>
        /// The copy starts with no parent. Each cloned block is reparented to the copy and appended
        /// through AddBlock, so indexes are renumbered from 0 in order; a block whose Clone is not
        /// an IBlockElement is dropped.
        /// </summary>
        public override IElement Clone()
        {
            var copy = new RTCell(null);
            InitializeCloneElement(copy);

            copy.Background = this.Background;
            copy.WidthType = this.WidthType;
            copy.HeightType = this.HeightType;
            copy.Borders = this.Borders.Clone();
            foreach (var b in this.Blocks)
            {
                if (b.Clone() is IBlockElement x)
                {
                    x.Parent = copy;
                    copy.AddBlock(x);
                }
            }

            return copy;
        }

        /// <summary>
        /// Non-RTCell arguments are ignored entirely, including the base update. The Borders object
        /// is shared rather than cloned, and the source's block instances are reparented here and
        /// added directly, keeping their existing Index values.
        /// </summary>
        public override void UpdateElementProperty(IElement element)
        {
            if (element is RTCell x)
            {
                this.Background = x.Background;
                this.Borders = x.Borders;
                this.WidthType = x.WidthType;
                this.HeightType = x.HeightType;
                this.ClearBlocks();
                foreach (var b in x.Blocks)
                {
                    b.Parent = this;
                    this._blocks.Add(b);
                }

                base.UpdateElementProperty(x);
            }
        }
    }
}
