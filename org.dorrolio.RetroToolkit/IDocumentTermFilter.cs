/*
 * Plugin that filters document terms; Initialize runs each in list order between two normalization
 * passes.
 */
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit
{
    public interface IDocumentTermFilter : IPlugin
    {
        void applyDocumentTermFilter(IDocumentCollection docs, ITermCollection vocabulary);
    }
}
