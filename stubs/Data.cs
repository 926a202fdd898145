// Stands in for Volo.Abp.Data: the connection string name, extra properties and the data filter.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Data;

public class ConnectionStringNameAttribute(string name) : Attribute
{
    public string Name { get; } = name;
}

public class ExtraPropertyDictionary : Dictionary<string, object?>
{
}

public class DataFilter : ISingletonDependency
{
    private readonly AsyncLocal<ImmutableHashSet<Type>?> _disabledFilters = new();

    public IDisposable Disable<TFilter>()
    {
        var previous = _disabledFilters.Value ?? ImmutableHashSet<Type>.Empty;
        _disabledFilters.Value = previous.Add(typeof(TFilter));
        return new DisposeAction(() => _disabledFilters.Value = previous);
    }

    /// <summary>
    /// Filters start enabled here; ABP's DataFilter also reads default states from
    /// AbpDataFilterOptions.
    /// </summary>
    public bool IsEnabled<TFilter>() => _disabledFilters.Value?.Contains(typeof(TFilter)) != true;
}
