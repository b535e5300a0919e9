/*
 * Removes terms that behave like stopwords, judging each term over all high- and low-level
 * requirements. For each term it averages the term's share of each requirement's total keyword
 * frequency, counting requirements without the term as zero. It removes the term when that mean
 * exceeds Cutoff or when the term appears in more than half of the low-level requirements. Removal
 * strips the term from every requirement's keywords and from the vocabulary, and writes the
 * statistics to the trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic.VocabularyFilters {
    public class VocabularyFilterStatisticalStopword : IVocabularyFilter, IPlugin {
        private double _cutoff = 0.6;
        public VocabularyFilterStatisticalStopword() {
        }

        public VocabularyFilterStatisticalStopword(double cutoff) {
            _cutoff = cutoff;
        }

        public double Cutoff { get => _cutoff; set => _cutoff = value; }

        public void applyVocabularyFilter(RetroDocument doc) {
            Term[] terms = new Term[doc.Vocabulary.Values.Count];
            doc.Vocabulary.Values.CopyTo(terms, 0);
            DocumentCollection allDocs = new DocumentCollection(doc.HighLevelRequirements);
            allDocs.AddRange(doc.LowLevelRequirements);
            for (int i = 0; i < terms.Length; i++) {
                Term t = terms[i];
                List<double> shares = new List<double>();
                double sum = 0;
                double sumSq = 0;
                // Totals are recomputed from the current keywords for each term, so terms removed
                // earlier in the loop no longer count in later terms' shares.
                foreach (Document requirement in allDocs) {
                    int docTotalTermFreq = 0;
                    DocumentTerm termInRequirement = null;
                    foreach (DocumentTerm docTerm in requirement.Keywords) {
                        docTotalTermFreq += docTerm.Frequency;
                        if (docTerm.Term == t) {
                            termInRequirement = docTerm;
                        }
                    }
                    if (termInRequirement != null) {
                        double d = (double)termInRequirement.Frequency / docTotalTermFreq;
                        sum += d;
                        shares.Add(d);
                    }
                }
                // The sum is divided by all requirements, not just those holding the term: shares
                // 0.5 and 0.1 over 4 requirements give 0.15. sumSq, the squared spread of the held
                // shares around their own mean of 0.3, is 0.08 and only feeds the trace.
                double meanShare = sum / allDocs.Count;
                foreach (double d in shares) {
                    sumSq += (d - sum / shares.Count) * (d - sum / shares.Count);
                }
                // This is DocNumber over the low-level count alone, and the 0.5 bar is fixed and
                // independent of Cutoff.
                double docFraction = (double)t.DocNumber / doc.LowLevelRequirements.Count;
                if (meanShare > _cutoff || docFraction > 0.5) {
                    foreach (Document d in doc.HighLevelRequirements) {
                        d.Keywords.RemoveTerm(t);
                    }
                    foreach (Document d in doc.LowLevelRequirements) {
                        d.Keywords.RemoveTerm(t);
                    }
                    doc.Vocabulary.Remove(t.Text);
                    terms[i] = null;
                    System.Diagnostics.Trace.WriteLine(t.Text + ", " + (meanShare / sumSq)+",   "+ meanShare+",  "+ sumSq+",   "+ docFraction);
                }
            }
        }

        public int getPluginID() {
            return 1;
        }

        public String getPluginName() {
            return "Remove Common Vocabulary Terms (cutoff = " + Cutoff + ")";
        }
    }
}
