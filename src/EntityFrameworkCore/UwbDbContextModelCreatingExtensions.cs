/*
 * Maps the four UWB entity types to tables whose names combine a configurable prefix with a fixed
 * suffix, inside a configurable schema. The defaults come from UwbDbProperties, and an optional
 * callback can change them before any entity is mapped. Only UwbRecord gets extra indexes; the
 * other three entities are mapped by convention only.
 */
using System;
using Zalvotia.Ics.Uwb.Clients;
using Zalvotia.Ics.Uwb.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Uwb.EntityFrameworkCore;

public static class UwbDbContextModelCreatingExtensions
{
    public static void ConfigureUwb(
        this ModelBuilder builder,
        Action<UwbModelBuilderConfigurationOptions>? optionsAction = null)
    {
        // Fails at once if no builder is given.
        Check.NotNull(builder, nameof(builder));

        var options = new UwbModelBuilderConfigurationOptions(
            UwbDbProperties.DbTablePrefix,
            UwbDbProperties.DbSchema
        );

        // The callback runs before any ToTable call, so a prefix or schema it sets applies to all
        // four tables.
        optionsAction?.Invoke(options);

        builder.Entity<UwbRecord>(b =>
        {
            // Example: with a prefix of App the table is named AppUwbRecords, placed in
            // options.Schema.
            b.ToTable(options.TablePrefix + "UwbRecords", options.Schema);
            b.ConfigureByConvention(); //auto configure for the base class props

            // These indexes cover the tenant, client, employee and record-time columns of records.
            b.HasIndex(x => x.TenantId);
            b.HasIndex(x => x.ClientId);
            b.HasIndex(x => x.EmployeeId);
            b.HasIndex(x => x.RecordTime);
        });

        builder.Entity<UwbClient>(b =>
        {
            b.ToTable(options.TablePrefix + "UwbClients", options.Schema);
            b.ConfigureByConvention(); //auto configure for the base class props
        });
        
        builder.Entity<UwbClientNode>(b =>
        {
            b.ToTable(options.TablePrefix + "UwbClientNodes", options.Schema);
            b.ConfigureByConvention(); //auto configure for the base class props
        });
        
        builder.Entity<UwbClientNodeSimulate>(b =>
        {
            b.ToTable(options.TablePrefix + "UwbClientNodeSimulates", options.Schema);
            b.ConfigureByConvention(); //auto configure for the base class props
        });
    }
}
