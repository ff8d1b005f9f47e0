/*
 * A live-course student model with no members beyond ClientModel, plus event args reporting which
 * students were removed from and added to a collection.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Common.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveCourse.Models
{
    public class Student : ClientModel
    {
        #region Constructors
        public Student()
        {

        }
        #endregion
    }

    public class StudentCollectionChangedArgs : CollectionChangedArgs<Student>
    {
        public StudentCollectionChangedArgs(IEnumerable<Student> removed, IEnumerable<Student> added) : base(removed, added)
        {
        }
    }
}
