using System;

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

        public void applyVocabularyFilter(RetroDocument doc) {
            throw new Exception("Not implemented");
        }

        public int getPluginID() {
            return 1;
        }

        public String getPluginName() {
            return "Remove Common Vocabulary Terms (cutoff = " + Cutoff + ")";
        }
    }
}
