/*
 * Empty class with only a parameterless constructor and no state or conversion logic.
 */
using System.Windows;

namespace PbCore
{
    public class SoundOptionConveter
    {
        public SoundOptionConveter()
        { }
    }
}
