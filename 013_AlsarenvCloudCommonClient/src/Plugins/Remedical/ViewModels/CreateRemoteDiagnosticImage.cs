/*
 * A list item that is either the placeholder button that starts a selection (IsSelectBox) or a
 * chosen image or video with its data, type and id. Its two commands do nothing themselves; they
 * only raise events that the owning view model handles.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class CreateRemoteDiagnosticImage 
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public CasetypeOption AiType { get; set; }

        public object ImageData { get; set; }

        public bool IsVideo { get; set; }

        public bool IsSelectBox { get; set; }

        public ButtonCommand SelectImageCommand { get; }

        public ButtonCommand RemoveImageCommand { get; }


        public event EventHandler OnSelectImageEventHandler;
        public event EventHandler<string> OnRemoveImageEventHandler;
        public CreateRemoteDiagnosticImage()
        {
            SelectImageCommand = new ButtonCommand(OnSelectImage);
            RemoveImageCommand = new ButtonCommand(OnRemoveImage);

        }

        private void OnRemoveImage(object obj)
        {
            // Sends the Id rather than the item, so the owner has to find the item by Id.
            OnRemoveImageEventHandler?.Invoke(this, Id);
        }

        private void OnSelectImage(object obj)
        {
            OnSelectImageEventHandler?.Invoke(this, EventArgs.Empty);
        }
    }
}
