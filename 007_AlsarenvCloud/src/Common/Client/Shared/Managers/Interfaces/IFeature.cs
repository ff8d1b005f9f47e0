/*
 * Declares a disposable feature whose only setup call takes an account id and a ClientLeaf.
 */
using System;
using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IFeature : IDisposable
    {
        void Initialize(string accountId, ClientLeaf clientLeaf);
    }
}
