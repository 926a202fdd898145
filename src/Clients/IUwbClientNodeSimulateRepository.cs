/*
 * Repository for simulated nodes, adding nothing to the generic one.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Uwb.Clients;

public interface IUwbClientNodeSimulateRepository : IRepository<UwbClientNodeSimulate, Guid>
{
}
