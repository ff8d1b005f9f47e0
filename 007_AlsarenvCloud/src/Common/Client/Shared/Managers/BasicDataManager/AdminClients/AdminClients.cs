/*
 * Status codes and entity contracts for administering organizations, terminals, users, diagnosis
 * items and packages. Most entity interfaces extend IEntity, so each has a string Id and a
 * CreateTime. Organizations hold diagnosis packages and packages hold diagnosis items. Terminals
 * point to an organization, and users link to organizations and terminals through lists of ids.
 * IPagedEntities pairs a set of entities with a total count.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public enum OrganizationStatus
    {
        Ok,
        DuplcatedName,
        Unknown,
    }

    /// <summary>
    /// Like OrganizationStatus, but adds ExccedMaxLimit as value 3.
    /// </summary>
    public enum TerminalStatus
    {
        Ok,
        DuplcatedName,
        Unknown,
        ExccedMaxLimit,
    }

    /// <summary>
    /// Adds phone-number clashes, the limit case, and users already assigned to a class.
    /// </summary>
    public enum UserInfoStatus
    {
        Ok,
        DuplcatedName,
        DuplcatedPhoneNumber,
        Unknown,
        ExccedMaxLimit,
        UserHasAssignedToClass
    }

    public enum AdminType
    {
        SystemAdmin = 0,
        ResoureAdmin = 1,
    }

    #region Interface

    public interface IEntity
    {
        string Id { get; set; }

        DateTime CreateTime { get; set; }
    }

    public interface IDiagnosisItem : IEntity
    {
        string Name { get; set; }

        string Description { get; set; }

        /// <summary>
        /// Only an id and a name are kept for the admin who created the item.
        /// </summary>
        IAccountInfo CreateAdmin { get; set; }

        bool IsSelected { get; set; }
    }

    public interface IDiagnosisPackage : IEntity
    {
        IAccountInfo CreateAdmin { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        ICollection<IDiagnosisItem> DiagnosisItems { get; }

        bool IsSelected { get; set; }
    }

    public interface IOrganization : IEntity
    {
        string Name { get; set; }

        string Description { get; set; }

        Country Country { get; set; }

        Province Province { get; set; }

        City City { get; set; }

        string CreateAccount { get; set; }

        /// <summary>
        /// Holds concrete DiagnosisPackage objects, while most other members are typed by
        /// interface.
        /// </summary>
        IList<DiagnosisPackage> DiagnosisPackages { get; set; }

        int MaxWorkOrderNumber { get; set; }
    }

    public interface ITerminal : IEntity
    {
        string Name { get; set; }

        string Password { get; set; }

        string Description { get; set; }

        string SerialNumber { get; set; }

        string Model { get; set; }

        IOrganization Organization { get; set; }

        bool SupportLive { get; set; }
    }

    /// <summary>
    /// Lists IEntity directly although IAccountBase already extends it; both paths yield a single
    /// Id and a single CreateTime.
    /// </summary>
    public interface IUserInfo : IAccountBase, IEntity
    {
        IEnumerable<string> OrganizationIds { get; set; }

        IEnumerable<string> TerminalIds { get; set; }

        string CreateAccount { get; set; }

        UserPermissions UserPermission { get; set; }

        RoleType RoleType { get; set; }
    }

    /// <summary>
    /// Light id, name and description view of an entity, without CreateTime.
    /// </summary>
    public interface IEntityInfo
    {
        string Id { get; set; }

        string Name { get; set; }

        string Description { get; set; }
    }

    /// <summary>
    /// Refers to its organization through the light IOrganizationInfo, not through IOrganization.
    /// </summary>
    public interface ITerminalInfo : IEntityInfo
    {
        IOrganizationInfo Organization { get; set; }
    }

    public interface ICountry : IEntity
    {
        string Name { get; }

        string Description { get; }
    }

    public interface IProvince : IEntity
    {
        string Name { get; }

        string Description { get; }
    }

    public interface ICity : IEntity
    {
        string Name { get; }

        string Description { get; }
    }

    public interface IAccountInfo
    {
        string Id { get; set; }

        string Name { get; set; }
    }

    public interface IAccountBase : IEntity
    {
        string Name { get; set; }

        string FullName { get; set; }

        string Phone { get; set; }

        string Email { get; set; }
    }

    /// <summary>
    /// Records one admin sharing with another, with each admin kept as an id and a name.
    /// </summary>
    public interface IAdminShareMapping : IEntity
    {
        IAccountInfo ShareAdmin { get; set; }

        IAccountInfo ReceiveAdmin { get; set; }

        string Description { get; set; }
    }

    public interface IFeature : IEntity
    {
        string Name { get; set; }

        string Description { get; set; }

        bool IsDefault { get; set; }
    }

    public interface IPagedEntities<T> where T : IEntity
    {
        int TotalCount { get; }

        IEnumerable<T> Entities { get; }
    }
    #endregion
}
