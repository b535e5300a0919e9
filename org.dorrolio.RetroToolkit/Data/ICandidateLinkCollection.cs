/*
 * A list of candidate links with lookups by status, low-level ID or document pair; FindByStatus
 * returns a new collection, optionally ordered by descending weight.
 */
using System.Collections.Generic;

namespace org.dorrolio.RetroToolkit.Data
{
    public interface ICandidateLinkCollection : IList<ICandidateLink>
    {
        ICandidateLinkCollection FindByStatus(string LinkStatus, bool SortByWeightDesc);
        ICandidateLink FindByLowLevelID(string lowLevelID);
        ICandidateLink FindByHighLevelDocLowLevelDoc(IDocument highDoc, IDocument lowDoc);
        void SortByWeight(bool decendingOrder);
    }
}
