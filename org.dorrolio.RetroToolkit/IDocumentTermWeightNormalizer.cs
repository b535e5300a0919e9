/*
 * Plugin that normalizes term weights in one collection; RetroDocument calls it for high and low
 * sets separately.
 */
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit
{
    public interface IDocumentTermWeightNormalizer : IPlugin
    {
        void normalizeTermWeights(IDocumentCollection docs);
    }
}
