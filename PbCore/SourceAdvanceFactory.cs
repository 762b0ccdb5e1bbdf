/*
 * Creates a SourceAdvance for a given index.
 */
namespace PbCore
{
    public class SourceAdvanceFactory
    {
        public static SourceAdvance CreateSourceAdvance(int index)
        {
            return new SourceAdvance(index);
        }
    }
}
