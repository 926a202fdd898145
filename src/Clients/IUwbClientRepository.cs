/*
 * Repository for clients, with a lookup by device code across tenants.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Uwb.Clients;

public interface IUwbClientRepository : IRepository<UwbClient, Guid>
{
    Task<UwbClient> GetAsync(string code);
}
