/*
 * Plugin that turns documents into terms given the vocabulary and a stemmer; Initialize runs it
 * first, on low and high documents together.
 */
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit
{
    public interface IDocumentLexicalAnalyzer : IPlugin
    {
        void analyzeDocumentCollection(IDocumentCollection docs, ITermCollection vocabulary,IVocabularyStemmer stemmer);
    }
}
