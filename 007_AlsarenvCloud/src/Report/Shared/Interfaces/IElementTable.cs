/*
 * Declares serializable width and height definitions for the columns and rows of a table layout,
 * plus an argument object that reports which cells were added and removed, each paired with its
 * position.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    /// <summary>
    /// 元素列的定义
    /// </summary>
    [DataContract(IsReference = true, Namespace = "")]
    [Serializable, JsonObject]
    public class RTColumnDefinition
    {
        /// <summary>
        /// 获取或设置RTColumn宽度
        /// </summary>
        [DataMember]
        public double Width { get; set; }
    }

    /// <summary>
    /// 元素行的定义
    /// </summary>
    [DataContract(IsReference = true, Namespace = "")]
    [Serializable, JsonObject]
    public class RTRowDefinition
    {
        /// <summary>
        /// 获取或设置RTRow高度
        /// </summary>
        [DataMember]
        public double Height { get; set; }

        /// <summary>
        /// 控制行高（高度）的方式
        /// </summary>
        [DataMember]
        public WidthTypeEnum Type { get; set; }

        /// <summary>
        /// 行高 LineHeight
        /// </summary>
        [DataMember]
        public double MinHeight
        {
            get
            {
                return _minHeight;
            }
            set
            {
                if (_minHeight != value)
                {
                    _minHeight = value;
                }
            }
        }

        /// <summary>
        /// New rows start with a minimum height of 18 unless it is set. Data-contract
        /// deserialization does not run field initializers, so a row read without MinHeight keeps 0
        /// rather than 18.
        /// </summary>
        private double _minHeight = 18;
    }
    /// <summary>
    /// Stores the references it is given without copying them, so later changes to those
    /// collections show through AddedCells and RemovedCells.
    /// </summary>
    public class CellsChangedArgs
    {
        public IEnumerable<KeyValuePair<CellPostion, ICell>> AddedCells { get; }
        public IEnumerable<KeyValuePair<CellPostion, ICell>> RemovedCells { get; }

        public CellsChangedArgs(IEnumerable<KeyValuePair<CellPostion, ICell>> addedCells, IEnumerable<KeyValuePair<CellPostion, ICell>> removedCells)
        {
            AddedCells = addedCells;
            RemovedCells = removedCells;
        }
    }
}
