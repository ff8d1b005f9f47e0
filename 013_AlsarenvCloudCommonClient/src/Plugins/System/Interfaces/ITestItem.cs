/*
 * Test item contract with an index, a guide flag, a name and a quality, driven by start and stop
 * calls; Quality rates a result as untested, high or low.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Plugins.System.Interfaces
{
    public interface ITestItem
    {
        int Index { get; }

        bool IsGuide { get; }

        string TestItemName { get; }

        Quality Quality { get; }

        void StartTest();

        void StopTest();
    }

    public enum Quality
    {
        /// <summary>
        /// 未测试
        /// </summary>
        None,
        /// <summary>
        /// 优良
        /// </summary>
        High,
        /// <summary>
        /// 欠佳
        /// </summary>
        Low
    }
}
