/*
 * Drops from each document every keyword whose already assigned weight is below a fixed cutoff. It
 * lowers the removed term's corpus-wide frequency and document count to match.
 */
using System;

using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.VectorSpace
{
    public class TermFilterMinWeightCutoff : IDocumentTermFilter, IPlugin
    {
        private double _minWeightCutoff;

        /// <summary>
        /// Leaves the cutoff at zero, so only keywords with a negative weight are removed.
        /// </summary>
        public TermFilterMinWeightCutoff() { }

        public TermFilterMinWeightCutoff(double minWeightcutoff)
        {
            _minWeightCutoff = minWeightcutoff;
        }

        public void applyDocumentTermFilter(IDocumentCollection docs, ITermCollection vocabulary)
        {
            foreach (Document doc in docs)
            {
                // Walks backwards so that RemoveAt does not shift the unvisited entries and cause
                // one to be skipped.
                for (int i = doc.Keywords.Count - 1; i >= 0; i--)
                {
                    IDocumentTerm docTerm = doc.Keywords[i];
                    if (docTerm.Weight < _minWeightCutoff)
                    {
                        // The term loses this document's occurrences from its total.
                        docTerm.Term.Frequency -= docTerm.Frequency;
                        // The document no longer contains the term, so one fewer document counts
                        // toward it.
                        docTerm.Term.DocNumber -= 1;
                        doc.Keywords.RemoveAt(i);
                    }
                }
            }
        }

        public int getPluginID()
        {
            return 1;
        }

        public String getPluginName()
        {
            return "Term Filter (MinWeightCutoff = " + _minWeightCutoff + ")";
        }
    }
}
