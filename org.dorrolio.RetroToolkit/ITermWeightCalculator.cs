/*
 * Plugin that assigns term weights from the vocabulary and documents; Initialize runs it after the
 * vocabulary filters.
 */
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit
{
    public interface ITermWeightCalculator : IPlugin
    {
        void calculateTermWeights(ITermCollection vocabulary, IDocumentCollection docs);
    }
}
