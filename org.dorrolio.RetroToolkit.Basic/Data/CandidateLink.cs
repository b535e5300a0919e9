/*
 * Joins one high-level and one low-level document as a candidate link with a status, weight and
 * rank. The link's ID and description come from its low-level document, and Add and Remove keep
 * the link listed in both documents' candidate link collections together.
 */
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    public class CandidateLink : ICandidateLink
    {
        private IDocument _highLevelDoc;

        public IDocument HighLevelDoc
        {
            get { return _highLevelDoc; }
            set { _highLevelDoc = value; }
        }
        private IDocument _lowLevelDoc;

        public IDocument LowLevelDoc
        {
            get { return _lowLevelDoc; }
            set { _lowLevelDoc = value; }
        }

        #region ICandidateLink Members
        /// <summary>
        /// Yields null while no low-level document is set, as Description does.
        /// </summary>
        public string ID
        {
            get { return _lowLevelDoc == null ? null : _lowLevelDoc.ID; }
        }

        public string Description
        {
            get { return _lowLevelDoc == null ? null : _lowLevelDoc.Description; }
        }
        private string _linkStatus;

        public string LinkStatus
        {
            get { return _linkStatus; }
            set { _linkStatus = value; }
        }
        private double _weight;

        public double Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }
        private int _rank;

        public int Rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        #endregion


        #region Candidate Link Add/Remove
        /// <summary>
        /// Puts this same instance into both documents' collections, so HighLevelDoc and
        /// LowLevelDoc must both be set first; Remove takes it out of both.
        /// </summary>
        public void Add()
        {
            HighLevelDoc.CandidateLinks.Add(this);
            LowLevelDoc.CandidateLinks.Add(this);
        }
        public void Remove()
        {
            HighLevelDoc.CandidateLinks.Remove(this);
            LowLevelDoc.CandidateLinks.Remove(this);
        }
        #endregion
    }
}
