/*
 * A tenant-owned record of an optional employee at a client at a given time; every property is set
 * only through the constructor.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Uwb.Records;

public class UwbRecord : AggregateRoot<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; protected set; }

    public virtual Guid ClientId { get; protected set; }

    public virtual Guid? EmployeeId { get; protected set; }

    /// <summary>
    /// Stored as given, with no time zone conversion here.
    /// </summary>
    public virtual DateTime RecordTime { get; protected set; }

    public UwbRecord(Guid id, Guid? tenantId, Guid clientId, Guid? employeeId, DateTime recordTime)
        : base(id)
    {
        TenantId = tenantId;
        ClientId = clientId;
        EmployeeId = employeeId;
        RecordTime = recordTime;
    }
}
