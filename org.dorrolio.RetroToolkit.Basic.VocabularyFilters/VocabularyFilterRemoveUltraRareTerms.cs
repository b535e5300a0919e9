/*
 * Removes rare terms. A term whose DocNumber is at most a threshold derived from Cutoff and the
 * low-level requirement count is taken out of every requirement's keywords and out of the
 * vocabulary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic.VocabularyFilters {
    public class VocabularyFilterRemoveUltraRareTerms : IVocabularyFilter, IPlugin {
        private double _cutoff = 0.6;

        public VocabularyFilterRemoveUltraRareTerms() {
        }

        public VocabularyFilterRemoveUltraRareTerms(double cutoff) {
            _cutoff = cutoff;
        }

        public double Cutoff { get => _cutoff; set => _cutoff = value; }

        public void applyVocabularyFilter(RetroDocument doc) {
            Term[] terms = new Term[doc.Vocabulary.Values.Count];
            doc.Vocabulary.Values.CopyTo(terms, 0);
            // The threshold is rounded up and compared inclusively: 12 low-level requirements at
            // the 0.6 default give 7.2, ceiling 8, so terms in 8 or fewer documents are removed.
            // Zero requirements give 0, so only terms with DocNumber 0 or less are removed.
            double minDocCount = Math.Ceiling(doc.LowLevelRequirements.Count * _cutoff);
            // Writes the threshold to the trace listeners before any removal.
            Trace.WriteLine("Cutoff = " + _cutoff + ", minDocCount = " + minDocCount);
            for (int i = 0; i < terms.Length; i++) {
                Term t = terms[i];
                if (t.DocNumber <= minDocCount) {
                    foreach (Document requirement in doc.HighLevelRequirements) {
                        requirement.Keywords.RemoveTerm(t);
                    }
                    foreach (Document requirement in doc.LowLevelRequirements) {
                        requirement.Keywords.RemoveTerm(t);
                    }
                    doc.Vocabulary.Remove(t.Text);
                    terms[i] = null;
                }
            }
        }

        public int getPluginID() {
            return 1;
        }

        public String getPluginName() {
            return "Remove Rare Terms (cutoff = "+Cutoff+")";
        }
    }
}
