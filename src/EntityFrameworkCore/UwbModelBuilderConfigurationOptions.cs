/*
 * Options that carry a table prefix and a schema for UWB mappings, defaulting to an empty prefix
 * and no schema.
 */
using Volo.Abp.MultiTenancy;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Uwb.EntityFrameworkCore
{
    public class UwbModelBuilderConfigurationOptions : AbpModelBuilderConfigurationOptions
    {
        public UwbModelBuilderConfigurationOptions(
            string? tablePrefix = "",
            string? schema = null)
            : base(
                tablePrefix,
                schema)
        {
        }
    }
}
