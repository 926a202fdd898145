// Stands in for Volo.Abp.EntityFrameworkCore: the tenant-filtered context, one per DI scope, and its registration.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.EntityFrameworkCore;

public interface IEfCoreDbContext
{
    DbSet<TEntity> Set<TEntity>() where TEntity : class;

    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}

/// <summary>
/// This stub overrides no SaveChanges. ABP's AbpDbContext applies audit, concurrency and
/// entity-event concepts when saving.
/// </summary>
public abstract class AbpDbContext<TDbContext>(DbContextOptions<TDbContext> options) : DbContext(options), IEfCoreDbContext
    where TDbContext : DbContext
{
    public IServiceProvider ServiceProvider { get; set; } = null!;

    protected bool IsMultiTenantFilterEnabled => ServiceProvider.GetRequiredService<DataFilter>().IsEnabled<IMultiTenant>();

    protected Guid? CurrentTenantId => ServiceProvider.GetRequiredService<CurrentTenant>().Id;

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Only the multi-tenant filter is set here; ABP also filters ISoftDelete entities.
        Expression<Func<object, bool>> filter = e =>
            !IsMultiTenantFilterEnabled || EF.Property<Guid?>(e, nameof(IMultiTenant.TenantId)) == CurrentTenantId;
        foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(x => typeof(IMultiTenant).IsAssignableFrom(x.ClrType)))
        {
            var parameter = Expression.Parameter(entityType.ClrType, "e");
            modelBuilder.Entity(entityType.ClrType).HasQueryFilter(
                Expression.Lambda(ReplacingExpressionVisitor.Replace(filter.Parameters[0], parameter, filter.Body), parameter));
        }
    }
}

public interface IDbContextProvider<TDbContext>
{
    IServiceProvider ServiceProvider { get; }

    Task<TDbContext> GetDbContextAsync();
}

public class DbContextProvider<TDbContext>(IServiceProvider serviceProvider) : IDbContextProvider<TDbContext>
    where TDbContext : notnull
{
    public IServiceProvider ServiceProvider { get; } = serviceProvider;

    /// <summary>
    /// Resolves the context from the DI scope; ABP's provider takes it from the current unit of
    /// work.
    /// </summary>
    public Task<TDbContext> GetDbContextAsync() => Task.FromResult(ServiceProvider.GetRequiredService<TDbContext>());
}

public class AbpEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
    }
}

public static class AbpEfCoreServiceCollectionExtensions
{
    public static void AddRepository<TEntity, TRepository>(this IServiceCollection services)
    {
        foreach (var repositoryInterface in typeof(TRepository).GetInterfaces())
        {
            services.AddTransient(repositoryInterface, typeof(TRepository));
        }
    }

    public static void AddAbpDbContext<TDbContext>(this IServiceCollection services, Action<IServiceCollection> optionsBuilder)
        where TDbContext : AbpDbContext<TDbContext>
    {
        services.AddScoped(serviceProvider =>
        {
            var dbContext = ActivatorUtilities.CreateInstance<TDbContext>(serviceProvider);
            dbContext.ServiceProvider = serviceProvider;
            return dbContext;
        });
        foreach (var dbContextInterface in typeof(TDbContext).GetInterfaces().Where(x => typeof(IEfCoreDbContext).IsAssignableFrom(x)))
        {
            services.AddScoped(dbContextInterface, serviceProvider => serviceProvider.GetRequiredService<TDbContext>());
        }
        optionsBuilder(services);
    }
}
