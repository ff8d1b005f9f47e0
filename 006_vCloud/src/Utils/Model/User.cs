/*
 * User holds the signed-in user's profile, school, permissions, avatar and authorities. Most
 * members are plain properties. Role is the exception: its setter stores the numeric role and also
 * derives UserType from it. That derivation reads UserCategory.id for roles 2 and 3, so
 * UserCategory must be assigned first. AvatarSource builds an image from AvatarData when bytes are
 * present, and otherwise falls back to a bundled profile image.
 */
using System;
using System.Collections.Generic;
using vCloud.Utils.Results;
using Xamarin.Forms;
using System.IO;

namespace vCloud.Utils.Model
{
    public class User
    {
        public string UserId { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string UserCity { get; set; }

        public string UserTown { get; set; }

        public string SchoolName { get; set; }

        public string SchoolID { get; set; }

        public string SchoolCity { get; set; }

        public string SchoolTown { get; set; }

        public string PointTypeID { get; set; }

        public string PointTypeName { get; set; }

        public UserType UserType { get; set; }

        public UserResult.UserCategory UserCategory { get; set; }

        /// <summary>
        /// Backing field for Role; UserType is written only as a side effect of the Role setter.
        /// </summary>
        int role;

        public int Role { 
            get{ return role; }
            set
            {
                role = value;

                // Role 1 maps to UserType.None, whatever the category.
                if (value == 1)
                {
                    this.UserType = UserType.None;
                    return;
                }

                // Role 2 becomes CourseTeacher when UserCategory.id is 5 and Teacher otherwise.
                // For example, id 4 gives Teacher.
                if (value == 2)
                {
                    if (this.UserCategory.id == 5)
                    {
                        this.UserType = UserType.CourseTeacher;
                        return;
                    }

                    this.UserType = UserType.Teacher;
                    return;
                }

                // Role 3 follows the same rule: CourseStudent for category id 5, otherwise
                // Student.
                if (value == 3)
                {
                    if (this.UserCategory.id == 5)
                    {
                        this.UserType = UserType.CourseStudent;
                        return;
                    }

                    this.UserType = UserType.Student;
                    return;
                }

                // Role 39 maps to Parent. Any other value, such as 4, is stored in role but leaves
                // UserType as it was.
                if (value == 39)
                {
                    this.UserType = UserType.Parent;
                    return;
                }
                
            }
        }

        public Uri AvatarPath { get; set; }

        /// <summary>
        /// AvatarData must be non-null when AvatarSource is read, because its Length is checked
        /// there.
        /// </summary>
        public System.Byte[] AvatarData;

        public ImageSource AvatarSource
        {

            get
            {

                // An empty array counts as no avatar and falls through to the bundled default
                // image.
                if (AvatarData.Length > 0)
                {
                    // The factory makes a new MemoryStream over the same array on each call, so
                    // the image can be reloaded without reusing a stream that has already been
                    // read.
                    var stream = new System.Func<Stream>(() => new MemoryStream(AvatarData));
                    return ImageSource.FromStream(stream);
                }

                // Device.OnPlatform takes iOS, Android and Windows Phone values in that order. The
                // first two use "profile.png" and the third uses the Assets path.
                return new FileImageSource { File = Device.OnPlatform("profile.png", "profile.png", "Assets/Images/profile.png") };
            }
        
        }

        public string MobilePhone { get; set; }

        public bool SMSPermission { get; set; }

        public bool EmailPermission { get; set; }

        public bool CallCenterPermission { get; set; }

        public string Address { get; set; }

        public string Email { get; set; }

        public string Configuration { get; set; }

        public UserResult.Classroom ClassRoom { get; set; }

        public List<UserResult.Authority> authorities { get; set; }

        public User()
        {
            // Only Username and Password start as empty strings; every other string property
            // starts as null.
            this.Username = "";
            this.Password = "";
        }

        public override string ToString()
        {
            // A null Name or Surname concatenates as empty text, so a surname-only user yields a
            // leading space.
            return this.Name + " " + this.Surname;
        }
    }
}
