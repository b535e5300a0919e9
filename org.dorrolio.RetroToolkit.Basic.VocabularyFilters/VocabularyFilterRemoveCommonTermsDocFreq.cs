/*
 * Removes from a RetroDocument each vocabulary term that occurs in too large a share of the
 * low-level requirements. The term comes out of every high- and low-level requirement's keywords,
 * then out of the vocabulary. The share is DocNumber over the low-level requirement count,
 * compared with Cutoff.
 */
using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic.VocabularyFilters {
    public class VocabularyFilterRemoveCommonTermsDocFreq : IVocabularyFilter, IPlugin {
        private double _cutoff=0.6;

        public VocabularyFilterRemoveCommonTermsDocFreq() {
        }

        public VocabularyFilterRemoveCommonTermsDocFreq(double cutoff) {
            _cutoff = cutoff;
        }

        public double Cutoff { get => _cutoff; set => _cutoff = value; }

        public void applyVocabularyFilter(RetroDocument doc) {
            // The loop walks this snapshot, so Vocabulary.Remove inside it does not change what is
            // being iterated.
            Term[] terms = new Term[doc.Vocabulary.Values.Count];
            doc.Vocabulary.Values.CopyTo(terms, 0);
            for (int i = 0; i < terms.Length; i++) {
                Term t = terms[i];
                double d = t.DocNumber;
                // The test is strictly greater: with 10 low-level requirements and the 0.6
                // default, DocNumber 7 gives 0.7 and is removed, while DocNumber 6 gives 0.6 and
                // stays.
                if (d/doc.LowLevelRequirements.Count>_cutoff) {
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
            return "Remove Common Vocabulary Terms (cutoff = " + Cutoff + ")";
        }
    }
}
