/*
 * Plain data holder for one document's ID, description, status, type and document type, plus its
 * keyword terms and candidate links.
 */
using System;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    public class Document : IDocument
    {
        private string _id;
        private string _description;
        private string _status;
        private string _docType;
        private DocumentType _type;

        #region IDocument Members
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string DocType
        {
            get { return _docType; }
            set { _docType = value; }
        }

        public DocumentType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Each document starts with its own empty keyword collection, so analyzers can add terms
        /// without a null check; the setter may replace it.
        /// </summary>
        private IDocumentTermCollection _keywords = new DocumentTermCollection();
        public IDocumentTermCollection Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        /// <summary>
        /// Starts empty for each document; CandidateLink.Add and Remove change this collection, so
        /// replacing it drops the links already listed here.
        /// </summary>
        private ICandidateLinkCollection _candidateLinks = new CandidateLinkCollection();
        public ICandidateLinkCollection CandidateLinks
        {
            get { return _candidateLinks; }
            set { _candidateLinks = value; }
        }
        #endregion
    }
}
