/*
 * Model types of a client node; TAG is the only value.
 */
namespace Zalvotia.Ics.Uwb.Enums;

public enum UwbClientNodeModelType
{
    TAG
}
