// Stands in for Volo.Abp.EntityFrameworkCore.Modeling: table prefix and schema, and the base-class mapping.
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Volo.Abp.Data;

namespace Volo.Abp.EntityFrameworkCore.Modeling;

public class AbpModelBuilderConfigurationOptions(string? tablePrefix, string? schema)
{
    public string? TablePrefix { get; set; } = tablePrefix;

    public string? Schema { get; set; } = schema;
}

public static class AbpEntityTypeBuilderExtensions
{
    /// <summary>
    /// Maps only ExtraProperties as JSON; ABP also configures audit, concurrency and tenant
    /// columns.
    /// </summary>
    public static void ConfigureByConvention(this EntityTypeBuilder b)
    {
        b.Property<ExtraPropertyDictionary>("ExtraProperties").HasConversion(
            v => JsonSerializer.Serialize(v, (JsonSerializerOptions?)null),
            v => JsonSerializer.Deserialize<ExtraPropertyDictionary>(v, (JsonSerializerOptions?)null)!);
    }
}
