/*
 * Pairs two items of the same type for a two-column image layout. It records at construction
 * whether a right-hand item was supplied; setting RightColumn later does not update
 * IsRightColumnExists.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class ImageTwoColumnsViewModel<T> : ViewModel, IShowDataContainer
    {
        public T LeftColumn { get; private set; }

        public T RightColumn { get; set; }

        private bool _isRightColumnExists;

        public bool IsRightColumnExists { get; private set; }

        public string ImageTitle { get; set; }

        public ImageTwoColumnsViewModel(T leftColumn, T rightColumn)
        {
            LeftColumn = leftColumn;
            RightColumn = rightColumn;
            IsRightColumnExists = rightColumn != null;
        }
    }
}
