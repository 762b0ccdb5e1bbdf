/*
 * Creates RangeAdvance objects from a frame length and a usage status.
 */
namespace PbCore
{
    public class RangeAdvanceFactory
    {
        public static RangeAdvance CreateRangeAdvance(double frameLength, RangeUsingStatus status)
        {
            return new RangeAdvance(frameLength, status);
        }
    }
}
