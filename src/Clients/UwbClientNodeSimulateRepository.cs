/*
 * Gives EF Core repository access to UwbClientNodeSimulate rows keyed by Guid, resolving the
 * context through IUwbDbContext, and makes its details query apply IncludeDetails.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zalvotia.Ics.Uwb.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Uwb.Clients
{
    public class UwbClientNodeSimulateRepository
        : EfCoreRepository<IUwbDbContext, UwbClientNodeSimulate, Guid>,
            IUwbClientNodeSimulateRepository
    {
        public UwbClientNodeSimulateRepository(IDbContextProvider<IUwbDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        public async override Task<IQueryable<UwbClientNodeSimulate>> WithDetailsAsync()
        {
            // GetQueryableAsync must be awaited first because IncludeDetails works on the
            // IQueryable, not on the Task that wraps it.
            return (await GetQueryableAsync()).IncludeDetails(true);
        }
    }
}
