/*
 * Query filter for videos that carries a keyword and a start index. Its page size is fixed at 30,
 * and Reset does nothing, so Keyword and StartIndex keep their values.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.Models
{
    public class VideoFilter : ILimitCountFilter
    {
        public string Keyword { get; set; }

        #region ILimitCountFilter Members

        public void Reset()
        {
        }

        public event EventHandler InternalExecuted;

        public int StartIndex { get; set; }
        public int Count { get => 30; }

        #endregion
    }
}
