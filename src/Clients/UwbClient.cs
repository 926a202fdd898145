/*
 * A tenant-owned client holding a device code; both values are set only through the constructor,
 * as their setters are protected.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Uwb.Clients;

public class UwbClient : AggregateRoot<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; protected set; }

    public virtual string Code { get; protected set; }

    public UwbClient(Guid id, Guid? tenantId, string code)
        : base(id)
    {
        TenantId = tenantId;
        Code = code;
    }
}
