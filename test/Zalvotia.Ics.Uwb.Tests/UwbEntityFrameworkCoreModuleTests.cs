using System;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zalvotia.Ics.Uwb.Clients;
using Zalvotia.Ics.Uwb.Records;

namespace Zalvotia.Ics.Uwb.Tests;

public class UwbEntityFrameworkCoreModuleTests : UwbTestBase
{
    [Fact]
    public void Module_boots_and_each_repository_interface_resolves_to_its_custom_class()
    {
        Assert.IsType<UwbClientRepository>(GetRequiredService<IUwbClientRepository>());
        Assert.IsType<UwbClientNodeRepository>(GetRequiredService<IUwbClientNodeRepository>());
        Assert.IsType<UwbClientNodeRepository>(GetRequiredService<IRepository<UwbClientNode, Guid>>());
        Assert.IsType<UwbClientNodeSimulateRepository>(GetRequiredService<IUwbClientNodeSimulateRepository>());
        Assert.IsType<UwbRecordRepository>(GetRequiredService<IUwbRecordRepository>());
    }
}
