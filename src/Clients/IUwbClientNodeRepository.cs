/*
 * Repository for client nodes, with an upsert by client and code and a lookup by device number and
 * node code.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Uwb.Clients;

public interface IUwbClientNodeRepository : IRepository<UwbClientNode, Guid>
{
    Task<UwbClientNode> InsertOrUpdateAsync(Guid clientId, string code, Guid? employeeId, bool autoSave = false,
        CancellationToken cancellationToken = default);

    Task<UwbClientNode?> GetAsync(string deviceNo, string code);
}
