/*
 * Copies one lecture-contest leave message's user name, creation time and content into settable
 * properties for display.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels.LectureContest
{
    public class LeaveMessageViewModel : ViewModel
    {
        public string Text { get; set; }
        public string Name { get; set; }
        public DateTime SendTime { get; set; }
        public byte[] Avator { get; set; }

        public LeaveMessageViewModel(LectureContestLeaveMessage msg)
        {
            Name = msg.UserName;
            SendTime = msg.CreateTime;
            Text = msg.Content;
            // Every message gets the default user avatar bytes, so nothing in the message itself
            // picks the image.
            Avator = LoadImageHelper.LoadDefaultUserAvatar();
        }
    }
}
