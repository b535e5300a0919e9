/*
 * Vocabulary keyed by term text and kept in key order.
 */
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    public class TermCollection : SortedDictionary<string,ITerm>, ITermCollection
    {
        /// <summary>
        /// Numbers the terms from 1 in key order: keys "data" and "load" get IDs 1 and 2.
        /// </summary>
        public void ResetIDs()
        {
            int i = 0;
            foreach (KeyValuePair<string, ITerm> kvp in this)
            {
                kvp.Value.ID = ++i;
            }
        }
    }
}
