/*
 * Scales each document's keyword weights in place so their squares sum to one, dividing every
 * weight by the square root of that document's own sum of squares.
 */
using System;
using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic
{
    public class DocumentNormalizerSquareNorm : IDocumentTermWeightNormalizer, IPlugin
    {
        public void normalizeTermWeights(IDocumentCollection docs)
        {
            double total = 0;
            double denominator;

            foreach (Document doc in docs)
            {
                // Reset for each document so one document's sum never carries into the next.
                total = 0;
                foreach (DocumentTerm dt in doc.Keywords)
                {
                    total += dt.Weight * dt.Weight;
                }

                denominator = Math.Sqrt(total);
                // A document whose weights are all zero keeps them, instead of dividing by zero.
                if (denominator == 0)
                    continue;

                foreach (DocumentTerm dt in doc.Keywords)
                {
                    // Weights 3 and 4 give a denominator of 5 and become 0.6 and 0.8.
                    dt.Weight /= denominator;
                }

            }
        }

        #region IPlugin Members

        public int getPluginID()
        {
            return 1;
        }

        public string getPluginName()
        {
            return "Square Norm";
        }

        #endregion
    }
}
