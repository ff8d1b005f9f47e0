/*
 * Event data with the group members to add and to remove, both limited to GroupMemberBaseViewModel
 * subtypes, plus a command-enable flag. All three are set once in the constructor.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public class GroupMemberChangedArgs<T>:EventArgs where T : GroupMemberBaseViewModel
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
