/*
 * Removes each vocabulary term whose text is listed in the RetroDocument's StopWords, first from
 * the keywords of every high- and low-level requirement, then from the vocabulary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic.VocabularyFilters {
    public class VocabularyFilterRemoveStopWords : IVocabularyFilter, IPlugin {
        public void applyVocabularyFilter(RetroDocument doc) {
            // This is a snapshot of the terms, so removing from Vocabulary inside the loop leaves
            // the iteration untouched.
            Term[] terms = new Term[doc.Vocabulary.Values.Count];
            doc.Vocabulary.Values.CopyTo(terms, 0);
            for (int i = 0; i < terms.Length; i++) {
                Term t = terms[i];
                // Matching is on the term's Text, the same key later passed to Vocabulary.Remove.
                if (doc.StopWords.Contains(t.Text)) {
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

        public int getPluginID() {
            return 1;
        }

        public String getPluginName() {
            return "Stopword Removal";
        }
    }
}
