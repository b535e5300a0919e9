using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// Removes links below a High level rank cutoff.
    /// </summary>
    public class ResultFilterTopNRankHigh:IResultFilter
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
        public ResultFilterTopNRankHigh() { }

        /// <summary>
        /// Constructor taking a int TopN.
        /// </summary>
        /// <param name="topN">An int that indicates how many links should be returned.</param>
        public ResultFilterTopNRankHigh(int topN)
        {
            TopN = topN;
        }

        #endregion

        #region IResultFilter implementation

        /// <summary>
        /// Implements resultfilter for TopNRankHigh
        /// </summary>
        /// <param name="highDocs">High Documents</param>
        /// <param name="lowDocs">Low Documents</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            foreach (IDocument doc in highDocs)
            {
                if (doc.CandidateLinks.Count > 0)
                {
                    // The in-place sort also changes the link order seen by later filters.
                    doc.CandidateLinks.SortByWeight(true);
                    int count = 0;
                    int topPoint = doc.CandidateLinks.Count;
                    for (int i = 0; i < doc.CandidateLinks.Count; i++)
                    {
                        if (doc.CandidateLinks[i].LinkStatus == "Default")
                        {
                            // Only Default links count toward N, and other statuses are never
                            // removed.
                            if (count++ >= TopN)
                            {
                                topPoint = i;
                                break;
                            }
                        }
                    }
                    // Removal from the end keeps earlier indexes valid.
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
            return "Top N Local (High) Filter (N = " + TopN+")";
        }

        #endregion
    }
}
