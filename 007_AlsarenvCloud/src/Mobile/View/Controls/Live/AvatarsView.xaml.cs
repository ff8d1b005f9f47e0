/*
 * Keeps a row of avatar images in step with the CheckedAddresses collection of the
 * ShareTerminalsPageViewModel taken from the binding context. Added address view models have their
 * icon bytes turned into new images appended to AvatarStack. Removed ones have the matching image
 * found by byte comparison and taken out. Only Add and Remove notifications change the row.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Mobile.View.Controls.Live
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvatarsView : ContentView
    {
        public static BindableProperty AvatarSourceProperty =
            BindableProperty.Create("AvatarSource", typeof(ObservableCollection<object>), typeof(AvatarsView), new ObservableCollection<object>());

        ShareTerminalsPageViewModel _shareViewModel;

        public ObservableCollection<object> AvatarSource 
        {
            get => (ObservableCollection<object>)GetValue(AvatarSourceProperty);
            set => SetValue(AvatarSourceProperty, value); 
        }

        public AvatarsView() 
        { 
            this.InitializeComponent();
        }

        /// <summary>
        /// Appends without checking for an existing equal icon, so two addresses with the same icon
        /// give two images.
        /// </summary>
        void AddAvatar(byte[] avatarBytes)
        {
            var imgAvatar = new Image()
            {
                Source = ImageResourceHelper.GetImageSource(avatarBytes)
            };
            AvatarStack.Children.Add(imgAvatar);
        }

        void RemoveAvatar(byte[] avatarBytes)
        {
            try
            {
                // Finds the target by converting each image source back to bytes and comparing
                // contents, since the icon arrays are matched by value, not by reference.
                int index = -1;
                for (int i = 0; i < AvatarStack.Children.Count; i ++) 
                {
                    if (AvatarStack.Children[i] is Image img)
                    {
                        if (!ImageResourceHelper.ConvertImageToByteArray(img.Source).SequenceEqual(avatarBytes))
                            continue;
                        // Only the first matching image is taken, so with duplicate icons each
                        // Remove notification removes one image.
                        index = i;
                        break;
                    }
                }
                // No image with these bytes means nothing is removed.
                if (index < 0)
                    return;
                AvatarStack.Children.RemoveAt(index);
            }
            catch (Exception ex)
            {
                // A conversion or removal failure is logged and leaves the row as it was.
                Logger.WriteLineError($"Remove Avatar Failed: {ex}");
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Subscribes only once: later binding context changes keep the first view model, and
            // the handler is never detached.
            if (_shareViewModel != null)
                return;
            if (BindingContext is ShareTerminalsPageViewModel viewModel)
            {
                _shareViewModel = viewModel;
                _shareViewModel.CheckedAddresses.CollectionChanged += OnCollectionChanged;
            }
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    ResetAvatars(e.NewItems, true);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    ResetAvatars(e.OldItems, false);
                    break;
            }
        }

        void ResetAvatars(IList items, bool isAdd)
        {
            foreach (var item in items)
            {
                // Items that are not IAddressViewModel get no avatar.
                if (!(item is IAddressViewModel addressViewModel))
                    continue;
                if (isAdd)
                {
                    AddAvatar(addressViewModel.Icon);
                }
                else
                {
                    RemoveAvatar(addressViewModel.Icon);
                }
            }
        }
    }
}
