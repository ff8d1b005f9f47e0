/*
 * Manages terminals on behalf of one admin account over the shared ClientLeaf. Each method sends
 * one request message synchronously and reads the reply by trying typed Convert calls in a fixed
 * order, where a null conversion means the reply is of another kind. Lookups map TerminalMessage
 * data into Terminal objects, each with a partial Organization that carries only Id and Name.
 * Failures come back in one of three ways depending on the method: an exception, a false return,
 * or a status inside CreateTerminalResult, so callers must follow each method's own convention.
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
        /// Copies the full terminal record from the single TerminalMessage in the reply. Throws
        /// InvalidOperationException when the reply doesn't convert to FindTerminalResult.
        /// </summary>
        public ITerminal FindTerminal(string terminalId)
        {
            var request = new FindTerminalRequest { TerminalId = terminalId };
            Message response = _clientLeaf.Send(request);
            FindTerminalResult result = FindTerminalResult.Convert(response);
            if (result != null)
            {
                // The organization is built from only the id and name carried in the terminal
                // message, so its other properties stay at their defaults.
                return new Terminal
                    {
                        Id = result.TerminalMessage.Id,
                        CreateTime = result.TerminalMessage.CreateTime,
                        Name = result.TerminalMessage.Name,
                        Description = result.TerminalMessage.Description,
                        Model = result.TerminalMessage.Model,
                        SerialNumber = result.TerminalMessage.SerialNumber,
                        SupportLive = result.TerminalMessage.SupportLive,
                        Organization = new Organization {Id = result.TerminalMessage.OrganizationId, Name = result.TerminalMessage.OrganizationName}
                    };
            }

            throw new InvalidOperationException("FindTerminal failed.");
        }
        
        /// <summary>
        /// Sends the admin id along with the paging arguments and keyword. TotalCount from the
        /// reply becomes the page's total, whatever the number of terminals in this page.
        /// </summary>
        public IPagedEntities<ITerminal> FindTerminals(int pageIndex, int pageSize, string keyword)
        {
            var request = new FindTerminalsByAdminRequest
            {
                AdminId = _accountId,
                PageIndex = pageIndex,
                PageSize = pageSize,
                Keyword = keyword
            };
            Message response = _clientLeaf.Send(request);
            FindTerminalsByAdminResult result = FindTerminalsByAdminResult.Convert(response);
            if (result != null)
            {
                // Cast<ITerminal>().ToList() turns the Terminal projection into a list of
                // ITerminal once, before it is wrapped in the page.
                var terminals = result.TerminalMessages.Select(message => new Terminal
                    {
                        CreateTime = message.CreateTime,
                        Id = message.Id,
                        Name = message.Name,
                        Description = message.Description,
                        SerialNumber = message.SerialNumber,
                        Model = message.Model,
                        SupportLive = message.SupportLive,
                        Organization = new Organization { Id = message.OrganizationId, Name = message.OrganizationName }
                    }).Cast<ITerminal>().ToList();

                return new PagedEntities<ITerminal>(result.TotalCount, terminals);
            }

            throw new InvalidOperationException("FindTerminals failed.");
        }

        /// <summary>
        /// Never throws on a reply. It tries, in order, a NewTerminalResult (Ok with the new id), a
        /// Terminal-category duplicate-name reply and an exceed-max-limit reply, and otherwise
        /// returns Unknown. Only the Ok case carries a terminal id; the others keep the
        /// empty-string default.
        /// </summary>
        public CreateTerminalResult CreateTerminal(string name, string password, string description, string serialNumber,
            string model, string organizationId, bool supportLive, bool assignedToUser)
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

            Message response = _clientLeaf.Send(request);

            NewTerminalResult result = NewTerminalResult.Convert(response);
            if (result != null)
            {
                return new CreateTerminalResult(TerminalStatus.Ok, result.TerminalId);
            }
            else
            {
                // A duplicate-name reply of another category is not reported as DuplcatedName and
                // falls through to the limit check.
                DuplicatedNameResult duplicatedNameRes = DuplicatedNameResult.Convert(response);
                if (duplicatedNameRes != null && duplicatedNameRes.DuplicatedNameCategory == DuplicatedNameCategory.Terminal)
                {
                    return new CreateTerminalResult(TerminalStatus.DuplcatedName);
                }
                else
                {
                    ExccedMaxLimitResult excceMaxRes = ExccedMaxLimitResult.Convert(response);
                    if (excceMaxRes != null)
                    {
                        return new CreateTerminalResult(TerminalStatus.ExccedMaxLimit);
                    }
                    else
                    {
                        return new CreateTerminalResult(TerminalStatus.Unknown);
                    }
                }
            }
        }

        /// <summary>
        /// All ids travel in one request. Returns true only for a ResultMessage with code 0 and
        /// false for any other reply.
        /// </summary>
        public bool RemoveTerminal(string[] terminalIds)
        {
            var request = new RemoveTerminalRequest { Ids = terminalIds };

            Message response = _clientLeaf.Send(request);

            ResultMessage result = ResultMessage.Convert(response);
            return result != null && result.ResultCode == 0;
        }
        
        /// <summary>
        /// The fields are wrapped in a TerminalMessage, and no AdminId or password is sent. A
        /// Terminal-category duplicate name is checked first and returned as a status. After that,
        /// a zero result code gives Ok and anything else throws.
        /// </summary>
        public TerminalStatus ModifyTerminal(string terminalId, string description, string name,
            string serialNumber, string model, string orgId, bool supportLive)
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

            Message response = _clientLeaf.Send(request);

            DuplicatedNameResult dupRes = DuplicatedNameResult.Convert(response);

            if (dupRes != null && dupRes.DuplicatedNameCategory == DuplicatedNameCategory.Terminal)
            {
                return TerminalStatus.DuplcatedName;
            }
            else
            {
                var result = ResultMessage.Convert(response);
                if (result == null || result.ResultCode != 0)
                {
                    throw new InvalidOperationException("ModifyTerminal failed.");
                }

                return TerminalStatus.Ok; 
            }
            
        }

        /// <summary>
        /// Unlike SetUserPassword, a failure here throws InvalidOperationException, so true is the
        /// only value this method returns.
        /// </summary>
        public bool SetTerminalPassword(string terminalId, string newPassword)
        {
            var request = new ChangeTerminalPasswordRequest { Id = terminalId, Password = newPassword };

            Message response = _clientLeaf.Send(request);

            ResultMessage result = ResultMessage.Convert(response);
            if (result == null || result.ResultCode != 0)
            {
                throw new InvalidOperationException("SetTerminalPassword fail.");
            }
            return true;
        }
        
        /// <summary>
        /// Unlike the other lookups, a reply that doesn't convert gives an empty list instead of an
        /// exception. Callers therefore can't tell a failed call from an account with no terminals.
        /// </summary>
        public IEnumerable<ITerminal> FindAllTerminals()
        {
            List<Terminal> terminals = new List<Terminal>();
            var request = new FindAllTerminalsRequest()
            {
                AdminId = _accountId
            };

            Message response = _clientLeaf.Send(request);
            FindAllTerminalsResult result = FindAllTerminalsResult.Convert(response);
            if(result != null)
            {
                foreach (var message in result.TerminalMessages)
                {
                    // Only Id, Name, Description, CreateTime and the organization's id and name
                    // are copied; Model, SerialNumber and SupportLive stay at their defaults.
                    var info = new Terminal
                    {
                        Id = message.Id,
                        Name = message.Name,
                        Description = message.Description,
                        CreateTime = message.CreateTime,
                        Organization = new Organization
                        {
                            Id = message.OrganizationId,
                            Name =message.OrganizationName
                        }
                    };
                    terminals.Add(info);
                }
            }

            return terminals;
        }
    }

    /// <summary>
    /// Pairs the status from CreateTerminal with the new terminal id. TerminalId is fixed at
    /// construction and defaults to an empty string, while Status stays settable.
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
