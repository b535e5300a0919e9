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
                throw new Exception("The method or operation is not implemented.");
            }
            return t;
        }
        public ICandidateLink CreateCandidateLink()
        {
            return new CandidateLink();
        }

        public ICandidateLink CreateCandidateLink(ICandidateLink link)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        
        public IDocument CreateDocument()
        {
            return new Document();
        }

        public IDocument CreateDocument(IDocument doc)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IDocumentTerm CreateDocumentTerm()
        {
            return new DocumentTerm();
        }

        public IDocumentTerm CreateDocumentTerm(IDocumentTerm docTerm)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ITerm CreateTerm()
        {
            return new Term();
        }
        public ITerm CreateTerm(ITerm term)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
