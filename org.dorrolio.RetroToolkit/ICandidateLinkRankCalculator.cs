/*
 * Plugin step that ranks candidate links between the given documents; TraceItems calls it without
 * a null check.
 */
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit
{
    public interface ICandidateLinkRankCalculator : IPlugin
    {
        void calculateCandidateLinkRanks(IDocumentCollection highDocs, IDocumentCollection lowDocs);
    }
}
