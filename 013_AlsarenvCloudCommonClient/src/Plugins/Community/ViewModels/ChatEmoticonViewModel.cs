/*
 * Holds one emoticon's code, tip text and image bytes, all fixed at construction; only
 * TouchCommand can be set, so a host assigns its action after creating the object.
 */
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChatEmoticonViewModel : ViewModel
    {
        public string Code { get; }

        public string Tip { get; }

        public byte[] ImageBytes { get; }

        public global::System.Windows.Input.ICommand TouchCommand { get; set; }


        public ChatEmoticonViewModel(string code, string tip, byte[] imageBytes)
        {
            Code = code;
            Tip = tip;
            ImageBytes = imageBytes;
        }
    }
}
