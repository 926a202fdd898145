/*
 * Extension for loading related data with record queries; it always returns the query unchanged.
 */
using System.Linq;

namespace Zalvotia.Ics.Uwb.Records;

public static class UwbRecordEfCoreQueryableExtensions
{
    public static IQueryable<UwbRecord> IncludeDetails(this IQueryable<UwbRecord> queryable, bool include = true)
    {
        return queryable;
    }
}
