/*
 * Exercises the data layer through its concrete classes: DataFactory copies, then the lookup,
 * filter and sort methods of the candidate link, term, keyword and document collections. Each test
 * builds its objects in memory and asserts on identities and on orders worked out from the values
 * it sets, so changing those values means recomputing the expected sequences.
 */
using System.ComponentModel;
using System.Linq;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;
using Xunit;

namespace org.dorrolio.Retro.Tests
{
    /// <summary>
    /// The data factory and the collections' lookups and sorts.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void DataFactoryBuildsNewObjectsHoldingTheSourcesValues()
        {
            DataFactory factory = new DataFactory();
            Term term = new Term("hash") { ID = 3, Frequency = 4, DocNumber = 2, FileBase = DocFileBase.Both_Documents };
            DocumentTerm docTerm = new DocumentTerm(term) { Frequency = 2, Weight = 0.5, Enabled = false };
            Document high = new Document { ID = "H", Description = "text", Status = "Satisfied", DocType = "Text", Type = DocumentType.High };
            high.Keywords.Add(docTerm);
            CandidateLink link = new CandidateLink { HighLevelDoc = high, LowLevelDoc = new Document { ID = "L" }, LinkStatus = "Link", Weight = 0.7, Rank = 1 };
            // The later CreateDocument check expects this call to have put the link into high's
            // CandidateLinks.
            link.Add();

            // A term copy must be a new object with all five fields equal, while the document term
            // copy below is expected to compare equal to the original Term.
            ITerm termCopy = factory.CreateTerm(term);
            Assert.NotSame(term, termCopy);
            Assert.Equal(new object[] { "hash", 3, 4, 2, DocFileBase.Both_Documents }, new object[] { termCopy.Text, termCopy.ID, termCopy.Frequency, termCopy.DocNumber, termCopy.FileBase });
            IDocumentTerm docTermCopy = factory.CreateDocumentTerm(docTerm);
            Assert.Equal(new object[] { term, 2, 0.5, false }, new object[] { docTermCopy.Term, docTermCopy.Frequency, docTermCopy.Weight, docTermCopy.Enabled });
            ICandidateLink linkCopy = factory.CreateCandidateLink(link);
            Assert.IsType<CandidateLink>(linkCopy);
            Assert.Equal(new object[] { high, link.LowLevelDoc, "Link", 0.7, 1 }, new object[] { linkCopy.HighLevelDoc, linkCopy.LowLevelDoc, linkCopy.LinkStatus, linkCopy.Weight, linkCopy.Rank });
            IDocument docCopy = factory.CreateDocument(high);
            Assert.Equal(new object[] { "H", "text", "Satisfied", "Text", DocumentType.High }, new object[] { docCopy.ID, docCopy.Description, docCopy.Status, docCopy.DocType, docCopy.Type });
            // Copying a document keeps the same DocumentTerm and CandidateLink objects, but
            // CandidateLinks itself must be a new collection.
            Assert.Same(docTerm, docCopy.Keywords.Single());
            Assert.Same(link, docCopy.CandidateLinks.Single());
            Assert.NotSame(high.CandidateLinks, docCopy.CandidateLinks);

            // Setting a factory again carries the vocabulary over into a new collection.
            RetroDocument doc = new RetroDocument();
            doc.DataFactory = factory;
            doc.Vocabulary.Add("hash", term);
            ITermCollection before = doc.Vocabulary;
            // Replacing the factory must rebuild Vocabulary as a new collection while keeping each
            // term object under its key.
            doc.DataFactory = new DataFactory();
            Assert.NotSame(before, doc.Vocabulary);
            Assert.Same(term, doc.Vocabulary["hash"]);
            // A null source gives an empty collection, not an exception.
            Assert.Empty(factory.CreateTermCollection(null));
        }

        [Fact]
        public void CandidateLinksAreFoundByStatusAndDocumentsAndSorted()
        {
            Document high = new Document { ID = "H" };
            Document[] lows = { new Document { ID = "B" }, new Document { ID = "A" }, new Document { ID = "C" } };
            CandidateLinkCollection links = new CandidateLinkCollection();
            double[] weights = { 0.2, 0.9, 0.5 };
            string[] statuses = { "Link", "Default", "Default" };
            // By low-level ID the links are B with weight 0.2, Link and rank 3, A with 0.9,
            // Default and rank 2, and C with 0.5, Default and rank 1. Each link's ID is expected
            // to be its low-level document's ID.
            for (int i = 0; i < 3; i++)
                links.Add(new CandidateLink { HighLevelDoc = high, LowLevelDoc = lows[i], Weight = weights[i], LinkStatus = statuses[i], Rank = 3 - i });

            Assert.Equal(new[] { "A", "C" }, links.FindByStatus("Default", true).Select(l => l.ID));
            // With a null status and false, every link comes back in insertion order.
            Assert.Equal(new[] { "B", "A", "C" }, links.FindByStatus(null, false).Select(l => l.ID));
            links.SortByWeight(true);
            // Descending by weight: A 0.9, C 0.5, B 0.2.
            Assert.Equal(new[] { "A", "C", "B" }, links.Select(l => l.ID));
            // Ascending goes by rank, not weight.
            links.SortByWeight(false);
            // Ranks 1, 2, 3 give C, A, B.
            Assert.Equal(new[] { "C", "A", "B" }, links.Select(l => l.ID));
            Assert.Same(lows[2], links.FindByLowLevelID("C").LowLevelDoc);
            Assert.Null(links.FindByLowLevelID("D"));
            Assert.Same(lows[0], links.FindByHighLevelDocLowLevelDoc(high, lows[0]).LowLevelDoc);
            Assert.Null(links.FindByHighLevelDocLowLevelDoc(high, new Document { ID = "D" }));

            links.ApplySort(TypeDescriptor.GetProperties(typeof(ICandidateLink))["Weight"], ListSortDirection.Ascending);
            // ApplySort with the Weight descriptor sorts by the weight itself, giving B 0.2, C
            // 0.5, A 0.9, and records the sort state.
            Assert.Equal(new[] { "B", "C", "A" }, links.Select(l => l.ID));
            Assert.True(links.IsSorted);
            Assert.Equal(ListSortDirection.Ascending, links.SortDirection);
        }

        [Fact]
        public void DocumentsAndKeywordsAreFoundAndTermsNumberedAlphabetically()
        {
            TermCollection vocabulary = new TermCollection();
            Term beta = new Term("beta"), alpha = new Term("alpha"), gamma = new Term("gamma");
            vocabulary.Add("beta", beta);
            vocabulary.Add("gamma", gamma);
            vocabulary.Add("alpha", alpha);
            vocabulary.ResetIDs();
            // ResetIDs numbers from 1 in text order, not in the order the terms were added (beta,
            // gamma, alpha).
            Assert.Equal(new[] { 1, 2, 3 }, new[] { alpha.ID, beta.ID, gamma.ID });

            DocumentTermCollection keywords = new DocumentTermCollection { new DocumentTerm(gamma), new DocumentTerm(alpha), new DocumentTerm(beta) };
            Assert.Same(beta, keywords.FindByTerm("beta").Term);
            // Lookup by Term matches on text, since this Term is a different object from beta's
            // entry.
            Assert.Same(alpha, keywords.FindByTerm(new Term("alpha")).Term);
            Assert.Same(gamma, keywords.FindByID(3).Term);
            Assert.Null(keywords.FindByTerm("delta"));
            // After ResetIDs, text order and ID order agree, so this result alone does not show
            // which of the two the sort uses.
            keywords.SortByVocabulary();
            Assert.Equal(new[] { "alpha", "beta", "gamma" }, keywords.Select(k => k.Term.Text));
            // Every entry with the term's text goes, two side by side included, and the removal is reported.
            keywords.Insert(1, new DocumentTerm(new Term("beta")));
            Assert.True(keywords.RemoveTerm(new Term("beta")));
            Assert.Equal(new[] { "alpha", "gamma" }, keywords.Select(k => k.Term.Text));
            Assert.False(keywords.RemoveTerm(new Term("beta")));

            DocumentCollection docs = new DocumentCollection { new Document { ID = "A" } };
            ((IDocumentCollection)docs).AddRange(new[] { new Document { ID = "B" } });
            Assert.Equal("B", docs.FindByID("B").ID);
            // A missing ID gives null, as FindByLowLevelID does above.
            Assert.Null(docs.FindByID("C"));
        }
    }
}
