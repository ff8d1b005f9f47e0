/*
 * An observable collection of two-column image view models with a Title; changing Title raises no
 * notification, unlike adding or removing items.
 */
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    public class ImageGroup : ObservableCollection<ImageTwoColumnsViewModel<ImageInfo>>
    {
        public string Title { get; set; }
    }
}
