/*
 * Global table prefix and schema; the empty prefix leaves table names unchanged.
 */
namespace Zalvotia.Ics.Uwb;

public static class UwbDbProperties
{
    public static string DbTablePrefix { get; set; } = "";

    public static string? DbSchema { get; set; } = null;
}
