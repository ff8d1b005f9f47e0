/*
 * Event data for a group membership change: the members added, the members removed, and a flag for
 * whether a command is enabled. The two lists are stored as passed, not copied, so later changes
 * made to them by the caller show through.
 */
#region using

using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public class GroupMemberChangedArgs<T> : EventArgs where T : GroupMemberBaseViewModel
    {
        public bool CommandEnable { get; }

        public IList<T> AddGroupMembers { get; }

        public IList<T> RemoveGroupMembers { get; }

        public GroupMemberChangedArgs(IList<T> addGroupMembers, IList<T> removeGroupMembers, bool commandEnable)
        {
            CommandEnable = commandEnable;
            AddGroupMembers = addGroupMembers;
            RemoveGroupMembers = removeGroupMembers;
        }
    }
}
