/*
 * Weights each keyword by its frequency relative to the most frequent keyword in the same
 * document, times the log of the total document count over the number of documents that contain
 * the term.
 */
using System;

using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.VectorSpace
{
    public class WeightCalculator_TF_IDF : ITermWeightCalculator, IPlugin
    {
        public int getPluginID()
        {
            return 1;
        }

        public String getPluginName()
        {
            return "TF*IDF";
        }
        public override String ToString()
        {
            return getPluginName();
        }

        public void calculateTermWeights(ITermCollection vocabulary, IDocumentCollection docs)
        {
            int D = docs.Count;
            double logDocCount = Math.Log(D);
            foreach (Document doc in docs)
            {
                int maxFreq = 0;
                foreach (DocumentTerm docTerm in doc.Keywords)
                {
                    maxFreq = Math.Max(maxFreq, docTerm.Frequency);
                }
                foreach (DocumentTerm docTerm in doc.Keywords)
                {
                    // The cast keeps the ratio from becoming integer division. A term present in
                    // every document gets weight zero. Example: tf 2, maxFreq 4, D 10, DocNumber
                    // 5: 0.5 * ln 2 ≈ 0.347.
                    docTerm.Weight = (double)docTerm.Frequency / maxFreq * (logDocCount - Math.Log(docTerm.Term.DocNumber));
                }
            }
        }
    }
}
