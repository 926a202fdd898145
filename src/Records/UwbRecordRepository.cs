/*
 * EF Core repository for UWB records that adds no members of its own and relies on the base
 * repository's operations.
 */
using Zalvotia.Ics.Uwb.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Uwb.Records;

public class UwbRecordRepository : EfCoreRepository<IUwbDbContext, UwbRecord, Guid>, IUwbRecordRepository
{
    public UwbRecordRepository(IDbContextProvider<IUwbDbContext> dbContextProvider) 
        : base(dbContextProvider)
    {

    }
}
