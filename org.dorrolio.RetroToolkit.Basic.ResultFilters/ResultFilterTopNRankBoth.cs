using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// Removes links below a high and low level rank cutoff.
    /// </summary>
    public class ResultFilterTopNRankBoth:IResultFilter
    {
        #region Variables

        /// <summary>
        /// Return the top N links for each HIGH doc.
        /// </summary>
        public int TopN = int.MaxValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultFilterTopNRankBoth() { }

        /// <summary>
        /// Constructor taking a int TopN.
        /// </summary>
        /// <param name="topN">An int that indicates how many links should be returned.</param>
        public ResultFilterTopNRankBoth(int topN)
        {
            TopN = topN;
        }

        #endregion

        #region IResultFilter implementation

        /// <summary>
        /// Implements resultfilter for TopNRankBoth.
        /// </summary>
        /// <param name="highDocs">High Documents.</param>
        /// <param name="lowDocs">Low Documents.</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            foreach (Document doc in highDocs)
            {
                if (doc.CandidateLinks.Count > 0)
                {
                    // First pass records each link's position in its high document's weight order.
                    doc.CandidateLinks.SortByWeight(true);
                    for (int i = 0; i < doc.CandidateLinks.Count; i++)
                    {
                        doc.CandidateLinks[i].Rank = i;
                    }
                }
            }
            foreach (Document doc in lowDocs)
            {
                if (doc.CandidateLinks.Count > 0)
                {
                    doc.CandidateLinks.SortByWeight(true);
                    for (int i = 0; i < doc.CandidateLinks.Count; i++)
                    {
                        // Second pass keeps the better of the high and low positions, so a link
                        // ranked well on either side gets a small Rank. Example: position 5 high
                        // and 1 low gives Rank 1.
                        doc.CandidateLinks[i].Rank = Math.Min(doc.CandidateLinks[i].Rank, i);
                    }
                }
            }
            foreach (Document doc in highDocs)
            {
                if (doc.CandidateLinks.Count > 0)
                {
                    // The false argument is assumed to sort by the combined Rank rather than
                    // weight; the cut below depends on that order.
                    doc.CandidateLinks.SortByWeight(false);
                    int count = 0;
                    int topPoint = doc.CandidateLinks.Count;
                    for (int i = 0; i < doc.CandidateLinks.Count; i++)
                    {
                        if (doc.CandidateLinks[i].LinkStatus == "Default")
                        {
                            // The first N Default links in that order are kept in each high
                            // document.
                            if (count++ >= TopN)
                            {
                                topPoint = i;
                                break;
                            }
                        }
                    }
                    // Links from the cut onward are removed from the end so indexes stay valid.
                    for (int i = doc.CandidateLinks.Count - 1; i >= topPoint; i--)
                    {
                        if (doc.CandidateLinks[i].LinkStatus == "Default")
                        {
                            doc.CandidateLinks[i].Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns ID of Result Filter.
        /// </summary>
        /// <returns>An int representing the plug-in ID.</returns>
        public int getPluginID()
        {
            return 5;
        }

        /// <summary>
        ///  Returns the name of the plugin.
        /// </summary>
        /// <returns>Name of plugin.</returns>
        public string getPluginName()
        {
            return "Top N Local (Both) Filter (N = " + TopN+")";
        }

        #endregion
    }
}
