using System.Collections;
using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// The extend class for ArrayList
    /// </summary>
    public class MaterialArrayList : ArrayList
    {
        /// <summary>
        /// Shared the specified count.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <returns>MaterialArrayList</returns>
        public List<MaterialArrayList> Shared(int count)
        {
            // Deals items round-robin. For example, count 3 with items a to e gives [a,d], [b,e],
            // [c]. A count of zero throws on the modulo once there are items.
            List<MaterialArrayList> matArrayLists = new List<MaterialArrayList>();
            
            // initialize
            for (int i = 0; i < count; i++)
            {
                matArrayLists.Add( new MaterialArrayList());
            }

            // add element to MaterialArrayList
            for (int i = 0; i < this.Count; i++)
            {
                matArrayLists[i % count].Add(this[i]);
            }
            return matArrayLists;
        }
    }
}
