/*
 * Defines the EF Core context contract tied to the "Uwb" connection string, exposing record,
 * client node and simulated node sets for repositories to query.
 */
using Zalvotia.Ics.Uwb.Records;
using Zalvotia.Ics.Uwb.Clients;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Uwb.EntityFrameworkCore
{
    [ConnectionStringName("Uwb")]
    public interface IUwbDbContext : IEfCoreDbContext
    {
        DbSet<UwbRecord> UwbRecords { get; set; }
        DbSet<UwbClientNode> UwbClientNodes { get; set; }
        DbSet<UwbClientNodeSimulate> UwbClientNodeSimulates { get; set; }
    }
}
