using System;

namespace Alsaren.IUS.Common.Client
{
    /// <summary>
    /// A manager registered with the application's manager registry; disposed when the registry lets it go.
    /// </summary>
    public interface IClientManager : IDisposable
    {
    }
}
