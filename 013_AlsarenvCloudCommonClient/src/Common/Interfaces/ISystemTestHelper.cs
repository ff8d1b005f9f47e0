/*
 * Declares CPU and memory monitors that push float readings to a callback; each also takes a
 * CancellationTokenSource that the caller owns.
 */
using System;
using System.Threading;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface ISystemTestHelper
    {
        void CPUMonitor(Action<float> cpuCallback, CancellationTokenSource tokenSource);

        void MemoryMonitor(Action<float> memoryCallback, CancellationTokenSource tokenSource);
    }
}
