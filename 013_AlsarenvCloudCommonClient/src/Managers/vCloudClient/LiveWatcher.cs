/*
 * Hands out TerminalLiveStatusWatcher instances, cached per feature source or per terminal id, and
 * passes a server notification that a terminal room closed on to them. Initialize subscribes to
 * the client leaf's MessageArrived event and Dispose unsubscribes. GetWatcher creates watchers on
 * first request and returns the same instance afterwards. The notification handler walks only the
 * feature-source map, so watchers created for a terminal id are not told.
 */
using System;
using System.Collections.Generic;

using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class LiveWatcher : ILiveWatcher
    {
        private Dictionary<FeatureSource, TerminalLiveStatusWatcher> _liveWatchers;
        /// <summary>
        /// Keyed by terminal id and used in place of _liveWatchers whenever GetWatcher gets a
        /// non-empty id.
        /// </summary>
        private Dictionary<string, TerminalLiveStatusWatcher> _liveWatchersForTerminalList;

        private ClientLeaf _clientLeaf;

        public LiveWatcher()
        {
            _liveWatchers = new Dictionary<FeatureSource, TerminalLiveStatusWatcher>();
            _liveWatchersForTerminalList = new Dictionary<string, TerminalLiveStatusWatcher>();
        }

        public void Dispose()
        {
            // Detaching the handler stops further messages from reaching this instance; the cached
            // watchers stay in both maps.
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived -= OnMessageArrived;
            }

            _clientLeaf = null;
        }

        /// <summary>
        /// With a non-empty terminalId, featureSource only configures a newly created watcher. A
        /// later call with the same id but a different source returns the first watcher unchanged.
        /// </summary>
        public TerminalLiveStatusWatcher GetWatcher(FeatureSource featureSource, string terminalId = "")
        {
            if (!string.IsNullOrEmpty(terminalId))
            {
                if (_liveWatchersForTerminalList.ContainsKey(terminalId))
                {
                    return _liveWatchersForTerminalList[terminalId];
                }
                TerminalLiveStatusWatcher newWatcher = new TerminalLiveStatusWatcher(featureSource);
                _liveWatchersForTerminalList.Add(terminalId, newWatcher);
                return newWatcher;
            }

            if (_liveWatchers.ContainsKey(featureSource))
            {
                return _liveWatchers[featureSource];
            }

            var watcher = new TerminalLiveStatusWatcher(featureSource);
            _liveWatchers.Add(featureSource, watcher);

            return watcher;
        }

        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
            // A null leaf leaves nothing subscribed, so no notification is ever handled.
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived += OnMessageArrived;
            }
        }

        private void OnMessageArrived(object sender, Message e)
        {

            TerminalRoomClosedNotification terminalRoomClosedNotification =
                TerminalRoomClosedNotification.Convert(e);

            // Messages for which Convert returns null are ignored.
            if (terminalRoomClosedNotification != null)
            {
                foreach (var item in _liveWatchers)
                {
                    // Watchers under Unkown and vSlucie are skipped.
                    if (item.Key != FeatureSource.Unkown && item.Key != FeatureSource.vSlucie)
                    {
                        Logger.WriteLineInfo(string.Format("Live watcher on {0} is invoked", item.Key));
                        item.Value.OnServerTerminalRoomDissmissed();
                    }

                }

                Logger.WriteLineInfo("TerminalRoomClosedNotification handled");
            }
       }
    }
}
