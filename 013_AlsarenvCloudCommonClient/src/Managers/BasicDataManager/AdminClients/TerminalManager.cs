/*
 * Sends terminal administration requests over a shared ClientLeaf and maps the replies to Terminal
 * objects, status values or a CreateTerminalResult. Each method sends one request and inspects
 * that single reply, converting it to the expected result types in a fixed order. The account id
 * from the constructor travels as AdminId on the listing and creation requests. Error handling
 * differs by method: FindTerminal and FindTerminals throw, removal returns false, creation reports
 * a TerminalStatus, modification returns a status or throws, and FindAllTerminals returns an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public class TerminalManager
    {
        private readonly string _accountId;
        private readonly ClientLeaf _clientLeaf;

        public TerminalManager(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
        }

        /// <summary>
        /// Returns a single terminal when the reply converts to FindTerminalResult and throws
        /// otherwise, so a caller never gets null back.
        /// </summary>
        public ITerminal FindTerminal(string terminalId)
        {
            var request = new FindTerminalRequest
            {
                TerminalId = terminalId
            };
            var result = FindTerminalResult.Convert(_clientLeaf.Send(request));

            if (result != null)
            {
                // The owning organization arrives as flat OrganizationId and OrganizationName
                // fields, so the Organization built here carries only those two values and nothing
                // else.
                return new Terminal
                {
                    Id = result.TerminalMessage.Id,
                    CreateTime = result.TerminalMessage.CreateTime,
                    Name = result.TerminalMessage.Name,
                    Description = result.TerminalMessage.Description,
                    Model = result.TerminalMessage.Model,
                    SerialNumber = result.TerminalMessage.SerialNumber,
                    SupportLive = result.TerminalMessage.SupportLive,
                    Organization = new Organization
                    {
                        Id = result.TerminalMessage.OrganizationId,
                        Name = result.TerminalMessage.OrganizationName
                    }
                };
            }

            throw new InvalidOperationException("FindTerminal failed.");
        }

        /// <summary>
        /// Same paging contract as the organization listing: the arguments pass through unchanged
        /// and TotalCount comes from the server, not from the length of this page.
        /// </summary>
        public IPagedEntities<ITerminal> FindTerminals(int pageIndex, int pageSize, string keyword)
        {
            var findTerminalsByAdminRequest = new FindTerminalsByAdminRequest
            {
                AdminId = _accountId,
                PageIndex = pageIndex,
                PageSize = pageSize,
                Keyword = keyword
            };
            var findTerminalByAdminResult =
                FindTerminalsByAdminResult.Convert(_clientLeaf.Send(findTerminalsByAdminRequest));
            if (findTerminalByAdminResult != null)
            {
                // Cast turns the Terminal sequence into ITerminal elements so the resulting list
                // matches the element type that PagedEntities<ITerminal> is built with.
                var terminals = findTerminalByAdminResult.TerminalMessages.Select(message => new Terminal
                {
                    CreateTime = message.CreateTime,
                    Id = message.Id,
                    Name = message.Name,
                    Description = message.Description,
                    SerialNumber = message.SerialNumber,
                    Model = message.Model,
                    SupportLive = message.SupportLive,
                    Organization = new Organization
                    {
                        Id = message.OrganizationId,
                        Name = message.OrganizationName
                    }
                }).Cast<ITerminal>().ToList();
                return new PagedEntities<ITerminal>(findTerminalByAdminResult.TotalCount, terminals);
            }

            throw new InvalidOperationException("FindTerminals failed.");
        }


        /// <summary>
        /// The outcome is decided by trying three conversions of one reply in order: a new-terminal
        /// result means success, then a serial-number duplicate, then a limit overrun; anything
        /// else becomes Unknown, so this method itself does not throw on a rejected request.
        /// </summary>
        public CreateTerminalResult CreateTerminal(string name, string password, string description, string serialNumber, string model,
            string organizationId, bool supportLive, bool assignedToUser)
        {
            var request = new NewTerminalRequest
            {
                AdminId = _accountId,
                Description = description,
                Name = name,
                Password = password,
                SerialNumber = serialNumber,
                Model = model,
                OrganizationId = organizationId,
                SupportLive = supportLive,
                AssignedToUser = assignedToUser
            };

            var message = _clientLeaf.Send(request);
            
            var newTerminalResult = NewTerminalResult.Convert(message);
            if (newTerminalResult != null)
            {
                // Only the success branch carries a terminal id; every other status pairs with an
                // empty string.
                return new CreateTerminalResult(TerminalStatus.Ok, newTerminalResult.TerminalId);
            }
            var duplicatedNameResult = DuplicatedNameResult.Convert(message);
            // Only a duplicate in the SerialNumber category maps to DuplcatedName; a duplicate of
            // any other category falls through to the later checks and can end as Unknown.
            if (duplicatedNameResult != null && duplicatedNameResult.DuplicatedNameCategory == DuplicatedNameCategory.SerialNumber)
            {
                return new CreateTerminalResult(TerminalStatus.DuplcatedName,"");
            }
            var excceedMaxLimit = ExccedMaxLimitResult.Convert(message);
            if (excceedMaxLimit != null)
            {
                return new CreateTerminalResult(TerminalStatus.ExccedMaxLimit, "");
            }
            return new CreateTerminalResult(TerminalStatus.Unknown, "");
        }

        /// <summary>
        /// Removes all given ids in one request and reports success only when a ResultMessage with
        /// code 0 comes back.
        /// </summary>
        public bool RemoveTerminal(string[] terminalIds)
        {
            var request = new RemoveTerminalRequest
            {
                Ids = terminalIds
            };

            var result = ResultMessage.Convert(_clientLeaf.Send(request));
            return result != null && result.ResultCode == 0;
        }

        /// <summary>
        /// Fields travel inside a TerminalMessage without a password, which SetTerminalPassword
        /// sends separately; a serial-number clash returns DuplcatedName before the result code is
        /// checked.
        /// </summary>
        public TerminalStatus ModifyTerminal(string terminalId, string description, string name, string serialNumber,
            string model, string orgId, bool supportLive)
        {
            var request = new ModifyTerminalRequest
            {
                Terminal = new TerminalMessage
                {
                    Id = terminalId,
                    Description = description,
                    Name = name,
                    SerialNumber = serialNumber,
                    Model = model,
                    OrganizationId = orgId,
                    SupportLive = supportLive
                }
            };

            var message = _clientLeaf.Send(request);

            var duplicatedNameResult = DuplicatedNameResult.Convert(message);
            if (duplicatedNameResult != null && duplicatedNameResult.DuplicatedNameCategory == DuplicatedNameCategory.SerialNumber)
                return TerminalStatus.DuplcatedName;

            var result = ResultMessage.Convert(message);
            // Either a missing ResultMessage or a nonzero code throws, so Ok is returned only
            // after an explicit code 0.
            if (result == null || result.ResultCode != 0)
                throw new InvalidOperationException("ModifyTerminal failed.");

            return TerminalStatus.Ok;
        }


        /// <summary>
        /// The method either returns true or throws, so the boolean result carries no extra
        /// information beyond reaching the return.
        /// </summary>
        public bool SetTerminalPassword(string terminalId, string newPassword)
        {
            var request = new ChangeTerminalPasswordRequest
            {
                Id = terminalId,
                Password = newPassword
            };

            var result = ResultMessage.Convert(_clientLeaf.Send(request));
            if (result == null || result.ResultCode != 0)
                throw new InvalidOperationException("SetTerminalPassword fail.");

            return true;
        }

        /// <summary>
        /// Unlike FindTerminals, a reply that does not convert here yields an empty list instead of
        /// an exception, so callers cannot tell a failure from having no terminals.
        /// </summary>
        public IEnumerable<ITerminal> FindAllTerminals()
        {
            var terminals = new List<Terminal>();
            var request = new FindAllTerminalsRequest
            {
                AdminId = _accountId,
            };
            var result = FindAllTerminalsResult.Convert(_clientLeaf.Send(request));
            if (result != null)
            {
                foreach (var terminalMessage in result.TerminalMessages)
                {
                    // Only id, name, description, creation time and the organization's id and name
                    // are copied; serial number, model and live support keep their defaults.
                    var terminal = new Terminal
                    {
                        Id = terminalMessage.Id,
                        Name = terminalMessage.Name,
                        Description = terminalMessage.Description,
                        CreateTime = terminalMessage.CreateTime,
                        Organization = new Organization
                        {
                            Id = terminalMessage.OrganizationId,
                            Name = terminalMessage.OrganizationName
                        }
                    };
                    terminals.Add(terminal);
                }
               
            }
            return terminals;
        }
    }
    /// <summary>
    /// Pairs a TerminalStatus with the new terminal's id; terminalId defaults to an empty string,
    /// and TerminalId can only be set through the constructor while Status stays writable.
    /// </summary>
    public class CreateTerminalResult
    {
        public CreateTerminalResult(TerminalStatus status, string terminalId = "")
        {
            TerminalId = terminalId;
            Status = status;
        }
        public TerminalStatus Status { get; set; }

        public string TerminalId { get; }
    }
}
