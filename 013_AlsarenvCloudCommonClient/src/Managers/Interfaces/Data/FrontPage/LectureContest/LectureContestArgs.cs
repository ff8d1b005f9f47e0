/*
 * Holds the head of a contest list as values fixed by the constructor, without the entries that
 * LectureContest carries; none of them can be changed after creation.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// The head of a refreshed contest list: name, period, result link and professions.
    /// </summary>
    public class LectureContestArgs
    {
        public string Name { get; }
        public DateTime StartTime { get; }
        public DateTime EndTime { get; }
        public string Result { get; }
        public List<string> Professionals { get; }
        public LectureContestArgs(string name, DateTime startTime, DateTime endTime, string result, List<string> professionals)
        {
            Name = name;
            StartTime = startTime;
            EndTime = endTime;
            Result = result;
            // The list is stored as passed, not copied, so later changes to the caller's list show
            // here.
            Professionals = professionals;
        }
    }
}
