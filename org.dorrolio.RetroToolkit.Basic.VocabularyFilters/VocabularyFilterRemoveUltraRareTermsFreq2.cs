/*
 * Removes each term whose Frequency is at most Cutoff. By default the term goes from all
 * requirements' keywords and from the vocabulary. With low-level-only trimming, high-level
 * keywords are left as they are, and any term still held by a high-level requirement stays in the
 * vocabulary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.VocabularyFilters {
    public class VocabularyFilterRemoveUltraRareTermsFreq2 : IVocabularyFilter, IPlugin {
        private int _cutoff=1;
        private bool _trimLowLevelOnly=false;

        public VocabularyFilterRemoveUltraRareTermsFreq2() {
        }

        public VocabularyFilterRemoveUltraRareTermsFreq2(int cutoff) {
            _cutoff = cutoff;
        }

        /// <summary>
        /// Sets Cutoff through the one-argument constructor first, then sets the trimming mode.
        /// </summary>
        public VocabularyFilterRemoveUltraRareTermsFreq2(int cutoff, bool trimLowLevelOnly) 
            : this(cutoff) {
            _trimLowLevelOnly = trimLowLevelOnly;
        }

        public int Cutoff { get => _cutoff; set => _cutoff = value; }

        public void applyVocabularyFilter(RetroDocument doc) {
            // Copies the vocabulary so entries can be removed while this list is walked. The
            // foreach casts each entry to Term, so every entry must be one.
            List<ITerm> terms = new List<ITerm>(doc.Vocabulary.Values);
            foreach (Term t in terms) {
                // The test is inclusive: the default Cutoff 1 removes terms with Frequency 0 or 1
                // and keeps those with 2.
                if (t.Frequency <= Cutoff) {
                    // With low-level-only trimming, the high-level requirements keep the term, and
                    // so does the vocabulary while one of them holds it.
                    if (!_trimLowLevelOnly)
                        foreach (Document requirement in doc.HighLevelRequirements) {
                            requirement.Keywords.RemoveTerm(t);
                        }
                    foreach (Document requirement in doc.LowLevelRequirements) {
                        requirement.Keywords.RemoveTerm(t);
                    }
                    if (!_trimLowLevelOnly || !doc.HighLevelRequirements.Any(d => d.Keywords.FindByTerm(t) != null))
                        doc.Vocabulary.Remove(t.Text);
                }
            }
            terms.Clear();
        }

        private int compareTerms(Term a, Term b) {
            return a.Frequency.CompareTo(b.Frequency);
        }

        public int getPluginID() {
            return 1;
        }

        public String getPluginName() {
            return "Remove Rare Terms (cutoff = " + Cutoff + ")";
        }
    }
}
