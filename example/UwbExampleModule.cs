/*
 * Registers one open in-memory SQLite connection and UwbDbContext options built on it, then
 * creates the schema at startup.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Uwb.EntityFrameworkCore;

namespace Zalvotia.Ics.Uwb.Example;

[DependsOn(typeof(UwbEntityFrameworkCoreModule))]
public class UwbExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var connection = new SqliteConnection("Data Source=:memory:");
        // An in-memory database lasts only while its connection stays open, so this singleton
        // keeps one database for every context.
        connection.Open();
        context.Services.AddSingleton(connection);
        context.Services.AddSingleton(new DbContextOptionsBuilder<UwbDbContext>().UseSqlite(connection).Options);
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();
        scope.ServiceProvider.GetRequiredService<UwbDbContext>().Database.EnsureCreated();
    }
}
