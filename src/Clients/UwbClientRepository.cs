using System;
using System.Threading.Tasks;
using Zalvotia.Ics.Uwb.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Uwb.Clients
{
    public class UwbClientRepository : EfCoreRepository<UwbDbContext, UwbClient, Guid>, IUwbClientRepository
    {
        public UwbClientRepository(IDbContextProvider<UwbDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        public virtual async Task<UwbClient> GetAsync(string code)
        {
            // Lookup by code runs across all tenants, so the tenant filter is switched off only
            // inside this block and comes back on when it ends.
            using (DataFilter.Disable<IMultiTenant>())
            {
                // Returns null rather than throwing when no client has this code; if several
                // match, which one comes back is not defined.
                return await FindAsync(x => x.Code == code);
            }
        }
    }
}
