/*
 * Identity of a camera device, with a call that changes its crossbar input, given as a string.
 */
using System.Runtime.CompilerServices;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface ICameraDeviceInfo
    {
        string Id { get; set; }

        string Name { get; set; }

        void ChangeCrossbarInput(string crossbarInput);
    }
}
