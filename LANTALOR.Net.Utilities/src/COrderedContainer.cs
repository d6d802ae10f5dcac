/*
 * A list of objects whose Find reports the first position holding the very same reference.
 */
using System.Collections.Generic;

namespace LANTALOR.Net.Utilities
{
    public class COrderedContainer : List<object>
    {
        public COrderedContainer() { }

        public bool Find(object obj, ref int index)
        {
            // Object == compares references, so a separately boxed equal value is not found; on a
            // miss, index is left unchanged.
            for (int i = 0; i < Count; i++)
                if (this[i] == obj)
                {
                    index = i;
                    return true;
                }
            return false;
        }
    }
}
