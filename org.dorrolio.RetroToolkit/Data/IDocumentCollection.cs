/*
 * A list of documents that can be looked up by ID and extended in bulk.
 */
using System.Collections.Generic;

namespace org.dorrolio.RetroToolkit.Data
{
    public interface IDocumentCollection : IList<IDocument>
    {
        IDocument FindByID(string id);
        void AddRange(IEnumerable<IDocument> col);
    }
}
