// Stands in for the product's organization-unit EF Core module, which is not part of this code.
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.OrganizationUnit.EntityFrameworkCore;

public class OrganizationUnitEntityFrameworkCoreModule : AbpModule
{
}
