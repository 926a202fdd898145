/*
 * An empty class; only the type itself can be referred to.
 */
namespace Zalvotia.Ics.Uwb.Localization;

public class UwbResource
{
}
