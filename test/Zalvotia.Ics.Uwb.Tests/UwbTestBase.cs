/*
 * Base for the tests. Each instance boots its own application, so each test gets a new in-memory
 * database, and the instance disposes it afterwards.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.MultiTenancy;
using Zalvotia.Ics.Uwb.Clients;
using Zalvotia.Ics.Uwb.Enums;
using Zalvotia.Ics.Uwb.Example;

namespace Zalvotia.Ics.Uwb.Tests;

public abstract class UwbTestBase : IDisposable
{
    private readonly IAbpApplicationWithInternalServiceProvider _application = AbpApplicationFactory.Create<UwbExampleModule>();

    protected UwbTestBase()
    {
        // Initialize creates the schema, so services are usable only after the constructor has
        // run.
        _application.Initialize();
    }

    protected CurrentTenant CurrentTenant => GetRequiredService<CurrentTenant>();

    // A new scope each time, so what is read back comes from the database.
    protected T GetRequiredService<T>() where T : notnull => _application.ServiceProvider.CreateScope().ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// Builds a Tag node in the tenant that is current at call time, with empty texts.
    /// </summary>
    protected UwbClientNode NewNode(Guid clientId, string code, Guid? employeeId) => new(Guid.NewGuid(), CurrentTenant.Id, code, "", "", "",
        clientId, employeeId, UwbClientNodeType.Tag, Guid.Empty, UwbClientNodeModelType.TAG, new ExtraPropertyDictionary());

    public void Dispose() => _application.Dispose();
}
