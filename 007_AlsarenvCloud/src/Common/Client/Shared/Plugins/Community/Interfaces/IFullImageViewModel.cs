/*
 * Full-size image bytes for display, with a read-only loading flag.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    internal interface IFullImageViewModel
    {
        byte[] DisplayImage { get; }

        bool IsLoading { get; }
    }
}
