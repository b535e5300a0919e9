using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Basic.ResultFilters;
using org.dorrolio.RetroToolkit.Basic.VocabularyFilters;
using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.VectorSpace;
using Xunit;

namespace org.dorrolio.Retro.Tests
{
    /// <summary>
    /// Term weights, normalizing, ranking, feedback, term, vocabulary and result filters, each on a
    /// small set made here, against figures worked out by hand from the code's own rule.
    /// </summary>
    public class PipelineTests
    {
        private static Document Doc(string id, params object[] termAndFrequency)
        {
            Document doc = new Document { ID = id };
            for (int i = 0; i < termAndFrequency.Length; i += 2)
                doc.Keywords.Add(new DocumentTerm((ITerm)termAndFrequency[i]) { Frequency = (int)termAndFrequency[i + 1] });
            return doc;
        }

        private static double Weight(IDocument doc, string term)
        {
            return doc.Keywords.FindByTerm(term).Weight;
        }

        [Fact]
        public void WeightCalculatorsFollowTheirFormulas()
        {
            // d1: a twice, b once; d2: a, c; d3: c twice. N = 3, a and c in 2 documents, b in 1,
            // a vocabulary of 3 and 5/3 keywords per document on average.
            Term a = new Term("a") { DocNumber = 2 }, b = new Term("b") { DocNumber = 1 }, c = new Term("c") { DocNumber = 2 };
            TermCollection vocabulary = new TermCollection { { "a", a }, { "b", b }, { "c", c } };
            DocumentCollection docs = new DocumentCollection { Doc("d1", a, 2, b, 1), Doc("d2", a, 1, c, 1), Doc("d3", c, 2) };

            // TF*IDF: f / max f * (ln N - ln n): a in d1 = 1 * ln(3/2), b in d1 = 1/2 * ln 3.
            new WeightCalculator_TF_IDF().calculateTermWeights(vocabulary, docs);
            Assert.Equal(0.405465, Weight(docs[0], "a"), 6);
            Assert.Equal(0.549306, Weight(docs[0], "b"), 6);

            // Okapi: f * ln((N - n + .5) / (n + .5)) / (.5 + 1.5 * 3 / (5/3) + f):
            // a in d1 = 2 * ln(1.5/2.5) / 5.2, negative as a is in more than half the documents.
            new WeightCalculator_Okapi().calculateTermWeights(vocabulary, docs);
            Assert.Equal(-0.196471, Weight(docs[0], "a"), 6);
            Assert.Equal(0.121625, Weight(docs[0], "b"), 6);

            // LTU: (ln f + 1) * (ln N - ln n) / (.8 + .2 * 3 / (5/3)): a in d1 = 1.6931 * 0.4055 / 1.16.
            new WeightCalculator_LTU().calculateTermWeights(vocabulary, docs);
            Assert.Equal(0.591821, Weight(docs[0], "a"), 6);
            Assert.Equal(0.947080, Weight(docs[0], "b"), 6);
        }

        [Fact]
        public void SquareNormScalesEachDocumentToUnitLength()
        {
            Document doc = Doc("d", new Term("a"), 1, new Term("b"), 1);
            doc.Keywords[0].Weight = 3;
            doc.Keywords[1].Weight = 4;

            new DocumentNormalizerSquareNorm().normalizeTermWeights(new DocumentCollection { doc });

            Assert.Equal(0.6, Weight(doc, "a"), 10);
            Assert.Equal(0.8, Weight(doc, "b"), 10);
        }

        [Fact]
        public void RankCalculatorScoresSharedTermsKeepsRejectedPairsAndDropsEmptyDefaults()
        {
            Term t1 = new Term("t1") { ID = 1 }, t2 = new Term("t2") { ID = 2 }, t3 = new Term("t3") { ID = 3 };
            Document high = Doc("H", t1, 1, t2, 1), low1 = Doc("L1", t1, 1, t3, 1), low2 = Doc("L2", t3, 1);
            high.Keywords[0].Weight = 0.6; high.Keywords[1].Weight = 0.8;
            low1.Keywords[0].Weight = 0.5; low1.Keywords[1].Weight = 0.5;
            low2.Keywords[0].Weight = 1;
            DocumentCollection highs = new DocumentCollection { high }, lows = new DocumentCollection { low1, low2 };
            RankCalculatorBasic rank = new RankCalculatorBasic();

            // H.L1 share t1: 0.6 * 0.5; H.L2 share nothing and get no link.
            rank.calculateCandidateLinkRanks(highs, lows);
            ICandidateLink link = high.CandidateLinks.Single();
            Assert.Equal("L1", link.ID);
            Assert.Equal("Default", link.LinkStatus);
            Assert.Equal(0.3, link.Weight, 10);
            Assert.Same(link, low1.CandidateLinks.Single());

            link.LinkStatus = "Not A Link";
            rank.calculateCandidateLinkRanks(highs, lows);
            Assert.Equal(0, link.Weight);
            Assert.Same(link, high.CandidateLinks.Single());

            // A disabled keyword scores nothing, so the Default link goes.
            link.LinkStatus = "Default";
            high.Keywords.FindByTerm("t1").Enabled = false;
            rank.calculateCandidateLinkRanks(highs, lows);
            Assert.Empty(high.CandidateLinks);
            Assert.Empty(low1.CandidateLinks);
        }

        [Fact]
        public void RocchioFeedbackAddsLinkedTermsAndSubtractsRejectedOnes()
        {
            Term a = new Term("a"), b = new Term("b");
            Document high = Doc("H", a, 1), linked = Doc("L", a, 1, b, 1), rejected = Doc("M", a, 1);
            high.Keywords[0].Weight = 0.5;
            linked.Keywords[0].Weight = 0.4; linked.Keywords[1].Weight = 0.2;
            rejected.Keywords[0].Weight = 0.2;
            new CandidateLink { HighLevelDoc = high, LowLevelDoc = linked, LinkStatus = "Link" }.Add();
            new CandidateLink { HighLevelDoc = high, LowLevelDoc = rejected, LinkStatus = "Not A Link" }.Add();

            new FeedbackCalculatorStandardRochio().calculateCandidateLinkFeedback(new DocumentCollection { high }, new DocumentCollection { linked, rejected });

            // a: 1 * 0.5 + 1.75 * 0.4 - 1 * 0.2; b is new: 1.75 * 0.2.
            Assert.Equal(1.0, Weight(high, "a"), 10);
            Assert.Equal(0.35, Weight(high, "b"), 10);
        }

        [Fact]
        public void MinWeightCutoffDropsLightKeywordsAndTheirCounts()
        {
            Term a = new Term("a") { Frequency = 3, DocNumber = 2 }, b = new Term("b") { Frequency = 1, DocNumber = 1 };
            Document doc = Doc("d", a, 1, b, 1);
            doc.Keywords[0].Weight = 0.2;
            doc.Keywords[1].Weight = 0.5;

            new TermFilterMinWeightCutoff(0.3).applyDocumentTermFilter(new DocumentCollection { doc }, new TermCollection());

            Assert.Null(doc.Keywords.FindByTerm("a"));
            Assert.NotNull(doc.Keywords.FindByTerm("b"));
            // a loses the occurrence of this document, not those of the others.
            Assert.Equal(2, a.Frequency);
            Assert.Equal(1, a.DocNumber);
        }

        /// <summary>
        /// Low level: "alpha beta beta gamma", "alpha beta delta", "alpha epsilon"; high level:
        /// "alpha gamma". Frequencies alpha 4, beta 3, gamma 2, delta 1, epsilon 1; documents
        /// alpha 4, beta 2, gamma 2, delta 1, epsilon 1.
        /// </summary>
        private static string[] Remaining(IVocabularyFilter filter, string stopWord = null)
        {
            RetroDocument doc = new RetroDocument();
            doc.DataFactory = new DataFactory();
            foreach (string text in new[] { "alpha beta beta gamma", "alpha beta delta", "alpha epsilon" })
                doc.LowLevelRequirements.Add(new Document { ID = text, Description = text, Type = DocumentType.Low });
            doc.HighLevelRequirements.Add(new Document { ID = "H", Description = "alpha gamma", Type = DocumentType.High });
            DocumentCollection all = new DocumentCollection(doc.LowLevelRequirements);
            all.AddRange(doc.HighLevelRequirements);
            new DocumentAnalyzerBasic().analyzeDocumentCollection(all, doc.Vocabulary, new VocabularyStemmerPorter());
            if (stopWord != null)
                doc.StopWords.Add(stopWord);

            filter.applyVocabularyFilter(doc);

            string[] keywords = all.SelectMany(d => d.Keywords).Select(k => k.Term.Text).Distinct().OrderBy(t => t).ToArray();
            Assert.Equal(doc.Vocabulary.Keys.ToArray(), keywords);
            return keywords;
        }

        [Fact]
        public void VocabularyFiltersRemoveTermsFromTheVocabularyAndEveryRequirement()
        {
            Assert.Equal(new[] { "alpha", "delta", "epsilon", "gamma" }, Remaining(new VocabularyFilterRemoveStopWords(), "beta"));
            // Documents over 3 low-level requirements above 0.7: alpha (4/3).
            Assert.Equal(new[] { "beta", "delta", "epsilon", "gamma" }, Remaining(new VocabularyFilterRemoveCommonTermsDocFreq(0.7)));
            // The Cutoff + 1 most frequent terms.
            Assert.Equal(new[] { "delta", "epsilon", "gamma" }, Remaining(new VocabularyFilterRemoveCommonTermsTermFreq(1)));
            // Documents at or below ceiling(3 * 0.3) = 1.
            Assert.Equal(new[] { "alpha", "beta", "gamma" }, Remaining(new VocabularyFilterRemoveUltraRareTerms(0.3)));
            // The floor(0.4 * 5) = 2 least frequent terms.
            Assert.Equal(new[] { "alpha", "beta", "gamma" }, Remaining(new VocabularyFilterRemoveUltraRareTermsFreq(0.4)));
            // Frequency at or below 2.
            Assert.Equal(new[] { "alpha", "beta" }, Remaining(new VocabularyFilterRemoveUltraRareTermsFreq2(2)));
            // Trimming the low level only, the high-level requirement keeps gamma.
            Assert.Equal(new[] { "alpha", "beta", "gamma" }, Remaining(new VocabularyFilterRemoveUltraRareTermsFreq2(2, true)));
            // In over half the low-level requirements (alpha, beta, gamma), or a mean share over
            // the cutoff, taken after the terms before it went: delta's and epsilon's are then
            // 1/1 in one of 4 requirements = 0.25.
            Assert.Equal(new[] { "delta", "epsilon" }, Remaining(new VocabularyFilterStatisticalStopword(0.3)));
            Assert.Empty(Remaining(new VocabularyFilterStatisticalStopword(0.2)));
        }

        [Fact]
        public void LowKiFilterRemovesTermsSpreadLikeCommonWords()
        {
            // Requirement lengths 4, 3, 2, 2 (L = 11). alpha, once in each, expects 4 * len / 11:
            // chi-square (1 - 16/11)^2 / (16/11) + (1 - 12/11)^2 / (12/11) + 2 (1 - 8/11)^2 / (8/11)
            // = 0.354; beta 1.889, gamma 2.125, delta 2.667, epsilon 4.5.
            Assert.Equal(new[] { "beta", "delta", "epsilon", "gamma" }, Remaining(new VocabularyFilterRemoveLowKiTerms(0.5)));
            Assert.Equal(new[] { "epsilon" }, Remaining(new VocabularyFilterRemoveLowKiTerms(3)));
            Assert.Equal(5, Remaining(new VocabularyFilterRemoveLowKiTerms()).Length);
        }

        /// <summary>
        /// H1: L1 0.9, L2 0.8, L3 0.7 (Link), L4 0.1; H2: L1 0.5, L2 0.4 (Not A Link), L3 0.3.
        /// Returns the links left, as "H.L", after the filter.
        /// </summary>
        private static string[] Left(IResultFilter filter)
        {
            Document h1 = new Document { ID = "H1" }, h2 = new Document { ID = "H2" };
            Document[] lows = Enumerable.Range(1, 4).Select(i => new Document { ID = "L" + i }).ToArray();
            foreach (object[] l in new[] {
                new object[] { h1, 0, 0.9, "Default" }, new object[] { h1, 1, 0.8, "Default" }, new object[] { h1, 2, 0.7, "Link" },
                new object[] { h1, 3, 0.1, "Default" }, new object[] { h2, 0, 0.5, "Default" }, new object[] { h2, 1, 0.4, "Not A Link" },
                new object[] { h2, 2, 0.3, "Default" } })
                new CandidateLink { HighLevelDoc = (Document)l[0], LowLevelDoc = lows[(int)l[1]], Weight = (double)l[2], LinkStatus = (string)l[3] }.Add();

            DocumentCollection lowDocs = new DocumentCollection();
            lowDocs.AddRange(lows);
            filter.applyResultFilter(new DocumentCollection { h1, h2 }, lowDocs);

            return new[] { h1, h2 }.SelectMany(h => h.CandidateLinks).Select(l => l.HighLevelDoc.ID + "." + l.ID).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void TopNFiltersKeepTheBestDefaultLinksAndEveryDecidedOne()
        {
            Assert.Equal(new[] { "H1.L1", "H1.L3", "H2.L1", "H2.L2" }, Left(new ResultFilterTopNRankHigh(1)));
            // Per low-level element, only H2.L1 is a second Default link.
            Assert.Equal(new[] { "H1.L1", "H1.L2", "H1.L3", "H1.L4", "H2.L2", "H2.L3" }, Left(new ResultFilterTopNRankLow(1)));
            Assert.Equal(new[] { "H1.L1", "H1.L2", "H1.L3", "H2.L2" }, Left(new ResultFilterTopNRankGlobal(2)));
            // Ranks are the better of the places in the high and the low lists; H1's Default
            // links all tie at rank 0, so one of them stays.
            string[] both = Left(new ResultFilterTopNRankBoth(1));
            Assert.Equal(new[] { "H1.L3", "H2.L1", "H2.L2" }, both.Where(l => !new[] { "H1.L1", "H1.L2", "H1.L4" }.Contains(l)));
            Assert.Equal(1, both.Count(l => new[] { "H1.L1", "H1.L2", "H1.L4" }.Contains(l)));
        }

        [Fact]
        public void PercentileFiltersCutDefaultLinksBelowTheShare()
        {
            // H1's 4 links from place 2, H2's 3 from place 1.
            Assert.Equal(new[] { "H1.L1", "H1.L2", "H1.L3", "H2.L1", "H2.L2" }, Left(new ResultFilterTopPercentileLocalRankHigh(0.5)));
            // Each low-level element's list from place count / 2; L4's single link from place 0.
            Assert.Equal(new[] { "H1.L1", "H1.L2", "H1.L3", "H2.L2" }, Left(new ResultFilterTopPercentileLocalRankLow(0.5)));
            // The 5 Default links from place 2: 0.5, 0.3 and 0.1 go.
            Assert.Equal(new[] { "H1.L1", "H1.L2", "H1.L3", "H2.L2" }, Left(new ResultFilterTopPercentileGlobalRankHigh(0.5)));
        }

        [Fact]
        public void DeltaChoppersCutAfterTheLargestOrFirstLargeDrop()
        {
            // H1 drops 0.125, 0.143, 6 (after 0.7); H2 drops 0.25, 0.333 (after 0.4).
            Assert.Equal(new[] { "H1.L1", "H1.L2", "H1.L3", "H2.L1", "H2.L2" }, Left(new ResultFilterDeltaChopperHigh()));
            // With Alpha 0.1 the first drop, after 0.9, cuts.
            Assert.Equal(new[] { "H1.L1", "H1.L3", "H2.L1", "H2.L2" }, Left(new ResultFilterDeltaChopperHigh(0.1)));
            // L1 drops 0.8 and L3 1.33 after their first link; L2's second link is decided.
            Assert.Equal(new[] { "H1.L1", "H1.L2", "H1.L3", "H1.L4", "H2.L2" }, Left(new ResultFilterDeltaChopperLow()));
        }

        [Fact]
        public void RandomFiltersKeepNDefaultLinksWhateverTheDraw()
        {
            string[] global = Left(new ResultFilterRandomNGlobal(2));
            Assert.Equal(4, global.Length);
            Assert.Contains("H1.L3", global);
            Assert.Contains("H2.L2", global);

            // N = 2 over 2 requirements gives each at most 2 / 2 + 1 = 2 Default links, and no more
            // than 2 in all: H1 takes both.
            string[] local = Left(new ResultFilterRandomNLocal(2));
            Assert.Equal(4, local.Length);
            Assert.Contains("H1.L3", local);
            Assert.Contains("H2.L2", local);
            new ResultFilterRandomNLocal(2).applyResultFilter(new DocumentCollection(), new DocumentCollection());
        }
    }
}
