/*
 * Internal two-value rule set: Free (0) and ForeInWorkArea (1).
 */
namespace PbCore
{
    internal enum LimitRules : int
    {
        Free,
        ForeInWorkArea
    }
}
