/*
 * Plugin that reduces a word to its stem; Initialize hands it to the lexical analyzer.
 */
namespace org.dorrolio.RetroToolkit
{
    public interface IVocabularyStemmer : IPlugin
    {
        string stemTerm(string s);
    }
}
