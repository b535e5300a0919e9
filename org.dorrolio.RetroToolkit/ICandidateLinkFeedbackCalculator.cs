/*
 * Plugin step that TraceItems runs first, only if one is set, before normalization and ranking.
 */
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit
{
    public interface ICandidateLinkFeedbackCalculator : IPlugin
    {
        void calculateCandidateLinkFeedback(IDocumentCollection highDocs, IDocumentCollection lowDocs);
    }
}
