/*
 * Gives each keyword a weight of (ln tf + 1) times ln of the total document count over the term's
 * document count, divided by a factor built from the vocabulary size over the average number of
 * keywords per document.
 */
using System;

using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.VectorSpace
{
    public class WeightCalculator_LTU : ITermWeightCalculator, IPlugin
    {
        public override String ToString()
        {
            return getPluginName();
        }
        public void calculateTermWeights(ITermCollection vocabulary, IDocumentCollection docs)
        {
            int D = docs.Count;
            double logDocCount = Math.Log(D);
            double averageNumOfWordsPerDoc = 0;
            foreach (Document doc in docs)
            {
                averageNumOfWordsPerDoc += doc.Keywords.Count;
            }
            averageNumOfWordsPerDoc = averageNumOfWordsPerDoc / D;
            foreach (Document doc in docs)
            {
                foreach (DocumentTerm docTerm in doc.Keywords)
                {
                    // The divisor uses vocabulary.Count, so it is the same for every keyword.
                    // Example: tf 3, D 10, DocNumber 2, vocabulary 100, average 20: 2.099 * 1.609
                    // / 1.8 ≈ 1.88.
                    docTerm.Weight = ((Math.Log(docTerm.Frequency) + 1) * (logDocCount - Math.Log(docTerm.Term.DocNumber)) / (0.8 + 0.2 * (vocabulary.Count / averageNumOfWordsPerDoc)));
                }
            }
        }

        public int getPluginID()
        {
            return 3;
        }

        public String getPluginName()
        {
            return "LTU";
        }
    }
}
