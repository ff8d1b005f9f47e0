/*
 * Enumerations for input kinds, selection state, question results and user roles.
 */
using System;
namespace vCloud.Utils
{
    public enum InputType
    {
        Text,
        Numeric,
        Boolean,
        MultiSelection
    }

    public enum SelectionType
    {
        Normal,
        Selected
    }

    public enum QuestionResult
    {
        Correct,
        Wrong,
        Empty
    }

    /// <summary>
    /// UserType values are explicit and not sequential, with None as 0, so casting an integer to
    /// this type depends on these exact numbers.
    /// </summary>
    public enum UserType
    {
        None,
        Student = 2,
        CourseStudent = 5,
        Parent = 39,
        Teacher = 3,
        CourseTeacher = 6

    }
}
