/*
 * Shows a CustomPopupWindow when a row of an ItemDeletedListView is long-pressed on Android. The
 * long-pressed row's Java adapter object is turned back into its C# view model through reflection.
 * The popup appears only for DeletedViewModel items, and report items that were already submitted
 * are skipped.
 */
using System;
using Java.Interop;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidAdapterView = Android.Widget.AdapterView;
using Object = Java.Lang.Object;


[assembly: ExportRenderer(typeof(ItemDeletedListView), typeof(vCloud.Android.Renderers.ItemDeletedListViewRenderer))]

namespace vCloud.Android.Renderers
{
    class ItemDeletedListViewRenderer:ListViewRenderer
    {
        /// <summary>
        /// Built once per element change from the context, the Forms list and the native list view;
        /// OnLongClick hands it the long-click event args.
        /// </summary>
        private CustomPopupWindow _popupWindow;

        private ItemDeletedListView _itemDeletedListView;
       
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);
            _itemDeletedListView = Element as ItemDeletedListView;
            _popupWindow=new CustomPopupWindow(Context,_itemDeletedListView,Control);
            Control.ItemLongClick+= OnLongClick;
        }

        private void OnLongClick(object sender,AndroidAdapterView.ItemLongClickEventArgs e)
        {
            var item = GetSelectedItem(e.Position);
            // A null result from GetSelectedItem fails this type test, so rows that can't be
            // resolved never open the popup.
            if(item is DeletedViewModel)
            {
                if (item is ReportItemViewModel reportItemVm)
                {
                    if (reportItemVm.IsSubmited)
                    {
                        return;
                    }
                }
                _popupWindow.Show(e);
            }
        }

        private object GetSelectedItem(int position)
        {
            Object item = Control.GetItemAtPosition(position);
            object result;
            try
            {
                // Reads a public "Instance" property off the Java wrapper by reflection; if the
                // type has no such property, the ?. yields null instead of throwing.
                result = item.GetType().GetProperty("Instance")?.GetValue(item);
            }
            catch (Exception e)
            {
                // Errors are logged and turned into null, so a failed conversion only means no
                // popup appears.
                Logger.WriteLineError($"Convert java object to c# instance failed, ex:{e}.");
                result = null;
            }

            return result;
        }
    }
}
