/*
 * Declares a student model with no members beyond ClientModel, plus collection-change arguments
 * that pass removed and added students straight to the base.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveCourse.Models
{
    public class Student : ClientModel
    {
    }

    public class StudentCollectionChangedArgs : IUS.Common.Args.CollectionChangedArgs<Student>
    {
        public StudentCollectionChangedArgs(System.Collections.Generic.IEnumerable<Student> removed, System.Collections.Generic.IEnumerable<Student> added)
            : base(removed, added)
        {
        }
    }
}
