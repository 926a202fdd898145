/*
 * Tests the client-node repository rules. Codes are unique within one client, and giving an
 * employee to a node clears it from the client's other nodes. The upsert either creates a node or
 * only reassigns the employee, and the device lookup crosses tenants. Each test runs on a fresh
 * application and database from UwbTestBase, and the ids below are new for each test.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Xunit;
using Zalvotia.Ics.Uwb.Clients;
using Zalvotia.Ics.Uwb.Enums;

namespace Zalvotia.Ics.Uwb.Tests;

public class UwbClientNodeRepositoryTests : UwbTestBase
{
    private readonly Guid _clientId = Guid.NewGuid();
    private readonly Guid _employeeId = Guid.NewGuid();

    private IUwbClientNodeRepository Nodes => GetRequiredService<IUwbClientNodeRepository>();

    /// <summary>
    /// Employee ids of this client's nodes in code order: T1 without and T2 with an employee gives
    /// [null, employee].
    /// </summary>
    private async Task<Guid?[]> EmployeesByCodeAsync() =>
        (await Nodes.GetListAsync(x => x.ClientId == _clientId)).OrderBy(x => x.Code).Select(x => x.EmployeeId).ToArray();

    [Fact]
    public async Task InsertAsync_refuses_a_code_taken_on_the_client_and_moves_the_employee()
    {
        await Nodes.InsertAsync(NewNode(_clientId, "T1", _employeeId), true);
        // The refused insert leaves nothing behind, so the same code on another client still goes
        // in next.
        var exception = await Assert.ThrowsAsync<UserFriendlyException>(() => Nodes.InsertAsync(NewNode(_clientId, "T1", null), true));
        Assert.Contains("T1", exception.Message);
        await Nodes.InsertAsync(NewNode(Guid.NewGuid(), "T1", null), true);
        // T1 held the employee before, so afterwards the list reads [null, employee].
        await Nodes.InsertAsync(NewNode(_clientId, "T2", _employeeId), true);
        Assert.Equal(new Guid?[] { null, _employeeId }, await EmployeesByCodeAsync());
    }

    [Fact]
    public async Task UpdateAsync_moves_the_employee()
    {
        await Nodes.InsertAsync(NewNode(_clientId, "T1", _employeeId), true);
        var node = await Nodes.InsertAsync(NewNode(_clientId, "T2", null), true);
        // node came from an earlier scope, so UpdateAsync works on an entity its context does not
        // track.
        node.EmployeeId = _employeeId;
        await Nodes.UpdateAsync(node, true);
        Assert.Equal(new Guid?[] { null, _employeeId }, await EmployeesByCodeAsync());
    }

    [Fact]
    public async Task UpdateAsync_refuses_a_code_that_another_node_of_the_client_holds()
    {
        await Nodes.InsertAsync(NewNode(_clientId, "T1", null), true);
        var node = await Nodes.InsertAsync(NewNode(_clientId, "T2", null), true);
        // Renaming T2 to T1 clashes with the other node, so the update throws.
        node.Code = "T1";
        var exception = await Assert.ThrowsAsync<UserFriendlyException>(() => Nodes.UpdateAsync(node, true));
        Assert.Contains("T1", exception.Message);
    }

    [Fact]
    public async Task UpdateAsync_leaves_the_node_itself_out_so_its_code_and_employee_stay()
    {
        var node = await Nodes.InsertAsync(NewNode(_clientId, "T1", _employeeId), true);
        // Only the name changes; the node's own code and employee must not count as a clash with
        // itself.
        node.Name = "Gate";
        await Nodes.UpdateAsync(node, true);
        var stored = Assert.Single(await Nodes.GetListAsync(x => x.ClientId == _clientId));
        Assert.Equal(("T1", _employeeId, "Gate"), (stored.Code, stored.EmployeeId, stored.Name));
    }

    [Fact]
    public async Task An_employee_moves_only_within_one_client()
    {
        await Nodes.InsertAsync(NewNode(_clientId, "T1", _employeeId), true);
        // The same employee on another client leaves this client's T1 holding it.
        await Nodes.InsertAsync(NewNode(Guid.NewGuid(), "T1", _employeeId), true);
        Assert.Equal(new Guid?[] { _employeeId }, await EmployeesByCodeAsync());
    }

    [Fact]
    public async Task InsertOrUpdateAsync_creates_a_tag_in_the_current_tenant_or_changes_only_the_employee()
    {
        // Uses a fresh tenant, so the created node's TenantId can be compared with it.
        CurrentTenant.Id = Guid.NewGuid();
        var created = await Nodes.InsertOrUpdateAsync(_clientId, "T1", null, true);
        Assert.Equal((CurrentTenant.Id, UwbClientNodeType.Tag, UwbClientNodeModelType.TAG, "", "", ""),
            (created.TenantId, created.Type, created.ModelType, created.Name, created.Description, created.Remark));
        var node = NewNode(_clientId, "T2", null);
        node.Name = "Gate";
        await Nodes.InsertAsync(node, true);
        // T2 exists with the name Gate, so the upsert must keep its id and name and change only
        // the employee.
        await Nodes.InsertOrUpdateAsync(_clientId, "T2", _employeeId, true);
        var stored = Assert.Single(await Nodes.GetListAsync(x => x.Code == "T2"));
        Assert.Equal((node.Id, "Gate", _employeeId), (stored.Id, stored.Name, stored.EmployeeId));
    }

    [Fact]
    public async Task GetAsync_finds_the_node_by_device_number_and_code_in_any_tenant()
    {
        CurrentTenant.Id = Guid.NewGuid();
        var client = await GetRequiredService<IUwbClientRepository>().InsertAsync(new UwbClient(_clientId, CurrentTenant.Id, "D1"), true);
        var node = await Nodes.InsertAsync(NewNode(client.Id, "T1", null), true);
        CurrentTenant.Id = Guid.NewGuid();
        // The tenant filter hides the node from the new tenant, while GetAsync by device and code
        // still finds it; an unknown device gives null.
        Assert.Empty(await Nodes.GetListAsync(x => x.Code == "T1"));
        Assert.Equal(node.Id, (await Nodes.GetAsync("D1", "T1"))!.Id);
        Assert.Null(await Nodes.GetAsync("D2", "T1"));
    }
}
