// Stands in for Volo.Abp.Domain.Repositories: the repository members that this module's callers use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Volo.Abp.Domain.Repositories;

/// <summary>
/// Declares only four of the members of ABP's IRepository.
/// </summary>
public interface IRepository<TEntity, TKey> where TEntity : class
{
    Task<IQueryable<TEntity>> WithDetailsAsync();

    Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);
}
