/*
 * Sends user administration requests for one admin account over a ClientLeaf and turns the replies
 * into client objects or status values. Each method builds a request message, sends it with the
 * same 10000 argument and converts the reply with the result type it expects, where a null
 * conversion counts as a miss. Queries throw InvalidOperationException when the reply does not
 * convert, while the assign, remove and password calls return false. CreateUser and ModifyUser map
 * specific reply types to UserInfoStatus values before falling back to a plain result check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Admin;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public class UserManager
    {
        /// <summary>
        /// Id of the admin these requests act for; it is sent as AdminId when finding users and as
        /// CreateAdminId when creating them.
        /// </summary>
        private readonly string _accountId;
        private readonly ClientLeaf _clientLeaf;

        public UserManager(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
        }

        /// <summary>
        /// isFindActiveUser defaults to true and is passed through unchanged, together with the
        /// paging values and the keyword.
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
            var response = FindUserInfoesResult.Convert(_clientLeaf.Send(request, 10000));
            if (response != null)
            {
                var userInfoes = new List<IUserInfo>();
                // Copies the message fields to UserInfo one to one, except that Creator becomes
                // CreateAccount.
                foreach (var userInfoMessage in response.UserInfoes)
                {
                    var userInfo = new UserInfo
                                   {
                                       CreateTime = userInfoMessage.CreateTime,
                                       Email = userInfoMessage.Email,
                                       Id = userInfoMessage.Id,
                                       FullName = userInfoMessage.FullName,
                                       Name = userInfoMessage.Name,
                                       Phone = userInfoMessage.Phone,
                                       CreateAccount = userInfoMessage.Creator
                                   };

                    userInfoes.Add(userInfo);
                }

                // TotalCount comes from the server, so it can exceed this page's item count; for
                // example, 45 users with page size 20 give 20 items and a total of 45.
                return new PagedEntities<IUserInfo>(response.TotalCount, userInfoes);
            }

            throw new InvalidOperationException("FindUsers failed.");
        }

        /// <summary>
        /// Sends only the user id and the new password; the admin account id is not part of this
        /// request.
        /// </summary>
        public bool SetUserPassword(string userId, string newPassword)
        {
            var request = new ChangeUserPasswordRequest
                          {
                              Id = userId,
                              Password = newPassword
                          };
            var response = ResultMessage.Convert(_clientLeaf.Send(request, 10000));
            // True only when the reply converts to a ResultMessage with code 0; any other reply
            // gives false rather than an exception.
            return (response != null) && (response.ResultCode == 0);
        }

        public IEnumerable<IFeature> FingUserApplications(string userId)
        {
            var result = new List<Feature>();
            var request = new FindUserApplicationsRequest
                          {
                              UserId = userId

                          };
            var respond = FindUserApplicationsResult.Convert(_clientLeaf.Send(request, 10000));
            if (respond != null)
            {
                // Each application becomes a Feature carrying only its Id and Name.
                foreach (var applicationInfo in respond.ApplicationMessages)
                {
                    var application = new Feature
                                      {
                                          Id = applicationInfo.Id,
                                          Name = applicationInfo.Name
                                      };
                    result.Add(application);
                }

                return result;
            }

            throw new InvalidOperationException("FingUserApplications failed.");
        }

        public UserInfoStatus CreateUser(string name, string password, string fullName, string phone, string email, 
                                         IEnumerable<string> applicationIds, int userType, int userPermission, RoleType roleType)
        {
            // A null list becomes empty, and the ids are copied into a new list so the request
            // does not hold the caller's sequence.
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
                              RoleType = roleType,
                          };
            var resMessage = _clientLeaf.Send(request, 10000);
            // The same reply is tried against each result type in turn, so the order decides which
            // status wins: duplicate name, then duplicate phone, then the user limit, and only
            // then a plain result.
            var message = DuplicatedNameResult.Convert(resMessage);
            if (message != null && message.DuplicatedNameCategory == DuplicatedNameCategory.UserName)
            { 
                return UserInfoStatus.DuplcatedName;
            }
            var phoneMessage = DuplicatedPhoneNumberResult.Convert(resMessage);
            if (phoneMessage != null && phoneMessage.DuplicatedNameCategory == DuplicatedNameCategory.UserName)
            {
                return UserInfoStatus.DuplcatedPhoneNumber;
            }
            
            var excessMaximum = ExccedMaxLimitResult.Convert(resMessage);
            if (excessMaximum != null)
            {
                return UserInfoStatus.ExccedMaxLimit;
            }

            var response = ResultMessage.Convert(resMessage);
            // Anything else, including a nonzero code, is an error rather than a status.
            if (response == null || (response.ResultCode != 0))
                throw new InvalidOperationException("CreateUser failed.");
            
            return UserInfoStatus.Ok;
        }

        public UserInfoStatus ModifyUser(string userId, string name, string fullName, string phone, string email,
                                         UserPermissions userPermissions, RoleType roleType)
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
            var resMessage = _clientLeaf.Send(request, 10000);
            // Any duplicate-phone reply returns that status at once, with no category check here.
            var phoneRes = DuplicatedPhoneNumberResult.Convert(resMessage);
            if (phoneRes != null)
            {
                return UserInfoStatus.DuplcatedPhoneNumber;
            }

            var response = ResultMessage.Convert(resMessage);
            // Compared with ==, so this branch depends on how the converted result and
            // ACR.UserHasAssignedToClass compare; it is tested before the generic failure check.
            if (response == ACR.UserHasAssignedToClass)
            {
                return UserInfoStatus.UserHasAssignedToClass;
            }
            else if (response == null || (response.ResultCode != 0))
                throw new InvalidOperationException("ModifyUser failed.");
            
            return UserInfoStatus.Ok;
        }

        public bool AssignUserTerminals(string userId, IEnumerable<string> organizationIds,
                                        IEnumerable<string> terminalIds)
        {
            // Null id lists become empty, so a call with null sends empty lists rather than
            // missing ones.
            terminalIds = terminalIds ?? new List<string>();
            organizationIds = organizationIds ?? new List<string>();
            var request = new AssignUserTerminalRequest
                          {
                              UserId = userId,
                              OrganizationIds = new List<string>(organizationIds.ToArray()),
                              TerminalIds = new List<string>(terminalIds.ToArray()),
                          };
            var response = ResultMessage.Convert(_clientLeaf.Send(request, 10000));
            return (response != null) && (response.ResultCode == 0);
        }

        /// <summary>
        /// Sends this user's full application id list, and a null list becomes empty.
        /// </summary>
        public bool AssignUserApplications(string userId, IEnumerable<string> applicationIds)
        {
            applicationIds = applicationIds ?? new List<string>();
            var request = new AssignUserApplicationRequest
                          {
                              UserId = userId,
                              ApplicationIds = new List<string>(applicationIds.ToArray())
                          };
            var response = ResultMessage.Convert(_clientLeaf.Send(request, 10000));
            return (response != null) && (response.ResultCode == 0);
        }

        /// <summary>
        /// The array is passed as given, with no null or empty handling on this side.
        /// </summary>
        public bool RemoveUsers(string[] userIds)
        {
            var request = new RemoveUserRequest
                          {
                              Ids = userIds
                          };
            var response = ResultMessage.Convert(_clientLeaf.Send(request, 10000));
            return (response != null) && (response.ResultCode == 0);
        }

        public IUserInfo FindUserInfoWithExtend(string userId)
        {
            var request = new FindUserWithExtendRequest
                          {
                              UserId = userId
                          };
            var response = FindUserWithExtendResult.Convert(_clientLeaf.Send(request, 10000));
            if (response != null)
            {
                // Only Id, Name, the organization ids and the terminal ids are filled; the other
                // UserInfo fields keep their defaults.
                var respose = response.UserInfoMessage;
                var userInfo = new UserInfo
                {
                    Id = respose.Id,
                    Name = respose.Name,
                    OrganizationIds = respose.OrganizationIds.ToList(),
                    TerminalIds = respose.TerminalIds.ToList()
                };
                return userInfo;
            }

            throw new InvalidOperationException("FindUserInfoWithExtend failed.");
        }
    }
}
