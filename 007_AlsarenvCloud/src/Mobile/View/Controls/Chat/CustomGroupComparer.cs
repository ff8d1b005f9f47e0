/*
 * Orders Syncfusion list groups by their keys' text, compared ordinally without regard to case,
 * and declares a compiled-XAML tabbed view whose constructor loads its markup-defined content.
 */
using System;
using System.Collections.Generic;
using Syncfusion.DataSource;
using Syncfusion.DataSource.Extensions;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    
    public class CustomGroupComparer : IComparer<GroupResult>, ISortDirection
    {
        #region 建構子
        public CustomGroupComparer()
        { 
            SortDirection = ListSortDirection.Ascending;
        }
        #endregion
     
        public ListSortDirection SortDirection { get; set; }
     
        #region 事件

        public int Compare(GroupResult x, GroupResult y)
        {
            try
            {
                // Keys are compared as text, so a numeric key 10 sorts before 9 because '1'
                // precedes '9'.
                return string.Compare(x.Key.ToString(), y.Key.ToString(), StringComparison.OrdinalIgnoreCase);
            }
            catch(Exception ex)
            {
                Logger.WriteLineError(string.Format("CustomGroupComparer Error:{0}",ex));
            }
            
            // Reached only after a failure, such as a null group or key, so such a pair counts as
            // equal.
            return 0;
        }

        #endregion

   
    }
   
}

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FindUserAddressView : Alsaren.vCloud.Mobile.View.Controls.Common.TabbedView {
        
        public FindUserAddressView() {
            this.InitializeComponent();
        }
    }
}
