/*
 * Kinds of client node; Tag is the only value.
 */
namespace Zalvotia.Ics.Uwb.Enums;

public enum UwbClientNodeType
{
    Tag
}
