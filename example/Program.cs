/*
 * Boots the ABP application on an in-memory SQLite database and drives the UWB repositories step
 * by step, printing what each step gives. Every service comes from a fresh DI scope, so each call
 * works on a new DbContext while all calls share one database. The tenant is switched by setting
 * Id on the tenant object, and the multi-tenant query filter reads that Id when each query runs.
 * InitializeAsync must run before any lookup, because it creates the schema.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;
using Zalvotia.Ics.Uwb.Clients;
using Zalvotia.Ics.Uwb.EntityFrameworkCore;
using Zalvotia.Ics.Uwb.Enums;
using Zalvotia.Ics.Uwb.Example;
using Zalvotia.Ics.Uwb.Records;

using var application = await AbpApplicationFactory.CreateAsync<UwbExampleModule>();
await application.InitializeAsync();
// Each call opens a new scope, so an entity returned by one call is not tracked by the context of
// the next.
T Get<T>() where T : notnull => application.ServiceProvider.CreateScope().ServiceProvider.GetRequiredService<T>();
IUwbClientRepository Clients() => Get<IUwbClientRepository>();
IUwbClientNodeRepository Nodes() => Get<IUwbClientNodeRepository>();
var tenant = Get<CurrentTenant>();
Guid tenantA = Guid.NewGuid(), alice = Guid.NewGuid(), bob = Guid.NewGuid();
// Labels ids for output; null and any unknown id print as none.
string Who(Guid? id) => id == alice ? "alice" : id == bob ? "bob" : id == tenantA ? "A" : "none";

Console.WriteLine($"repositories: {Nodes().GetType().Name}, {Get<IRepository<UwbRecord, Guid>>().GetType().Name}");
foreach (var type in Get<UwbDbContext>().Model.GetEntityTypes())
{
    Console.WriteLine($"table {type.GetTableName()}, indexes: {string.Join(" ", type.GetIndexes().Select(x => x.Properties[0].Name))}");
}

tenant.Id = tenantA;
var deviceA = await Clients().InsertAsync(new UwbClient(Guid.NewGuid(), tenantA, "UWB-A"), true);
tenant.Id = Guid.NewGuid();
var deviceB = await Clients().InsertAsync(new UwbClient(Guid.NewGuid(), tenant.Id, "UWB-B"), true);
// Runs in tenant B. The client of tenant A is still found by its code, and an unknown code gives
// null.
Console.WriteLine($"in tenant B, UWB-A: tenant {Who((await Clients().GetAsync("UWB-A")).TenantId)}, UWB-X: {(await Clients().GetAsync("UWB-X"))?.Code ?? "null"}");

UwbClientNode Node(Guid clientId, string code, Guid? employeeId) => new(Guid.NewGuid(), tenant.Id, code, "", "", "", clientId, employeeId,
    UwbClientNodeType.Tag, Guid.Empty, UwbClientNodeModelType.TAG, new ExtraPropertyDictionary());
// Lists the nodes of UWB-A sorted by code as code:employee, e.g. T1:none, T2:alice.
async Task<string> NodesOfA() => string.Join(", ", (await Nodes().GetListAsync(x => x.ClientId == deviceA.Id)).OrderBy(x => x.Code).Select(x => $"{x.Code}:{Who(x.EmployeeId)}"));

tenant.Id = tenantA;
var t1 = await Nodes().InsertAsync(Node(deviceA.Id, "T1", alice), true);
// Per the repository tests, giving alice to T2 takes her off T1 of the same client.
await Nodes().InsertAsync(Node(deviceA.Id, "T2", alice), true);
Console.WriteLine($"T1, T2 for alice: {await NodesOfA()}");
try
{
    // A second T1 on the same client is refused with a UserFriendlyException that names the code.
    await Nodes().InsertAsync(Node(deviceA.Id, "T1", null), true);
}
catch (UserFriendlyException exception)
{
    Console.WriteLine($"T1 again: {exception.Message}");
}
Console.WriteLine($"T1 on UWB-B: {(await Nodes().InsertAsync(Node(deviceB.Id, "T1", null), true)).Code}");

// t1 came from an earlier scope, so the new context does not track it; per the tests, alice then
// leaves T2.
t1.EmployeeId = alice;
await Nodes().UpdateAsync(t1, true);
Console.WriteLine($"T1 to alice: {await NodesOfA()}");

// An existing node takes only the new employee. A missing code creates a Tag node in the current
// tenant.
await Nodes().InsertOrUpdateAsync(deviceA.Id, "T2", bob, true);
var t3 = await Nodes().InsertOrUpdateAsync(deviceA.Id, "T3", alice, true);
Console.WriteLine($"T2 to bob, new T3 for alice: {await NodesOfA()}; T3: {t3.Type}/{t3.ModelType}, tenant {Who(t3.TenantId)}");

tenant.Id = deviceB.TenantId;
Console.WriteLine($"in tenant B, UWB-A/T3: {(await Nodes().GetAsync("UWB-A", "T3"))?.Code}, UWB-X/T3: {(await Nodes().GetAsync("UWB-X", "T3"))?.Code ?? "null"}");

tenant.Id = tenantA;
await Get<IUwbRecordRepository>().InsertAsync(new UwbRecord(Guid.NewGuid(), tenantA, deviceA.Id, alice, new DateTime(2026, 12, 13, 8, 30, 0)), true);
// Single throws unless exactly one record belongs to UWB-A.
var record = (await Get<IUwbRecordRepository>().GetListAsync(x => x.ClientId == deviceA.Id)).Single();
Console.WriteLine($"record: {Who(record.EmployeeId)} at {record.RecordTime:HH:mm}");

var simulate = await Get<IUwbClientNodeSimulateRepository>().InsertAsync(new UwbClientNodeSimulate(Guid.NewGuid()), true);
var simulates = await (await Get<IUwbClientNodeSimulateRepository>().WithDetailsAsync()).ToListAsync();
Console.WriteLine($"simulated nodes: {simulates.Count}, the stored one: {simulates.Single().Id == simulate.Id}");
