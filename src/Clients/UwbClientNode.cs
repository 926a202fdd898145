/*
 * A tenant-owned node of one client, with a code, descriptive texts, an optional employee, a type
 * pair and an organization unit.
 */
using System;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zalvotia.Ics.Uwb.Enums;

namespace Zalvotia.Ics.Uwb.Clients;

public class UwbClientNode : AggregateRoot<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; protected set; }

    public virtual string Code { get; set; }

    public virtual string Name { get; set; }

    public virtual string Description { get; set; }

    public virtual string Remark { get; set; }

    /// <summary>
    /// Fixed after construction; per the repository tests, a code is unique only within this
    /// client.
    /// </summary>
    public virtual Guid ClientId { get; protected set; }

    /// <summary>
    /// Null means no employee. The repository tests expect that giving an employee to a node clears
    /// it from the client's other nodes.
    /// </summary>
    public virtual Guid? EmployeeId { get; set; }

    public virtual UwbClientNodeType Type { get; set; }

    public virtual Guid OrganizationUnitId { get; set; }

    public virtual UwbClientNodeModelType ModelType { get; set; }

    public UwbClientNode(Guid id, Guid? tenantId, string code, string name, string description, string remark,
        Guid clientId, Guid? employeeId, UwbClientNodeType type, Guid organizationUnitId,
        UwbClientNodeModelType modelType, ExtraPropertyDictionary extraProperties)
        : base(id)
    {
        TenantId = tenantId;
        Code = code;
        Name = name;
        Description = description;
        Remark = remark;
        ClientId = clientId;
        EmployeeId = employeeId;
        Type = type;
        OrganizationUnitId = organizationUnitId;
        ModelType = modelType;
        // Takes the caller's dictionary instance, not a copy.
        ExtraProperties = extraProperties;
    }
}
