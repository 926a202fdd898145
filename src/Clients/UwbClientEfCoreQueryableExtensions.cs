/*
 * Extension for loading related data with client queries; it returns the query unchanged whichever
 * value include has.
 */
using System.Linq;

namespace Zalvotia.Ics.Uwb.Clients;

public static class UwbClientEfCoreQueryableExtensions
{
    public static IQueryable<UwbClient> IncludeDetails(this IQueryable<UwbClient> queryable, bool include = true)
    {
        if (!include)
        {
            return queryable;
        }

        return queryable;
    }
}
