/*
 * The vocabulary as a string-keyed term dictionary; RetroDocument calls ResetIDs once Initialize
 * has finished every filter.
 */
using System.Collections.Generic;

namespace org.dorrolio.RetroToolkit.Data
{
    public interface ITermCollection : IDictionary<string, ITerm>
    {
        void ResetIDs();
    }
}
