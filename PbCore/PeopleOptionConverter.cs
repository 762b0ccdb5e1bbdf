/*
 * Declares an empty class with only a public parameterless constructor.
 */
using PbResource;

namespace PbCore
{
    public class PeopleOptionConverter 
    {
        public PeopleOptionConverter()
        {
        }
   }
}
