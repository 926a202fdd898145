/*
 * Tests the module's registrations, model mapping and basic storage. Repository interfaces resolve
 * to custom classes, four tables carry the prefix and records get four single-column indexes.
 * Clients, records and simulated nodes are each written and read back.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zalvotia.Ics.Uwb.Clients;
using Zalvotia.Ics.Uwb.EntityFrameworkCore;
using Zalvotia.Ics.Uwb.Records;

namespace Zalvotia.Ics.Uwb.Tests;

public class UwbEntityFrameworkCoreModuleTests : UwbTestBase
{
    private IUwbClientRepository Clients => GetRequiredService<IUwbClientRepository>();

    [Fact]
    public void Module_boots_and_each_repository_interface_resolves_to_its_custom_class()
    {
        Assert.IsType<UwbClientRepository>(Clients);
        Assert.IsType<UwbClientNodeRepository>(GetRequiredService<IUwbClientNodeRepository>());
        // The generic repository interface resolves to the custom node class too, so callers of
        // either interface reach the same class.
        Assert.IsType<UwbClientNodeRepository>(GetRequiredService<IRepository<UwbClientNode, Guid>>());
        Assert.IsType<UwbClientNodeSimulateRepository>(GetRequiredService<IUwbClientNodeSimulateRepository>());
        Assert.IsType<UwbRecordRepository>(GetRequiredService<IUwbRecordRepository>());
    }

    [Fact]
    public void ConfigureUwb_maps_the_four_tables_and_indexes_the_records()
    {
        var model = GetRequiredService<UwbDbContext>().Model;
        // With the default empty prefix, the expected names are the bare ones, compared after
        // sorting.
        Assert.Equal(new[] { "UwbClientNodes", "UwbClientNodeSimulates", "UwbClients", "UwbRecords" }.Select(x => UwbDbProperties.DbTablePrefix + x),
            model.GetEntityTypes().Select(x => x.GetTableName()).Order());
        Assert.Equal(new[] { "ClientId", "EmployeeId", "RecordTime", "TenantId" },
            model.FindEntityType(typeof(UwbRecord))!.GetIndexes().Select(x => x.Properties.Single().Name).Order());
    }

    [Fact]
    public void ConfigureUwb_gives_every_table_the_prefix_set_through_optionsAction()
    {
        // A bare ModelBuilder with no context, so only ConfigureUwb shapes the model; the prefix
        // Test turns UwbClients into TestUwbClients.
        var builder = new ModelBuilder();
        builder.ConfigureUwb(x => x.TablePrefix = "Test");
        Assert.All(builder.Model.GetEntityTypes(), x => Assert.StartsWith("TestUwb", x.GetTableName()));
    }

    [Fact]
    public async Task GetAsync_finds_the_client_by_device_number_in_any_tenant()
    {
        // Inserted while no tenant is current, then read from another tenant.
        var client = await Clients.InsertAsync(new UwbClient(Guid.NewGuid(), Guid.NewGuid(), "D1"), true);
        CurrentTenant.Id = Guid.NewGuid();
        Assert.Equal(client.Id, (await Clients.GetAsync("D1")).Id);
        Assert.Null(await Clients.GetAsync("D2"));
    }

    [Fact]
    public async Task Records_are_stored_and_read_back()
    {
        // A null tenant matches the current tenant, which is still null, so the filter lets the
        // record through.
        var record = new UwbRecord(Guid.NewGuid(), null, Guid.NewGuid(), Guid.NewGuid(), new DateTime(2026, 12, 13, 8, 30, 0));
        await GetRequiredService<IUwbRecordRepository>().InsertAsync(record, true);
        var stored = Assert.Single(await GetRequiredService<IUwbRecordRepository>().GetListAsync(x => x.ClientId == record.ClientId));
        Assert.Equal((record.EmployeeId, record.RecordTime), (stored.EmployeeId, stored.RecordTime));
    }

    [Fact]
    public async Task Simulated_nodes_are_stored_and_read_back_through_WithDetailsAsync()
    {
        var node = await GetRequiredService<IUwbClientNodeSimulateRepository>().InsertAsync(new UwbClientNodeSimulate(Guid.NewGuid()), true);
        // WithDetailsAsync is read to the end, and the only stored node must come back.
        var stored = await (await GetRequiredService<IUwbClientNodeSimulateRepository>().WithDetailsAsync()).ToListAsync();
        Assert.Equal(node.Id, Assert.Single(stored).Id);
    }
}
