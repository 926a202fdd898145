// Stands in for Volo.Abp.MultiTenancy: multi-tenant entities and the current tenant, which a host sets.
using System;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public class CurrentTenant : ISingletonDependency
{
    public Guid? Id { get; set; }
}
