/*
 * List of documents with a copy constructor and a linear lookup by ID.
 */
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    public class DocumentCollection : List<IDocument>, IDocumentCollection
    {
        public DocumentCollection() { }
        public DocumentCollection(IDocumentCollection d)
        {
            AddRange(d);
        }
        void IDocumentCollection.AddRange(IEnumerable<IDocument> c)
        {
            AddRange(c);
        }
        /// <summary>
        /// Returns the first document whose ID equals the given one, or null when none matches.
        /// </summary>
        public IDocument FindByID(string id)
        {
            foreach (IDocument d in this)
                if (d.ID == id)
                    return d;
            return null;
        }
    }
}
