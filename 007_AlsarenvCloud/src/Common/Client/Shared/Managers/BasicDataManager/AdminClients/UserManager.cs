/*
 * Carries out user administration for one admin account. Request messages go synchronously over
 * the shared ClientLeaf, and each reply is read through typed Convert calls, where null means the
 * reply is of another kind. Create and modify return a UserInfoStatus for the expected rejections
 * and throw for anything unrecognised. The assignment, removal and password calls return true or
 * false, while lookups map reply messages into UserInfo or Feature objects and throw when the
 * reply doesn't convert. Optional id collections are replaced with empty lists before sending and
 * copied into new lists, so a lazy sequence is enumerated once, at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class UserManager
    {
        /// <summary>
        /// Sent as AdminId when listing users and as CreateAdminId when creating one; the other
        /// requests don't include it.
        /// </summary>
        private readonly string _accountId;
        private readonly ClientLeaf _clientLeaf;

        public UserManager(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
        }

        /// <summary>
        /// isFindActiveUser defaults to true and goes into the request unchanged. The returned page
        /// takes TotalCount from the reply and holds one UserInfo per message, with CreateAccount
        /// taken from the message's Creator.
        /// </summary>
        public IPagedEntities<IUserInfo> FindUsers(int pageIndex, int pageSize, string keyword, bool isFindActiveUser = true)
        {
            var request = new FindUserInfoesRequest
                {
                    AdminId = _accountId,
                    PageIndex = pageIndex, 
                    PageSize = pageSize, 
                    Keyword = keyword,
                    IsFindActiveUser = isFindActiveUser
                };
            Message response = _clientLeaf.Send(request);
            FindUserInfoesResult result = FindUserInfoesResult.Convert(response);
            if (result != null)
            {
                var users = new List<IUserInfo>();
                foreach (UserInfoMessage message in result.UserInfoes)
                {
                    var info = new UserInfo
                    {
                        CreateTime = message.CreateTime,
                        Email = message.Email,
                        Id = message.Id,
                        FullName = message.FullName,
                        Name = message.Name,
                        Phone = message.Phone,
                        CreateAccount = message.Creator
                    };
                    users.Add(info);
                }
                return new PagedEntities<IUserInfo>(result.TotalCount, users);
            }

            throw new InvalidOperationException("FindUsers failed.");
        }

        /// <summary>
        /// Returns false instead of throwing when the reply is not a ResultMessage with code 0.
        /// </summary>
        public bool SetUserPassword(string userId, string newPassword)
        {
            var request = new ChangeUserPasswordRequest { Id = userId, Password = newPassword };

            Message response = _clientLeaf.Send(request);

            ResultMessage result = ResultMessage.Convert(response);
            return result != null && result.ResultCode == 0;
        }

        /// <summary>
        /// Each application becomes a Feature with only Id and Name set, so Description, IsDefault
        /// and CreateTime stay at their defaults. Throws when the reply doesn't convert.
        /// </summary>
        public IEnumerable<IFeature> FingUserApplications(string userId)
        {
            var features = new List<Feature>();
            var request = new FindUserApplicationsRequest { UserId = userId };
            Message response = _clientLeaf.Send(request);
            FindUserApplicationsResult result = FindUserApplicationsResult.Convert(response);
            if (result != null)
            {
                foreach (ApplicationInfoMessage message in result.ApplicationMessages)
                {
                    var feature = new Feature { Id = message.Id, Name = message.Name };
                    features.Add(feature);
                }
                return features;
            }

            throw new InvalidOperationException("FingUserApplications failed.");
        }
        
        public UserInfoStatus CreateUser(string name, string password, string fullName, string phone, string email,
            IEnumerable<string> applicationIds, int userType, int userPermission, RoleType roleType)
        {
            // A null collection becomes an empty list so the ToArray copy below has something to
            // enumerate. The request then holds its own list, separate from the caller's
            // collection.
            applicationIds = applicationIds ?? new List<string>();

            var request = new NewUserRequest
            {
                Name = name,
                Password = password,
                FullName = fullName,
                Phone = phone,
                Email = email,
                CreateAdminId = _accountId,
                ApplicationIds = new List<string>(applicationIds.ToArray()),
                UserType = userType,
                UserPermission = userPermission,
                RoleType = roleType
            };

            Message response = _clientLeaf.Send(request);

            // Checks run in a fixed order: a User-category duplicate name, then a User-category
            // duplicate phone, then the max-limit reply, and only then the result code, which
            // throws unless it is 0. A duplicate reply of another category skips its status and
            // moves on to the next check.
            DuplicatedNameResult dupRes = DuplicatedNameResult.Convert(response);

            if(dupRes != null && dupRes.DuplicatedNameCategory == DuplicatedNameCategory.User)
            {
                return UserInfoStatus.DuplcatedName;
            }
            else
            {
                DuplicatedPhoneNumberResult phoneres = DuplicatedPhoneNumberResult.Convert(response);

                if (phoneres != null && phoneres.DuplicatedNameCategory == DuplicatedNameCategory.User)
                {
                    return UserInfoStatus.DuplcatedPhoneNumber;
                }
                else
                {
                    ExccedMaxLimitResult excceMaxRes = ExccedMaxLimitResult.Convert(response);
                    if (excceMaxRes != null)
                    {
                        return UserInfoStatus.ExccedMaxLimit;
                    }
                    else
                    {
                        var result = ResultMessage.Convert(response);
                        if (result == null || result.ResultCode != 0)
                        {
                            throw new InvalidOperationException("CreateUser failed.");
                        }

                        return UserInfoStatus.Ok;
                    }
                }
            }
        }

        public UserInfoStatus ModifyUser(string userId, string name, string fullName, 
            string phone, string email, UserPermissions userPermissions, RoleType roleType)
        {
            var request = new ModifyUserRequest
            {
                Id = userId,
                Name = name,
                FullName = fullName,
                Phone = phone,
                Email = email,
                UserPermission = userPermissions,
                RoleType = roleType
            };

            Message response = _clientLeaf.Send(request);

            // Unlike CreateUser, a duplicate-phone reply here is returned as DuplcatedPhoneNumber
            // without looking at its category, and no duplicate-name check is made.
            DuplicatedPhoneNumberResult phoneres = DuplicatedPhoneNumberResult.Convert(response);

            if (phoneres != null)
            {
                return UserInfoStatus.DuplcatedPhoneNumber;
            }
            else
            {
                var result = ResultMessage.Convert(response);
                // The comparison with ACR.UserHasAssignedToClass comes before the code check, so
                // that reply is reported as a status instead of throwing.
                if (result == ACR.UserHasAssignedToClass)
                {
                    return UserInfoStatus.UserHasAssignedToClass;
                }
                else if (result == null || result.ResultCode != 0)
                {
                    throw new InvalidOperationException("ModifyUser failed.");
                }
                return UserInfoStatus.Ok;
            }
        }

        /// <summary>
        /// Null id collections are replaced by empty ones, so the request always carries two lists,
        /// possibly empty. Returns true only for a ResultMessage with code 0.
        /// </summary>
        public bool AssignUserTerminals(string userId, IEnumerable<string> organizationIds, IEnumerable<string> terminalIds)
        {
            terminalIds = terminalIds ?? new List<string>();
            organizationIds = organizationIds ?? new List<string>();

            var request = new AssignUserTerminalRequest
                {
                    UserId = userId, 
                    OrganizationIds = new List<string>(organizationIds.ToArray()), 
                    TerminalIds = new List<string>(terminalIds.ToArray())
                };

            Message response = _clientLeaf.Send(request);

            ResultMessage result = ResultMessage.Convert(response);
            return result != null && result.ResultCode == 0;
        }

        /// <summary>
        /// Follows the same pattern for applications: a null collection is sent as an empty list,
        /// and success means a ResultMessage with code 0.
        /// </summary>
        public bool AssignUserApplications(string userId, IEnumerable<string> applicationIds)
        {
            applicationIds = applicationIds ?? new List<string>();

            var request = new AssignUserApplicationRequest { UserId = userId, ApplicationIds = new List<string>(applicationIds.ToArray()) };

            Message response = _clientLeaf.Send(request);

            ResultMessage result = ResultMessage.Convert(response);
            return result != null && result.ResultCode == 0;
        }
        
        /// <summary>
        /// All ids go in one request, and a failure is returned as false rather than thrown.
        /// </summary>
        public bool RemoveUsers(string[] userIds)
        {
            var request = new RemoveUserRequest { Ids = userIds };

            Message response = _clientLeaf.Send(request);

            ResultMessage result = ResultMessage.Convert(response);
            return result != null && result.ResultCode == 0;
        }

        /// <summary>
        /// Fills only Id, Name and new list copies of the organization and terminal ids from the
        /// extended reply, leaving the other UserInfo properties at their defaults. Throws when the
        /// reply doesn't convert.
        /// </summary>
        public IUserInfo FindUserInfoWithExtend(string userId)
        {
            var request = new FindUserWithExtendRequest { UserId = userId };
            Message response = _clientLeaf.Send(request);
            FindUserWithExtendResult result = FindUserWithExtendResult.Convert(response);
            if (result != null)
            {
                var info = result.UserInfoMessage;
                var user = new UserInfo
                    {
                        Id = info.Id,
                        Name = info.Name,
                        OrganizationIds = info.OrganizationIds.ToList(),
                        TerminalIds = info.TerminalIds.ToList()
                    };
                return user;
            }

            throw new InvalidOperationException("FindUserInfoWithExtend failed.");
        }

    }
}
