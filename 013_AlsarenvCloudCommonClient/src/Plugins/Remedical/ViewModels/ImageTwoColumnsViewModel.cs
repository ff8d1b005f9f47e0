/*
 * Holds a pair of items shown side by side in one row of an image list, together with a title and
 * the items' position indexes. The right item may be absent. IsRightColumnExists is worked out
 * once, from the constructor argument.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 图像双列视图模型
    /// </summary>
    public class ImageTwoColumnsViewModel<T> : ViewModel,
        IShowDataContainer
    {
        /// <summary>
        /// 左列数据
        /// </summary>
        public T LeftColumn { get; private set; }
        /// <summary>
        /// 右列数据
        /// </summary>
        public T RightColumn { get; set; }

        /// <summary>
        /// 右列是否存在数据
        /// </summary>
        public bool IsRightColumnExists { get; private set; }
        /// <summary>
        /// 图片标题
        /// </summary>
        public string ImageTitle { get; set; }

        /// <summary>
        /// 左右列图片的位置
        /// </summary>
        public int LeftIndex { get; }
        public int RightIndex { get; }

        public ImageTwoColumnsViewModel(T leftColumn, T rightColumn, int leftIndex = -1, int rightIndex = -1)
        {
            LeftColumn = leftColumn;
            RightColumn = rightColumn;
            // Computed only from the constructor argument. Later assignments to the public
            // RightColumn setter do not update it.
            this.IsRightColumnExists = rightColumn != null;
            // An index that is not passed stays at the default of -1.
            LeftIndex = leftIndex;
            RightIndex = rightIndex;
        }

    }
}
