using System;
using System.Collections.Generic;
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
    private readonly List<IServiceScope> _scopes = new();

    protected UwbTestBase()
    {
        _application.Initialize();
    }

    protected CurrentTenant CurrentTenant => GetRequiredService<CurrentTenant>();

    // A new scope each time, so what is read back comes from the database.
    protected T GetRequiredService<T>() where T : notnull
    {
        _scopes.Add(_application.ServiceProvider.CreateScope());
        return _scopes[^1].ServiceProvider.GetRequiredService<T>();
    }

    protected static UwbClientNode NewNode(Guid clientId, string code, Guid? employeeId) => new(Guid.NewGuid(), null, code, "", "", "",
        clientId, employeeId, UwbClientNodeType.Tag, Guid.Empty, UwbClientNodeModelType.TAG, new ExtraPropertyDictionary());

    public void Dispose()
    {
        _scopes.ForEach(x => x.Dispose());
        _application.Dispose();
    }
}
