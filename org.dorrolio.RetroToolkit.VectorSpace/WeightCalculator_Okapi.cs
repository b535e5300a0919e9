/*
 * Gives each keyword an Okapi-style weight from its frequency, the number of documents holding its
 * term, and the average keyword count per document.
 */
using System;

using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.VectorSpace
{
    public class WeightCalculator_Okapi : ITermWeightCalculator, IPlugin
    {
        public override String ToString()
        {
            return getPluginName();
        }
        public void calculateTermWeights(ITermCollection vocabulary, IDocumentCollection docs)
        {
            /// W(ij) = tf(ij) * ln[(N-n+.5)/(n+.5)] / (.5 + 1.5*(l(j)/lavg) + tf(ij)) 

            int N = docs.Count; /// number of documents
            double lavg = 0; /// average number of words per document
            foreach (Document doc in docs)
            {
                lavg += doc.Keywords.Count;
            }
            lavg = lavg / N;

            foreach (Document doc in docs)
            {
                foreach (DocumentTerm docTerm in doc.Keywords)
                {
                    // The length factor uses vocabulary.Count, not the document's own size. A term
                    // found in more than half the documents gets a negative weight. Example: tf 3,
                    // N 10, n 2, vocabulary 100, lavg 20: 3 * ln(8.5/2.5) / 11 ≈ 0.334.
                    docTerm.Weight = docTerm.Frequency * Math.Log(((N - docTerm.Term.DocNumber) + .5) / (docTerm.Term.DocNumber + .5)) / ((.5 + (1.5 * (vocabulary.Count / lavg))) + docTerm.Frequency);
                }
            }
        }

        public int getPluginID()
        {
            return 2;
        }

        public String getPluginName()
        {
            return "Okapi";
        }
    }
}
