/*
 * Plugin that filters vocabulary; it receives the whole RetroDocument rather than just the term
 * collection.
 */
namespace org.dorrolio.RetroToolkit
{
    public interface IVocabularyFilter : IPlugin
    {
        void applyVocabularyFilter(RetroDocument doc);
    }
}
