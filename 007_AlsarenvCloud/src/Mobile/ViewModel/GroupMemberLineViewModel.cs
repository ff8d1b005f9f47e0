using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// One row of a group's member grid (GroupMemberLineView): up to ColumnNums members or buttons.
    /// </summary>
    public class GroupMemberLineViewModel : ViewModel, ILineViewModel
    {
        public int ColumnNums { get; set; }

        public List<object> Members { get; } = new List<object>();

        public void Initialize(IEnumerable<object> models)
        {
            Members.AddRange(models);
        }
    }
}
