/*
 * An aggregate that carries nothing beyond its Guid key.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Uwb.Clients;

public class UwbClientNodeSimulate : AggregateRoot<Guid>
{
    public UwbClientNodeSimulate(Guid id)
        : base(id)
    {
    }
}
