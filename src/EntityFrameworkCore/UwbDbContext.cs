/*
 * EF Core context that exposes UWB records, clients, client nodes and simulated nodes as sets.
 * During model building it runs the framework's own configuration first, then ConfigureUwb maps
 * the tables.
 */
using Zalvotia.Ics.Uwb.Clients;
using Zalvotia.Ics.Uwb.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Uwb.EntityFrameworkCore
{
    /// <summary>
    /// The connection string named Uwb is used for this context.
    /// </summary>
    [ConnectionStringName("Uwb")]
    public class UwbDbContext : AbpDbContext<UwbDbContext>, IUwbDbContext
    {
        public DbSet<UwbRecord> UwbRecords { get; set; }
        public DbSet<UwbClient> UwbClients { get; set; }
        public DbSet<UwbClientNode> UwbClientNodes { get; set; }
        public DbSet<UwbClientNodeSimulate> UwbClientNodeSimulates { get; set; }

        public UwbDbContext(DbContextOptions<UwbDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            base.OnModelCreating(builder);

            // Runs after the base call so the UWB mappings are applied on top of the framework's
            // model.
            builder.ConfigureUwb();
        }
    }
}
