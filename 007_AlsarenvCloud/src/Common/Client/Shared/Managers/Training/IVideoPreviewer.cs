/*
 * Previews video from a choice of sources. Its events carry frames, status, the list of available
 * sources and the current source. ChangeDevice switches source, either with no argument or to a
 * given source.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    public interface IVideoPreviewer
    {
        bool IsActive { get; set; }

        event EventHandler<VideoFrameData> PreviewImageReceived;

        event EventHandler<LiveStatus> VideoStatusChanged;

        event EventHandler<IList<LiveDataSourceInfo>> DataSourceChanged;

        event EventHandler<LiveDataSourceInfo> CurrentDataSourceInfoChanged;

        void ChangeDevice();

        void ChangeDevice(LiveDataSourceInfo dataSourceInfo);
    }
}
