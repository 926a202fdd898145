// Stands in for Volo.Abp.Domain.Entities: an aggregate root with a key and extra properties.
using Volo.Abp.Data;

namespace Volo.Abp.Domain.Entities;

public abstract class AggregateRoot<TKey>
{
    public virtual TKey Id { get; protected set; } = default!;

    public virtual ExtraPropertyDictionary ExtraProperties { get; protected set; } = new();

    protected AggregateRoot(TKey id)
    {
        Id = id;
    }
}
