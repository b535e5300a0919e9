/*
 * Removes the most frequent vocabulary terms from a RetroDocument. It sorts a snapshot of the
 * vocabulary by Frequency, highest first, and strips the top entries from every requirement's
 * keywords and from the vocabulary.
 */
using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic.VocabularyFilters {
    public class VocabularyFilterRemoveCommonTermsTermFreq : IVocabularyFilter, IPlugin {
        private int _cutoff=1;

        public VocabularyFilterRemoveCommonTermsTermFreq() {
        }

        public VocabularyFilterRemoveCommonTermsTermFreq(int cutoff) {
            _cutoff = cutoff;
        }

        public int Cutoff { get => _cutoff; set => _cutoff = value; }

        public void applyVocabularyFilter(RetroDocument doc) {
            List<Term> list = new List<Term>();
            foreach (Term term in doc.Vocabulary.Values) {
                list.Add(term);
            }
            list.Sort(compareTermsDesc);
            // The bound is inclusive, so Cutoff + 1 terms go: the default 1 removes the two most
            // frequent, a negative Cutoff removes none, and a short vocabulary stops at its end.
            for (int i = 0; i <= Cutoff && i < list.Count; i++) {
                foreach (Document d in doc.HighLevelRequirements) {
                    d.Keywords.RemoveTerm(list[i]);
                }
                foreach (Document d in doc.LowLevelRequirements) {
                    d.Keywords.RemoveTerm(list[i]);
                }
                doc.Vocabulary.Remove(list[i].Text);
            }
        }

        private int compareTermsDesc(Term a, Term b) {
            // The arguments are swapped relative to ascending order, which puts higher frequencies
            // first.
            return b.Frequency.CompareTo(a.Frequency);
        }

        public int getPluginID() {
            return 1;
        }

        public String getPluginName() {
            return "Remove Common Vocabulary Terms (term freq cutoff = "+Cutoff+")";
        }
    }
}
