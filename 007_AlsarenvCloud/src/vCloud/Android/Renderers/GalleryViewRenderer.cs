/*
 * Renders a GalleryView as an Android grid of device images and passes the user's picks to the
 * page's view model. When the element changes, a GridView is inflated and given an adapter, a
 * scroll listener and a click handler, then set as the native control. Only after that is it
 * filled with image paths loaded on a background task. In multi-pick mode each tap adds or removes
 * a path in the view model's SelectedImagePaths. In single-pick mode a tap adds one path and runs
 * OkCommand at once. Disposing clears the shared image loader's disk and memory caches.
 */
using global::Android.Content;
using System;
using Xamarin.Forms.Platform.Android;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using vCloud.Android.Renderers.Gallery;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Android.Widget;
using Android.App;
using vCloud.Android.Renderers;
using System.Linq;
using vCloud.Android.Utilities;
using System.Collections.Generic;
using Com.Nostra13.Universalimageloader.Core;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Xamarin.Forms;

namespace vCloud.Android.Renderers
{
    internal class GalleryViewRenderer : ViewRenderer
    {
        /// <summary>
        /// Because this is async void, control returns to the platform before the images are
        /// loaded, so the grid is shown empty until InitializeDatas runs.
        /// </summary>
        protected override async void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);
            var view = e.NewElement;
            var galleryView = view as GalleryView;
            if (galleryView != null)
            {
                var inflater = (global::Android.Views.LayoutInflater)Xamarin.Forms.Forms.Context.GetSystemService(global::Android.Content.Context.LayoutInflaterService);
                var gridView = (GridView)inflater.Inflate(Resource.Layout.GalleryLayout, null, false);
                InitializeGridView(gridView, galleryView);

                SetNativeControl(gridView);
                // The Select projection is lazy, so GalleryImage objects are created when the
                // adapter enumerates the result, not inside the background task.
                IEnumerable<GalleryImage> images =
                    await Task.Run(() => GalleryImageHelper.GetAllImagePaths().Select(m => new GalleryImage(m)));
                // The adapter is null if InitializeGridView returned early because Context was not
                // an Activity; in that case the null-conditional call skips loading.
                var customGridAdapter = gridView.Adapter as GalleryAdapter;
                customGridAdapter?.InitializeDatas(images);
            }
        }

        private void InitializeGridView(GridView gridView, GalleryView galleryView)
        {
            // The adapter needs the Activity's application context; without an Activity the grid
            // gets no adapter, scroll listener or click handler.
            var context = this.Context as Activity;
            if (context == null)
            {
                return;
            }

            var galleryAdapter = new GalleryAdapter(context.ApplicationContext)
            {
                IsMultiPick = galleryView.IsMultiPick
            };
            // Image loading pauses while the grid scrolls and while it flings, and resumes when
            // the grid settles.
            PauseOnScrollListener listener = new PauseOnScrollListener(ImageLoader.Instance, true, true);
            gridView.SetOnScrollListener(listener);
            gridView.Adapter = galleryAdapter;

            gridView.ItemClick += (sender, args) =>
            {
                // The view model is read on every click rather than captured, so a later
                // BindingContext change is picked up; a binding context of another type turns the
                // updates below into no-ops.
                var vm = galleryView.BindingContext as IGalleryPageViewModel;
                if (galleryAdapter.IsMultiPick)
                {
                    // The adapter updates the item's selection first, and the branch below reads
                    // the updated IsSelected: if selected, the path is added; otherwise it is
                    // removed.
                    galleryAdapter.SetPickMultiImageStatus(args.View, args.Position);
                    if (galleryAdapter[args.Position].IsSelected)
                    {
                        vm?.SelectedImagePaths.Add(galleryAdapter[args.Position].FilePath);
                    }
                    else
                    {
                        vm?.SelectedImagePaths.Remove(galleryAdapter[args.Position].FilePath);
                    }
                }
                else
                {
                    var imagePath = galleryAdapter[args.Position].FilePath;
                    vm?.SelectedImagePaths.Add(imagePath);
                    vm?.OkCommand.Execute(null);
                }
            };
        }

        protected override void Dispose(bool disposing)
        {
            // ImageLoader.Instance is a shared singleton, so clearing it here empties its caches
            // for every other user of the loader as well.
            ImageLoader.Instance.DiskCache.Clear();
            ImageLoader.Instance.MemoryCache.Clear();
            base.Dispose(disposing);
        }
    }
}
