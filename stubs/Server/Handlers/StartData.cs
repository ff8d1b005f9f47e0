// stubs/Server — stand-in for the vCloud server: the accounts and their data that the start and the login flow
// serve, read from a small JSON file (Handlers/start-data.json by default), and the sessions of logged-in clients.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public class StartData
    {
        public List<OrganizationData> Organizations { get; set; } = new List<OrganizationData>();
        public List<TerminalData> Terminals { get; set; } = new List<TerminalData>();
        public List<AccountData> Accounts { get; set; } = new List<AccountData>();
        public List<RecordData> Records { get; set; } = new List<RecordData>();
        public List<CourseData> Courses { get; set; } = new List<CourseData>();
        public PublicityData Publicity { get; set; }
        /// <summary>The version the server offers the phones (none: the phones have the latest).</summary>
        public UpgradeData Upgrade { get; set; }

        /// <summary>Session id → account id of the clients logged in now.</summary>
        [JsonIgnore]
        public ConcurrentDictionary<string, string> Sessions { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>Session id → the client leaf that logged in with it.</summary>
        [JsonIgnore]
        public ConcurrentDictionary<string, Alsaren.IUS.Common.Network.Leaf.ServerLeaf> SessionLeaves { get; } = new ConcurrentDictionary<string, Alsaren.IUS.Common.Network.Leaf.ServerLeaf>();

        /// <summary>"purpose:contact" → the verification code last sent there.</summary>
        [JsonIgnore]
        public ConcurrentDictionary<string, string> VerifyCodes { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>Account id → id of the client leaf it last logged in on (where its pushes go).</summary>
        [JsonIgnore]
        public ConcurrentDictionary<string, string> LeafIds { get; } = new ConcurrentDictionary<string, string>();

        public static StartData Load(string file)
        {
            return JsonConvert.DeserializeObject<StartData>(File.ReadAllText(file));
        }

        public AccountData FindByName(string name) =>
            Accounts.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>The account whose e-mail, phone or name is <paramref name="contact"/>.</summary>
        public AccountData FindByContact(string contact) => Accounts.FirstOrDefault(a =>
            string.Equals(a.Email, contact, StringComparison.OrdinalIgnoreCase) || a.Phone == contact) ?? FindByName(contact);

        public AccountData FindById(string id) => Accounts.FirstOrDefault(a => a.Id == id);
    }

    public class OrganizationData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>Its region as the add-terminal form names it (none: any).</summary>
        public string Country { get; set; }
        public string City { get; set; }
    }

    public class TerminalData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Model { get; set; }
        public string OrganizationId { get; set; }
        public string UniqueId { get; set; }
        /// <summary>Whether the terminal is connected now.</summary>
        public bool Online { get; set; }
        /// <summary>The stream of its live video; none: it has no live.</summary>
        public string LiveUrl { get; set; }
        /// <summary>Its cover ("small|large" storage tokens, or a recommended poster's name).</summary>
        public string FileToken { get; set; }
        public bool IsRecommendedPoster { get; set; }
        /// <summary>The password that assigns it by its name (the add-terminal form's older way).</summary>
        public string Password { get; set; }
    }

    public class AccountData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string NickName { get; set; }
        public string FullName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Region { get; set; }
        public string Hospital { get; set; }
        public string Department { get; set; }
        public Alsaren.vCloud.Protocol.Infrastructures.GenderType Gender { get; set; }
        /// <summary>File token of the avatar in the storage, and its small picture.</summary>
        public string Avatar { get; set; }
        public byte[] SmallAvatar { get; set; }
        public List<string> OrganizationIds { get; set; } = new List<string>();
        public List<string> TerminalIds { get; set; } = new List<string>();
        /// <summary>Feature names the account is licensed for; the app makes its main tabs from them.</summary>
        public List<string> Features { get; set; } = new List<string>();
        /// <summary>Account ids of the account's contacts.</summary>
        public List<string> Friends { get; set; } = new List<string>();
        /// <summary>The account's role in remote consultation (None: it takes no part, e.g. may log a desktop in by QR).</summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Alsaren.vCloud.Protocol.Infrastructures.ConsultationRoleType ConsultationRole { get; set; }
    }
}
