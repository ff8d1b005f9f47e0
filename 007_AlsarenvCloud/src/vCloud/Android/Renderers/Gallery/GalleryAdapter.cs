/*
 * Supplies gallery rows to an Android adapter view from a list of GalleryImage entries, loading
 * each picture from a local file through the shared Universal Image Loader. In multi-pick mode it
 * also tracks a checkbox selection capped at three images. Callers fill it with InitializeDatas,
 * which replaces the list and refreshes the view. GetView reuses row views through a
 * GalleryItemViewHolder kept in each view's Tag, and SetPickMultiImageStatus reads that same
 * holder to toggle selection. Selection lives on the GalleryImage objects, so it survives view
 * recycling.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Imageaware;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace vCloud.Android.Renderers.Gallery
{
    internal class GalleryAdapter : BaseAdapter<GalleryImage>
    {
        #region Private Variables

        private readonly LayoutInflater _inflater;
        #endregion

        #region Private Variables 

        private readonly List<GalleryImage> _data;
        #endregion

        #region CTOR

        public GalleryAdapter(Context context)
        {
            _data = new List<GalleryImage>();
            _inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            // Each new adapter empties the shared loader's disk and memory caches, so images are
            // read again from their files.
            ClearCache();
        }

        #endregion

        #region Public Properties

        public override int Count => _data.Count;

        public override GalleryImage this[int index] => _data[index];

        public override long GetItemId(int position)
        {
            // Ids are plain positions, so they are not stable across InitializeDatas calls.
            return position;
        }

        public bool IsMultiPick { get; set; }

        #endregion

        #region Public Methods 

        public void InitializeDatas(IEnumerable<GalleryImage> galleryImages)
        {
            _data.Clear();
            _data.AddRange(galleryImages);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The view passed in must be one produced by GetView, since its Tag is cast to
        /// GalleryItemViewHolder.
        /// </summary>
        public void SetPickMultiImageStatus(View v, int position)
        {
            // Taps on a row whose image has not loaded yet are ignored.
            if (((GalleryItemViewHolder) v.Tag).ImageControl.Drawable == null)
            {
                return;
            }

            if (_data[position].IsSelected)
            {
                _data[position].IsSelected = false;
                ((GalleryItemViewHolder) v.Tag).CheckBoxControl.Checked = false;
            }
            else
            {
                // Starting from the total and subtracting each unselected item leaves the number
                // already selected, e.g. 10 items with 3 unselected gives 7.
                var count = Count;
                for (var i = 0; i < Count; i++)
                {
                    if (!_data[i].IsSelected)
                    {
                        --count;
                    }
                }

                // With three already selected, a fourth pick is refused and the limit message is
                // shown instead.
                if (count >= 3)
                {
                    _data[position].IsSelected = false;
                    GalleryCenter.ShowMaxPickedImagesLimitMessage();
                    return;
                }

                _data[position].IsSelected = true;
                ((GalleryItemViewHolder) v.Tag).CheckBoxControl.Checked = true;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            GalleryItemViewHolder galleryItemViewHolder;
            if (convertView == null)
            {
                // A row is inflated only when no recycled view is offered.
                convertView = _inflater.Inflate(Resource.Layout.layout_gallery_item, null);
                galleryItemViewHolder = new GalleryItemViewHolder
                {
                    ImageControl = convertView.FindViewById<ImageView>(Resource.Id.image_control),
                    CheckBoxControl = convertView.FindViewById<CheckBox>(Resource.Id.select_image_checkbox)
                };
                galleryItemViewHolder.CheckBoxControl.Clickable = false;
                // Visibility is set only when a row is first inflated, so changing IsMultiPick
                // later does not affect existing rows.
                galleryItemViewHolder.CheckBoxControl.Visibility = IsMultiPick
                    ? ViewStates.Visible
                    : ViewStates.Gone;
                convertView.Tag = galleryItemViewHolder;
            }
            else
            {
                galleryItemViewHolder = (GalleryItemViewHolder) convertView.Tag;
            }

            // The image view is tagged with the row position it currently shows.
            galleryItemViewHolder.ImageControl.Tag = position;
            var imageAware = new ImageViewAware(galleryItemViewHolder.ImageControl, false);
            // The loader takes a URI, so the local path is prefixed with the file scheme.
            ImageLoader.Instance.DisplayImage("file://" + _data[position].FilePath, imageAware,
                new ImageLoadingListenerImpl(galleryItemViewHolder));

            if (IsMultiPick)
            {
                // Recycled rows must be reset from the item's own state, or they would keep a
                // previous item's check mark.
                galleryItemViewHolder.CheckBoxControl.Checked = _data[position].IsSelected;
            }

            return convertView;
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // The null check guards against a call where the list was never assigned.
            _data?.Clear();
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        private void ClearCache()
        {
            ImageLoader.Instance.ClearDiskCache();
            ImageLoader.Instance.ClearMemoryCache();
        }

        #endregion
    }
}
