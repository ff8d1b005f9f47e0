/*
 * Wraps a paged, keyword-filtered course lookup for one teacher as a dictionary message tagged
 * TrainingTags.FindCoursesByTeacherRequest. The building constructor stores each argument in a
 * property and adds a matching tagged element. The message constructor reads the same tags back.
 * Convert checks the tag before calling it.
 */
using System.Linq;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    class FindCoursesByTeacherRequest : DictionaryMessage
    {
        public string TeacherId { get; }

        public int PageIndex { get; }

        public int PageSize { get; }

        public string KeyWord { get; }

        public System.Collections.Generic.IReadOnlyList<CourseFilter> CourseFilters { get; }

        /// <summary>
        /// Each value is stored in its property and then written under its tag, so the read-only
        /// properties and the sent elements carry the same values.
        /// </summary>
        public FindCoursesByTeacherRequest(string teacherId, int pageIndex, int pageSize, string keyWord, System.Collections.Generic.IEnumerable<CourseFilter> courseFilters)
            : base(TrainingTags.FindCoursesByTeacherRequest)
        {
            TeacherId = teacherId;
            AddMessage(TrainingTags.TeacherId, new IUS.Common.Transfer.StringElement(TeacherId));

            PageIndex = pageIndex;
            AddMessage(TrainingTags.PageIndex, new IUS.Common.Transfer.IntegerElement(PageIndex));

            PageSize = pageSize;
            AddMessage(TrainingTags.PageSize, new IUS.Common.Transfer.IntegerElement(PageSize));

            KeyWord = keyWord;
            AddMessage(TrainingTags.KeyWord, new IUS.Common.Transfer.StringElement(KeyWord));

            // Copying into a new List keeps later changes to the caller's sequence out of
            // CourseFilters; a null sequence throws ArgumentNullException here, before the list
            // element is built.
            CourseFilters = new System.Collections.Generic.List<CourseFilter>(courseFilters);
            var courseFiltersElement = new IUS.Common.Transfer.ListElement();
            foreach(var filter in courseFilters)
            {
                // Each filter is sent as its underlying integer; for example, an enum member with
                // value 2 becomes IntegerElement(2).
                courseFiltersElement.AddMessage(TrainingTags.CourseFilter, new IUS.Common.Transfer.IntegerElement((int)filter));
            }
            AddMessage(TrainingTags.CourseFilters, courseFiltersElement);
        }

        public FindCoursesByTeacherRequest(IUS.Common.Transfer.Message message) : base(message)
        {
            TeacherId = GetElement<IUS.Common.Transfer.StringElement>(TrainingTags.TeacherId).Value;
            PageIndex = GetElement<IUS.Common.Transfer.IntegerElement>(TrainingTags.PageIndex).Value;
            PageSize = GetElement<IUS.Common.Transfer.IntegerElement>(TrainingTags.PageSize).Value;
            KeyWord = GetElement<IUS.Common.Transfer.StringElement>(TrainingTags.KeyWord).Value;
            // Reverses the encoding: each list entry's element is cast to IntegerElement, and its
            // value is cast back to CourseFilter.
            CourseFilters = new System.Collections.Generic.List<CourseFilter>(GetElement<IUS.Common.Transfer.ListElement>(TrainingTags.CourseFilters).Value.Select(v=>(CourseFilter)((IUS.Common.Transfer.IntegerElement)v.Element).Value));
        }

        public static FindCoursesByTeacherRequest Convert(IUS.Common.Transfer.Message message)
        {
            // Any other tag yields null rather than an exception, so callers must check the
            // result; only a matching tag reaches the parsing constructor.
            if (message.Tag != TrainingTags.FindCoursesByTeacherRequest)
            {
                return null;
            }

            return new FindCoursesByTeacherRequest(message);
        }
    }
}
