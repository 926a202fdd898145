// Stands in for Volo.Abp.Domain.Repositories.EntityFrameworkCore, with Volo.Abp.Guids and Volo.Abp.Linq.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore;

public class EfCoreRepository<TDbContext, TEntity, TKey>(IDbContextProvider<TDbContext> dbContextProvider) : IRepository<TEntity, TKey>
    where TDbContext : IEfCoreDbContext
    where TEntity : class
{
    protected GuidGenerator GuidGenerator { get; } = new();

    protected AsyncQueryableExecuter AsyncExecuter { get; } = new();

    protected CurrentTenant CurrentTenant => dbContextProvider.ServiceProvider.GetRequiredService<CurrentTenant>();

    protected DataFilter DataFilter => dbContextProvider.ServiceProvider.GetRequiredService<DataFilter>();

    public async Task<IQueryable<TEntity>> GetQueryableAsync() => (await dbContextProvider.GetDbContextAsync()).Set<TEntity>();

    /// <summary>
    /// Returns the bare query; ABP's version applies the default includes configured in
    /// AbpEntityOptions.
    /// </summary>
    public virtual Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();

    /// <summary>
    /// Adds the entity as given; ABP's InsertAsync also assigns a new Guid when the Id is empty.
    /// </summary>
    public virtual async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        await (await dbContextProvider.GetDbContextAsync()).Set<TEntity>().AddAsync(entity, cancellationToken);
        await SaveChangesAsync(autoSave, cancellationToken);
        return entity;
    }

    public virtual async Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        await UpdateManyAsync(new[] { entity }, autoSave, cancellationToken);
        return entity;
    }

    public async Task UpdateManyAsync(IEnumerable<TEntity> entities, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        var dbSet = (await dbContextProvider.GetDbContextAsync()).Set<TEntity>();
        dbSet.UpdateRange(entities.Where(x => dbSet.Entry(x).State == EntityState.Detached));
        await SaveChangesAsync(autoSave, cancellationToken);
    }

    public async Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate) =>
        await (await GetQueryableAsync()).Where(predicate).ToListAsync();

    public async Task<TEntity?> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true,
        CancellationToken cancellationToken = default) =>
        await (includeDetails ? await WithDetailsAsync() : await GetQueryableAsync()).FirstOrDefaultAsync(predicate, cancellationToken);

    public async Task<TEntity?> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate) =>
        await (await GetQueryableAsync()).FirstOrDefaultAsync(predicate);

    public async Task<bool> AnyAsync(Expression<Func<TEntity, bool>> predicate) => await (await GetQueryableAsync()).AnyAsync(predicate);

    private async Task SaveChangesAsync(bool autoSave, CancellationToken cancellationToken)
    {
        if (autoSave)
        {
            await (await dbContextProvider.GetDbContextAsync()).SaveChangesAsync(cancellationToken);
        }
    }
}

public class GuidGenerator
{
    public Guid Create() => Guid.CreateVersion7();
}

public class AsyncQueryableExecuter
{
    public Task<T?> FirstOrDefaultAsync<T>(IQueryable<T> queryable) => queryable.FirstOrDefaultAsync();
}
