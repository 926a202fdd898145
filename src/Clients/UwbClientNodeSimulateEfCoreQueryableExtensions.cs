/*
 * Extension for loading related data with simulated node queries; it always returns the query
 * unchanged.
 */
using System.Linq;

namespace Zalvotia.Ics.Uwb.Clients;

public static class UwbClientNodeSimulateEfCoreQueryableExtensions
{
    public static IQueryable<UwbClientNodeSimulate> IncludeDetails(this IQueryable<UwbClientNodeSimulate> queryable, bool include = true)
    {
        return queryable;
    }
}
