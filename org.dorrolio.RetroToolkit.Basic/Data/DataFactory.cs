/*
 * Builds the toolkit's concrete collections, candidate links, documents and terms for callers that
 * see only the IDataFactory interfaces. Each data kind has a parameterless method that returns a
 * new object, and an overload that builds a new object from an existing one by copying its fields
 * or entries. The document overload hands its candidate links to the collection overload, so
 * copying a document also yields a separate link collection.
 */
using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    /// <summary>
    /// Creates this assembly's concrete data objects behind the IDataFactory interfaces, so callers
    /// depend only on the interfaces. Each parameterless method returns a new, empty object on
    /// every call.
    /// </summary>
    public class DataFactory : IDataFactory
    {

        #region IDataFactory Members

        public ICandidateLinkCollection CreateCandidateLinkCollection()
        {
            return new CandidateLinkCollection();
        }
        /// <summary>
        /// Builds a new collection and adds every link from col to it, so later additions to the
        /// result go to a collection other than col.
        /// </summary>
        public ICandidateLinkCollection CreateCandidateLinkCollection(ICandidateLinkCollection col)
        {
            CandidateLinkCollection cl = new CandidateLinkCollection();
            cl.AddRange(col);
            return cl;
        }

        public IDocumentCollection CreateDocumentCollection()
        {
            return new DocumentCollection();
        }
        public IDocumentCollection CreateDocumentCollection(IDocumentCollection col)
        {
            DocumentCollection d = new DocumentCollection();
            // A null col yields an empty collection instead of an error.
            if (col != null)
            {
                d.AddRange(col);
            }
            return d;
        }

        public ITermCollection CreateTermCollection()
        {
            return new TermCollection();
        }
        public ITermCollection CreateTermCollection(ITermCollection col)
        {
            TermCollection t = new TermCollection();
            if (col != null)
            {
                // Each entry is re-added under its original key, so a lookup by key in the copy
                // finds the same term object as in col.
                foreach (KeyValuePair<string, ITerm> entry in col)
                {
                    t.Add(entry.Key, entry.Value);
                }
            }
            return t;
        }
        public ICandidateLink CreateCandidateLink()
        {
            return new CandidateLink();
        }

        /// <summary>
        /// link must not be null, because reading its properties would throw a
        /// NullReferenceException; only the five properties set below are carried over.
        /// </summary>
        public ICandidateLink CreateCandidateLink(ICandidateLink link)
        {
            CandidateLink l = new CandidateLink();
            l.HighLevelDoc = link.HighLevelDoc;
            l.LowLevelDoc = link.LowLevelDoc;
            l.LinkStatus = link.LinkStatus;
            l.Weight = link.Weight;
            l.Rank = link.Rank;
            return l;
        }
        
        public IDocument CreateDocument()
        {
            return new Document();
        }

        public IDocument CreateDocument(IDocument doc)
        {
            // doc must not be null for the same reason; its ID, description, status and both type
            // fields are copied before the keywords and links.
            Document d = new Document();
            d.ID = doc.ID;
            d.Description = doc.Description;
            d.Status = doc.Status;
            d.DocType = doc.DocType;
            d.Type = doc.Type;
            // This adds the very term objects listed in doc, not new ones made with
            // CreateDocumentTerm.
            foreach (IDocumentTerm dt in doc.Keywords)
            {
                d.Keywords.Add(dt);
            }
            // Going through the collection overload gives the new document its own collection
            // instance rather than doc's.
            d.CandidateLinks = CreateCandidateLinkCollection(doc.CandidateLinks);
            return d;
        }

        public IDocumentTerm CreateDocumentTerm()
        {
            return new DocumentTerm();
        }

        public IDocumentTerm CreateDocumentTerm(IDocumentTerm docTerm)
        {
            // The term is passed through the constructor, and the three remaining fields are set
            // afterwards.
            DocumentTerm dt = new DocumentTerm(docTerm.Term);
            dt.Frequency = docTerm.Frequency;
            dt.Weight = docTerm.Weight;
            dt.Enabled = docTerm.Enabled;
            return dt;
        }

        public ITerm CreateTerm()
        {
            return new Term();
        }
        public ITerm CreateTerm(ITerm term)
        {
            // The text goes in through the constructor; the ID, frequency, document number and
            // file base are then copied one by one.
            Term t = new Term(term.Text);
            t.ID = term.ID;
            t.Frequency = term.Frequency;
            t.DocNumber = term.DocNumber;
            t.FileBase = term.FileBase;
            return t;
        }
        #endregion
    }
}
