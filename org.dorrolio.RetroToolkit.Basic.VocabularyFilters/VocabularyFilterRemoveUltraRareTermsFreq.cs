/*
 * Removes a fixed fraction of the vocabulary, least frequent terms first. A snapshot is sorted
 * ascending by Frequency, and the first floor(Cutoff × count) entries are stripped from every
 * requirement's keywords and from the vocabulary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic.VocabularyFilters {
    public class VocabularyFilterRemoveUltraRareTermsFreq : IVocabularyFilter, IPlugin {
        private double _cutoff = 0.6;

        public VocabularyFilterRemoveUltraRareTermsFreq() {
        }

        public VocabularyFilterRemoveUltraRareTermsFreq(double cutoff) {
            _cutoff = cutoff;
        }

        public double Cutoff { get => _cutoff; set => _cutoff = value; }

        public void applyVocabularyFilter(RetroDocument doc) {
            List<Term> list = new List<Term>();
            foreach (Term term in doc.Vocabulary.Values) {
                list.Add(term);
            }
            // List.Sort is not stable, so among terms of equal Frequency, which ones fall inside
            // the removed count is not fixed.
            list.Sort(compareTerms);
            // The count is rounded down: 25 terms at the 0.6 default remove 15, 4 terms remove 2
            // (from 2.4), and a Cutoff of 1 removes all of them.
            int numberToRemove = (int)Math.Floor(_cutoff * list.Count);
            for (int i = 0; i < numberToRemove; i++) {
                foreach (Document d in doc.HighLevelRequirements) {
                    d.Keywords.RemoveTerm(list[i]);
                }
                foreach (Document d in doc.LowLevelRequirements) {
                    d.Keywords.RemoveTerm(list[i]);
                }
                doc.Vocabulary.Remove(list[i].Text);
            }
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
