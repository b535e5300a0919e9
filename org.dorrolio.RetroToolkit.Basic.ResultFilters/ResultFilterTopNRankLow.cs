using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter removes links below a Low level rank cutoff.
    /// </summary>
    public class ResultFilterTopNRankLow:IResultFilter
    {
        #region Variables

        /// <summary>
        /// Return the top N links for each LOW doc.
        /// </summary>
        public int TopN = int.MaxValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultFilterTopNRankLow() { }

        /// <summary>
        /// Constructor taking a int TopN.
        /// </summary>
        /// <param name="topN">An int that indicates how many links should be returned.</param>
        public ResultFilterTopNRankLow(int topN)
        {
            TopN = topN;
        }

        #endregion

        #region IResultFilter implementation

        /// <summary>
        /// Implements resultfilter for TopNRankLow
        /// </summary>
        /// <param name="highDocs">High Docs</param>
        /// <param name="lowDocs">Low Docs</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            foreach (Document doc in lowDocs)
            {
                if (doc.CandidateLinks.Count > 0)
                {
                    // Sorting in place changes the order of the document's own link list for later
                    // filters.
                    doc.CandidateLinks.SortByWeight(true);
                    int count = 0;
                    int topPoint = doc.CandidateLinks.Count;
                    for (int i = 0; i < doc.CandidateLinks.Count; i++)
                    {
                        if (doc.CandidateLinks[i].LinkStatus == "Default")
                        {
                            // Only Default links count toward N; other links neither use a slot
                            // nor get removed. Example: N of 2 with statuses Default, Other,
                            // Default, Default cuts from the fourth link.
                            if (count++ >= TopN)
                            {
                                // Everything from this position on is a removal candidate; earlier
                                // links are kept.
                                topPoint = i;
                                break;
                            }
                        }
                    }
                    // Removing from the end leaves the lower indexes stable during removal.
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

        #endregion

        #region IPlugin implementation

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
            return "Top N Local (Low) Filter (N = " + TopN+")";
        }

        #endregion
    }
}
