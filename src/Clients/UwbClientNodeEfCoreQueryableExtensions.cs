/*
 * Extension for loading related data with client node queries; it returns the query unchanged
 * whether include is true or false.
 */
using System.Linq;

namespace Zalvotia.Ics.Uwb.Clients;

public static class UwbClientNodeEfCoreQueryableExtensions
{
    public static IQueryable<UwbClientNode> IncludeDetails(this IQueryable<UwbClientNode> queryable, bool include = true)
    {
        if (!include)
        {
            return queryable;
        }

        return queryable;
    }
}
