/*
 * Base for course-channel messages: Channels holds the decoded list, and MainChannel and
 * DeputyChannel pick its desk and terminal entries on first read and cache them until Dispose.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	class CourseChannelMessage : DictionaryMessage
	{
		private ChannelMessage _mainChannel, _deputyChannel;

		/// <summary>
		/// 课程ID
		/// </summary>
		[MessageMember(TrainingTagId.CourseId)]
		public string CourseId { set; get; }

		public ChannelMessage MainChannel => _mainChannel ?? (_mainChannel = GetChannel(Infrastructures.ChannelDescription.DeskChannel));

		public ChannelMessage DeputyChannel => _deputyChannel ?? (_deputyChannel = GetChannel(Infrastructures.ChannelDescription.TerminalChannel));

		/// <summary>
		/// The list container uses LiveVideoTagId.Channels, while each item uses
		/// TrainingTagId.ChannelMessage.
		/// </summary>
		[MessageListMember(LiveVideoTagId.Channels, TrainingTagId.ChannelMessage)]
		public IReadOnlyList<ChannelMessage> Channels { set; get; }


	    /// <summary>
	    /// Drops the cached channel references before base disposal runs.
	    /// </summary>
	    protected override void Dispose(bool disposing)
	    {
	        _mainChannel = null;
	        _deputyChannel = null;
	        base.Dispose(disposing);
	    }

	    /// <summary>
	    /// Linear scan that returns the first entry whose Description matches, or null. A null
	    /// result isn't cached, so each later read repeats the search. A channel already cached
	    /// stays in use even if Channels is replaced afterwards.
	    /// </summary>
	    private ChannelMessage GetChannel(ChannelDescription channelDescription)
			{
				if (Channels is object)
				{
					foreach (ChannelMessage c in Channels)
					{
						if (c.Description == channelDescription)
							return c;

					}
				}
				return null;
			}
		}
	}
