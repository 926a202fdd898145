/*
 * ABP module that registers UwbDbContext with the dependency container and maps each UWB entity to
 * its custom repository class. Its dependencies make sure the UWB domain module, the framework's
 * EF Core module and the organization unit EF Core module are set up before this one.
 */
using Zalvotia.Ics.OrganizationUnit.EntityFrameworkCore;
using Zalvotia.Ics.Uwb.EntityFrameworkCore;
using Zalvotia.Ics.Uwb.Records;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Uwb.EntityFrameworkCore;

[DependsOn(
    typeof(UwbDomainModule),
    typeof(AbpEntityFrameworkCoreModule)
)]
[DependsOn(typeof(OrganizationUnitEntityFrameworkCoreModule))]
public class UwbEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAbpDbContext<UwbDbContext>(options =>
        {
            // Each AddRepository call maps an entity to its custom repository. For client nodes
            // this means code checks and employee clearing run on save.
            options.AddRepository<UwbRecord, UwbRecordRepository>();
            options.AddRepository<Clients.UwbClient, Clients.UwbClientRepository>();
            options.AddRepository<Clients.UwbClientNode, Clients.UwbClientNodeRepository>();
            options.AddRepository<Clients.UwbClientNodeSimulate, Clients.UwbClientNodeSimulateRepository>();
        });
    }
}
