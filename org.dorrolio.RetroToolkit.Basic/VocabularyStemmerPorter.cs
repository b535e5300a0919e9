/*
 * Stems one word per call with a single Lucene.Net PorterStemmer that holds the word between
 * SetCurrent and Current, so calls on one instance must not overlap.
 */
using Lucene.Net.Tartarus.Snowball.Ext;

namespace org.dorrolio.RetroToolkit.Basic
{
    /// <summary>
    /// Porter stemming, handed on to the Porter stemmer of Lucene.Net.Analysis.Common.
    /// </summary>
    public class VocabularyStemmerPorter : IVocabularyStemmer
    {
        private PorterStemmer _stemmer = new PorterStemmer();

        public string stemTerm(string s)
        {
            _stemmer.SetCurrent(s);
            _stemmer.Stem();
            return _stemmer.Current;
        }

        #region IPlugin Members

        public int getPluginID()
        {
            return 0; //Porter Stemmer
        }

        public string getPluginName()
        {
            return "Porter Stemmer";
        }

        #endregion
    }
}
