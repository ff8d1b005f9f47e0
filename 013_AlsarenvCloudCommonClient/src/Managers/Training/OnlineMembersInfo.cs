/*
 * Pairs a member sequence with a total count. The count is stored as given and is not computed
 * from the sequence.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class OnlineMembersInfo
    {
        public IEnumerable<CourseChatMember> Members { get; }
        public int TotalCount { get; }

        public OnlineMembersInfo(IEnumerable<CourseChatMember> memebers, int totalCount)
        {
            Members = memebers;
            TotalCount = totalCount;
        }
    }
}
