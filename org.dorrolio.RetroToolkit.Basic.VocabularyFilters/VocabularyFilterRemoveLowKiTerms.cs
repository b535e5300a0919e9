using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.VocabularyFilters {
    /// <summary>
    /// This plugin reports the same name format as the common-term filters. The reported name alone
    /// does not distinguish it from them.
    /// </summary>
    public class VocabularyFilterRemoveLowKiTerms : IVocabularyFilter, IPlugin {
        private double _cutoff;
        public VocabularyFilterRemoveLowKiTerms() {
        }

        public VocabularyFilterRemoveLowKiTerms(double cutoff) {
            _cutoff = cutoff;
        }

        public double Cutoff { get => _cutoff; set => _cutoff = value; }

        /// <summary>
        /// Removes a term whose chi-square over the requirements is below Cutoff: the sum over
        /// each requirement d with keywords of (o - e)^2 / e, where o is the term's frequency in d
        /// and e = F * len(d) / L, F being the term's total frequency, len(d) the sum of d's
        /// keyword frequencies and L the sum of all len(d). A low value means the term is spread
        /// like a common word.
        /// </summary>
        public void applyVocabularyFilter(RetroDocument doc) {
            Term[] terms = new Term[doc.Vocabulary.Values.Count];
            doc.Vocabulary.Values.CopyTo(terms, 0);
            // The lengths are taken before any term goes, so each term is judged on the same
            // requirements.
            Dictionary<IDocument, double> lengths = doc.HighLevelRequirements.Concat(doc.LowLevelRequirements)
                .Where(d => d.Keywords.Count > 0).ToDictionary(d => d, d => (double)d.Keywords.Sum(dt => dt.Frequency));
            double L = lengths.Values.Sum();
            for (int i = 0; i < terms.Length; i++) {
                Term t = terms[i];
                double F = lengths.Keys.Sum(d => Frequency(d, t));
                double chiSquare = 0;
                foreach (KeyValuePair<IDocument, double> d in lengths) {
                    double e = F * d.Value / L;
                    chiSquare += (Frequency(d.Key, t) - e) * (Frequency(d.Key, t) - e) / e;
                }
                if (chiSquare < _cutoff) {
                    foreach (Document d in doc.HighLevelRequirements) {
                        d.Keywords.RemoveTerm(t);
                    }
                    foreach (Document d in doc.LowLevelRequirements) {
                        d.Keywords.RemoveTerm(t);
                    }
                    doc.Vocabulary.Remove(t.Text);
                    terms[i] = null;
                }
            }
        }

        private static int Frequency(IDocument d, ITerm t) {
            IDocumentTerm dt = d.Keywords.FindByTerm(t);
            return dt == null ? 0 : dt.Frequency;
        }

        public int getPluginID() {
            return 1;
        }

        public String getPluginName() {
            return "Remove Common Vocabulary Terms (cutoff = " + Cutoff + ")";
        }
    }
}
