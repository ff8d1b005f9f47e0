/*
 * UserResult is the response for a user lookup: message, code, success flag and a UserInfoData
 * payload. The nested classes describe the parts of that payload. These are the school, the school
 * details with city and town keys, the classroom, the category, the branch and the authority
 * entries. User reuses three of them directly: its ClassRoom, UserCategory and authorities members
 * are typed with UserResult.Classroom, UserResult.UserCategory and a list of UserResult.Authority.
 * Several members are typed object, which keeps whatever value they receive without typed access.
 * These are School.corporation, Classroom.name, UserBranch.name, schoolCity and schoolTown.
 */
using System.Collections.Generic;

namespace vCloud.Utils.Results
{
    public class UserResult
    {
        public string operationMessage { get; set; }
        public int operationCode { get; set; }
        public bool success { get; set; }
        public UserInfoData userInfoData { get; set; }

		/// <summary>
		/// School holds a string id and name, plus an untyped corporation value.
		/// </summary>
		public class School 
		{
            public string id { get; set; }
            public string name { get; set; }
            public object corporation { get; set; }
		}

		/// <summary>
		/// Authority entries are kept in User.authorities, each with an id, name and authority
		/// string.
		/// </summary>
		public class Authority
		{
            public string id { get; set; }
            public string name { get; set; }
            public string authority { get; set; }
		}

		/// <summary>
		/// city_fk and town_fk are string keys, and classroom here is an int rather than a
		/// Classroom object.
		/// </summary>
		public class Schoolinfo
		{
            public string id { get; set; }
            public string name { get; set; }
            public string branchname { get; set; }
            public string city_fk { get; set; }
            public string town_fk { get; set; }
            public int classroom { get; set; }
		}

		/// <summary>
		/// The id is an int while name is object; the same type backs User.ClassRoom.
		/// </summary>
		public class Classroom
		{
            public int id { get; set; }
            public object name { get; set; }
		}

		/// <summary>
		/// User.Role reads this id; the value 5 turns Teacher and Student into their Course
		/// variants.
		/// </summary>
		public class UserCategory
		{
            public string name { get; set; }
            public int id { get; set; }
		}

		public class UserBranch
		{
            public int id { get; set; }
            public object name { get; set; }
		}

		/// <summary>
		/// UserInfoData holds the user fields themselves; role here is the same numeric code that
		/// User.Role maps to a UserType.
		/// </summary>
		public class UserInfoData
		{
            public string userId { get; set; }
            public string name { get; set; }
            public string surname { get; set; }
            public int role { get; set; }
            public int gender { get; set; }
            public string mobilePhone { get; set; }
            public List<Authority> authorities { get; set; }
            public bool smsPermission { get; set; }
            public bool phonePermission { get; set; }
            public bool emailPermission { get; set; }
            public bool callCenterPermission { get; set; }
            public string pointtypeid { get; set; }
            public string pointtypename { get; set; }
            public School school { get; set; }
            public Schoolinfo schoolinfo { get; set; }
            public string configuration { get; set; }
            public string userAdress { get; set; }
            public string userEmail { get; set; }
            public string avatarPath { get; set; }
            /// <summary>
            /// schoolCity and schoolTown are object, unlike the string userCity and userTown below.
            /// </summary>
            public object schoolCity { get; set; }
            public object schoolTown { get; set; }
            public string userCity { get; set; }
            public string userTown { get; set; }
            public int userCase { get; set; }
            public Classroom classroom { get; set; }
            public string section { get; set; }
            public UserCategory userCategory { get; set; }
            public UserBranch userBranch { get; set; }
		}
	}
}
