/*
 * Base for client managers that follows the dispose pattern: OnDisposeManagedResource runs at most
 * once and only from an explicit Dispose, never from the finalizer, so overrides may touch other
 * managed objects.
 */
using System;

namespace Alsaren.IUS.Common.Client
{
    public abstract class ClientManager : IClientManager, IDisposable
    {
        private bool _disposed;

        protected ClientManager()
        {

        }

        ~ClientManager()
        {
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    OnDisposeManagedResource();
                }
                _disposed = true;
            }
        }

        protected virtual void OnDisposeManagedResource()
        {

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
