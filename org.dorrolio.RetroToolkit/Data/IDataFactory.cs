/*
 * Creates each data object either empty or from an existing instance of the same kind, so a
 * RetroDocument can move its collections onto factory-made ones. RetroDocument calls the
 * collection overloads when its DataFactory is assigned and when Initialize builds its combined
 * document set.
 */
namespace org.dorrolio.RetroToolkit.Data
{
    public interface IDataFactory
    {
        ICandidateLinkCollection CreateCandidateLinkCollection();
        ICandidateLinkCollection CreateCandidateLinkCollection(ICandidateLinkCollection col);
        IDocumentCollection CreateDocumentCollection();
        IDocumentCollection CreateDocumentCollection(IDocumentCollection col);
        ITermCollection CreateTermCollection();
        ITermCollection CreateTermCollection(ITermCollection col);
        ICandidateLink CreateCandidateLink();
        ICandidateLink CreateCandidateLink(ICandidateLink link);

        IDocument CreateDocument();
        IDocument CreateDocument(IDocument doc);
        IDocumentTerm CreateDocumentTerm();
        IDocumentTerm CreateDocumentTerm(IDocumentTerm docTerm);
        ITerm CreateTerm();
        ITerm CreateTerm(ITerm term);
    }
}
