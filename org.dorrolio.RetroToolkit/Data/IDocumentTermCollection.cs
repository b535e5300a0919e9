/*
 * A document's term list, searchable by term object, text or numeric ID, sortable by vocabulary,
 * with a remove-by-term that reports success.
 */
using System.Collections.Generic;

namespace org.dorrolio.RetroToolkit.Data
{
    public interface IDocumentTermCollection : IList<IDocumentTerm>
    {
        IDocumentTerm FindByTerm(ITerm term);
        IDocumentTerm FindByTerm(string termText);
        IDocumentTerm FindByID(int id);
        void SortByVocabulary();
        bool RemoveTerm(ITerm term);
    }
}
